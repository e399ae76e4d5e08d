/*
 * Moves a spell projectile forward until its lifetime runs out. When it touches a character named
 * npc, Sakura or Naoko, it spends 10 of the owner's mp and applies an effect chosen by type. Type
 * 0 lifts the target and type 1 deals one hit; each disables further hits. Type 2 can hit again on
 * each contact.
 */
using UnityEngine;
using System.Collections;

namespace Yandere {
	public class magic:MonoBehaviour {
		// Use this for initialization
		void Start () {
			rb = GetComponent<Rigidbody>();
			if (GameObject.Find ("/Main")) {
				main = GameObject.Find ("/Main").GetComponent<Main> ();
			}
		}

		Main main;
		public int owner = -1;
		bool flag = true;
		public int type;
		public float timer;
		public Rigidbody rb;


		// Update is called once per frame
		void Update () {
			if (main == null) {return;}
			if (owner == -1){return;}
			// The projectile travels at 1 unit per second along its forward axis.
			transform.position += transform.forward * Time.deltaTime * 1f;
			if (timer > 0) {
				timer -= Time.deltaTime;
			}else {Destroy (gameObject);}
		}
		
		
		void OnTriggerEnter(Collider other){
			if (main == null) {return;}
			if (AMenu.is_review()) {return;}
			if (!flag) {return;}

			if (owner == -1) {return;}
			if (Main.chcc [owner].mp < 10) {return;}
			
			string rootName = other.transform.root.name;
			if (rootName == "f02_h_tomoka"
			    || rootName == "f05_h_satomi"
			    || rootName == "m01_h_satosi"
			    || rootName == "p_Naoko" || rootName == "p_Sakura"
			    ) {
				return;
			}

			if (rootName == "npc" || rootName == "Sakura" || rootName == "Naoko") {
				Character cc = other.transform.root.GetComponent<Character> ();
				
				Main.chcc [owner].mp -= 10;
				
				if (type == 0) {
					flag = false;
					// The coroutine runs on main, so the lift continues after this projectile is
					// destroyed.
					main.StartCoroutine(upMagic(cc.no));
				
				} else if (type == 1) {
					flag = false;
					cc.getDamage2(owner,other.name,transform.position,transform.forward,10,90*Main.chcc [owner].magicLevel);
					
				} else if (type == 2) {
					// flag is not cleared here, so every contact costs another 10 mp and deals
					// another 40 × magicLevel damage.
					cc.getDamage2(owner, other.name,transform.position,transform.forward,10,40*Main.chcc [owner].magicLevel);
				}
			}
		}


		IEnumerator upMagic(int no2){
			Main.chcc [no2].freeze = true;
			Main.chcc [no2].restoreRagDoll (no2, false, false);
			
			Vector3 oldPos = Main.ch [no2].transform.position;
			int loop;
			// The lift uses the target's own magicLevel. At level 1, loop runs from 0 to 40, one
			// step per frame, and ends 8 units above the start.
			for (loop = 0; loop <= 40*Main.chcc [no2].magicLevel; loop ++) {
				Main.ch [no2].transform.position = oldPos + loop * Vector3.up * 0.2f;
				yield return null;
			}
			Main.chcc [no2].dropPositionY = Main.ch [no2].transform.position.y;
		}
	}
}
