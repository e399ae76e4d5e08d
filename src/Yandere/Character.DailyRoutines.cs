/*
 * Coroutines that run a character's daily errands: going home after school, two kinds of toilet
 * visit, following another character, and the library, council room and beach routines. Each
 * routine sets a destination in goal, goalPos or goalNo, calls calcPath, and then yields every
 * frame until isGoal or isGoal2 becomes true; both flags are set outside these methods. Seats and
 * stalls are shared between characters through Main.Toilet01/Toilet02 and the main2 ownership
 * arrays, where -1 means free and any other value is the owner's no. Timed pauses are divided by
 * Main.speed4, so a larger value shortens them. Several routines finish by setting state to 0 and
 * raising newGoalTanomu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Sends the character home. It greets the nearest character, picks a destination from no,
		/// walks there (retrying whenever the walk ends with isGoal2), drops a carried bag, and may
		/// change costume. It then either hides the character or hands over to a follow-up state.
		/// </summary>
		IEnumerator stateAfterSchool ()
		{
			// Characters with type 40 or above skip the whole routine and immediately ask for a
			// new goal.
			if (type >= 40) {
				newGoalTanomu = true;
				state = 0;
				yield break;
			}

			stackPoint = 0;
			urine = 0f;
			emotion +=10f;
			// GetNearest returns -1 when nobody is found, and then the farewell and its pause are
			// skipped.
			int p = GetNearest ();
			if (p != -1) {
				LookAtNow (p);
				if (Main.English) {
					showTalkText ("拜拜");
				} else {
					showTalkText ("さようなら");
				}
				anim.SetTrigger ("Greet2");
				// Waits until the Greet2 animation has finished playing before the random pause
				// starts.
				while (isAnime ("Greet2")) {
					yield return null;
				}
				// Pauses for 2 to 4 seconds divided by speed4; with speed4 at 2 this becomes 1 to
				// 2 seconds.
				yield return new WaitForSeconds (Random.Range (2f, 4f) / Main.speed4);
			}

			// The destination depends on no: 0, 1 and 3 use fixed points, 2 uses its own home, 4
			// to 7 use a OneRoom found by name, 8 to 27 use a spot beside main.myHome, and any
			// other no uses a spawn waypoint.
			state = 13;
			if (no == 0) {
				goal = main.points [9];
			} else if (no == 1) {
				goal = main.points [11];
			} else if (no == 2) {
				goal = home;
			} else if (no == 3) {
				goal = main.points [16];
			} else if (no <= 7) {
				// The room object is searched under three name prefixes in turn, and the first one
				// found is used.
				GameObject room = GameObject.Find ("/OneRooms/OneRoomM" + no.ToString ());
				if (room == null) {
					room = GameObject.Find ("/OneRooms/OneRoomL" + no.ToString ());
				}
				if (room == null) {
					room = GameObject.Find ("/OneRooms/OneRoomR" + no.ToString ());
				}
				OneRoom o = room.GetComponent<OneRoom> ();
				goal = o.home;
			} else if (no >= 8 && no <= 27 && main.myHome [no - 8] != null) {
				goal = null;
				// Clears goal and targets a point one unit in front of and four units to the left
				// of the home transform, flattened to ground height.
				goalPos = main.myHome [no - 8].position + main.myHome [no - 8].forward - main.myHome [no - 8].right * 4;
				goalPos.y = 0;
			} else {
				// Either spawn waypoint is chosen with an even chance.
				if (Random.Range (0, 10000) < 5000) {
					goal = GameObject.Find ("/WayPoint/Spawn");
				} else {
					goal = GameObject.Find ("/WayPoint/Spawn2");
				}
			}

			// Each attempt recomputes the path and releases any sitting pose first. The loop
			// leaves on isGoal; after isGoal2 it waits 2 to 4 seconds and tries again.
			while (true) {
				goalNo = -1;
				calcPath ();
				anim.SetBool ("SitDown", false);
				anim.SetBool ("SitDown2", false);
				while (isAnime ("SitDown")) {
					yield return null;
				}

				isGoal = isGoal2 = false;
				while (!isGoal && !isGoal2) {
					// Within 10 units of goalPos the near-home line is shown on every frame until
					// arrival.
					if (Vector3.Distance (transform.position, goalPos) < 10f) {
						if (Main.English) {
							showTalkText ("我快到家了");
						} else {
							showTalkText ("もうすぐ家だ");
						}
					}
					yield return null;
				}

				if(isGoal){
					break;
				}

				yield return new WaitForSeconds (Random.Range (2f, 4f) / Main.speed4);
			}

			if (Main.English) {
				showTalkText ("我到家了.");
			} else {
				showTalkText ("ただいま");
			}

			// Three identical checks release a held item named bag, bag2 or bag3: it is
			// unparented, handed to physics, and the second hand slot is marked empty with -1.
			if (type == 0 && holdItem2 != null && holdItem2.name == "bag") {
				holdItem2.transform.parent = null;
				holdItem2.GetComponent<Rigidbody> ().isKinematic = false;
				holdItem2 = null;
				isItemHave2 = -1;
			}
			if (type == 0 && holdItem2 != null && holdItem2.name == "bag2") {
				holdItem2.transform.parent = null;
				holdItem2.GetComponent<Rigidbody> ().isKinematic = false;
				holdItem2 = null;
				isItemHave2 = -1;
			}
			if (type == 0 && holdItem2 != null && holdItem2.name == "bag3") {
				holdItem2.transform.parent = null;
				holdItem2.GetComponent<Rigidbody> ().isKinematic = false;
				holdItem2 = null;
				isItemHave2 = -1;
			}

			// Characters with sex 0 switch to costume 6 and pause for 10 seconds divided by
			// speed4.
			if (sex == 0) {
				main.costumeEyeChange (no, 6, eyeColor, 0);
				if (Main.English) {
					showTalkText ("我换上了睡衣");
				} else {
					showTalkText ("パジャマにチェンジ");
				}
				yield return new WaitForSeconds (10f / Main.speed4);
			}

			// For no 8 and above the character is marked isExit and its renderers and speech
			// balloon are hidden; the hiding only runs when skinRender exists. The coroutine ends
			// without changing state.
			if (no >= 8) {
				isExit = true;
				if ((bool)skinRender) {
					skinRender.enabled = false;
					if ((bool)myHair) {
						myHair.enabled = false;
					}
					if ((bool)myHair2) {
						myHair2.enabled = false;
					}
					if ((bool)myHair3) {
						myHair3.enabled = false;
					}
					if ((bool)myMegane) {
						myMegane.enabled = false;
					}
					if (Baloon.active) {
						Baloon.SetActive (false);
					}
				}
				yield break;
			}
			// Characters 0 to 7 continue in state 24 for no 0 to 3 or state 32 for no 4 to 7.
			if (no <= 3) {
				state = 24;
			} else {
				state = 32;
			}
			newGoalTanomu = true;
		}

		#region Sounds
		/// <summary>
		/// 飲食音
		/// </summary>
		void EatOrDrinkSound ()
		{
			// Nothing happens when the hand is empty. A tray or a solid food plays se24, non-food
			// plays no sound, and a drink plays se23 and adds 20 to urine.
			if (holdItem == null) {
				return;
			}
			if (holdItem.name == "tray") {
				playSound (main.se24);
				return;
			}
			if (!isFoods (holdItem)) {
				return;
			}
			if (isDrink (holdItem)) {
				playSound (main.se23);
				urine = urine + 20;
				// The cap keeps urine at or below 93; for example 80 + 20 gives 100, which is
				// clamped to 93. That value is still above the 80 that stateGotoToilet requires.
				if (urine > 93f) {
					urine = 93f;
				}
			} else {
				playSound (main.se24);
				return;
			}
		}

		#endregion

		/// <summary>
		/// Handles the toilet visit when urine is at least 80. It waits for the current walk to
		/// finish, claims one of two stalls, sits for a random time, empties urine, and walks on to
		/// toilet03. The routine gives up whenever urine falls below 80.
		/// </summary>
		IEnumerator stateGotoToilet ()
		{
			if (urine < 80f) {
				state = 0;
				newGoalTanomu = true;
				yield break;
			}
			yield return new WaitForSeconds (Random.Range (2f, 3f) / Main.speed4);
			this.anim.SetBool ("SitDown", false);
			this.anim.SetBool ("SitDown2", false);
			this.isGoal = (this.isGoal2 = false);
			// No path is computed before this wait, so it depends on a walk already in progress,
			// and it only ends on isGoal. Urine is checked again after every frame.
			while (!isGoal) {
				yield return null;
				if (urine < 80f) {
					state = 0;
					newGoalTanomu = true;
					yield break;
				}
			}
			personalSpace ();
			// When both stalls already have an owner, the character complains before queueing.
			if (Main.Toilet01 != -1 && Main.Toilet02 != -1) {
				if (Main.English) {
					showTalkText ("赶快");
				} else {
					showTalkText ("早く出ろー");
				}
			}
			// Polls every frame and claims the first free stall by writing its own no into it. The
			// loop also returns when urine drops or when state is no longer 18, which means
			// another routine has taken over.
			while (!isDead) {
				if (Main.Toilet01 == -1) {
					Main.Toilet01 = no;
					goal = Main.Toilet01Pos;
					break;
				}
				if (Main.Toilet02 == -1) {
					Main.Toilet02 = no;
					goal = Main.Toilet02Pos;
					break;
				}
				if (urine < 80) {
					state = 0;
					newGoalTanomu = true;
					yield break;
				}
				if (state != 18) {
					yield break;
				}
				yield return null;
			}
			goalBias = Vector3.zero;
			calcPath ();
			isGoal = (isGoal2 = false);
			while (!isGoal && !isGoal2) {
				yield return null;
			}
			// When the walk ended without isGoal, the stall holding this character's no is set
			// back to -1 so that others can claim it.
			if (!isGoal) {
				if (Main.Toilet01 == no) {
					Main.Toilet01 = -1;
				}
				if (Main.Toilet02 == no) {
					Main.Toilet02 = -1;
				}
				state = 0;
				newGoalTanomu = true;
				yield break;
			}
			if (urine < 80f) {
				state = 0;
				newGoalTanomu = true;
				yield break;
			}
			showTalkText (string.Empty);
			anim.SetFloat ("speed", 0f);
			// Snaps the character onto the stall's transform so that the sitting pose lines up.
			transform.rotation = goal.transform.rotation;
			transform.position = goal.transform.position;
			anim.SetBool ("SitDown", true);
			isSitdown = true;
			yield return new WaitForSeconds (Random.Range (6f, 12f) / Main.speed4);
			// Shows the amount removed rounded to a whole number; for example, urine 87.4 is
			// displayed as "-87".
			pointText ("-" + urine.ToString ("0"), Color.white);
			urine = 0f;
			playSound (main.se12);
			anim.SetBool ("SitDown", false);
			anim.SetBool ("SitDown2", false);
			if (Main.English) {
				showTalkText ("我感觉好多了");
			} else {
				showTalkText ("すっきり");
			}
			emotion += 10f;
			goal = toilet03;
			calcPath ();
			isGoal = (isGoal2 = false);
			while (!isGoal) {
				yield return null;
			}
			transform.rotation = goal.transform.rotation;
			// Adds a random sideways offset of up to 0.1 units, so characters arriving at toilet03
			// do not overlap exactly.
			transform.position += Random.Range (-0.1f, 0.1f) * transform.right;
			personalSpace ();
			yield return new WaitForSeconds (Random.Range (3f, 4f) / Main.speed4);
			state = 0;
			newGoalTanomu = true;
		}

		/// <summary>
		/// Follows character goalNo for a random budget of 30 to 60 timer units. It approaches the
		/// target, stands facing it while they are within 2 units, and re-paths after the target
		/// moves away. It leaves when the target is gone, the timer runs out, or state changes from
		/// 20.
		/// </summary>
		IEnumerator stateFollowMe ()
		{
			float timer = UnityEngine.Random.Range (30f, 60f);
			showTalkText ("好的");
			if ((bool)anim) {
				anim.SetBool ("SitDown", false);
			}
			if ((bool)anim) {
				anim.SetBool ("SitDown2", false);
			}
			LookAtTarget (goalNo);
			goal = null;
			calcPath ();
			isGoal2 = (isGoal = false);
			while (!isDead) {
				while (wait) {
					yield return null;
				}
				// While approaching, the timer loses one frame's deltaTime on each 0.2 second
				// step, and the crouch pose copies the target's.
				while (!isGoal && !isGoal2 && goalNo >= 0) {
					isCrouch = Main.chcc [goalNo].isCrouch;
					timer -= Time.deltaTime;
					if (timer <= 0f) {
						break;
					}
					yield return new WaitForSeconds (0.2f);
					// A state other than 20 means another routine has replaced this one, so
					// following stops.
					if (state != 20) {
						break;
					}
					float d = getDistance (goalNo);
					// Speed rises with distance: above 20 units gives 4, above 10 gives 3, above 5
					// gives 2, and anything closer gives 1.5. isMobile doubles it, so 12 units on
					// mobile gives 6.
					if (d > 20f) {
						speed = 4f;
					} else if (d > 10) {
						speed = 3f;
					} else if (d > 5) {
						speed = 2f;
					} else {
						speed = 1.5f;
					}
					if (isMobile) {
						speed *= 2;
					}
				}
				while (isCommunicate) {
					yield return null;
				}
				if (goalNo < 0 || state != 20) {
					break;
				}
				showTalkText (string.Empty);
				anim.SetFloat ("speed", 0f);
				LookAtNow (goalNo);
				// Stands still while the target stays within 2 units, checking every 0.3 seconds.
				while (getDistance (goalNo) < 2) {
					isCrouch = Main.chcc [goalNo].isCrouch;
					timer -= Time.deltaTime;
					if (timer <= 0f) {
						break;
					}
					yield return new WaitForSeconds (0.3f);
					if (state != 20) {
						break;
					}
				}
				while (isCommunicate) {
					yield return null;
				}
				if (goalNo < 0 || timer <= 0f || state != 20) {
					break;
				}
				LookAtNow (goalNo);
				yield return null;
				goal = null;
				calcPath ();
				isGoal2 = (isGoal = false);
				LookAtTarget (goalNo);
				lookWeight = 0f;
				// After re-pathing, the character calls out if the target is more than 8 units
				// away.
				if (getDistance (goalNo) > 8) {
					if (Main.English) {
						showTalkText ("请等\n一下");
					} else {
						showTalkText ("待ってよ");
					}
				}
			}
			state = 0;
			newGoalTanomu = true;
		}

		/// <summary>
		/// Men's-room visit for a character whose urine is at least 20. Each pass checks for
		/// embarrassment, walks to the entrance waypoint, and then scans the stalls. The routine
		/// finishes once urine is below 20; otherwise it retries at a random speed.
		/// </summary>
		IEnumerator stateMensToilet ()
		{
			if (urine < 20f) {
				state = 0;
				newGoalTanomu = true;
				yield break;
			}
			if (Main.English) {
				showTalkText ("我去男生\n洗手间.");
			} else {
				showTalkText ("男子トイレに行きます");
			}
			bool toiletSw = false;
			// toiletSw has a 30% chance of being true and decides whether wct or toilet02 stalls
			// are sought.
			if (UnityEngine.Random.Range (0, 10000) < 3000) {
				toiletSw = true;
			}
			while (true) {
				yield return null;
				int j = 0;
				while (j < Main.ch.Count) {
					// Triggers when this character has sex 1, another living character has sex 0,
					// both are inside the men's room, and that character is lookable within 5
					// units. The character then pauses with the Embar trigger.
					if (!(Main.chcc [j] == null) && !Main.chcc [j].isDead && Main.chcc [j].sex == 0 && sex == 1 && Main.chcc [j].sex == 0 && inMensToilet && Main.chcc [j].inMensToilet && lookable (j, 5f)) {
						wait = true;
						anim.SetTrigger ("Embar");
						if (Main.English) {
							showTalkText ("为什么？");
						} else {
							showTalkText ("なんで\nいるの？");
						}
						LookAtNow (j);
						// This pause adds a fixed second to the scaled 3 to 6 seconds.
						yield return new WaitForSeconds (Random.Range (3f, 6f) / Main.speed4 + 1f);
						wait = false;
						break;
					}
					j++;
				}
				// The walk to the entrance only happens when the character is more than 2 units
				// from it. Ending with isGoal2 waits 1 to 3 seconds and restarts the pass.
				if (Vector3.Distance (transform.position, main2.wayPoints [1].transform.position) > 2f) {
					goal = null;
					goalNo = -1;
					goalPos = main2.wayPoints [1].transform.position;
					calcPath ();
					isGoal = (isGoal2 = false);
					while (!isGoal && !isGoal2) {
						yield return null;
					}
					if (isGoal2) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (1f, 3f) / Main.speed4);
						continue;
					}
					personalSpace ();
				}
				for (j = 0; j < main2.mensToilets.Length; j++) {
					yield return null;
					if (main2.mensToiletsOwn [j] == -1 && toiletSw && main2.mensToilets [j].name == "wct" || !toiletSw && main2.mensToilets [j].name == "toilet02") {
						showTalkText (string.Empty);
						goal = null;
						goalNo = -1;
						goalPos = main2.mensToilets [j].transform.position;
						calcPath ();
						isGoal = (isGoal2 = false);
						while (!isGoal && !isGoal2) {
							// The walk is abandoned as soon as another character claims the stall.
							if (main2.mensToiletsOwn [j] != -1) {
								break;
							}
							yield return null;
						}
						if (isGoal) {
							// The claim is written on arrival. A toilet02 stall puts the character
							// 0.2 units forward at height 0.24, standing; a wct stall puts it 0.2
							// units back at height 0.16, seated.
							main2.mensToiletsOwn [j] = no;
							wait = true;
							transform.position = main2.mensToilets [j].transform.position;
							transform.rotation = main2.mensToilets [j].transform.rotation;
							transform.Rotate (new Vector3 (0f, 180f, 0f));
							if (main2.mensToilets [j].name == "toilet02")
							{
                                transform.position += main2.mensToilets[j].transform.forward * 0.2f;
                                transform.position = getPosWithY(transform.position, 0.24f);
							}
							if (main2.mensToilets [j].name == "wct")
							{
                                transform.position -= main2.mensToilets[j].transform.forward * 0.2f;
								transform.position = getPosWithY (transform.position, 0.16f);
								anim.SetBool ("SitDown", true);
								isSitdown = true;
							}
							if (urine >= 20f) {
								// These two 3-second waits are not scaled by speed4.
								yield return new WaitForSeconds (3f);
								pointText ("-" + urine.ToString ("0"), Color.white);
								urine = 0f;
								playSound (main.se12);
								if (Main.English) {
									showTalkText ("很好");
								} else {
									showTalkText ("すっきり");
								}
								emotion += 10f;
								yield return new WaitForSeconds (3f);
								wait = false;
							}
							// The stall scan stops after any stall is reached, even if urine was
							// already below 20.
							break;
						}
					}
				}
				if (urine < 20f) {
					break;
				}
				speed = UnityEngine.Random.Range (1f, 2f);
				if (Main.English) {
					showTalkText ("快点");
				} else {
					showTalkText ("早く出ろー");
				}
			}
			state = 0;
			newGoalTanomu = true;
		}

		/// <summary>
		/// Library visit. Characters with clubNo 103 walk to wayPoints[12] and snap onto it. Others
		/// walk to wayPoints[0], give up on isGoal2, and then repeat wandering or chair sitting
		/// before returning to state 0.
		/// </summary>
		IEnumerator stateLibrary ()
		{
			if (Main.English) {
				showTalkText ("我要去\n图书馆.");
			} else {
				showTalkText ("図書室に行きます");
			}
			if (clubNo == 103) {
				goal = null;
				goalNo = -1;
				goalPos = main2.wayPoints [12].transform.position;
				calcPath ();
				isGoal = (isGoal2 = false);
				while (!isGoal && !isGoal2) {
					yield return null;
				}
				transform.position = main2.wayPoints [12].transform.position;
				transform.rotation = main2.wayPoints [12].transform.rotation;
			} else {
				goal = null;
				goalNo = -1;
				goalPos = main2.wayPoints [0].transform.position;
				calcPath ();
				isGoal = (isGoal2 = false);
				while (!isGoal && !isGoal2) {
					yield return null;
				}
				if (isGoal2) {
					state = 0;
					newGoalTanomu = true;
					yield break;
				}
				// Each pass continues unless a 0 to 9999 roll falls below 500, a 5% chance to
				// stop, so about 20 activities happen on average.
				while (UnityEngine.Random.Range (0, 10000) >= 500) {
					speed = UnityEngine.Random.Range (1f, 2f);
					// 80% of passes wander to getEscapePos(2f), and half of those show a line; the
					// other 20% look for a chair.
					if (UnityEngine.Random.Range (0, 10000) < 8000) {
						if (UnityEngine.Random.Range (0, 10000) < 5000) {
							if (Main.English) {
								showTalkText ("有好书吗?");
							} else {
								showTalkText ("なんかいい本\nないかなあ");
							}
						} else {
							showTalkText (string.Empty);
						}
						goal = null;
						goalNo = -1;
						goalPos = getEscapePos (2f);
						calcPath ();
						isGoal = (isGoal2 = false);
						while (!isGoal && !isGoal2) {
							yield return null;
						}
						yield return new WaitForSeconds (Random.Range (1f, 10f) / Main.speed4);
					} else {
						showTalkText (string.Empty);
						for (int i = 0; i < main2.libChairsOwn.Length; i++) {
							yield return null;
							// Takes the first chair marked -1, abandons it if someone claims it on
							// the way, sits 0.13 units forward for 10 to 25 seconds, and then
							// stands.
							if (main2.libChairsOwn [i] == -1) {
								goal = null;
								goalNo = -1;
								goalPos = main2.libChairs [i].transform.position;
								calcPath ();
								isGoal = (isGoal2 = false);
								while (!isGoal && !isGoal2) {
									if (main2.libChairsOwn [i] != -1) {
										break;
									}
									yield return null;
								}
								if (isGoal) {
									main2.libChairsOwn [i] = no;
									transform.position = main2.libChairs [i].transform.position;
									transform.rotation = main2.libChairs [i].transform.rotation;
									transform.position += main2.libChairs [i].transform.forward * 0.13f;
									anim.SetBool ("SitDown", true);
									isSitdown = true;
									yield return new WaitForSeconds (UnityEngine.Random.Range (10f, 25f) / Main.speed4);
									anim.SetBool ("SitDown", false);
									isSitdown = false;
									break;
								}
							}
						}
					}
				}
				showTalkText (string.Empty);
				state = 0;
				newGoalTanomu = true;
			}
		}

		/// <summary>
		/// Council-room version of the library routine, built around wayPoints[2]. The loop has no
		/// break, so after arrival the routine only ends by being stopped from outside.
		/// </summary>
		IEnumerator stateCouncil ()
		{
			if (Main.English) {
				showTalkText ("我会去\n议会.");
			} else {
				showTalkText ("生徒会室に行きます");
			}
			goal = null;
			goalNo = -1;
			goalPos = main2.wayPoints [2].transform.position;
			calcPath ();
			isGoal = (isGoal2 = false);
			while (!isGoal && !isGoal2) {
				yield return null;
			}
			if (isGoal2) {
				state = 0;
				newGoalTanomu = true;
				yield break;
			}
			while (true) {
				speed = UnityEngine.Random.Range (1f, 2f);
				// 80% of passes wander to getEscapePos(2f). The rest claim the first free council
				// chair in the same way as library chairs.
				if (UnityEngine.Random.Range (0, 10000) < 8000) {
					goal = null;
					goalNo = -1;
					goalPos = getEscapePos (2f);
					calcPath ();
					isGoal = (isGoal2 = false);
					while (!isGoal && !isGoal2) {
						yield return null;
					}
					yield return new WaitForSeconds (Random.Range (1f, 10f) / Main.speed4);
				} else {
					showTalkText (string.Empty);
					for (int i = 0; i < main2.CouncilChairsOwn.Length; i++) {
						yield return null;
						if (main2.CouncilChairsOwn [i] == -1) {
							goal = null;
							goalNo = -1;
							goalPos = main2.CouncilChairs [i].transform.position;
							calcPath ();
							isGoal = (isGoal2 = false);
							while (!isGoal && !isGoal2) {
								if (main2.CouncilChairsOwn [i] != -1) {
									break;
								}
								yield return null;
							}
							if (isGoal) {
								main2.CouncilChairsOwn [i] = no;
								transform.position = main2.CouncilChairs [i].transform.position;
								transform.rotation = main2.CouncilChairs [i].transform.rotation;
								transform.position += main2.CouncilChairs [i].transform.forward * 0.13f;
								anim.SetBool ("SitDown", true);
								isSitdown = true;
								yield return new WaitForSeconds (Random.Range (10f, 25f) / Main.speed4);
								anim.SetBool ("SitDown", false);
								isSitdown = false;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Beach routine. It walks to wayPoints[3], changes into a swimsuit for types 0 to 5, drops
		/// the bag, and then loops forever over random activities.
		/// </summary>
		IEnumerator stateSea ()
		{
			if (Main.English) {
				showTalkText ("我要去\n海边.");
			} else {
				showTalkText ("海に行きます");
			}
			speed = Random.Range (2.6f, 3.2f);
			yield return gotoPos (main2.wayPoints [3].transform.position);
			personalSpace ();
			if (type == 0) {
				if (Main.English) {
					showTalkText ("我换了游泳衣");
				} else {
					showTalkText ("水着にチェンジ");
				}
				if (sex == 0) {
					// Costume choice for type 0 with sex 0: model 1 always gets 32. Otherwise
					// there is a 40% chance of 3, and the rest roll Random.Range(32, 35), which
					// gives 32, 33 or 34, with 34 turned into 35.
					if (model == 1) {
						cosNo = 32;
					} else if (Random.Range (0, 10000) < 4000) {
						cosNo = 3;
					} else {
						cosNo = Random.Range (32, 35);
						if (cosNo == 34) {
							cosNo = 35;
						}
					}
				} else {
					cosNo = 1;
				}
				main.costumeEyeChange (no, cosNo, eyeColor, 0);
			}
			if (type >= 1 && type <= 5) {
				if (Main.English) {
					showTalkText ("我换了游泳衣");
				} else {
					showTalkText ("水着にチェンジ");
				}
				if (sex == 0) {
					cosNo = 34;
				} else {
					cosNo = 1;
				}
				main.costumeEyeChange (no, cosNo, eyeColor, 0);
			}
			dropBag ();
			speed = Random.Range (2f, 3f);
			yield return gotoPos(getEscapePos(5f));
			while (true) {
				// One roll from 0 to 9999 decides the activity. A position with z above -182 first
				// sends the character back to wayPoints[3]. Otherwise, with a lover, values below
				// 3500 mean a visit. Values below 1000, 1500, 2000, 2500 and 3000 select idle,
				// Seiza, Bath, Sleep2 and Sleep. For type 0, 9000 and up mean a chair. Anything
				// else is a wander.
				float cond = Random.Range (0, 10000);
				speed = Random.Range (1f, 2.5f);
				anim.SetBool ("Swim", false);
				if (transform.position.z > -182) {
					yield return gotoPos (main2.wayPoints [3].transform.position);
				} else if (lover >= 0 && cond < 3500) {
					goalNo = lover;
					if (Main.English) {
						showTalkText ("我爱某某某");
					} else {
						showTalkText ("好き");
					}
					calcPath ();
					isGoal = (isGoal2 = false);
					while (!isGoal && !isGoal2) {
						yield return null;
					}
					if (goalNo >= 0) {
						personalSpace ();
						LookAtNow (goalNo);
						// Greet has a 30% chance. Otherwise Greet2 has a 30% chance, which is
						// about 21% overall.
						if (Random.Range (0, 1000) < 300) {
							anim.SetTrigger ("Greet");
						} else if (Random.Range (0, 1000) < 300) {
							anim.SetTrigger ("Greet2");
						}
						yield return new WaitForSeconds (Random.Range (3f, 15f) / Main.speed4);
					}
				} else if (cond < 1000) {
					showTalkText (string.Empty);
					anim.SetFloat ("speed", 0f);
					this.wait = true;
					yield return new WaitForSeconds (Random.Range (5f, 30f) / Main.speed4);
					this.wait = false;
				} else if (cond < 1500) {
					showTalkText (string.Empty);
					this.isSitdown = true;
					anim.SetFloat ("speed", 0f);
					this.anim.CrossFade ("Seiza", 0f);
					this.wait = true;
					yield return new WaitForSeconds (Random.Range (30f, 60f) / Main.speed4);
					anim.CrossFade ("idle", 0f);
					this.isSitdown = false;
					this.wait = false;
				} else if (cond < 2000) {
					showTalkText (string.Empty);
					this.isSitdown = true;
					this.anim.SetBool ("Bath", true);
					this.wait = true;
					yield return new WaitForSeconds (Random.Range (30f, 60f) / Main.speed4);
					this.anim.SetBool ("Bath", false);
					this.isSitdown = false;
					this.wait = false;
				} else if (cond < 2500) {
					showTalkText (string.Empty);
					this.isSleep = true;
					anim.SetFloat ("speed", 0f);
					this.anim.CrossFade ("Sleep2", 0f);
					this.wait = true;
					yield return new WaitForSeconds (Random.Range (30f, 60f) / Main.speed4);
					this.anim.CrossFade ("idle", 0f);
					this.isSleep = false;
					this.wait = false;
				} else if (cond < 3000) {
					showTalkText (string.Empty);
					this.isSleep = true;
					this.anim.SetBool ("Sleep", true);
					this.wait = true;
					yield return new WaitForSeconds (Random.Range (30f, 60f) / Main.speed4);
					this.anim.SetBool ("Sleep", false);
					this.isSleep = false;
					this.wait = false;
				} else if (type == 0 && cond >= 9000) {
					bool free = false;
					// A first scan makes sure at least one chair is free. Up to 100 random picks,
					// one per frame, then look for a free one.
					for (int i = 0; i < main2.SeaChairsOwn.Length; i++) {
						if (main2.SeaChairsOwn [i] == -1) {
							free = true;
							break;
						}
					}
					if (free) {
						for (int i = 0; i < 100; i++) {
							int j = Random.Range (0, main2.SeaChairsOwn.Length);
							yield return null;
							if (main2.SeaChairsOwn [j] == -1) {
								this.speed = UnityEngine.Random.Range (2f, 2.5f);
								this.goal = null;
								this.goalNo = -1;
								this.goalPos = main2.SeaChairs [j].transform.position;
								this.calcPath ();
								this.isGoal = (this.isGoal2 = false);
								// The walk also ends if another character claims the chair first.
								while (!this.isGoal && !this.isGoal2 && main2.SeaChairsOwn [j] == -1) {
									yield return null;
								}
								if (main2.SeaChairsOwn [j] == -1 && !this.isGoal2) {
									if (!this.isGoal) {
										break;
									}
									main2.SeaChairsOwn [j] = no;
									this.transform.position = main2.SeaChairs [j].transform.position;
									this.transform.rotation = main2.SeaChairs [j].transform.rotation;
									this.isSitdown = true;
									this.wait = true;
									this.showTalkText (string.Empty);
									// Loungechairs lift the character 0.29 units, turn it 180
									// degrees and tilt it back. There is a 35% chance of the
									// Sleep2 pose with an 8-degree tilt; otherwise the Sleep pose
									// is used with 11 degrees.
									if (main2.SeaChairs [j].name == "loungeChair") {
										if (Random.Range (0, 10000) < 3500) {
											this.anim.SetFloat ("speed", 0f);
											this.anim.CrossFade ("Sleep2", 0f);
											this.transform.position += Vector3.up * 0.29f;
											this.transform.Rotate (Vector3.up * 180f);
											this.transform.Rotate (new Vector3 (1f, 0f, 0f) * 8f);
											yield return new WaitForSeconds (Random.Range (60f, 100f) / Main.speed4);
											this.anim.CrossFade ("idle", 0f);
										} else {
											this.anim.SetBool ("Sleep", true);
											this.transform.position += Vector3.up * 0.29f;
											this.transform.Rotate (Vector3.up * 180f);
											this.transform.Rotate (new Vector3 (1f, 0f, 0f) * 11f);
											yield return new WaitForSeconds (Random.Range (60f, 100f) / Main.speed4);
											this.anim.SetBool ("Sleep", false);
										}
									}
									if (main2.SeaChairs [j].name == "arbor_bench") {
										this.anim.SetBool ("SitDown", true);
										yield return new WaitForSeconds (Random.Range (60f, 100f) / Main.speed4);
									}
									this.isSitdown = false;
									this.wait = false;
									break;
								}
							}
						}
					}
				} else {
					// Every roll not caught by the branches above wanders to getEscapePos(5f).
					yield return gotoPos (getEscapePos (5f));
				}
			}
		}
	}
}
