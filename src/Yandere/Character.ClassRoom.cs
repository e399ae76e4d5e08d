/*
 * Coroutines that drive a character through class time and the trip home. Each walk calls calcPath
 * and then waits for the movement code to set isGoal (arrived) or isGoal2 (walk ended elsewhere,
 * retry). stateGotoClassRoom picks its behaviour from type. For type 0 it seats the character,
 * reserves the chair through chair.reserveNo, runs stateGetItemFromDesk, and then waits on the
 * shared Main.startStudy flag for its class. The type 1 branch sets that flag when it reaches the
 * goal named "Teacher". stateGoHome picks a target from no, walks there and drops any carried bag;
 * it then either hides the character or sets state and newGoalTanomu so a new goal is chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Types 3 and 5 loop over free-time goals forever, type 4 ends at once, and the other
		/// types walk to a goal; of these, type 1 may lecture and type 0 may sit down.
		/// </summary>
		private IEnumerator stateGotoClassRoom()
		{
			stackPoint = 0;
			if (type == 4)
			{
				// Type 4 only asks for a new goal: state 0 plus newGoalTanomu, and the coroutine
				// ends.
				state = 0;
				newGoalTanomu = true;
				yield break;
			}
			else if (type != 3)
			{
				if (type == 5)
				{
					// This loop has no exit, so the coroutine must be stopped from outside to
					// leave this state.
					while (true)
					{
						getFreeTimeGoal();
						calcPath();
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						// Both flags are cleared before waiting, so an arrival left over from the
						// previous path is not taken as reaching the new goal.
						isGoal = (isGoal2 = false);
						while (!isGoal && !isGoal2)
						{
							yield return null;
						}
						// isGoal2 means the goal was not reached; with speed4 = 1 it waits 3/1 + 1
						// = 4 s, then picks a new free-time goal.
						if (isGoal2)
						{
							yield return new WaitForSeconds(3f / Main.speed4 + 1f);
							continue;
						}
						else if ((bool)goal && goal.name.IndexOf("Chair") >= 0)
						{
							base.transform.position = goal.transform.position;
							base.transform.rotation = goal.transform.rotation;
							anim.SetBool("SitDown", true);
							isSitdown = true;
							yield return new WaitForSeconds(2f + 5f / Main.speed4);
						}
						yield return new WaitForSeconds(2f + 5f / Main.speed4);
					}
				}
				else
				{
					if (type <= 1 || type == 5)
					{
						if (Main.English)
						{
							showTalkText("My class starts soon.");
						}
						else
						{
							showTalkText("授業が始まる");
						}
					}
					anim.SetBool("SitDown", false);
					anim.SetBool("SitDown2", false);
					// Retries the path until it arrives, waiting 3/speed4 + 1 s after each failed
					// attempt.
					while (true)
					{
						calcPath();
						isGoal = (isGoal2 = false);
						while (!isGoal && !isGoal2)
						{
							yield return null;
						}
						if (isGoal)
						{
							break;
						}
						yield return new WaitForSeconds(3f / Main.speed4 + 1f);
					}
					showTalkText(string.Empty);
					if ((bool)goal)
					{
						base.transform.rotation = goal.transform.rotation;
					}
					// Only the first arrival at the "Teacher" goal starts the lesson.
					// getMyClassNo(no) is 1-based, so class 1 uses startStudy[0]. Setting the flag
					// releases the type 0 characters waiting further down.
					if (type == 1 && (bool)goal && isGoal && goal.name == "Teacher" && !Main.startStudy[getMyClassNo(no) - 1])
					{
						if (Main.English)
						{
							showTalkText("Let's start\n the class");
						}
						else
						{
							showTalkText("授業を始めます");
						}
						if ((bool)ob2)
						{
							ob2.SetActive(value: true);
						}
						Main.startStudy[getMyClassNo(no) - 1] = true;
						// In class 1, character 2 answers only when it is within 2 units of its
						// own desk.
						if (getMyClassNo(no) == 1 && Vector3.Distance(Main.ch[2].transform.position, getMyDesk(2).transform.position) <= 2f)
						{
							Main.chcc[2].anim.SetTrigger("Greet");
							if (Main.English)
							{
								Main.chcc[2].showTalkText("Yes,please.");
							}
							else
							{
								Main.chcc[2].showTalkText("お願いします");
							}
						}
						yield return new WaitForSeconds(2f + 3f / Main.speed4);
						// The lecture never ends. Each cycle turns 180°, steps 0.4 forward to the
						// board, then steps back and turns again, so position and facing return to
						// the start every time.
						while (true)
						{
							base.transform.Rotate(Vector3.up * 180f);
							base.transform.position += base.transform.forward * 0.4f;
							anim.SetBool("BlackBoard", true);
							// Half the time the line is "....", otherwise a random index is used
							// into teach or teachJ, so both arrays need the same length.
							if (Random.Range(0, 10000) < 5000)
							{
								if (Main.English)
								{
									showTalkText("....");
								}
								else
								{
									showTalkText("....");
								}
							}
							else
							{
								int num = Random.Range(0, teach.Length);
								if (Main.English)
								{
									showTalkText(teach[num]);
								}
								else
								{
									showTalkText(teachJ[num]);
								}
							}
							// Random.Range with ints gives 7 to 14, so at speed4 = 1 each phase
							// lasts 9 to 16 s.
							yield return new WaitForSeconds(2f + (float)Random.Range(7, 15) / Main.speed4);
							anim.SetBool("BlackBoard", false);
							base.transform.position -= base.transform.forward * 0.4f;
							base.transform.Rotate(Vector3.up * 180f);
							if (Main.English)
							{
								showTalkText("Do you understand?");
							}
							else
							{
								showTalkText("わかりましたか？");
							}
							yield return new WaitForSeconds(2f + (float)Random.Range(7, 15) / Main.speed4);
						}
					}
				}
			}
			else
			{
				while (true)
				{
					getFreeTimeGoal();
					calcPath();
					anim.SetBool("SitDown", false);
					anim.SetBool("SitDown2", false);
					isGoal = (isGoal2 = false);
					while (!isGoal && !isGoal2)
					{
						yield return null;
					}
					if (isGoal2)
					{
						yield return new WaitForSeconds(3f / Main.speed4 + 1f);
						continue;
					}
					else if ((bool)goal && goal.name.IndexOf("Chair") >= 0)
					{
						base.transform.position = goal.transform.position;
						base.transform.rotation = goal.transform.rotation;
						anim.SetBool("SitDown", true);
						isSitdown = true;
						yield return new WaitForSeconds(2f + 5f / Main.speed4);
					}
					yield return new WaitForSeconds(2f + 5f / Main.speed4);
				}
			}
			// Seating applies only to type 0 arriving at a goal whose name contains "Chair".
			if (type == 0 && (bool)goal && isGoal && goal.name.IndexOf("Chair") >= 0)
			{
				// Each bag name has its own local pose on the desk; the bag is parented to myDesk
				// and released from the hand (isItemHave2 = -1).
				if (type == 0 && holdItem2 != null && holdItem2.name == "bag")
				{
					holdItem2.transform.SetParent(myDesk.transform);
					holdItem2.transform.localPosition = new Vector3(0.39f, 0.055f, 0.0018f);
					holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
					holdItem2 = null;
					isItemHave2 = -1;
				}
				if (type == 0 && holdItem2 != null && holdItem2.name == "bag2")
				{
					holdItem2.transform.SetParent(myDesk.transform);
					holdItem2.transform.localPosition = new Vector3(0.3168f, 0.2237f, 0.004f);
					holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(-86.1f, 92.26f, -90.85f));
					holdItem2 = null;
					isItemHave2 = -1;
				}
				if (type == 0 && holdItem2 != null && holdItem2.name == "bag3")
				{
					holdItem2.transform.SetParent(myDesk.transform);
					holdItem2.transform.localPosition = new Vector3(0.368f, 0.379f, 0.004f);
					holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(-86.1f, 92.26f, -90.85f));
					holdItem2 = null;
					isItemHave2 = -1;
				}
				// The chair component is read from the goal's root, so the Chair goal can be a
				// child object of the chair.
				lastSittingChair = goal.transform.root.GetComponent<chair>();
				if (lastSittingChair != null)
				{
					// reserveNo -1 means the chair is free; claiming it before sitting stops a
					// second character from taking the same seat.
					if (lastSittingChair.reserveNo == -1)
					{
						lastSittingChair.reserveNo = no;
						// 70% SitDown, 30% SitDown2.
						if (Random.Range(0, 10000) < 7000)
						{
							anim.SetBool("SitDown", true);
						}
						else
						{
							anim.SetBool("SitDown2", true);
						}
						isSitdown = true;
						base.transform.position = goal.transform.root.transform.position + Vector3.up * 0.05f;
						base.transform.rotation = goal.transform.root.transform.rotation;
						NormalFace();
						yield return stateGetItemFromDesk();
					}
					else
					{
						// The chair is taken, so the character complains and turns to the occupant
						// whose no is stored in reserveNo. Only the Japanese text varies with
						// lover and sex.
						personalSpace();
						if (Main.English)
						{
							showTalkText("EXCUSE ME!!");
						}
						else if (lover == playerNo)
						{
							showTalkText("やあ");
						}
						else if (sex == 0)
						{
							showTalkText("どいてよ");
						}
						else
						{
							showTalkText("どけよ");
						}
						LookAtNow(lastSittingChair.reserveNo);
					}
				}
				// Polls every frame until this class starts, then stands, greets the nearest
				// teacher and sits again.
				if (!Main.startStudy[getMyClassNo(no) - 1])
				{
					while (!Main.startStudy[getMyClassNo(no) - 1])
					{
						yield return null;
					}
					base.transform.rotation = goal.transform.rotation;
					// When GetNearestTeacher returns -1, the greeting and reseat are skipped and
					// the character stays where it is.
					int ant = GetNearestTeacher();
					if (ant != -1)
					{
						LookAtTarget(ant);
						// The reservation is released while standing, so another character may
						// take the chair during the greeting; the branches below handle both
						// cases.
						if (lastSittingChair != null && lastSittingChair.reserveNo == no)
						{
							lastSittingChair.reserveNo = -1;
						}
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						while (isAnime("SitDown"))
						{
							yield return null;
						}
						LookAtNow(ant);
						anim.SetTrigger("Greet");
						if (Main.English)
						{
							showTalkText("Yes,please.");
						}
						else
						{
							showTalkText("お願いします");
						}
						if ((bool)ob1)
						{
							ob1.SetActive(value: true);
						}
						while (isAnime("Greet"))
						{
							yield return null;
						}
						// If the chair is still free, sit at once (60% SitDown); otherwise wait
						// each frame until reserveNo returns to -1, then sit and reserve it.
						if (lastSittingChair != null && lastSittingChair.reserveNo == -1)
						{
							if (Random.Range(0, 10000) < 6000)
							{
								anim.SetBool("SitDown", true);
							}
							else
							{
								anim.SetBool("SitDown2", true);
							}
							isSitdown = true;
							base.transform.rotation = goal.transform.root.transform.rotation;
							base.transform.position = goal.transform.root.transform.position;
							lastSittingChair.reserveNo = no;
						}
						else
						{
							while (lastSittingChair != null && lastSittingChair.reserveNo != -1)
							{
								yield return null;
							}
							if (Random.Range(0, 10000) < 6000)
							{
								anim.SetBool("SitDown", true);
							}
							else
							{
								anim.SetBool("SitDown2", true);
							}
							isSitdown = true;
							base.transform.rotation = goal.transform.root.transform.rotation;
							base.transform.position = goal.transform.root.transform.position;
							lastSittingChair.reserveNo = no;
						}
					}
				}
			}
			yield return new WaitForSeconds(3f / Main.speed4);
			showTalkText(string.Empty);
		}

		/// <summary>
		/// Runs once the character is seated. If the desk component holds an item, the character
		/// takes it, stands, thanks playerNo, and sits back down after 5 s. Nothing happens without
		/// myDesk, a desk component or an item.
		/// </summary>
		private IEnumerator stateGetItemFromDesk()
		{
			if ((bool)myDesk)
			{
				desk ds = myDesk.GetComponent<desk>();
				if ((bool)ds && (bool)ds.item)
				{
					yield return new WaitForSeconds(1f);
					if (Main.English)
					{
						showTalkText("Is there something\nin my desk?");
					}
					else
					{
						showTalkText("机になにか入ってる？");
					}
					yield return new WaitForSeconds(2f);
					// Any item already in hand is dropped first so holdItem can take the desk
					// item.
					if (holdItem != null)
					{
						ItemDrop();
					}
					holdItem = ds.item;
					itemEquipRightHand(holdItem);
					// Clearing the desk slot keeps the same item from being picked up again.
					ds.item = null;
					anim.SetBool("SitDown", false);
					anim.SetBool("SitDown2", false);
					while (isAnime("SitDown"))
					{
						yield return null;
					}
					anim.SetTrigger("Greet2");
					LookAtNow(playerNo);
					if (holdItem.name == "choco")
					{
						if (Main.English)
						{
							showTalkText(getLname(playerNo) + "\nchoco!\nThanks!");
						}
						else
						{
							showTalkText(getLname(playerNo) + "\nチョコ\nありがとう！");
						}
						// Integer Random.Range(20, 50) gives 20 to 49; doubled, the score is 40 to
						// 98. Other items send 20 to 49.
						float num = Random.Range(20, 50) * 2;
						sendEval0(playerNo, num);
						wow(true);
					}
					else
					{
						if (Main.English)
						{
							showTalkText(getLname(playerNo) + "\nThanks!");
						}
						else
						{
							showTalkText(getLname(playerNo) + "\nありがとう！");
						}
						float num2 = Random.Range(20, 50);
						sendEval0(playerNo, num2);
						// Picking up either time bomb sets its trigger.
						if (holdItem.name == "TimeBomb" || holdItem.name == "BigTimeBomb")
						{
							holdItem.GetComponent<TimeBomb>().trigger = true;
						}
					}
					LookAtNow(playerNo);
					yield return new WaitForSeconds(5f);
					anim.SetBool("SitDown", true);
					isSitdown = true;
					// Reuses goal from stateGotoClassRoom, so goal must still be the chair when
					// this runs.
					base.transform.position = goal.transform.root.transform.position + Vector3.up * 0.05f;
					base.transform.rotation = goal.transform.root.transform.rotation;
				}
			}
		}

		private IEnumerator stateGoHome()
		{
			// Types below 40 go home; any other type just asks for a new goal with state 0.
			if (type < 40)
			{
				stackPoint = 0;
				urine = 0f;
				emotion += 10f;
				// The goodbye is skipped when GetNearest returns -1. Otherwise it waits for the
				// greeting animation, then 2 to 4 s divided by speed4.
				int ant = GetNearest();
				if (ant != -1)
				{
					LookAtNow(ant);
					if (Main.English)
					{
						showTalkText("再见\0\0\0\0\0\0");
					}
					else
					{
						showTalkText("さようなら");
					}
					anim.SetTrigger("Greet2");
					while (isAnime("Greet2"))
					{
						yield return null;
					}
					yield return new WaitForSeconds(Random.Range(2f, 4f) / Main.speed4);
				}
				state = 13;
				// The target depends on no: 0, 1 and 3 use fixed points, 2 uses home, and 4 to 7
				// use the home of the OneRoom found under /OneRooms with the M, L or R prefix.
				if (no == 0)
				{
					goal = main.points[9];
				}
				else if (no == 1)
				{
					goal = main.points[11];
				}
				else if (no == 2)
				{
					goal = home;
				}
				else if (no == 3)
				{
					goal = main.points[16];
				}
				else if (no <= 7)
				{
					GameObject gameObject = GameObject.Find("/OneRooms/OneRoomM" + no);
					if (gameObject == null)
					{
						gameObject = GameObject.Find("/OneRooms/OneRoomL" + no);
					}
					if (gameObject == null)
					{
						gameObject = GameObject.Find("/OneRooms/OneRoomR" + no);
					}
					// One of the three OneRoom names must exist for this no, or gameObject is null
					// here.
					OneRoom component = gameObject.GetComponent<OneRoom>();
					goal = component.home;
				}
				else if (no >= 8 && no <= 27 && (bool)main.myHome[no - 8])
				{
					goal = null;
					goalPos = main.myHome[no - 8].position + main.myHome[no - 8].forward - main.myHome[no - 8].right * 4f;
					goalPos.y = 0f;
				}
				else if (Random.Range(0, 10000) < 5000)
				{
					goal = GameObject.Find("/WayPoint/Spawn");
				}
				else
				{
					goal = GameObject.Find("/WayPoint/Spawn2");
				}
				while (true)
				{
					goalNo = -1;
					calcPath();
					anim.SetBool("SitDown", false);
					anim.SetBool("SitDown2", false);
					// Waits for the sit-down animation to end before the walk starts.
					while (isAnime("SitDown"))
					{
						yield return null;
					}
					isGoal = (isGoal2 = false);
					while (!isGoal && !isGoal2)
					{
						float num = Vector3.Distance(base.transform.position, goalPos);
						// Within 10 units of goalPos the "home soon" line is shown every frame
						// until arrival.
						if (num < 10f)
						{
							if (Main.English)
							{
								showTalkText("my home soon");
							}
							else
							{
								showTalkText("もうすぐ家だ");
							}
						}
						yield return null;
					}
					if (isGoal)
					{
						break;
					}
					yield return new WaitForSeconds(Random.Range(2f, 4f) / Main.speed4);
				}
				if (Main.English)
				{
					showTalkText("I'm home.");
				}
				else
				{
					showTalkText("ただいま");
				}
				// The bag is unparented with physics turned back on, so it drops where the
				// character stands.
				if (type == 0 && holdItem2 != null && holdItem2.name == "bag")
				{
					holdItem2.transform.parent = null;
					holdItem2.GetComponent<Rigidbody>().isKinematic = false;
					holdItem2 = null;
					isItemHave2 = -1;
				}
				if (type == 0 && holdItem2 != null && holdItem2.name == "bag2")
				{
					holdItem2.transform.parent = null;
					holdItem2.GetComponent<Rigidbody>().isKinematic = false;
					holdItem2 = null;
					isItemHave2 = -1;
				}
				if (type == 0 && holdItem2 != null && holdItem2.name == "bag3")
				{
					holdItem2.transform.parent = null;
					holdItem2.GetComponent<Rigidbody>().isKinematic = false;
					holdItem2 = null;
					isItemHave2 = -1;
				}
				// For sex 0, costume 6 is applied and the routine waits 10/speed4 s.
				if (sex == 0)
				{
					main.costumeEyeChange(no, 6, eyeColor, 0);
					if (Main.English)
					{
						showTalkText("I change to the pajamas");
					}
					else
					{
						showTalkText("パジャマにチェンジ");
					}
					yield return new WaitForSeconds(10f / Main.speed4);
				}
				// no 8 and above leave the scene: isExit is set, and the renderers are hidden only
				// when skinRender exists. Lower no values set state 24 for 0 to 3 or 32 for 4 to
				// 7, and request a new goal.
				if (no >= 8)
				{
					isExit = true;
					if ((bool)skinRender)
					{
						skinRender.enabled = false;
						if ((bool)myHair)
						{
							myHair.enabled = false;
						}
						if ((bool)myHair2)
						{
							myHair2.enabled = false;
						}
						if ((bool)myHair3)
						{
							myHair3.enabled = false;
						}
						if ((bool)myMegane)
						{
							myMegane.enabled = false;
						}
						if (Baloon.active)
						{
							Baloon.SetActive(value: false);
						}
					}
				}
				else
				{
					if (no <= 3)
					{
						state = 24;
					}
					else
					{
						state = 32;
					}
					newGoalTanomu = true;
				}
			}
			else
			{
				newGoalTanomu = true;
				state = 0;
			}
		}
	}
}
