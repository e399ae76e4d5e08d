/*
 * Runs the school-day schedule by moving every character between phases. Each phase method sets
 * the shared state, and often timeSchedule and datetime. It then walks the parallel ch and chcc
 * lists, skipping null slots and usually types 40 and above, and gives each character a new goal
 * through newGoal0. Most phases first check whether state already holds their value, so a repeated
 * call does not hand out goals again. Index-based helpers turn a character number into a class
 * number and a seat, and the class, free-time and lunch logic use these to decide who goes where.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

namespace Yandere {
	public partial class Main : MonoBehaviour {

		/// <summary>
		/// Adds v to how every other eligible character rates character no2, then shows the total
		/// gained or lost above no2. The bounds check uses chcc[0].reputation's length as the size
		/// of every reputation array.
		/// </summary>
		public void setAllReputation(int no2, float v) {
			if(no2 >= chcc[0].reputation.Length) {
				return;
			}
			// al sums v once per character that was changed. For example, with three eligible
			// characters and v = -2, al is -6 and a red "-6eval" appears. The {0:f0} format rounds
			// al to no decimals.
			float al = 0;
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(i == no2) continue;
				if(chcc[i].type >= 40) continue;
				if(chcc[i].isDead) continue;
				chcc[i].reputation[no2] += v;
				al += v;
			}
			// If no character was eligible, or v is 0, al stays 0 and no text is shown.
			if(al > 0) {
				chcc[no2].pointText("+" + string.Format("{0:f0}", al) + "eval", Color.white);
			}
			if(al < 0) {
				chcc[no2].pointText(string.Format("{0:f0}", al) + "eval", Color.red);
			}
		}

		/// <summary>
		/// Chooses a target object for character no from the current state, then passes both to
		/// newGoal0. Any state not handled here gives a null target.
		/// </summary>
		public void setMyState(int no) {
			GameObject target = null;
			if(state == 12) {
				target = getMyDesk(no);
			} else if(state == 13) {
				target = home[no];
			} else if(state == 16 && chcc[no].type == 2) {
				target = GameObject.Find("/School/shopChair");
			} else if(state == 16) {
				target = GameObject.Find("/School/shop2");
			} else if(state == 11) {
				if(chcc[no].type == 2) {
					target = GameObject.Find("/School/shopChair");
				} else if(no < TeacherStartNo) {
					target = getMyDesk(no);
				} else if(chcc[no].type == 5) {
					target = GameObject.Find("/School/TeacherRoom/Chair (7)");
				} else if(no == TeacherStartNo) {
					target = GameObject.Find("/School/TeacherRoom/Chair");
				} else if(no == TeacherStartNo + 1) {
					target = GameObject.Find("/School/TeacherRoom/Chair (1)");
				} else if(no == TeacherStartNo + 2) {
					target = GameObject.Find("/School/TeacherRoom/Chair (2)");
				} else if(no == TeacherStartNo + 3) {
					target = GameObject.Find("/School/TeacherRoom/Chair (3)");
				} else if(no == TeacherStartNo + 4) {
					target = GameObject.Find("/School/TeacherRoom/Chair (4)");
				} else if(no == TeacherStartNo + 5) {
					target = GameObject.Find("/School/TeacherRoom/Chair (5)");
				} else if(no == TeacherStartNo + 7) {
					target = GameObject.Find("/School/TeacherRoom/Chair (6)");
				} else if(no == TeacherStartNo + 8) {
					target = GameObject.Find("/WayPoint/nurse");
				}
			}
			ch[no].GetComponent<Character>().newGoal0(state, target);
		}

		public void dropCoin(float value, Vector3 pos) {
			// Adds a random scatter to the drop point. Unity's float Random.Range accepts the
			// bounds in either order, so the vertical offset falls between 1 and 2.
			Vector3 pos2 = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(2.0f, 1.0f), UnityEngine.Random.Range(-0.5f, 0.5f));
			// The value picks the prefab. For example, 50 or less uses gameItems[39], 60 uses
			// gameItems[40], and 120 uses gameItems[41].
			if(value <= 50) {
				GameObject g3 = Instantiate(gameItems[39]) as GameObject;
				// Instantiate appends "(Clone)" to the name, so it is stripped to keep the
				// prefab's plain name.
				g3.name = g3.name.Replace("(Clone)", string.Empty);
				g3.transform.position = pos + pos2;
			} else if(value <= 90) {
				GameObject g4 = Instantiate(gameItems[40]) as GameObject;
				g4.name = g4.name.Replace("(Clone)", string.Empty);
				g4.transform.position = pos + pos2;
			} else {
				GameObject g5 = Instantiate(gameItems[41]) as GameObject;//千円
				g5.name = g5.name.Replace("(Clone)", string.Empty);
				g5.transform.position = pos + pos2;
			}
		}

		/// <summary>
		/// Gives each character with type 4 or less a day-off activity. Types 2 and 4 are sent to
		/// goal 0, and the rest are tested against a chain of random activities.
		/// </summary>
		void holiday() {
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				Character ccc = ch[i].GetComponent<Character>();
				if(ccc.type > 4) continue;
				if(ccc.type == 2 || ccc.type == 4) {
					chcc[i].newGoal0(0, null);
				} else {
					// Dead or exited characters, and those in state 3 or 4, keep their current
					// goal.
					if(ccc.isDead) continue;
					if(ccc.isExit) continue;
					if(ccc.state == 4) continue;
					if(ccc.state == 3) continue;
					// Only type 0 characters with a club number from 1 to 99 can get club
					// activity, with a 40% chance. After that, each later branch makes its own
					// fresh 15% draw, so the chance falls further down the chain. If a character
					// reaches the end without a pick and is not already in state 40, it goes to
					// town.
					if(chcc[i].type == 0 && chcc[i].clubNo >= 1 && chcc[i].clubNo < 100 && chcc[i].state != 5 && Random.Range(0, 10000) < 4000) {
						// Before any of the non-town activities, a character in state 40 is first
						// changed back into school uniform.
						if(chcc[i].state == 40) { chcc[i].setSchoolUniform(); //制服にチェンジ
							if(English) {
								chcc[i].showTalkText("我换了制服");
							} else {
								chcc[i].showTalkText("制服にチェンジ");
							}
						}
						chcc[i].newGoal0(5, null); //部活
					} else if(chcc[i].state != 52 && Random.Range(0, 10000) < 1500) {// 本屋
						if(chcc[i].state == 40) { chcc[i].setSchoolUniform(); //制服にチェンジ
							if(English) {
								chcc[i].showTalkText("我换了制服");
							} else {
								chcc[i].showTalkText("制服にチェンジ");
							}
						}
						chcc[i].newGoal0(52, null);
					} else if(chcc[i].state != 34 && Random.Range(0, 10000) < 1500) {//ボーリング
						if(chcc[i].state == 40) { chcc[i].setSchoolUniform(); //制服にチェンジ
							if(English) {
								chcc[i].showTalkText("我换了制服");
							} else {
								chcc[i].showTalkText("制服にチェンジ");
							}
						}
						chcc[i].newGoal0(34, null);
					} else if(chcc[i].state != 38 && Random.Range(0, 10000) < 1500) {//ゲームセンター
						if(chcc[i].state == 40) { chcc[i].setSchoolUniform(); //制服にチェンジ
							if(English) {
								chcc[i].showTalkText("我换了制服");
							} else {
								chcc[i].showTalkText("制服にチェンジ");
							}
						}
						chcc[i].newGoal0(38, null);
					} else if(chcc[i].state != 40) {//街
						chcc[i].newGoal0(40, null);
					}
				}
			}
		}

		/// <summary>
		/// Starts the school day. It resets the schedule counters and then revives, resets and
		/// sends each character to their morning goal.
		/// </summary>
		void GotoSchool() {
			if(state == 12) return;
			Debug.Log("main Goto School");
			for(int j = 0; j < startStudy.Length; j++) {
				startStudy[j] = false;
			}
			timeSchedule = 0;
			datetime = 25200.0f;
			state = 12;
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				Character kkk = chcc[i];
				// Types 44, 49, 46 and 48 are sent to fixed goals, and only if they are not
				// already in them. This avoids restarting a goal that is in progress.
				if(kkk.type == 44) {
					if(kkk.state != 54) {
						kkk.newGoal0(54, null);
					}
				} else if(kkk.type == 49) {
					if(kkk.state != 42) {
						kkk.newGoal0(42, null);
					}
				} else if(kkk.type == 46 || kkk.type == 48) {
					if(kkk.state != 41) {
						kkk.newGoal0(41, null);
					}
				} else {
					if(kkk.type >= 40) continue;
					// An exited character has its ragdoll restored if its rigidbody is simulating.
					// Any renderer, animator or balloon that was hidden is switched back on.
					if(chcc[i].isExit) {
						chcc[i].isExit = false;
						if(chcc[i].rb && !chcc[i].rb.isKinematic) {
							chcc[i].restoreRagDoll(i, true, true);
						}
						if(chcc[i].anim && !chcc[i].anim.enabled) chcc[i].anim.enabled = true;
						if(chcc[i].skinRender && !chcc[i].skinRender.enabled) chcc[i].skinRender.enabled = true;
						if(chcc[i].myHair && !chcc[i].myHair.enabled) chcc[i].myHair.enabled = true;
						if(chcc[i].myHair2 && !chcc[i].myHair2.enabled) chcc[i].myHair2.enabled = true;
						if(chcc[i].myHair3 && !chcc[i].myHair3.enabled) chcc[i].myHair3.enabled = true;
						if(chcc[i].myMegane && !chcc[i].myMegane.enabled) chcc[i].myMegane.enabled = true;
						if(chcc[i].Baloon && !chcc[i].Baloon.active) chcc[i].Baloon.SetActive(true);
						if(chcc[i].isArmBand && chcc[i].armBand && !chcc[i].armBand.enabled) chcc[i].armBand.enabled = true;
					}
					// Type 51 is switched back to a staff type based on the index slot. Slots from
					// TeacherStartNo up to classMax are set to 1, the next three slots to 2, 3 and
					// 4, and index 64 to 5. This runs before the type-5-or-lower checks below, so
					// a switched character also gets its shoes reset and can be revived.
					if(i >= TeacherStartNo && i < TeacherStartNo + classMax) {
						if(kkk.type == 51) kkk.type = 1;
					}
					if(i == TeacherStartNo + classMax) {
						if(kkk.type == 51) kkk.type = 2;
					}
					if(i == TeacherStartNo + classMax + 1) {
						if(kkk.type == 51) kkk.type = 3;
					}
					if(i == TeacherStartNo + classMax + 2) {
						if(kkk.type == 51) kkk.type = 4;
					}
					if(i == 64) {//水着屋
						if(kkk.type == 51) kkk.type = 5;
					}
					if(kkk.type <= 5) {
						kkk.shoes = 0;
					}
					// A dead staff member of type 1 to 5 is rebuilt. It reappears at Spawn or
					// Spawn2 with a 50/50 chance, with navigation and animation turned back on.
					if(kkk.type >= 1 && kkk.type <= 5 && kkk.isDead) { //教師
						kkk.restoreRagDoll(i, true, true);
						setupHair(i, chcc[i].hairNo, chcc[i].rev, chcc[i].hairColor, chcc[i].eyeColor, chcc[i].megane, chcc[i].cosNo);
						if(Random.Range(0, 10000) < 5000) {
							kkk.transform.position = Spawn.transform.position;
						} else {
							kkk.transform.position = Spawn2.transform.position;
						}
						kkk.transform.rotation = Quaternion.identity;
						kkk.agent.enabled = true;
						kkk.agent.updatePosition = true;
						kkk.agent.updateRotation = true;
						kkk.isDead = false;
						kkk.isExit = false;
						kkk.anim.enabled = true;
						kkk.isGoal = kkk.isGoal2 = false;
						kkk.state = 7;
					}
					kkk.isCrouch = false;
					kkk.freeze = false;
					kkk.sleep = false;
					kkk.wait = false;
					kkk.isIced = false;
					kkk.isRocked = false;
					costumeEyeChange(i, kkk.cosNo, kkk.eyeColor, 0);
					if(kkk.skinRender) kkk.skinRender.enabled = true;
					if(kkk.myHair) kkk.myHair.enabled = true;
					if(kkk.myHair2) kkk.myHair2.enabled = true;
					if(kkk.myHair3) kkk.myHair3.enabled = true;
					if(kkk.myMegane) kkk.myMegane.enabled = true;
					if(kkk.anim) {
						kkk.anim.SetFloat("speed", 0);
						kkk.anim.SetBool("SitDown", false);
						kkk.anim.SetBool("Crouch", false);
						kkk.anim.SetBool("APPREHENDED", false);
					}
					kkk.power = 100;
					kkk.hp = kkk.hpMax;
					// Money is only raised to a floor of 1500. Larger amounts are kept.
					if(kkk.money < 1500) {
						kkk.money = 1500;
					}
					kkk.newGoal0(7, null);
				}
			}
		}
		/// <summary>
		/// Moves to free time, state 14. It does nothing if the state is already 14 or is 0.
		/// </summary>
		void FreeTime() {
			if(state == 14) return;
			if(state == 0) return;
			for(int j = 0; j < startStudy.Length; j++) {
				startStudy[j] = false;
			}
			goalKeeperNo = -1;
			state = 14;
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				// Index 62 is handled on its own. If it still has a taikuNo, that is cleared and
				// it returns to goal 0.
				if(i == 62 && chcc[i].taikuNo != 0) {
					chcc[i].taikuNo = 0;
					chcc[i].newGoal0(0, null);
				} else if(chcc[i].type == 48 || chcc[i].type == 46) {
					chcc[i].newGoal0(41, null);
				} else if(chcc[i].type < 40) {
					// When not in Auto mode, a player standing within 2 units of their desk earns
					// 5 intelligence and mission 1, plus mission 24 once intelligence reaches 100.
					// The player's goal is not changed.
					if(!Auto && i == playerNo && Vector3.Distance(ch[i].transform.position, getMyDesk(i).transform.position) <= 2) {
						chcc[i].pointText("+5 智力", Color.white);
						chcc[i].inteli += 5;
						SetMissionComplete(1);
						if(chcc[i].inteli >= 100) {
							SetMissionComplete(24);
						}
					} else if(chcc[i].taikuNo != 0) {
						chcc[i].taikuNo = 0;
						chcc[i].newGoal0(0, null);
					} else if(chcc[i].state == 11 && chcc[i].type >= 0 && chcc[i].type <= 5) {
						chcc[i].newGoal0(state, null);
					}
				}
			}
		}
		/// <summary>
		/// The early returns include the class-activity states that TaikuClass assigns to teachers,
		/// plus 0 and 15 itself. This keeps club time from starting while the state equals any of
		/// them.
		/// </summary>
		void ClubTime() { //部活時間
			if(state == 0) return;
			if(state == 9) return;
			if(state == 10) return;
			if(state == 23) return;
			if(state == 25) return;
			if(state == 29) return;
			if(state == 45) return;
			if(state == 46) return;
			if(state == 43) return;
			if(state == 44) return;
			if(state == 15) return;


			for(int j = 0; j < startStudy.Length; j++) {
				startStudy[j] = false;
			}
			goalKeeperNo = -1;
			playSound(se);
			// These timeSchedule and datetime values match the ones CleanSchool sets.
			timeSchedule = 8;
			datetime = 52200.0f;
			state = 15;

			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				// Characters in state 1, 3 or 4 are left alone. A player near their desk gets the
				// intelligence bonus here, but no mission.
				if(chcc[i].type < 40 && chcc[i].state != 4 && chcc[i].state != 3 && chcc[i].state != 1) {
					if(!Auto && i == playerNo && Vector3.Distance(ch[i].transform.position, getMyDesk(i).transform.position) <= 2) {
						chcc[i].pointText("+5 智力", Color.white);
						chcc[i].inteli += 5;
					} else if(chcc[i].type >= 0 && chcc[i].type <= 5) {
						chcc[i].newGoal0(state, null);
					}
				}
			}
		}

		/// <summary>
		/// Announces and starts a special lesson for one class. classNo is zero-based, while
		/// getMyClassNo is one-based, so the code compares against classNo + 1. For example,
		/// classNo 2 is shown as class 3 and matches the characters for which getMyClassNo returns
		/// 3.
		/// </summary>
		void TaikuClass(int classNo, int taikuNo) {
			string taikuName = string.Empty;
			// A taikuNo outside 1 to 10 leaves taikuName empty.
			if(English) {
				if(taikuNo == 1) {
					taikuName = "网球";
				}
				if(taikuNo == 2) {
					taikuName = "游泳";
				}
				if(taikuNo == 3) {
					taikuName = "游戏";
				}
				if(taikuNo == 4) {
					taikuName = "空手道";
				}
				if(taikuNo == 5) {
					taikuName = "篮球";
				}
				if(taikuNo == 6) {
					taikuName = "园艺";
				}
				if(taikuNo == 7) {
					taikuName = "音乐";
				}
				if(taikuNo == 8) {
					taikuName = "烹饪";
				}
				if(taikuNo == 9) {
					taikuName = "足球";
				}
				if(taikuNo == 10) {
					taikuName = "茶道";
				}
			} else {
				if(taikuNo == 1) {
					taikuName = "テニス";
				}
				if(taikuNo == 2) {
					taikuName = "水泳";
				}
				if(taikuNo == 3) {
					taikuName = "ゲーム";
				}
				if(taikuNo == 4) {
					taikuName = "空手";
				}
				if(taikuNo == 5) {
					taikuName = "バスケット";
				}
				if(taikuNo == 6) {
					taikuName = "園芸";
				}
				if(taikuNo == 7) {
					taikuName = "音楽";
				}
				if(taikuNo == 8) {
					taikuName = "調理";
				}
				if(taikuNo == 9) {
					taikuName = "サッカー";
				}
				if(taikuNo == 10) {
					taikuName = "茶道";
				}
			}
			if(English) {
				chcc[2].showMessage("班级#" + (classNo + 1) + ": 下一个是 " + taikuName);
			} else {
				chcc[2].showMessage((classNo + 1) + "組は" + taikuName + "の授業です");
			}
			startStudy[classNo] = false;
			int v1 = 0;
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) continue; //部活
				// Students of the class are given the lesson number and goal 5. For lesson 10,
				// they are also numbered 0, 1, 2 and so on in list order.
				if(chcc[i].type == 0 && classNo + 1 == getMyClassNo(i) && chcc[i].state != 5) {
					if(taikuNo == 10) {
						chcc[i].mySadohNo = v1++;
					}
					chcc[i].taikuNo = taikuNo;
					chcc[i].newGoal0(5, null);
				} else if(chcc[i].type == 1 && classNo + 1 == getMyClassNo(i)) {
					// The lesson number is mapped to the teacher's activity state. Lesson 10 has
					// no entry here and stays 0, and the teacher is only redirected if both the
					// state and the lesson number differ.
					int newState = 0;
					if(taikuNo == 1) {
						newState = 9;
					}
					if(taikuNo == 2) {
						newState = 10;
					}
					if(taikuNo == 3) {
						newState = 23;
					}
					if(taikuNo == 4) {
						newState = 25;
					}
					if(taikuNo == 5) {
						newState = 29;
					}
					if(taikuNo == 6) {
						newState = 46;
					}
					if(taikuNo == 7) {
						newState = 43;
					}
					if(taikuNo == 8) {
						newState = 45;
					}
					if(taikuNo == 9) {
						newState = 44;
					}
					if(chcc[i].state != newState && chcc[i].taikuNo != taikuNo) {
						chcc[i].taikuNo = taikuNo;
						chcc[i].newGoal0(newState, null);
					}
				}
			}
			// For lesson 10, character 62 takes the lead with mySadohNo -1 and goal 53.
			if(taikuNo == 10) { //茶道
				chcc[62].mySadohNo = -1;
				chcc[62].taikuNo = taikuNo;
				chcc[62].newGoal0(53, null);
			}
		}
		/// <summary>
		/// Sends character types 0 and 4, except those with sex 1 and those in state 3 or 4, to
		/// state 31.
		/// </summary>
		void physicalMeasure() { //身体測定
			if(state == 31) return;
			if(English) {
				chcc[2].showMessage("物理测量");
			} else {
				chcc[2].showMessage("これより身体測定が行われます");
			}
			for(int j = 0; j < startStudy.Length; j++) {
				startStudy[j] = false;
			}
			playSound(se);
			state = 31;
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type != 0 && chcc[i].type != 4) {
					continue;
				}
				if(chcc[i].sex == 1) continue;
				if(chcc[i].state == 4) continue;
				if(chcc[i].state == 3) continue;
				chcc[i].newGoal0(state, null);
			}
		}
		/// <summary>
		/// Sends every character below type 40, apart from type 2 and those in state 3 or 4, to
		/// state 30.
		/// </summary>
		void AllSchoolMeetings() { //全校集会
			if(state == 30) return;
			if(English) {
				chcc[2].showMessage("所有的学校会议");
			} else {
				chcc[2].showMessage("これより全校集会が行われます");
			}
			for(int j = 0; j < startStudy.Length; j++) {
				startStudy[j] = false;
			}
			playSound(se);
			state = 30;
			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) {
					continue;
				}
				if(chcc[i].type == 2) {
					continue;
				}
				if(chcc[i].state == 4) continue;
				if(chcc[i].state == 3) continue;
				chcc[i].newGoal0(state, null);
			}
		}

		/// <summary>
		/// Starts a class period. timeSchedule 3 can instead become an assembly (20%), and
		/// timeSchedule 4 a physical measurement (15%).
		/// </summary>
		void GotoClassRoom() { //授業
			if(state == 31) return;
			if(state == 30) return;
			if(state == 11) return;
			Debug.Log("main Goto Class");
			if(timeSchedule == 3 && Random.Range(0, 10000) < 2000) {
				AllSchoolMeetings();
				return;
			}
			if(timeSchedule == 4 && Random.Range(0, 10000) < 1500) {
				physicalMeasure();
				return;
			}
			for(int j = 0; j < startStudy.Length; j++) {
				startStudy[j] = false;
			}
			playSound(se);
			// Integer Random.Range leaves out the upper bound, so classNo is 0 to 5 and taikuNo is
			// 1 to 10. Turning 3 into 2 makes lesson 2 twice as likely as the others, and 3 never
			// happens.
			int classNo = Random.Range(0, 6);
			int taikuNo = Random.Range(1, 11);
			if(taikuNo == 3) taikuNo = 2;		
			if(taikuNo > 10) taikuNo = 10;
			if(classNo >= 6) classNo = 5;
			// TaikuClass runs first so its goals are in place. The loop below skips the selected
			// class's students and teachers so those goals are not overwritten.
			TaikuClass(classNo, taikuNo);
			state = 11;

			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type == 48 || chcc[i].type == 46) {
					chcc[i].newGoal0(41, null); //保健室
				} else {
					if(chcc[i].type >= 40) continue;
					if(chcc[i].state == 3) continue;
					if(chcc[i].state == 4) continue;
					if(chcc[i].state == 1) continue;

					if(chcc[i].type == 0 && classNo + 1 == getMyClassNo(i)) {
						continue;
					} else if(chcc[i].type == 1 && classNo + 1 == getMyClassNo(i)) {
						continue;
					}
					// Everyone else has their lesson number cleared and is sent to their own seat
					// with state 11.
					chcc[i].taikuNo = 0;
					chcc[i].newGoal0(state, getMyDesk(i));
				}
			}
		}
		/// <summary>
		/// Starts lunch, state 16. Type 2 only speaks, while the others head for the shop.
		/// </summary>
		void lunchTime() {
			if(state == 16) return;
			playSound(se);
			timeSchedule = 5;
			datetime = 41400.0f;
			state = 16; //昼休み

			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) {
					continue;
				}
				if(chcc[i].type == 2) { //売店
					if(English) {
						chcc[i].showTalkText("我会很忙的!");
					} else {
						chcc[i].showTalkText("忙しくなるわよ");
					}
				} else {
					// taikuNo is cleared before the skip checks, so characters in state 3, 4 or 17
					// also lose their lesson number.
					chcc[i].taikuNo = 0;
					if(chcc[i].state == 4) continue;
					if(chcc[i].state == 3) continue;
					if(chcc[i].state == 17) continue;
					chcc[i].newGoal0(state, GameObject.Find("/School/shop2"));
				}
			}
		}
		/// <summary>
		/// Sends every character below type 40 to goal 8, whatever they are doing, but leaves the
		/// state unchanged.
		/// </summary>
		void AfterSchool() {
			timeSchedule = 10;
			datetime = 64800.0f;
			playSound(se);

			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) continue; //部活
				chcc[i].newGoal0(8, null); //放課後
			}
		}
		/// <summary>
		/// Sets state 13 and sends every character below type 40 home, changing them out of town
		/// clothes first.
		/// </summary>
		void AfterSchool2() {//部活が終わる
			timeSchedule = 11;
			datetime = 68400.0f;
			state = 13;

			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) continue; //部活
				if(chcc[i].state == 40) { chcc[i].setSchoolUniform(); //制服にチェンジ
					if(English) {
						chcc[i].showTalkText("我换上了制服");
					} else {
						chcc[i].showTalkText("制服にチェンジ");
					}
				}
				chcc[i].newGoal0(13, null); //家に帰る
			}
		}
		/// <summary>
		/// Starts cleaning time, state 50, and gives every character below type 40 goal 50.
		/// </summary>
		void CleanSchool() {
			if(state == 50) return;

			timeSchedule = 8;
			datetime = 52200.0f;
			playSound(se);
			state = 50; //掃除時間

			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) continue; //部活
				chcc[i].newGoal0(50, null);
			}
		}

		void checkAfterSchool() {
			// Only outside the datetime window from 25200 up to 72000 does this send living,
			// present characters who are idle (state 0) or in town (state 40) home.
			if(datetime >= 25200.0 && datetime < 72000.0f) return;


			for(int i = 0; i < ch.Count; i++) {
				if(ch[i] == null) continue;
				if(chcc[i].type >= 40) continue; //部活
				if(chcc[i].isDead) continue;
				if(chcc[i].isExit) continue;
				if(chcc[i].state == 0) {
					chcc[i].newGoal0(13, null); //家に帰る
				}
				if(chcc[i].state == 40) { //街
					chcc[i].newGoal0(13, null); //家に帰る
				}
			}
		}

		/// <summary>
		/// playBGM replaces and loops the clip on the main source. playSound uses PlayOneShot,
		/// which plays over that clip without replacing it.
		/// </summary>
		public void playBGM(AudioClip au) {
			audioSource.loop = true;
			audioSource.clip = au;
			audioSource.Play();
		}
		public void playSound(AudioClip au) {
			audioSource.PlayOneShot(au);
		}
		/// <summary>
		/// The second source holds its own looping clip, which stopSound2 stops on its own.
		/// </summary>
		public void playSoundLoop2(AudioClip au) {
			audioSource2.loop = true;
			audioSource2.clip = au;
			audioSource2.Play();
		}
		public void stopSound2() {
			audioSource2.Stop();
		}

		/// <summary>
		/// Type 5 gets class 7. The six teacher slots after TeacherStartNo map to classes 1 to 6,
		/// and these checks run before the student ranges. Other indexes fall into blocks of
		/// classStudentMax. For example, if classStudentMax were 5, index 12 would give class 3,
		/// and anything at 25 or above would give 6.
		/// </summary>
		public int getMyClassNo(int no2) {
			if(chcc[no2].type == 5) {//水着屋
				return 7;
			}
			if(no2 == TeacherStartNo) {
				return 1;
			}
			if(no2 == TeacherStartNo + 1) {
				return 2;
			}
			if(no2 == TeacherStartNo + 2) {
				return 3;
			}
			if(no2 == TeacherStartNo + 3) {
				return 4;
			}
			if(no2 == TeacherStartNo + 4) {
				return 5;
			}
			if(no2 == TeacherStartNo + 5) {
				return 6;
			}
			if(no2 < classStudentMax) {
				return 1;
			}
			if(no2 < classStudentMax * 2) {
				return 2;
			}
			if(no2 < classStudentMax * 3) {
				return 3;
			}
			if(no2 < classStudentMax * 4) {
				return 4;
			}
			if(no2 < classStudentMax * 5) {
				return 5;
			}
			return 6;
		}

		/// <summary>
		/// Returns the seat for a character. Staff types 2 to 5 are checked first, then the six
		/// teacher slots map to their classroom's teacher spot, and other indexes use studentChair
		/// by index. An index outside studentChair returns null.
		/// </summary>
		public GameObject getMyDesk(int no) { //教壇の場所
			if(chcc[no].type == 2) {
				return GameObject.Find("/School/shopChair");
			}
			if(chcc[no].type == 3) {
				return GameObject.Find("/School/TeacherRoom/Chair (6)");
			}
			if(chcc[no].type == 4) {
				return GameObject.Find("/WayPoint/nurse");
			}
			if(chcc[no].type == 5) { //水着屋
				return GameObject.Find("/School/TeacherRoom/Chair (7)");
			}
			if(no == TeacherStartNo) {
				return GameObject.Find("/School/ClassRoom/Teacher");
			}
			if(no == TeacherStartNo + 1) {
				return GameObject.Find("/School/ClassRoom (1)/Teacher");
			}
			if(no == TeacherStartNo + 2) {
				return GameObject.Find("/School/ClassRoom (2)/Teacher");
			}
			if(no == TeacherStartNo + 3) {
				return GameObject.Find("/School/ClassRoom (3)/Teacher");
			}
			if(no == TeacherStartNo + 4) {
				return GameObject.Find("/School/ClassRoom (4)/Teacher");
			}
			if(no == TeacherStartNo + 5) {
				return GameObject.Find("/School/ClassRoom (5)/Teacher");
			}
			if(no >= 0 && no < studentChair.Count) {
				return studentChair[no];
			}
			return null;
		}
	}
}
