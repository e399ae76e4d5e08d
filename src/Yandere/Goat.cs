/*
 * Runs a wandering animal whose behaviour comes from one endless coroutine, started in Start, that
 * reads the public state each frame: 0 roams to random nearby points, 1 is turned into 2 with a
 * speed boost, 2 walks to esa and eats it, and 3 freezes all movement. getDamage runs outside that
 * loop but shares hp, speed, timer and state with it, so a hit can cut a wait short or end the
 * loop's work by setting state 3. main is looked up once at start from the "/Main" object and
 * serves sounds and the blood effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yandere{
public class Goat : MonoBehaviour {
	Main main;
	Animation anim;
	Vector3 goal;
	float speed=1;
	RaycastHit hit;
	float hp;
	float hpMax=30;
	float timer;
	public GameObject esa;
	public int state;
	// Use this for initialization
	void Start () {
		hp=hpMax;
		timer=0;
		if(GameObject.Find("/Main")){
			main=GameObject.Find("/Main").GetComponent<Main>();
		}
		// Integer Random.Range excludes its upper bound, so each offset is from -10 to 9.
		goal=transform.position+new Vector3(Random.Range(-10,10),0,Random.Range(-10,10));
		anim=GetComponent<Animation>();
		StartCoroutine(stateGoat());
		esa=null;
		state=0;
	}
	public void getDamage(float damage,Vector3 pos){
		if(state!=3){
			anim.Play("hit");
			hp-=damage;
			// Each hit compounds speed, e.g. two hits give 1 × 1.3 × 1.3 = 1.69; with hpMax 30 and
			// damage 10, the third hit reaches 0 and resets speed to 1.
			speed*=1.3f;
			// Zeroing timer ends any idle or eating wait in the coroutine on its next frame.
			timer=0;
			if(hp<=0){
				state=3;
				hp=0;
				speed=1;
				anim.Play("die");
			}
			if(Random.Range(0f,1000f)<500f){
				main.playSound(main.se16);
			}
		}

		// Blood and its sound play on every hit, including hits after death.
		if(Main.BloodOk){
			main.playSound(main.se6);
			var Blood=(GameObject)Instantiate(main.bloodEffect,pos,Quaternion.identity);
			Destroy(Blood,3);
		}
	}
	IEnumerator stateGoat(){
		while(true){
			yield return null;
			if(state!=3){

			//状態処理
			if(state==1){
				main.playSound(main.se16);
				state=2;
				speed*=2.5f;
			}
			if(state==2 && esa==null){
				state=0;
				speed=1;
			}
			//移動処理
			if(state==2 && esa!=null){
				goal=esa.transform.position;
				goal.y=transform.position.y;
				// Eating starts only within 1 unit vertically and under 0.6 horizontally, because
				// goal was flattened to the goat's height.
				if(Mathf.Abs(esa.transform.position.y-transform.position.y)<1 && Vector3.Distance(goal,transform.position)<0.6f){//食べる
					// If a Character is holding esa, its hand slots are cleared so it no longer
					// points at the object about to be destroyed.
					var c1=esa.transform.root.gameObject.GetComponent<Character>();
					if(c1!=null &&  c1.holdItem==esa){
						c1.holdItem=null;
						c1.isItemHave=-1;
					}
					if(c1!=null &&  c1.holdItem2==esa){
						c1.holdItem2=null;
						c1.isItemHave2=-1;
					}
					esa.transform.parent=null;
					esa.transform.position=transform.position;
					// Moving the goat 0.6 back along its facing leaves esa just in front of its
					// head.
					transform.position=esa.transform.position-transform.forward*0.6f;
					esa.transform.position+=Vector3.up*0.2f;
					anim.Play("eat");
					main.playSound(main.se16);
					timer=5;
					while(timer>0){
					timer-=Time.deltaTime;
					yield return null;
					}
					if(state!=3){
					// The holder check is repeated because esa may have been picked up during the
					// five-second wait.
					var c2=esa.transform.root.gameObject.GetComponent<Character>();
					if(c2!=null &&  c2.holdItem==esa){
						c2.holdItem=null;
						c2.isItemHave=-1;
					}
					if(c2!=null &&  c2.holdItem2==esa){
						c2.holdItem2=null;
						c2.isItemHave2=-1;
					}
					Destroy(esa);
					esa=null;
					hp=hpMax;
					state=0;
					goal=transform.position;
					speed=1;
					}else{
						// Dying while eating skips the rest of this frame, so esa is left in
						// place.
						continue;
					}
				}
			}
			//何もなければ
			if(state==0 && (esa!=null || Vector3.Distance(goal,transform.position)<0.2f)){
					if(esa!=null){
						esa=null;
						speed=1;
					}
				// 20% chance of an idle pause lasting 4 to 15 seconds before picking a new goal.
				if(Random.Range(0f,1000f)<200){
					anim.Play("Idle_1.001");
					timer=Random.Range(4f,15f);
					while(timer>0){
					timer-=Time.deltaTime;
					yield return null;
					}
				}
				if(state!=3){
					goal=transform.position+new Vector3(Random.Range(-10,10),0,Random.Range(-10,10));
					// Up to 100 tries for a goal with no collider on layer mask 1 in the straight
					// path; if all fail, the last blocked goal is kept.
					for(int t=0;t<100;t++){
						if(Physics.Linecast(transform.position,goal,out hit,1)){
							goal=transform.position+new Vector3(Random.Range(-10,10),0,Random.Range(-10,10));
						}else{
							break;
						}
					}
				}else{
					continue;
				}
			}
			// Turn rate scales with speed, so a faster goat also turns faster.
			var rot=Quaternion.Slerp( 
				transform.rotation, 
				Quaternion.LookRotation( goal - transform.position ), 2 * speed * Time.deltaTime );
			// Only the yaw is kept so the body stays upright when the goal is higher or lower.
			rot=Quaternion.Euler(0,rot.eulerAngles.y,0);
			transform.rotation = rot;
			transform.position+= transform.forward * speed * Time.deltaTime;
			anim.Play("Arm_goat|walk");
			}
		}
		}
	}
}
