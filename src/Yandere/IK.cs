/*
 * Runs in the Animator's IK pass on a character model and works against the Character on its root
 * object. Each pass copies both hand IK positions into that Character, then overrides the pose
 * where needed: hands pinned to grip objects while a tray is held, hips set for sitting or for
 * water, the left hand raised to kasa. Head look-at comes last: lookTarget2 wins and returns
 * early, otherwise lookTarget is followed only when it is near, in front and at a similar height.
 * lookWeight and lookCount live on the Character, so fades carry over between passes.
 */
using UnityEngine;

namespace Yandere{
public class IK : MonoBehaviour {
	Animator anim;
	Character c1;
	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();
		c1=transform.root.GetComponent<Character>();

	}
	void SetIk3(AvatarIKGoal goal,Vector3 pos){
		anim.SetIKPosition(goal, pos);
		anim.SetIKPositionWeight(goal, 1);

	}
	void OnAnimatorIK(){
		// Missing references are fetched and the whole pass is skipped for that frame.
		if(anim==null){
			anim=GetComponent<Animator>();
			return;
		}
		if(c1==null){
			c1=transform.root.GetComponent<Character>();
			return;
		}
		
		//nullがない前提確定
		c1.RightHandPos=anim.GetIKPosition(AvatarIKGoal.RightHand);
		c1.LeftHandPos=anim.GetIKPosition(AvatarIKGoal.LeftHand);
		// The tray is placed by posture, 0.9 lower when crouching or sleeping, or 0.5 lower and
		// 0.3 nearer when sitting or mobile. Each hand is then sent to its grip by the offset from
		// its current IK position; BikeLeftGrip is used without its own null check.
		if(c1.holdItem!=null && c1.holdItem.name=="tray"){
		if(c1.BikeRightGrip!=null){
		var righthand=anim.GetIKPosition(AvatarIKGoal.RightHand);
		var lefthand=anim.GetIKPosition(AvatarIKGoal.LeftHand);
			if(c1.isCrouch || c1.isSleep){
				c1.holdItem.transform.localPosition=new Vector3(0,1.21f,0.36f)-Vector3.up*0.9f;
			}else if(c1.isSitdown || c1.isMobile){
				c1.holdItem.transform.localPosition=new Vector3(0,1.21f,0.36f)-Vector3.up*0.5f-new Vector3(0,0,0.3f);
			}else{
				c1.holdItem.transform.localPosition=new Vector3(0,1.21f,0.36f);
			}
		c1.SetIk2(AvatarIKGoal.RightHand,c1.BikeRightGrip.transform.position-righthand,c1.BikeRightGrip.transform.rotation);
		c1.SetIk2(AvatarIKGoal.LeftHand,c1.BikeLeftGrip.transform.position-lefthand,c1.BikeLeftGrip.transform.rotation);
		}
		}
		//座り位置調整
		if(c1.isGoal && c1.isAnime("SitDown2")){
		// While seated in SitDown2 the head looks 4 units ahead of the root.
		anim.SetLookAtWeight(1,0.4f, 0.3f, 0.3f,1);
		anim.SetLookAtPosition(transform.root.position+transform.root.forward*4);
		}
		//座り位置高さ調整
		if(c1.isGoal && c1.sex==1 ){
			if(c1.isAnime("SitDown")||c1.isAnime("SitDown2")){
				anim.bodyPosition=transform.root.position-transform.root.forward*0.165f+Vector3.up*0.71f;
			}
		}
		// Standing in a pool drops the hips 0.8; crouching in one drops them 1.35.
		if(c1 && c1.inWater && c1.inPool && !c1.isCrouch  && anim){
				anim.bodyPosition=transform.root.position+Vector3.down*0.8f;
		}

		if(c1.inWater && c1.inPool && c1.isCrouch){
				anim.bodyPosition=transform.root.position+Vector3.down*1.35f;
		}


		if(c1.kasa!=null){
		// The left hand is held 0.72 below kasa and 0.2 behind the body.
		SetIk3(AvatarIKGoal.LeftHand,c1.kasa.transform.position+Vector3.down*0.72f-c1.transform.forward*0.2f);
		}
			// lookTarget2 indexes Main.chcc and overrides lookTarget because both branches return.
			if(c1.lookTarget2!=-1 && Main.chcc[c1.lookTarget2].playerHead!=null){
				
			if(c1.no==c1.lookTarget2){
				return;
			}
			// Weight grows by deltaTime, so the look fades in fully in about one second.
			c1.lookWeight+=Time.deltaTime;
			if(c1.lookWeight>=1){
				c1.lookWeight=1;
			}
			anim.SetLookAtWeight(c1.lookWeight,0.2f, 0.5f, 0.6f,1);

			var look=Main.chcc[c1.lookTarget2].playerHead.transform.position+Vector3.up*0.2f;

			if(Main.chcc[c1.lookTarget2].inWater && !Main.chcc[c1.lookTarget2].isCrouch){
				look+=Vector3.down*0.6f;
			}
			if(Main.chcc[c1.lookTarget2].inWater && Main.chcc[c1.lookTarget2].isCrouch){
				look+=Vector3.down*1.4f;
			}

			anim.SetLookAtPosition(look);
			return;
			}

		if(c1.lookTarget!=-1 && Main.chcc[c1.lookTarget].playerHead!=null){	
			if(c1.no==c1.lookTarget){
				return;
			}	
			// Targets more than 2 units above or below are ignored.
			if(Main.ch[c1.lookTarget].transform.position.y>=transform.position.y+2){
				return;
			}
			if(Main.ch[c1.lookTarget].transform.position.y<=transform.position.y-2){
				return;
			}
			var d=Vector3.Distance(Main.ch[c1.lookTarget].transform.position,transform.position);
			// A positive dot means the target is in the front half.
			var dot=Vector3.Dot(transform.forward,Main.ch[c1.lookTarget].transform.position-transform.position);
			if(dot>0 && d>1 && d<4 &&c1.lookCount<4){

			// lookCount rises once each time a fade reaches full weight; after 4 full looks this
			// target gets no more glances.
			if(c1.lookWeight<1 && c1.lookWeight+Time.deltaTime>=1){
				c1.lookCount+=1;
			}

			c1.lookWeight+=Time.deltaTime;
			if(c1.lookWeight>=1){
				c1.lookWeight=1;
			}
			anim.SetLookAtWeight(c1.lookWeight,0.2f, 0.5f, 0.6f,1);
						var l=Main.chcc[c1.lookTarget].playerHead.transform.position+Vector3.up*0.2f;
							if(Main.chcc[c1.lookTarget].inWater && !Main.chcc[c1.lookTarget].isCrouch){
								l+=Vector3.down*0.6f;
							}
							if(Main.chcc[c1.lookTarget].inWater && Main.chcc[c1.lookTarget].isCrouch){
								l+=Vector3.down*1.4f;
							}
							// When this character is in a pool, the look point is lowered by 0.8,
							// the same as the hip offset.
							if(c1.inPool){
								l+=Vector3.down*0.8f;
							}
			anim.SetLookAtPosition(l);
			return;
			}else{
			// Outside the look conditions the weight drops to zero at once, and the target is
			// released past 10 units.
			c1.lookWeight=0;
			if(d>10){
			c1.lookTarget=-1;
			}
			anim.SetLookAtWeight(0,0.2f, 0.8f, 0.9f,1);

			}

		}
		}
}
}
