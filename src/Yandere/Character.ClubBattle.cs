/*
 * Coroutines that drive a character's scripted behaviour: a looping flee-and-rest cycle, a timed
 * approach that ends in a throw at a target, and a scripted bike ride that ends seated at a
 * waypoint. The inline walks clear goal, set goalPos or goal, call calcPath, reset isGoal and
 * isGoal2, and then yield each frame until other code sets either flag. Random waits are divided
 * by Main.speed4, so a larger value shortens them. Shared state includes targetNo, isSitdown, the
 * animator's "Bath" bool and main.mobiles, which maps a vehicle index to the character no riding
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; //追加

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Runs until this character is the player's and Main.Auto is false. That check runs only
		/// at the top of each cycle, so a switch made during a walk or a wait takes effect only
		/// after that cycle ends.
		/// </summary>
		private IEnumerator ClubBattle2()
		{
			if (Main.English) {
				showTalkText ("help me");
			} else {
				showTalkText ("助けて");
			}

			while(true){
				if (no == playerNo && Main.Auto==false) {
					showTalkText ("");
					break;
				}
				isSitdown = false;
				anim.SetBool ("Bath", false);

				speed = UnityEngine.Random.Range (0.4f, 1.3f);
				goal = null;
				goalNo = -1;
				goalPos = getEscapePos (2f);
				// The flags are reset after calcPath so that a true flag left from the previous
				// walk cannot end the wait below at once.
				calcPath ();
				isGoal = isGoal2 = false;
				while(isGoal==false && isGoal2==false){
					yield return null;
				}

				// p falls in 0..9999, so each of the first three lines has a 10% chance and the
				// other 70% clears the text. For example, p=1500 picks the second line.
				int p = UnityEngine.Random.Range (0, 10000);
				if (Main.English) {
					if (p < 1000) {
						showTalkText ("help me");
					} else if (p < 2000) {
						showTalkText ("I want to go home");
					} else if (p < 3000) {
						showTalkText ("I'm scared!");
					} else {
						showTalkText ("");
					}
				} else {
					if (p < 1000) {
						showTalkText ("助けて");
					} else if (p < 2000) {
						showTalkText ("家に帰りたい");
					} else if (p < 3000) {
						showTalkText ("怖い!");
					} else {
						showTalkText ("");
					}
				}
				// There is a 20% chance (p2 < 2000) to sit for 10–20 s; otherwise the character
				// waits 1–20 s standing. With Main.speed4=2, a 14 s sit becomes 7 s.
				int p2 = UnityEngine.Random.Range (0, 10000);
				if (p2 < 2000) { //座って休憩
					isSitdown = true;
					anim.SetBool ("Bath", true);
					yield return new WaitForSeconds (UnityEngine.Random.Range (10f, 20f) / Main.speed4);
				} else {
					yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 20f)/Main.speed4);
				}
			}//while
		}

		/// <summary>
		/// Does nothing without a target. targetNo is checked again after each yield because other
		/// code may clear it, and if it is cleared the later steps are skipped. In that case the
		/// final reset of state and newGoalTanomu does not run either.
		/// </summary>
		IEnumerator ClubBattle(float time)
		{
			if (targetNo == -1) {
				yield break;
			}
			wait = true;
			LookAtNow (targetNo);
			yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3f)/Main.speed4);
			wait = false;

			if (targetNo != -1) {
				isSitdown = false;
				anim.SetBool ("Bath", false);
				goal = null;
				goalNo = -1;
				float d = Vector3.Distance (transform.position, Main.ch [targetNo].transform.position);
				// Beyond 10 units, the walk targets an escape point around the target at speed
				// 1.5–3. Otherwise it targets a point around this character at 0.4–1.3.
				if (d > 10f) { //遠いので近づく
					goalPos = getEscapePos (Main.ch [targetNo].transform.position, 2f);
					speed = UnityEngine.Random.Range (1.5f, 3f);
				} else { //近くにいる
					goalPos = getEscapePos (transform.position, 2f);
					speed = UnityEngine.Random.Range (0.4f, 1.3f);
				}
				calcPath ();

				isGoal = isGoal2 = false;
				// Ends the walk early if targetNo is cleared during it.
				while(isGoal==false && isGoal2==false){
					if (targetNo != -1) {
						yield return null;
					} else {
						break;
					}
				}
			}

			if (targetNo != -1) {
				LookAtNow (targetNo);
				yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f)/Main.speed4);
			}

			//攻撃対象がいるなら
			if (targetNo != -1) {
				LookAtNow (targetNo);
				//攻撃態勢に入る
				if (holdItem != null) {
					playSound (main.se27);
					if (holdItem.name == "sball") {
						anim.SetTrigger ("Kick");
					} else {
						anim.SetTrigger ("Swing3");
					}
					// The target is copied before the 0.7 s wait so that the aim uses the same
					// character even if targetNo changes meanwhile.
					int throwTarget = targetNo;
					yield return new WaitForSeconds (0.7f);
					// The item is detached and made a dynamic rigidbody without gravity and with a
					// solid collider. It is aimed 1 unit above the target, so the impulse below
					// sends it in a straight line.
					holdItem.transform.parent = null;
					holdItem.GetComponent<Rigidbody> ().useGravity = false;
					holdItem.GetComponent<Rigidbody> ().isKinematic = false;
					holdItem.GetComponent<SphereCollider> ().isTrigger = false;
					Quaternion rot = Quaternion.LookRotation ((Main.ch [throwTarget].transform.position + Vector3.up * 1f) - holdItem.transform.position);
					holdItem.transform.rotation = rot;
					holdItem.GetComponent<ball2> ().owner = no;
					holdItem.GetComponent<ball2> ().timer = 5f;

					//投げる
					holdItem.GetComponent<Rigidbody> ().AddForce (holdItem.transform.forward * 2f, ForceMode.Impulse);
					// The item is released from this character so that later code no longer treats
					// it as held.
					isItemHave = -1;
					holdItem = null;

					if (Main.English) {
						showTalkText ("Here,\ncatch!");
					} else {
						showTalkText ("いくよー");
					}
					LookAtNow (throwTarget);
					yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f)/Main.speed4);
				}
				targetNo = -1;
				state = 0;
				newGoalTanomu = true;
			}
		}

		/// <summary>
		/// Type 48 and no 63 each run a bike sequence first, using the fixed vehicles 6 and 1 from
		/// Main.chcc[2].mobiles. Every path then walks to a waypoint chosen by type and model and
		/// sits there.
		/// </summary>
		private IEnumerator TypeBad()
		{
			Debug.Log ("#" + no + " bad State Start");
			yield return new WaitForSeconds (2);
			showTalkText ("");
			speed = UnityEngine.Random.Range (1f, 2f);

			if(type==48){//ゲームマネージャー
				GameObject bike = Main.chcc[2].mobiles[6];
				speed = 3f;

				// If the character is already riding on entry, it makes five random trips of range
				// 20 before heading for the bike.
				if (isMobile) { //自転車に乗る
					speed = 4f;
					anim.SetBool ("SitDown", true);
					bike.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));//姿勢補正
					for(int i=0;i<5;i++){
						yield return gotoPos (getEscapePos (20f));
						yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 3f) / Main.speed4);
					}
				}
				// Repeats the walk to the bike, retrying every second, until the character is
				// within 1 unit of it.
				while (true) {
					goal = bike;
					calcPath ();
					isGoal = isGoal2 = false;
					while (isGoal == false && isGoal2 == false) {
						yield return null;
					}

					if (Vector3.Distance (bike.transform.position, transform.position) < 1f) {
						break;
					}
					yield return new WaitForSeconds (1f);
				}

				// Mounts only when Main.chcc[2] is not riding vehicle 6. Otherwise it shows a
				// line, faces character 2 and mounts nothing.
				if (Main.chcc [2].isMobile == false || Main.chcc [2].mobileNo != 6) { //他キャラが乗り逃げして停めてあればそれに乗る
					speed = 4f;
					// With its CharacterController disabled and parented here, the bike moves with
					// the character, and main.mobiles[6] records this no as its rider.
					bike.GetComponent<CharacterController> ().enabled = false;
					bike.transform.SetParent (transform);
					anim.SetBool ("SitDown", true);
					bike.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));//姿勢補正
					isMobile = true;
					mobileNo = 6;//自転車id
					main.mobiles [6] = no;
					BikeZenrin = FindDeep (Main.chcc [2].mobiles [6], "FrontWheel");
					BikeKourin =  FindDeep (Main.chcc [2].mobiles [6], "BackWheel");

					yield return gotoPos (main2.wayPoints [7].transform.position + new Vector3 (-2f, 0f, -2f));

					// There is a 50% chance of five extra random trips before returning to the
					// waypoint.
					int p = UnityEngine.Random.Range(0, 10000);
					if (p < 5000) {
						for (int i = 0; i < 5; i++) {
							yield return gotoPos (getEscapePos (20f));
							yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 3f) / Main.speed4);
						}

						yield return gotoPos (main2.wayPoints [7].transform.position + new Vector3 (-2f, 0f, -2f));
					}
					// Unparenting leaves the bike where it stands. main.mobiles must be cleared
					// before mobileNo is reset, because it is indexed by mobileNo.
					bike.transform.parent = null;//転倒
					isMobile = false;
					main.mobiles [mobileNo] = -1;
					mobileNo = -1;
				} else {
					isMobile = false;
					mobileNo = -1;
					personalSpace ();
					LookAtNow (2);
					if (Main.English) {
						showTalkText ("Get Off!");
					} else {
						showTalkText ("降りろ!");
					}
					yield return new WaitForSeconds (4f / Main.speed4);
					LookAtNow (2);
				}
			}

			// Follows the same flow as the type 48 case, but uses vehicle 1, waypoint 17 and a
			// fixed local offset when mounting.
			if (no == 63) {
				GameObject bikeSNO = Main.chcc [2].mobiles [1];

				speed = 3f;

				if (isMobile) { //自転車に乗る
					speed = 4f;
					anim.SetBool ("SitDown", true);
					bikeSNO.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));//姿勢補正
					for(int i=0;i<5;i++){
						yield return gotoPos (getEscapePos (20f));
						yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 3f) / Main.speed4);
					}
				}
				while (true) {
					goal = bikeSNO;
					calcPath ();
					isGoal = isGoal2 = false;
					while (isGoal == false && isGoal2 == false) {
						yield return null;
					}
					if (Vector3.Distance (bikeSNO.transform.position, transform.position) < 1f) {
						break;
					}
					yield return new WaitForSeconds (1f);
				}

				if (Main.chcc [2].isMobile == false || Main.chcc [2].mobileNo != 1) { //他キャラが乗り逃げして停めてあればそれに乗る
					speed = 4f;
					bikeSNO.GetComponent<CharacterController> ().enabled = false;

					bikeSNO.transform.SetParent (transform);//乗ったのを判別するため
					anim.SetBool ("SitDown", true);
					bikeSNO.transform.localPosition = new Vector3 (0f, 0.246f, -0.058f);//位置補正
					bikeSNO.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));//姿勢補正

					isMobile = true;
					mobileNo = 1;//自転車のid
					main.mobiles [mobileNo] = no;
					BikeZenrin = FindDeep (Main.chcc [2].mobiles [1], "TireFront");
					BikeKourin =  FindDeep (Main.chcc [2].mobiles [1], "TireBack");
					yield return gotoPos (main2.wayPoints [17].transform.position + new Vector3 (-2f, 0f, -2f));

					int p = UnityEngine.Random.Range(0, 10000);
					if (p < 5000) {
						for (int i = 0; i < 5; i++) {
							yield return gotoPos (getEscapePos (20f));
							yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 3f) / Main.speed4);
						}

						yield return gotoPos (main2.wayPoints [17].transform.position + new Vector3 (-2f, 0f, -2f));
					}
					bikeSNO.transform.parent = null;//転倒
					isMobile = false;
					main.mobiles [mobileNo] = -1;
					mobileNo = -1;
				} else {
					isMobile = false;
					mobileNo = -1;
					personalSpace ();
					LookAtNow (2);
					if (Main.English) {
						showTalkText ("Get Off!");
					} else {
						showTalkText ("降りろ!");
					}
					yield return new WaitForSeconds (4f / Main.speed4);
					LookAtNow (2);
				}
			}

			// Waypoint 7 is the default; type 46 uses 17 for model 0 and 18 for model 1.
			GameObject syuban = main2.wayPoints [7];

			if (type == 46 && model == 0) {
				syuban = main2.wayPoints [17];
			}
			if (type == 46 && model == 1) {
				syuban = main2.wayPoints [18];
			}
			yield return gotoPos (syuban.transform.position);

			//移動完了
			transform.rotation = syuban.transform.rotation;
			// Snaps the character to the waypoint's exact position and rotation after gotoPos, so
			// the sitting pose lines up.
			transform.position = syuban.transform.position;
			anim.SetBool ("SitDown3", true);
			isSitdown = true;
		}
	}
}
