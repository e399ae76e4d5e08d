/*
 * Runs an incinerator with two sliding doors and a timed burn, driven by a small state machine in
 * which sw is the requested action and state is the current phase; this class only ever resets sw
 * to 0. sw 2 opens closed doors, sw 1 closes open doors, and sw 3 starts a 30-second burn from
 * either door phase. While the burn runs, characters near the centre are killed once a second, and
 * when it ends, dead bodies nearby are flagged to exit.
 */
using UnityEngine;

namespace Yandere {
	public class incinerator:MonoBehaviour {
		public GameObject doorL;
		public GameObject doorR;
		
		/// <summary>
		/// The closed (Start) and open (End) local positions: the two doors slide 0.7 units apart
		/// along local z, in opposite directions.
		/// </summary>
		Vector3 StartR;
		Vector3 StartL;
		Vector3 EndR;
		Vector3 EndL;
		
		public int sw;
		public int state;

		public ParticleSystem p1;
		public ParticleSystem p2;

		public float burnTimer;

		Main main;
		public GameObject central;

		float timer;

		// Use this for initialization
		void Start () {
			// Without a /Main object, Start stops here, so main stays null and all four door
			// endpoints stay at Vector3.zero.
			if(GameObject.Find("/Main")==null){return;}
			main = GameObject.Find ("/Main").GetComponent<Main> ();

			sw = 0;
			state = 0;
			
			StartR = doorR.transform.localPosition;
			StartL = doorL.transform.localPosition;
			EndR = StartR - new Vector3 (0, 0, 0.7f);
			EndL = StartL + new Vector3 (0, 0, 0.7f);
		}
		
		// Update is called once per frame
		void Update () {
			if (state == 2) {
				if(timer>0){timer-=Time.deltaTime;}
				else{
					timer = 1;
					// Main.ch and Main.chcc are read with the same index, so each position in one
					// list refers to the same character in the other.
					for(int i=0;i<Main.ch.Count;i++){
						if(Main.ch[i]==null){continue;}

						if(Main.chcc[i].myBag!=null){
							// A bag within 0.8 units of the centre is destroyed wherever its owner
							// happens to be.
							if(Vector3.Distance(Main.chcc[i].myBag.transform.position,central.transform.position)<0.8f){
								Destroy(Main.chcc[i].myBag);
								Main.chcc[i].myBag = null;
							}
						}

						if(!Main.chcc[i].isDead){
							if(Vector3.Distance(Main.ch[i].transform.position,central.transform.position)<0.8f){
								if(Main.chcc[i].sex==0){
									// This gives 0 to 999, so values below 500 pick se3 in half of
									// all cases.
									int type2x = Random.Range(0,1000);
									if(type2x<500){Main.chcc[i].playSound(main.se3);}
									else{Main.chcc[i].playSound(main.se4);}
								}else{
									Main.chcc[i].playSound(main.se28);
								}
								Main.chcc[i].noBloodkill(transform.forward,10,0);
								// The death of the character at index 2 ends the game.
								if(i==2){Main.isGameOver=true;main.playBGM(main.se20);}
							}
						}
					}
				}

				if(burnTimer>0){
					burnTimer-=Time.deltaTime;
					if(Main.English){
						// The "f0" format rounds the remaining time to a whole number of seconds,
						// so 12.6 displays as 13.
						Main.chcc[2].showMessage("燃烧: 剩下 "+burnTimer.ToString("f0")+"秒");
					}else{
						Main.chcc[2].showMessage("焼却中:"+"残り"+burnTimer.ToString("f0")+"秒");
					}
				}else{
					// When the burn ends, dead characters within 1.7 units of the centre are
					// marked to exit, a wider radius than the 0.8-unit kill radius.
					Main.chcc[2].showMessage("");
					sw = 0;
					state = 0;
					
					p1.Stop ();
					p2.Stop ();
					
					for(int i=0;i<Main.ch.Count;i++){
						if(Main.ch[i]==null){continue;}
						if(Main.chcc[i].isDead){
							if(Vector3.Distance(Main.ch[i].transform.position,central.transform.position)<1.7f){
								Main.chcc[i].isExit = true;
							}
						}
					}
				}
			}


			
			//開く
			if (sw == 2 && state == 0) {
				
				// Lerp with t = deltaTime moves the door by that fraction of the remaining gap
				// each frame, about 1.7% at 60 fps, so the motion slows as it nears the end and is
				// snapped into place once the gap is 0.1 units or less.
				doorR.transform.localPosition = Vector3.Lerp(doorR.transform.localPosition, EndR, Time.deltaTime * 1); 
				doorL.transform.localPosition = Vector3.Lerp(doorL.transform.localPosition, EndL, Time.deltaTime * 1); 
				
				// Only the right door's distance is tested, and both doors are snapped together.
				if (Vector3.Distance(doorR.transform.localPosition,EndR)<=0.1f){
					sw=0;state=1;
					doorR.transform.localPosition = EndR;
					doorL.transform.localPosition = EndL;
				}
			}
			
			
			//閉じる
			if (sw == 1 && state == 1) {
				
			
				doorR.transform.localPosition = Vector3.Lerp(doorR.transform.localPosition, StartR, Time.deltaTime * 1); 
				doorL.transform.localPosition = Vector3.Lerp(doorL.transform.localPosition, StartL, Time.deltaTime * 1); 

				if (Vector3.Distance(doorR.transform.localPosition,StartR)<=0.1f){
					sw=0;state=0;

					doorR.transform.localPosition = StartR;
					doorL.transform.localPosition = StartL;
				}
			}


			// A burn can start with the doors open or closed. state 2 prevents a restart, and
			// setting timer to 1 delays the first kill check by one second.
			if (sw == 3 && state<=1) {

				p1.Play();
				p2.Play();
				timer=1;
				burnTimer = 30;
			
				state=2;
			}
		}
	}
}
