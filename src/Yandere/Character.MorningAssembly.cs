/*
 * Runs two timed coroutine routines for a Character. In the morning arrival, the character walks
 * to a seat chosen by its type and number, greets, stows its bags and sits. In the gym assembly,
 * characters line up and the type 3 character plays a scripted speech. Both routines call
 * calcPath, then poll isGoal and isGoal2 every frame, and retry after a pause when only isGoal2 is
 * reached. Every wait is divided by Main.speed4, so a larger value shortens the scene (3 s becomes
 * 1.5 s at speed4 = 2), and the paired lists Main.ch and Main.chcc are read with the same index.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

namespace Yandere {
	public partial class Character : MonoBehaviour {
		/// <summary>
		/// Characters of type 40 or above skip the morning routine and ask for a new goal at once.
		/// All others hold state 12 while the loop below runs, until they reach their final goal.
		/// </summary>
		private IEnumerator stateMorning(){
			if (type >= 40) {
				newGoalTanomu = true;
				state = 0;
			} else {
				state = 12;
			
			// Each pass rebuilds the goal and the path; a pass that ends on isGoal2 alone waits
			// and starts over.
			while(true) {
				//移動目的がまだのこっていたら
				if (type == 2) {
					goal = GameObject.Find ("/School/shopChair");
				} else if (type == 3) {
					goal = GameObject.Find ("/School/TeacherRoom/Chair (6)");
				}  else if (type == 4) {
						goal = GameObject.Find("/WayPoint/nurse");
				 } else if (type == 5) {
					goal = GameObject.Find ("/School/TeacherRoom/Chair (7)");
				} else if (type == 0) {
					goal = getMyDesk (no);
				} else {
					// Other types pick one of six teacher room chairs by their offset from
					// Main.TeacherStartNo; for example, no = TeacherStartNo + 2 takes "Chair (2)".
					// A number outside offsets 0 to 5 leaves goal as it was.
					if (no == Main.TeacherStartNo) {
						goal = GameObject.Find ("/School/TeacherRoom/Chair");
					}
					if (no == Main.TeacherStartNo +1) {
						goal = GameObject.Find ("/School/TeacherRoom/Chair (1)");
					}
					if (no == Main.TeacherStartNo +2) {
						goal = GameObject.Find("/School/TeacherRoom/Chair (2)");
					}
					if (no == Main.TeacherStartNo +3) {
						goal = GameObject.Find ("/School/TeacherRoom/Chair (3)");
					}
					if (no == Main.TeacherStartNo +4) {
						goal = GameObject.Find("/School/TeacherRoom/Chair (4)");
					}
					if (no == Main.TeacherStartNo +5) {
						goal = GameObject.Find ("/School/TeacherRoom/Chair (5)");
					}
				}
				goalNo = -1;
				calcPath ();

				isGoal = isGoal2 = false;
				//目的地に着いたか２番目の目的地に着いたかどうか

				while (!isGoal && !isGoal2) {
					// Polls once per frame; whichever flag gets set ends the wait.
					yield return null;
				}
			
					//もし最終目的地にまだついてないなら
					if (isGoal == false) {
						// Only the second goal was reached, so the character waits 1 + 3 /
						// Main.speed4 seconds (2.5 s at speed4 = 2) and recomputes the path from
						// where it stands.
						yield return new WaitForSeconds (1f + 3f / Main.speed4);
						//少し待って戻ればおおよそ目的地に着くはずたが、戻るついた場合は少し待って戻る
						continue;
					}

				
				

						//もし，先生かつ到着したなら
						if (type == 3 && isGoal == true) {
							// When the type 3 character, addressed as the principal in the text,
							// arrives, every living type 1 or type 5 character that has already
							// reached its own goal greets it. Null and dead entries are skipped.
							for (int i = 0; i < Main.ch.Count; i++) {
							if (Main.chcc [i] == null)
								continue;
							if (Main.chcc [i].isDead == true)
								continue;
								if (Main.chcc [i].type == 1 || Main.chcc [i].type == 5) {
									if (Main.chcc [i].isGoal == true) {
									Main.chcc [i].anim.SetTrigger ("Greet");
									if (Main.English) {
										Main.chcc [i].showTalkText ("Good morning\nPrincipal");
									} else {
										Main.chcc [i].showTalkText ("おはようございます\n校長先生");
									}
								}
							}
						}
					}
				//もし、生徒で目的地についたならカバンは机にしまいます
						if (type == 0 && isGoal == true) {
						// Students put each carried bag into their desk. The bag is parented to
						// myDesk and given a fixed local pose for its name (bag, bag2, bag3), then
						// the hand slot is emptied and its isItemHave flag set to -1. Both hand
						// slots are checked, so two bags can be stowed in one pass.
						if (isGoal == true && holdItem2 != null && holdItem2.name == "bag") {
							holdItem2.transform.SetParent (myDesk.transform);
							holdItem2.transform.localPosition = new Vector3 (0.39f, 0.055f, 0.0018f);
							holdItem2.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 90f, 0f));
							holdItem2 = null;
							isItemHave2 = -1;
						}
						if (isGoal == true && holdItem!= null && holdItem.name == "bag") {
							holdItem.transform.SetParent (myDesk.transform);
							holdItem.transform.localPosition = new Vector3 (0.39f, 0.055f, 0.0018f);
							holdItem.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 90f, 0f));
							holdItem = null;
							isItemHave = -1;
						}

						if (isGoal == true && holdItem2 != null && holdItem2.name == "bag2") {
							holdItem2.transform.SetParent (myDesk.transform);
							holdItem2.transform.localPosition = new Vector3 (0.3168f, 0.2237f, 0.004f);
							holdItem2.transform.localRotation = Quaternion.Euler (new Vector3 (-86.1f, 92.26f, -90.85f));
							holdItem2 = null;
							isItemHave2 = -1;
						}
						if (isGoal == true && holdItem != null && holdItem.name == "bag2") {
							holdItem.transform.SetParent (myDesk.transform);
							holdItem.transform.localPosition = new Vector3 (0.3168f, 0.2237f, 0.004f);
							holdItem.transform.localRotation = Quaternion.Euler (new Vector3 (-86.1f, 92.26f, -90.85f));
							holdItem = null;
							isItemHave = -1;
						}

						if (isGoal == true && holdItem2 != null && holdItem2.name == "bag3") {
							holdItem2.transform.SetParent (myDesk.transform);
							holdItem2.transform.localPosition = new Vector3 (0.368f, 0.379f, 0.004f);
							holdItem2.transform.localRotation = Quaternion.Euler (new Vector3 (-86.1f, 92.26f, -90.85f));
							holdItem2 = null;
							isItemHave2 = -1;
						}
						if (isGoal == true && holdItem != null && holdItem.name == "bag3") {
							holdItem.transform.SetParent (myDesk.transform);
							holdItem.transform.localPosition = new Vector3 (0.368f, 0.379f, 0.004f);
							holdItem.transform.localRotation = Quaternion.Euler (new Vector3 (-86.1f, 92.26f, -90.85f));
							holdItem = null;
							isItemHave = -1;
						}

					}
				//一番近い生徒を見つけて
				int ne = GetNearest ();

				// A GetNearest result of -1 means nobody is near, so the greeting and the 3 /
				// Main.speed4 pause are skipped.
				if (ne != -1) {
						LookAtNow (ne);
						LookAtMe (ne);
						//先生
						if (isTeacher (Main.chcc [ne].type)) {
							if(Main.English){
								showTalkText("Good morning");
							}else{
								showTalkText("おはようございます。");
							}
						

						
							anim.SetTrigger ("Greet");
							while(isAnime("Greet")){
								yield return null;
							}
						}else {
						if(Main.English){
							showTalkText("Good morning");
						}else{
							showTalkText("おはよう");
						}

						// Range(0, 10000) returns 0 to 9999, so values below 5000 give exactly
						// even odds between Greet2 and Greet.
						if (UnityEngine.Random.Range (0, 10000) < 5000) {
							anim.SetTrigger ("Greet2");
							while (isAnime ("Greet2")) {
								yield return null;
							}
						} else {
							anim.SetTrigger ("Greet");
							// greetのアニメが終了するまでまたせる
							while (isAnime ("Greet")) {
								yield return null;
							}
						}
					}

						yield return new WaitForSeconds (3f / Main.speed4);
				}
					//目的地にいてかつ直線の椅子ならば;

					if (isGoal == true && goal && goal.name.IndexOf ("Chair") >= 0) {
						transform.position = goal.transform.position;
						transform.rotation = goal.transform.rotation;

						//座るアニメーションをさせて、ここでとまらせます
						anim.SetBool ("SitDown", true);
						isSitdown = true;
						yield return new WaitForSeconds (UnityEngine.Random.Range (3f, 6f) / Main.speed4);
						// Yielding the IEnumerator makes Unity run stateGetItemFromDesk nested and
						// resume here only after it finishes.
						yield return stateGetItemFromDesk ();
					}
					// The character is not released while isCommunicate is set; after that, state
					// 0 and newGoalTanomu ask for a new goal.
					while (isCommunicate) {
						yield return null;
					}
				state = 0;
				newGoalTanomu = true;
			yield break;
			}
			}
		}

		/// <summary>
		/// Lines characters up in the gym and, for the type 3 character, plays the assembly script.
		/// Type 2 and types 40 or above are left out and request a new goal right away.
		/// </summary>
		IEnumerator stateAllSchoolMeetings(){

			if (type == 2 || type >= 40) {
				state = 0;
				newGoalTanomu = true;
			} else {
				//所定の位置まで行った
				if (type == 0) {
					goal = null;
					goalPos = GameObject.Find ("WayPoint/Gym1").transform.position;
					// Students fill a grid from Gym1 in rows of eight: no / 8 moves them 1.2 along
					// z, and no % 8 moves them 1.5 back along x. For no = 19 that is z + 2.4 and x
					// - 4.5.
					goalPos += ((float)(no / 8)) * new Vector3 (0f, 0f, 1.2f ); //横の間隔
					goalPos -= ((float)(no % 8)) * new Vector3 (1f, 0f, 0f) * 1.5f; //後ろの間隔
				} else if (type == 1 || type == 4) {
					goal = null;
					goalPos = GameObject.Find ("WayPoint/Gym2").transform.position;
					// Types 1 and 4 form one line from Gym2, spaced 0.5 along z by no % 10; type 5
					// always takes slot 7, which is z + 3.5.
					goalPos += ((float)(no % 10) * new Vector3 (0f, 0f, 0.5f) );
				} else if (type == 5) {
					goal = null;
					goalPos = GameObject.Find ("WayPoint/Gym2").transform.position;
					goalPos += ((float)(7) * new Vector3 (0f, 0f, 0.5f) );
				} else if (type == 3) {
					// Type 3 targets the Gym0 object rather than a position; types not listed keep
					// their previous goal and goalPos.
					goal = GameObject.Find ("WayPoint/Gym0");
				}
	
				while (true) {

					calcPath ();

					isGoal = isGoal2 = false;
					// Speed is rerolled on each attempt: random 1.5 to 2.5, fixed at 2.5 for type
					// 1 and 1.0 for type 3.
					speed = UnityEngine.Random.Range (1.5f, 2.5f);
					if (type == 1 || type == 2)
						speed = 2.5f;
					if (type == 3)
						speed = 1.0f;
				
				//目的地に着いたか２番目の目的地に着いたかどうか
				while (!isGoal && !isGoal2) {
					yield return null;
				}
			

				//もし最終目的地にまだついてないなら
				if (isGoal == false) {
					// Reaching only isGoal2 waits 5 / Main.speed4 + 1 seconds, then loops back to
					// calcPath.
					yield return new WaitForSeconds (5f / Main.speed4 + 1f);

					//少し待って戻ればおおよそ目的地に着くはずたが、戻るついた場合は少し待って戻る
				} else {
					// On arrival the character is snapped to goalPos and turned to match its gym
					// waypoint; type 3 also pauses 10 / Main.speed4 seconds before the speech.
					transform.position = goalPos;
					if (type == 0) {
						transform.rotation = GameObject.Find ("WayPoint/Gym1").transform.rotation;
					} else if (type == 3) {
						transform.rotation = GameObject.Find ("WayPoint/Gym0").transform.rotation;
						yield return new WaitForSeconds (10f / Main.speed4);
					} else {
						transform.rotation = GameObject.Find ("WayPoint/Gym2").transform.rotation;
					}
					break;
				}
				}

				// Everyone but type 3 stops here and stays in place; the type 3 character drives
				// the rest of the script and releases them at the end.
				if (type != 3) {
					yield break;
				}

			//校長先生の話は校長先生のキャラで指定しておく
			if (Main.English) {
				// Announcements come from the character at index no - 2 in Main.chcc, so no must
				// be at least 2 and that entry must exist.
				Main.chcc [no - 2].showTalkText ("We will start \n the all school meeting");
			} else {
				Main.chcc [no - 2].showTalkText ("全校集会を\n始めます");
			}
			yield return new WaitForSeconds (3f / Main.speed4); //3秒




			if(Main.English){
				Main.chcc [no - 2].showTalkText ("A speech from \nthe principal\n begins");
			}else{
				Main.chcc [no - 2].showTalkText ("校長先生から\nお話があります");
			}

			yield return new WaitForSeconds (3f / Main.speed4); //3秒



			if(Main.English){
				showTalkText ("Hello \neveryone!");
			}else{
				showTalkText ("みなさん\nこんにちわ");
			}
			// Passing string.Empty clears the announcer's text while the speaker talks.
			Main.chcc [no - 2].showTalkText (string.Empty); //消す

			yield return new WaitForSeconds (2f / Main.speed4); //2秒

			// Each student whose object still exists in Main.ch replies with Greet. Later loops
			// repeat this with Greet2 for the louder second reply, and then once more to clear
			// their text.
			for (int i = 0; i < Main.ch.Count; i++) {
				if (Main.ch [i] && Main.chcc [i].type == 0) {
					Main.chcc [i].anim.SetTrigger ("Greet");
					if(Main.English){
						Main.chcc [i].showTalkText ("hello");
					}else{
						Main.chcc [i].showTalkText ("こんにちわ");
					}
				}
			}

			yield return new WaitForSeconds (7f / Main.speed4); //7秒

			if(Main.English){
				showTalkText ("You are \nnot energetic.\n once again!");
			}else{
				showTalkText ("元気がないな\nもう一度！");
			}


			yield return new WaitForSeconds (3f / Main.speed4); //3秒


			if(Main.English){
				showTalkText ("Hello \neveryone!");
			}else{
				showTalkText ("みなさん\nこんにちわ！");
			}

			yield return new WaitForSeconds (1f / Main.speed4); //1秒

			for (int i = 0; i < Main.ch.Count; i++) {
				if (Main.ch [i] && Main.chcc [i].type == 0) {
					Main.chcc [i].anim.SetTrigger ("Greet2");
					if(Main.English){
						Main.chcc [i].showTalkText ("HELLO!");
					}else{
						Main.chcc [i].showTalkText ("こんにちわ！");
					}
				}
			}

			yield return new WaitForSeconds (5f / Main.speed4); //5秒

			if(Main.English){
				showTalkText ("Good!");
			}else{
				showTalkText ("よろしい");
			}

			yield return new WaitForSeconds (3f / Main.speed4); //3秒

			for (int i = 0; i < Main.ch.Count; i++) {
				if (Main.ch [i] && Main.chcc [i].type == 0) {
					Main.chcc [i].showTalkText (string.Empty);
				}
			}
			yield return new WaitForSeconds (3f / Main.speed4); //3秒


			//ここが校長先生の話
			if(Main.English){
				showTalkText ("(The speech from\n the principal)");
			}else{
				showTalkText ("(校長からの言葉)");
			}
				// The speech itself is one parenthesized line held for 13 / Main.speed4 seconds.
				yield return new WaitForSeconds (13f / Main.speed4); //13秒


			if(Main.English){
				showTalkText ("My speech is over");
			}else{
				showTalkText ("私からは\n以上です");
			}
			yield return new WaitForSeconds (3f / Main.speed4);


			if(Main.English){
				Main.chcc [no - 2].showTalkText ("All school meeting\n has ended.");
			}else{
				Main.chcc [no - 2].showTalkText ("これにて\n全校集会を\n終わります");
			}
			yield return new WaitForSeconds (3f / Main.speed4);

			if(Main.English){
				Main.chcc [no - 2].showTalkText ("Rei!");
			}else{
				Main.chcc [no - 2].showTalkText ("一同礼！");
			}

			yield return new WaitForSeconds (1f / Main.speed4);
			for (int i = 0; i < Main.ch.Count; i++) {
				// This pass also checks anim for null before the final bow.
				if (Main.ch [i] && Main.chcc [i].type == 0 && Main.chcc[i].anim != null) {
					Main.chcc [i].anim.SetTrigger ("Greet");
					Main.chcc [i].showTalkText (string.Empty);
				}
			}

			yield return new WaitForSeconds (5f / Main.speed4);


			if(Main.English){
				Main.chcc [no - 2].showTalkText ("dissolve");
			}else{
				Main.chcc [no - 2].showTalkText ("解散！");
			}

			yield return new WaitForSeconds (3f / Main.speed4);


			//この後生徒は次のイベントを再開してます
			for(int i=0;i<Main.ch.Count;i++){
				if (Main.ch [i] && Main.chcc [i].type<40) {
					Main.chcc [i].timer2 = 20;
					Main.chcc [i].newGoal0 (0, null);
				}
			}
			}
		}

	}
}
