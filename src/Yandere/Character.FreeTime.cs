/*
 * Runs one character's free-time behaviour as a coroutine that picks a next step from the held
 * item, basement flag, day cycle, clock, `type`, `no`, `sex` and `clubNo`. Many branches just
 * store a new `state` number, raise `newGoalTanomu` or call `newGoal()`, and end. The rest walk
 * the character by setting `goal`/`goalPos`, calling `calcPath()`, clearing `isGoal` and
 * `isGoal2`, and polling them each frame. This method only clears those flags (apart from one
 * direct set), so outside code must raise them. Waits are divided by `Main.speed4`, so a larger
 * value shortens them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		IEnumerator stateFreeTime()
		{
			// The basement check runs before the ticket checks, so a character in the basement
			// never reaches the ticket states.
			if (inBasement)
			{
				state = 47;

				newGoalTanomu = true;

				yield break;
			}

			if (holdItem != null)
			{
				// Ticket items call `newGoal()` directly, where most other exits only raise
				// `newGoalTanomu`.
				if (holdItem.name == "HairTicket" || holdItem.name == "HairUndoTicket")
				{
					state = 54;

					newGoal();

					yield break;
				}
			}
			if (holdItem != null)
			{
				if (holdItem.name == "ClothTicket" || holdItem.name == "ClothUndoTicket")
				{
					state = 55;

					newGoal();

					yield break;
				}
			}

			// Applies on day-cycle values 0–4 once `datetime` is at least 64800, for types 0–5
			// except 4. Type 4 skips both this block and the weekend block.
			if (main.day % 7 < 5 && main.datetime >= 64800.0f && type <= 5 && type != 4)
			{
				// `k` is in 0–2999. For type 0 with no 5, values below 1500 return state 35.
				// Otherwise 1500–1999 give 40, 2000–2499 give 34, and 2500–2999 give 52. For
				// example, k = 2200 gives 34.
				int k = Random.Range(0, 3000);

				if(type == 0 && no == 5 && k < 1500)
				{
					state = 35;

					newGoalTanomu = true;

					yield break;
				}

				if(k < 2000)
				{
					state = 40;
				}
				else
				{
					// Uniform is restored only when `state` still holds 40 on entry to this
					// branch. Setting 40 in the other branch never triggers it.
					if(state == 40)
					{
						setSchoolUniform();

						if(Main.English)
						{
							showTalkText("I changed to uniform");
						}
						else
						{
							showTalkText("制服にチェンジ");
						}
					}

					if (k < 2500)
					{
						state = 34;
					}
					else
					{
						state = 52;
					}
				}

				newGoalTanomu = true;

				yield break;
			}

			// Day-cycle values 5 and 6 use the same split with no clock condition. Here three
			// student numbers can take the state 35 shortcut.
			if(main.day % 7 == 5 || main.day % 7 == 6)
			{
				if(type <= 5 && type != 4)
				{
					int k = Random.Range(0, 3000);

					if (type == 0)
					{
						if (no == 5 || no == 16 || no == 31)
						{
							if (k < 1500)
							{
								state = 35;

								newGoalTanomu = true;

								yield break;
							}
						}
					}

					if(k < 2000)
					{
						state = 40;
					}
					else
					{
						if(state == 40)
						{
							setSchoolUniform();

							if(Main.English)
							{
								showTalkText("I changed to uniform");
							}
							else
							{
								showTalkText("制服にチェンジ");
							}
						}

						if (k < 2500)
						{
							state = 34;
						}
						else
						{
							state = 52;
						}
					}

					newGoalTanomu = true;

					yield break;
				}
			}

			// These resets happen only on paths that get past the early exits above.
			stackPoint = 0;

			isCrouch = false;

			// This is a 1000-in-10000 (10%) roll, and it is checked only when money is at least
			// 150 and `hungry` is above 20. Types 45 and 47 are excluded.
			if (type != 45 && type != 47 && money >= 150 && hungry > 20.0f && Random.Range(0,10000)<1000)
			{
				state = 34;

				newGoalTanomu = true;

				yield break;
			}

			if (type == 44)
			{
				state = 54;

				newGoalTanomu = true;

				yield break;
			}

			// Type 47 has no random choice: no 68 always gets state 55, and every other number
			// gets 35.
			if(type == 47)
			{
				if(no == 68)
				{
					state = 55;

					newGoalTanomu = true;
				}
				else
				{
					state = 35;

					newGoalTanomu = true;
				}

				yield break;
			}

			if (type == 45)
			{
				while (true)
				{
					goal = null;

					goalNo = -1;

					// The two rolls are independent, so point 23 has a 10% chance, point 20 about
					// 9% (90% × 10%), and a nearby escape position the remaining 81%.
					if(Random.Range(0,1000)<100)
					{
						goalPos = main.points[23].transform.position;
					}
					else if(Random.Range(0,1000)<100)
					{
						goalPos = main.points[20].transform.position;
					}
					else
					{
						goalPos = getEscapePos(3.0f);
					}

					// When `main.caniOS()` is true, point 20 is replaced by an escape position,
					// leaving only point 23 or escape positions.
					if (main.caniOS() && goalPos == main.points[20].transform.position)
					{
						goalPos = getEscapePos(3.0f);
					}

					calcPath();

					isGoal2 = isGoal = false;

					while(!isGoal && !isGoal2)
					{
						// This is the only way out of the type-45 loop. A nonzero `state` ends the
						// coroutine.
						if(state != 0)
						{
							yield break;
						}

						yield return null;
					}

					if(isGoal)
					{
						// The pause happens only on `isGoal`. An `isGoal2` outcome picks a new
						// destination on the next pass without waiting.
						yield return new WaitForSeconds(Random.Range(5.0f,10.0f)/Main.speed4);
					}

					yield return null;
				}
			}

			// Type 41 walks to `main.points[0]` and waits only for `isGoal`, with no `state`
			// check, so it stays here until arrival.
			if (type == 41)
			{
				showTalkText("");

				goalNo = -1;

				goal = main.points[0];

				goalPos = goal.transform.position;

				calcPath();

				isGoal2 = isGoal = false;

				while(!isGoal)
				{
					yield return null;
				}

				// The snap-and-sit happens only if the goal object is named "shop". Otherwise the
				// coroutine simply ends.
				if (goal.name == "shop")
				{
					transform.position = goal.transform.position;

					transform.rotation = goal.transform.rotation;

					anim.SetBool("SitDown", true);

					isSitdown = true;
				}

				yield break;
			}

			if (type == 40)
			{
				while (true)
				{
					goal = null;

					goalNo = -1;

					goalPos = getEscapePos(10.0f);

					// Type 40 keeps retrying the same `goalPos` every 3–5 scaled seconds while
					// `isGoal2` ends the wait, and it leaves the inner loop only on `isGoal`.
					// There is no `state` check, so this loop never ends.
					while (true)
					{
						calcPath();

						isGoal2 = isGoal = false;

						while(!isGoal && !isGoal2)
						{
							yield return null;
						}

						if(isGoal)
						{
							break;
						}

						yield return new WaitForSeconds(Random.Range(3.0f,5.0f)/Main.speed4);
					}

					yield return new WaitForSeconds(Random.Range(5.0f,15.0f)/Main.speed4);
				}
			}

			if (type == 48 || type == 46)
			{
				state = 41;

				newGoalTanomu = true;

				yield break;
			}

			if (type == 49)
			{
				state = 42;

				newGoalTanomu = true;

				yield break;
			}

			// Types that reach this point idle for 1–4 scaled seconds. Then `isGoal` is forced
			// true and walking speed zeroed, so the character stands still before the next branch
			// clears the flags again.
			yield return new WaitForSeconds(Random.Range(1.0f,4.0f)/Main.speed4);

			isGoal = true;

			if (anim)
			{
				anim.SetFloat("speed", 0);
			}

			if (type == 4)
			{
				while (true)
				{
					getFreeTimeGoal();

					calcPath();

					// A goal named "nurse" keeps the current sit flags. Any other goal clears them
					// before the walk.
					if (goal && goal.name != "nurse")
					{
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
					}

					isGoal = isGoal2 = false;

					// If `isGoal2` ends a step, the character waits 10 scaled seconds, picks a new
					// free-time goal and keeps waiting.
					while(!isGoal)
					{
						yield return null;

						if (isGoal2)
						{
							yield return new WaitForSeconds(10.0f/Main.speed4);

							getFreeTimeGoal();

							calcPath();

							isGoal = isGoal2 = false;
						}
					}

					if (goal && goal.name == "nurse")
					{
						transform.position = goal.transform.position;

						transform.rotation = goal.transform.rotation;

						anim.SetBool("SitDown", true);

						isSitdown = true;
					}

					// Only the random part is scaled: with `speed4` = 2 this wait is 2 + 2.5…7.5 =
					// 4.5–9.5 seconds.
					yield return new WaitForSeconds(2.0f+Random.Range(5.0f,15.0f)/Main.speed4);
				}
			}

			if(type >= 1 && type <= 5)
			{
				if(type == 2)
				{
					goal = GameObject.Find("/School/shopChair");
				}
				else if(type == 3)
				{
					goal = GameObject.Find("/School/TeacherRoom/Chair (6)");
				}
				else if(type == 4)
				{
					goal = GameObject.Find("/WayPoint/nurse");
				}
				else if(type == 5)
				{
					goal = GameObject.Find("/School/TeacherRoom/Chair (7)");
				}
				else
				{
					// Type 1 picks a chair by offset 0–5 from `Main.TeacherStartNo`. Any other
					// `no` leaves `goal` at its previous value.
					if(no == Main.TeacherStartNo)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair");
					}
					if(no == Main.TeacherStartNo+1)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (1)");
					}
					if(no == Main.TeacherStartNo+2)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (2)");
					}
					if(no == Main.TeacherStartNo+3)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (3)");
					}
					if(no == Main.TeacherStartNo+4)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (4)");
					}
					if(no == Main.TeacherStartNo+5)
					{
						goal = GameObject.Find("/School/TeacherRoom/Chair (5)");
					}
				}
				
				calcPath();
				
				anim.SetBool("SitDown", false);
				anim.SetBool("SitDown2", false);
				anim.SetBool("typing", false);
				
				isGoal2 = isGoal = false;
				
				while(!isGoal && !isGoal2)
				{
					yield return null;
				}
				
				// `isGoal2` falls back to the character's own desk from `getMyDesk(no)` and walks
				// there instead.
				if(isGoal2)
				{
					goal = getMyDesk(no);
					
					calcPath();
					
					isGoal2 = isGoal = false;
					
					while(!isGoal && !isGoal2)
					{
						yield return null;
					}
				}
				
				// Seating requires arrival on `isGoal` and a goal name containing "Chair". It sets
				// `typing` rather than `SitDown`.
				if(isGoal && goal && goal.name.IndexOf("Chair") >= 0)
				{
					transform.position = goal.transform.position;
					
					transform.rotation = goal.transform.rotation;
					
					anim.SetBool("SitDown", false);
					anim.SetBool("SitDown2", false);
					anim.SetBool("typing", true);
					
					isSitdown = true;
				}

				// Types 1, 3 and 5 never leave this loop. Every 7–20 scaled seconds they re-snap
				// to the chair and may speak.
				if (type == 1 || type == 3 || type == 5)
				{
					while (true)
					{
						yield return new WaitForSeconds(Random.Range(7.0f,20.0f)/Main.speed4);

						if(isGoal && goal && goal.name.IndexOf("Chair") >= 0)
						{
							transform.position = goal.transform.position;
							
							transform.rotation = goal.transform.rotation;
							
							anim.SetBool("SitDown", false);
							anim.SetBool("SitDown2", false);
							anim.SetBool("typing", true);
							
							isSitdown = true;
						}

						int k2 = Random.Range(0, 10000);
						
						// `k2` is in 0–9999: 0–999 names the top student, 1000–1999 the lowest,
						// 2000–2999 a random club, and the rest clears the text.
						if(k2 < 2000)
						{
							// `iq` starts at 5, so only type-0 characters with `inteli` above 5
							// can be top. `iqMin` starts at 10000.
							float iq = 5.0f;
							
							float iqMin = 10000.0f;
							
							int mostInteliNo = -1;
							
							int minInteliNo = -1;
							
							// The loop runs over `Main.ch.Count` entries but reads `Main.chcc`, so
							// `chcc` must have at least that many entries. Null and dead entries
							// are skipped.
							for(int i = 0; i < Main.ch.Count; i++)
							{
								if(Main.chcc[i] == null)continue;
								
								if(Main.chcc[i].isDead)continue;
								
								if(Main.chcc[i].type != 0)continue;
								
								if(Main.chcc[i].inteli > iq)
								{
									iq = Main.chcc[i].inteli;
									
									mostInteliNo = i;
								}
								
								if(Main.chcc[i].inteli < iqMin)
								{
									iqMin = Main.chcc[i].inteli;
									
									minInteliNo = i;
								}
							}
							
							// If k2 is below 1000 but nobody beat 5, control falls to the `else
							// if` and the lowest student is named instead.
							if(k2 < 1000 && mostInteliNo >= 0)
							{
								if(Main.English)
								{
									showTalkText("The most excllent\n student is\n" + getName(mostInteliNo));
								}
								else
								{
									showTalkText("一番学力優秀なのは\n" + getName(mostInteliNo) + "さんですね");
								}
							}
							else if(minInteliNo >= 0)
							{
								if(Main.English)
								{
									showTalkText(getName(minInteliNo) + " is\nthe lowest\n academic ability.");
								}
								else
								{
									showTalkText("一番学力が低いのは\n" + getName(minInteliNo) + "さんですね");
								}
							}
						}
						else if(k2 < 3000)
						{
							// The index is drawn from `clubNameE`'s length but also used on
							// `clubNameJ`, so `clubNameJ` must be at least as long.
							int m = Random.Range(0,clubNameE.Length);
							
							if(Main.English)
							{
								showTalkText(clubNameE[m] + " club is\ndoing his best");
							}
							else
							{
								showTalkText(clubNameJ[m] + "部\nがんばってますよ");
							}
						}
						else
						{
							showTalkText("");
						}
					}
				}

				yield break;
			}

			// A sex-0 student not in uniform, judged by `isUniform(no)`, walks at speed 2 to a
			// point 0.5 units in front of locker `no+1`. If no such object exists, `Find` returns
			// null and the `transform` access throws. Afterwards the coroutine falls through to
			// the main loop below.
			if (type == 0 && sex == 0 && !isUniform(no))
			{
				goal = null;

				GameObject gow = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (no+1));

				goalPos = gow.transform.position + gow.transform.forward * 0.5f;

				calcPath();
				
				anim.SetBool("SitDown", false);
				anim.SetBool("SitDown2", false);
				
				isGoal2 = isGoal = false;
				
				speed = 2.0f;
				
				while(!isGoal)
				{
					yield return null;
				}
				
				LookAtNow(gow);
				
				GameObject gowd = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (no+1) + "/door");
				
				// This opens the door by turning it 90 degrees about its local Y axis and
				// offsetting it. The door is put back to its local origin and identity rotation
				// after the change.
				gowd.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
				
				gowd.transform.localPosition = new Vector3(0.015f, 0, 0.523f);
				
				// Only the 5 is scaled. With `speed4` = 5 the wait is 5/5 + 1 = 2 seconds.
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);

				// Costume 4 is applied with the current `eyeColor` before uniform, giving two
				// timed costume changes.
				cosNo = 4;

				main.costumeEyeChange(no, cosNo, eyeColor, 0);

				if(Main.English)
				{
					showTalkText("I changed to bath towel");
				}
				else
				{
					showTalkText("バスタオルにチェンジ");
				}

				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				
				setSchoolUniform();
				
				if(Main.English)
				{
					showTalkText("I changed to uniform");
				}
				else
				{
					showTalkText("制服にチェンジ");
				}

				gowd.transform.localPosition = Vector3.zero;
				
				gowd.transform.localRotation = Quaternion.identity;
			}

			if (type == 0 && sex == 1 && !isUniform(no))
			{
				goal = null;

				int lockerNo;

				// This maps student numbers to locker numbers: 2→1, 7→2, 14→3, 22→4, 30→5 and
				// 45→6, and every other number shares locker 7.
				if (no == 2)
				{
					lockerNo = 1;
				}
				else if (no == 7)
				{
					lockerNo = 2;
				}
				else if (no == 14)
				{
					lockerNo = 3;
				}
				else if (no == 22)
				{
					lockerNo = 4;
				}
				else if (no == 30)
				{
					lockerNo = 5;
				}
				else if (no == 45)
				{
					lockerNo = 6;
				}
				else
				{
					lockerNo = 7;
				}

				GameObject gomo = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + lockerNo);

				goalPos = gomo.transform.position + gomo.transform.forward * 0.5f;

				calcPath();
				
				anim.SetBool("SitDown", false);
				anim.SetBool("SitDown2", false);
				
				isGoal2 = isGoal = false;
				
				while(!isGoal)
				{
					yield return null;
				}
				
				LookAtNow(gomo);
				
				GameObject gomod = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + lockerNo + "/door");
				
				gomod.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
				
				gomod.transform.localPosition = new Vector3(0.015f, 0, 0.523f);
				
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				
				setSchoolUniform();
				
				if(Main.English)
				{
					showTalkText("I changed to uniform");
				}
				else
				{
					showTalkText("制服にチェンジ");
				}
				
				gomod.transform.localPosition = Vector3.zero;
				
				gomod.transform.localRotation = Quaternion.identity;
			}

			while (true)
			{
				// While `isCommunicate` holds, `emotion` rises by one per second of frame time.
				while(isCommunicate)
				{
					emotion += Time.deltaTime;
					
					yield return null;
				}

				if(clubNo == 103)
				{
					state = 38;
					
					newGoalTanomu = true;
					
					yield break;
				}

				// This is a 500-in-10000 (5%) roll checked on each pass, after the `clubNo` 103
				// case that always leaves.
				if(Random.Range(0, 10000) < 500)
				{
					state = 38;
					
					newGoalTanomu = true;
					
					yield break;
				}
				
				if(clubNo >= 100 && clubNo <= 102)
				{
					state = 39;
					
					newGoalTanomu = true;
					
					yield break;
				}
				
				getFreeTimeGoal();
				
				calcPath();
				
				anim.SetBool("SitDown", false);
				anim.SetBool("SitDown2", false);
				
				isGoal2 = isGoal = false;
				
				float asenagaTimer = 0;
				
				asenagaTimer = Random.Range(5.0f, 10.0f);
				
				while(!isGoal)
				{
					// A nonzero `state` set elsewhere ends the coroutine while walking.
					if(state != 0)
					{
						yield break;
					}
					
					yield return null;

					asenagaTimer -= Time.deltaTime;

					if (asenagaTimer <= 0)
					{
						asenagaTimer = Random.Range(5.0f, 10.0f);
					}

					if (isGoal2)
					{
						yield return new WaitForSeconds(10.0f/Main.speed4);

						getFreeTimeGoal();

						calcPath();

						isGoal2 = isGoal = false;
					}
				}
				
				if(goal && goal.name.IndexOf("Chair") >= 0)
				{
					// The own-desk case sits only if the chair component on the goal's root has
					// `reserveNo` −1. It claims that chair by storing `no` and sits at the root
					// transform. Unity then runs `stateGetItemFromDesk` to completion before this
					// loop continues.
					if(goal == getMyDesk(no))
					{
						lastSittingChair = goal.transform.root.GetComponent<chair>();
						
						if(lastSittingChair != null && lastSittingChair.reserveNo == -1)
						{
							lastSittingChair.reserveNo = no;
							
							transform.position = goal.transform.root.transform.position;
							
							transform.rotation = goal.transform.root.transform.rotation;
							
							anim.SetBool("SitDown", true);
							
							isSitdown = true;
							
							yield return new WaitForSeconds(Random.Range(3.0f,6.0f)/Main.speed4);

							yield return stateGetItemFromDesk();
						}
					}
					else
					{
						transform.position = goal.transform.position;
						
						transform.rotation = goal.transform.rotation;
						
						anim.SetBool("SitDown", true);
						
						isSitdown = true;
						
						// Other chairs add 15 emotion and hold the seat for 20–50 scaled seconds.
						updateSeat();
						
						emotion += 15.0f;
						
						float shabettuTimer = Random.Range(20.0f, 50.0f)/Main.speed4;
						
						if(Main.English)
						{
							showTalkText("It's fun");
						}
						else
						{
							showTalkText("楽しいね");
						}

						while(shabettuTimer > 0)
						{
							yield return null;
							
							shabettuTimer -= Time.deltaTime;
						}
					}

					// This extra 20-second break applies after either chair branch when `power` is
					// below 30.
					if(power < 30.0f)
					{
						if(Main.English)
						{
							showTalkText("I take a break");
						}
						else
						{
							showTalkText("休憩");
						}
						
						yield return new WaitForSeconds(20.0f/Main.speed4);
					}
				}
				else if(goal && goal.name.IndexOf("Toilet03") >= 0 && goal.transform.position == goalPos)
				{
					emotion += 15.0f;
					
					transform.rotation = goal.transform.rotation;
					
					transform.position += Random.Range(-0.1f, 0.1f) * transform.right;
					
					personalSpace();
					
					yield return new WaitForSeconds(Random.Range(10.0f, 30.0f)/Main.speed4);
				}
				else if(goal && goal.name.IndexOf("Bench") >= 0)
				{
					// The character claims the first `SeaChairs` slot matching the goal whose
					// owner index is negative. The `break` leaves only the for loop. If no slot is
					// free, nothing happens this pass.
					for(int i = 0; i < main2.SeaChairsOwn.Length; i++)
					{
						if(main2.SeaChairs[i] == goal && main2.SeaChairsOwn[i] < 0)
						{
							main2.SeaChairsOwn[i] = no;
							
							anim.SetFloat("speed", 0);
							
							anim.SetBool("Crouch", false);
							
							isCrouch = false;
							
							isSitdown = true;
							
							transform.position = goal.transform.position;
							
							transform.rotation = goal.transform.rotation;
							
							anim.SetBool("SitDown", true);
							
							float sitTimer = Random.Range(20.0f, 50.0f)/Main.speed4;
							
							while(sitTimer > 0)
							{
								yield return null;
								
								sitTimer -= Time.deltaTime;
							}
							
							break;
						}
					}
				}
				else
				{
					emotion += 10.0f;
					
					transform.position += Random.Range(-0.1f, 0.1f) * transform.right;
					
					personalSpace();
					
					// With a character as goal, the rolls give Greet 30%, Greet2 21% (70% × 30%)
					// and no gesture 49%.
					if(goalNo >= 0)
					{
						personalSpace();
						
						LookAtNow(goalNo);
						
						if(Random.Range(0,1000)<300)
						{
							anim.SetTrigger("Greet");
						}
						else if(Random.Range(0,1000)<300)
						{
							anim.SetTrigger("Greet2");
						}
					}
					
					yield return new WaitForSeconds(Random.Range(2.0f,5.0f)/Main.speed4);
				}

				// This frame yield keeps the loop from spinning without yielding when no branch
				// waited, such as a bench with no free slot.
				yield return null;
			}
		}
	}
}
