/*
 * Turns a UI Image into an on-screen button. Start adds PointerClick, PointerDown and PointerUp
 * listeners to the EventTrigger, so both an Image and an EventTrigger must be present. Other code
 * reads onClicked as a short pulse and onDown and onUp as held states; each event also changes the
 * button's alpha and scale for feedback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Yandere{
public class Joypad : MonoBehaviour {
	public bool onClicked;
	public bool onDown;
	public bool onUp;
	Image im;
	Color cc;
	Vector3 sc;
	// Use this for initialization
	void Start () {
		im=GetComponent<Image>();
		cc=im.color;
		// The starting colour and scale are saved so Up can restore them.
		sc=transform.localScale;
		EventTrigger eventTrigger=GetComponent<EventTrigger>();
		EventTrigger.Entry entryClicked=new EventTrigger.Entry();
		entryClicked.eventID=EventTriggerType.PointerClick;
		entryClicked.callback.AddListener(Clicked);
		eventTrigger.triggers.Add(entryClicked);

		EventTrigger.Entry entryDown=new EventTrigger.Entry();
		entryDown.eventID=EventTriggerType.PointerDown;
		entryDown.callback.AddListener(Down);
		eventTrigger.triggers.Add(entryDown);

		EventTrigger.Entry entryUp=new EventTrigger.Entry();
		entryUp.eventID=EventTriggerType.PointerUp;
		entryUp.callback.AddListener(Up);
		eventTrigger.triggers.Add(entryUp);
	}
	void FixedUpdate(){
		// Clearing onClicked here and in LateUpdate keeps a click visible only until the next
		// physics step or the end of its frame.
		onClicked=false;
	}
	void LateUpdate(){
		onClicked=false;
	}
	void Clicked(BaseEventData eventData){
		onClicked=true;
		StartCoroutine(clickButton());
	}

	void Down(BaseEventData eventData){
		onDown=true;
		onUp=false;
		// Down enlarges by 1.5 and Up restores the saved scale exactly.
		transform.localScale*=1.5f;
		var co=im.color;
		co.a=1;
		im.color=co;
	}	
	void Up(BaseEventData eventData){
		onUp=true;
		onDown=false;
		im.color=cc;
		transform.localScale=sc;
	}	
	IEnumerator clickButton(){
		var cc=im.color;
		var cc2=im.color;
		var s=transform.localScale;
		float count=10f;
		for(int i=0;i<count;i++){
				// Alpha changes by i/10 each frame, adding 0 + 0.1 + … + 0.9 = 4.5 in total, then
				// removing the same total while the scale goes 1 to 1.5 and back.
				cc2.a+=i/count;
				im.color=cc2;
				transform.localScale=Vector3.Slerp(s,s*1.5f,i/count);
			yield return null;
		}
		for(int i=0;i<count;i++){
				cc2.a-=i/count;
				im.color=cc2;
				transform.localScale=Vector3.Slerp(s*1.5f,s,i/count);
			yield return null;
		}

		// The colour and scale taken when the click began are restored at the end.
		im.color=cc;
		transform.localScale=s;
		yield break;
	}
}
}
