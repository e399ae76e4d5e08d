/*
 * Three coroutines drive a character's reactions to danger: fleeing and reporting after a killing
 * or body is seen (stateEscape), fighting or avoiding nearby zombie-type characters
 * (stateZombieFight), and fleeing from one threat given by targetNo (stateEscape2). Movement
 * always follows the same order: set goal, goalPos or goalNo, call calcPath, clear isGoal and
 * isGoal2, then yield until one of them turns true. Other characters are looked up by index in
 * Main.ch and Main.chcc, and -1 means "none" for every index used here. Each coroutine that runs
 * to its end sets state to Idle and newGoalTanomu to true.
 */
using UnityEngine;
using System.Collections;

namespace Yandere {
public partial class Character : MonoBehaviour {
	/// <summary>
	/// murderNo and deadNo are character indexes; when both are set, murderNo decides the warning
	/// mark and whom the character stares at.
	/// </summary>
	private IEnumerator stateEscape () {
		isCrouch = false;
		stackPoint = 0;
		// With neither index set, the error is only logged and the routine carries on; the main
		// loop below then exits on its first pass.
		if (murderNo < 0 && deadNo < 0) {
			Debug.Log ("stateEscape error");
		}
		isGoal = true;
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		anim.SetFloat ("speed", 0f);
		personalSpace ();
		if (murderNo >= 0) {
 			StartCoroutine (EmotionMarkMoving ("Warn", murderNo));
		}else
		if (deadNo >= 0) {
 			StartCoroutine (EmotionMarkMoving ("Warn", deadNo));
		}
		anim.SetTrigger ("Surprised");
		if (murderNo >= 0) {
			while (isAnime ("Surprised")) {
				LookAtNow (murderNo);
				yield return null;
			}
		}
		if (murderNo < 0 && deadNo >= 0) {
			while (isAnime ("Surprised")) {
				LookAtNow (deadNo);
				yield return null;
			}
		}
		// Int Range excludes the upper bound, so the extra stare lasts 20 to 79 frames.
		int n = UnityEngine.Random.Range (20, 80);
		if (murderNo >= 0) {
			for (int a = 0; a < n; a++) {
				LookAtNow (murderNo);
				yield return null;
			}
		}
		if (murderNo < 0 && deadNo >= 0) {
			for (int a = 0; a < n; a++) {
				LookAtNow (deadNo);
				yield return null;
			}
		}
		if (Main.English) {
			showTalkText ("Oh, my gosh");
		} else {
			if (sex == 0) {
				showTalkText ("いやあああ");
			} else {
				showTalkText ("うわああああ");
			}
		}
		goal = null;
		// The 玉城 type calls getEscapeGoalPos and ignores any return value; every other type flees
		// to getEscapePos(4f).
		if (type != Student.Type.玉城) {
			goalPos = getEscapePos (4f);
		} else {
			getEscapeGoalPos ();
		}
		calcPath ();
		isGoal = isGoal2 = false;
		// Each pass finds the nearest character and may walk to it, warn it or report to it, then
		// waits 0.5 s unscaled; the loop also ends once both indexes are cleared.
		while (!isGoal && !isGoal2) {
			if (murderNo < 0 && deadNo < 0) {
				break;
			}
			int no = GetNearest ();
			// Walks only to a character other than the murderer that has no murderNo of its own;
			// the inner wait aborts if this character's murderNo is cleared on the way.
			if (no != -1 && murderNo >= 0 && no != murderNo && Main.chcc [no].murderNo < 0) {
				goal = Main.ch [no];
				calcPath ();
				isGoal = isGoal2 = false;
				while (!isGoal && !isGoal2) {
					yield return null;
					if (murderNo < 0) {
						break;
					}
				}
			}

			if (murderNo >= 0 && no != -1 && no != murderNo) {
				personalSpace ();
				LookAtNow (no);
				anim.SetTrigger ("Surprised");
				// Copying murderNo and deadNo onto a 玉城 target and switching it to 逃げ2 passes the
				// same flight on to it.
				if (murderNo >= 0 && Main.chcc [no].type == Student.Type.玉城 && Main.chcc [no].murderNo < 0) {
					// そのまま逃げる
					if (Main.English) {
						showTalkText ("Escape from " + getName (murderNo));
						Main.chcc [Student.MAIN].showMessage (getName (this.no) + " told " + getName (no) + " to escape.");
					} else {
						showTalkText (getName (murderNo) + "から逃げて");
						Main.chcc [Student.MAIN].showMessage (getName (this.no) + "が" + getName (no) + "に逃げるように伝えた");
					}
					Main.chcc[no].murderNo = this.murderNo;
					Main.chcc[no].deadNo = this.deadNo;
					Main.chcc[no].newGoal0 (Student.State.逃げ2, null);
				}else
				if (murderNo >= 0 && Main.chcc [no].type >= Student.Type.教師 && Main.chcc [no].type <= Student.Type.蝶子 && Main.chcc [no].murderNo < 0) {
					// 教師に報告
					Main.chcc [no].report (murderNo, deadNo, this.no);
					// The 教師 to 蝶子 check depends on enum order; report is made before speaking,
					// and the killer's name follows only if murderNo is still set after the wait.
					if (Main.English) {
						showTalkText (getFname (no) + "Teacher! It is serious!");
					} else {
						showTalkText (getFname (no) + "先生！たいへんです！");
					}
					// The wait scales with game speed; with Main.speed4 at 2 it lasts 2 s.
					yield return new WaitForSeconds (4f / Main.speed4);
					if (murderNo >= 0) {
						if (Main.English) {
							showTalkText (getName (murderNo) + " killed.");
						} else {
							showTalkText (getName (murderNo) + "が殺しました！");
						}
					}
				}else
				if (murderNo >= 0 && Main.chcc [no].type == Student.Type.たかし && Main.chcc [no].murderNo < 0) {
					// たかしに報告
					Main.chcc [no].report (murderNo, deadNo, this.no);
					if (murderNo >= 0) {
						if (Main.English) {
							showTalkText (getName (murderNo) + " killed.");
						} else {
							showTalkText (getName (murderNo) + "が殺しました！");
						}
					}
				}
			}
			// This is the body-only case (no murderer known): it walks to a teacher who knows of
			// neither a murderer nor a body, with no abort check while walking.
			if (no != -1 && deadNo >= 0 && murderNo == -1 && isTeacher (Main.chcc [no].type) && Main.chcc [no].murderNo < 0 && Main.chcc [no].deadNo < 0) {
				goal = Main.ch [no];
				calcPath ();
				isGoal = isGoal2 = false;
				while (!isGoal && !isGoal2) {
					yield return null;
				}
				personalSpace ();
				LookAtNow (no);
				anim.SetTrigger ("Surprised");
				Main.chcc [no].report (murderNo, deadNo, this.no);
				// たかし hears the victim's name at once; other teachers hear a greeting first, then
				// the name 2/Main.speed4 seconds later.
				if (Main.chcc [no].type == Student.Type.たかし) {
					// たかし
					if (Main.English) {
						if (deadNo >= 0) {
							showTalkText (getName (deadNo) + " was killed!");
						}
					} else {
						if (deadNo >= 0) {
							showTalkText (getName (deadNo) + "さんが\n殺されました！");
						}
					}
				} else {
					if (Main.English) {
						if(no>=0)
							showTalkText (getFname (no) + "Teacher! It's serious!");
						yield return new WaitForSeconds (2f / Main.speed4);
						if (deadNo >= 0) {
							showTalkText (getName (deadNo) + " was killed");
						}
					} else {
						if(no>=0)
							showTalkText (getFname (no) + "先生！たいへんです！");
						yield return new WaitForSeconds (2f / Main.speed4);
						if (deadNo >= 0) {
							showTalkText (getName (deadNo) + "さんが\n殺されました！");
						}
					}
				}
			}
			yield return new WaitForSeconds (0.5f);
		}
		if (murderNo >= 0) {
			LookAtNow (murderNo);
		}
		state = Student.State.Idle;
		newGoalTanomu = true;
	}

	/// <summary>
	/// Every 0.3 s it scans for the nearest live, non-exited character within 16 units; 霊能者 counts
	/// types from ゾンビ upward, all others from サムライゾンビ upward. The routine ends when nothing is in
	/// range.
	/// </summary>
	private IEnumerator stateZombieFight () {
		isCrouch = false;
		isSitdown = false;
		anim.SetBool ("Crouch", false);
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		int lastTargetNo = -1;
		while (true) {
			yield return new WaitForSeconds (0.3f);
			float nearest = 999f;
			targetNo = -1;
			for (int i = 0; i < Main.ch.Count; i++) {
				if (Main.ch [i] == null) {
					continue;
				}
				if (i == no) {
					continue;
				}
				if (type != Student.Type.霊能者 && Main.chcc [i].type < Student.Type.サムライゾンビ) {
					continue;
				}
				if (type == Student.Type.霊能者 && Main.chcc [i].type < Student.Type.ゾンビ) {
					continue;
				}
				if (Main.chcc [i].isDead) {
					continue;
				}
				if (Main.chcc [i].isExit) {
					continue;
				}
				float d = Vector3.Distance (transform.position, Main.ch [i].transform.position);
				// Strict comparison keeps the first of equal distances; with candidates at 12 and
				// 8 the one at 8 becomes targetNo.
				if (d < 16f && d < nearest) {
					nearest = d;
					targetNo = i;
				}
			}
			if (targetNo == -1) {
				break;
			}
			// Under 5 units it flees at speed 3.5 unless it is a 霊能者 facing MAIN; lastTargetNo is
			// reset so the next approach builds a fresh path.
			if (nearest < 5f && !(type == Student.Type.霊能者 && targetNo == Student.MAIN)) {
				// 近すぎるので逃げる
				freeze = false;
				speed = 3.5f;
				goal = null;
				goalPos = getEscapePos (6f);
				goalNo = -1;
				lastTargetNo = -1;
				calcPath ();
				isGoal = isGoal2 = false;
				while (!isGoal && !isGoal2) {
					yield return new WaitForSeconds (0.1f);
				}
			} else if (nearest < 9f) {
				freeze = false;
				// Between 5 and 9 units the first matching branch wins; types below たかし with
				// reload at or below zero and lover not 2 only complain.
				if (type < Student.Type.たかし && reload <= 0 && lover != 2) {
					if (Main.English) {
						showTalkText ("NO BULLET!\nI can't reload");
					} else {
						showTalkText ("弾が無い!");
					}
				} else if (type == Student.Type.たかし && timer4 < 0f) {
					LookAtNow (targetNo);
					// A random 2.5 to 5 value is put in timer4, and each attack branch fires only
					// while timer4 is negative.
					timer4 = UnityEngine.Random.Range (2.5f, 5f);
					NPCfire (targetNo);
				} else if (type == Student.Type.霊能者 && timer4 < 0f && Main.chcc [targetNo].type >= Student.Type.ゾンビ && lookable (targetNo, 12f) && Main.chcc [targetNo].type != Student.Type.ゾンビボス) {
					LookAtNow (targetNo);
					timer4 = UnityEngine.Random.Range (2.5f, 5f);
					// Yielding on StartCoroutine holds the scan loop until stateHeartAttack2
					// finishes.
					yield return StartCoroutine (stateHeartAttack2 (targetNo));
				} else if (type < Student.Type.サムライゾンビ && holdItem != null && isAimWeapon () && timer4 < 0f) {
					LookAtNow (targetNo);
					timer4 = UnityEngine.Random.Range (2.5f, 5f);
					NPCfire (targetNo);
				}
			} else {
				// 近づく
				freeze = false;
				// Between 9 and 16 units the path is recomputed only when the target changes, so
				// rescanning the same target does not restart the walk.
				if (lastTargetNo != targetNo) {
					goal = null;
					goalNo = targetNo;
					calcPath ();
					isGoal = isGoal2 = false;
					speed = 2f;
					lastTargetNo = targetNo;
				}
			}
		}
		state = Student.State.Idle;
		newGoalTanomu = true;
	}

	/// <summary>
	/// With a negative targetNo it stops at once without resetting state to Idle.
	/// </summary>
	private IEnumerator stateEscape2 () { // target対象から逃げる
		if (targetNo < 0) {
			Debug.Log ("escape2 target<0");
			yield break;
		}
		goal = null;
		isCrouch = false;
		stackPoint = 0;
		StartCoroutine (EmotionMarkMoving ("Warn", targetNo));
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		if (targetNo >= 0 && !nowSwing && Main.chcc[targetNo].isMobile) {
			if (Main.English) {
				showTalkText ("Be careful!");
			} else {
				showTalkText ("あぶない");
			}
			if (targetNo >= 0 && Main.chcc [targetNo].speed < 2f) {
				LookAtNow (targetNo);
			}

			// On caniOS, a target moving as mobileNo 1 or 6 faster than 3, or as 3 or 5 faster
			// than 2, is marked by setNowMurder and passed to getDamage2 with 10 and 5 for
			// teachers, 50 and 40 for others.
			if (main.caniOS ()) {
				if (targetNo >= 0) {
					if (Main.chcc [targetNo].mobileNo == 1 || Main.chcc [targetNo].mobileNo == 6) {
						if (Main.chcc [targetNo].speed > 3f) {
							Main.chcc [targetNo].setNowMurder();
							if (isTeacher (type)) {
								getDamage2 (targetNo, "Spine", playerTorso.transform.position, Main.ch [targetNo].transform.forward, 10f, 5f);
							} else {
								getDamage2 (targetNo, "Spine", playerTorso.transform.position, Main.ch [targetNo].transform.forward, 50f, 40f);
							}
						}
					}
				}
				if (targetNo >= 0 && Main.chcc [targetNo].mobileNo == 3 && Main.chcc [targetNo].speed > 2f) {
					Main.chcc [targetNo].setNowMurder();
					if (isTeacher (type)) {
						getDamage2 (targetNo, "Spine", playerTorso.transform.position, Main.ch [targetNo].transform.forward, 10f, 5f);
					} else {
						getDamage2 (targetNo, "Spine", playerTorso.transform.position, Main.ch [targetNo].transform.forward, 50f, 40f);
					}
				}
				if (targetNo >= 0 && Main.chcc [targetNo].mobileNo == 5 && Main.chcc [targetNo].speed > 2f) {
					Main.chcc [targetNo].setNowMurder();
					if (isTeacher (type)) {
						getDamage2 (targetNo, "Spine", playerTorso.transform.position, Main.ch [targetNo].transform.forward, 10f, 5f);
					} else {
						getDamage2 (targetNo, "Spine", playerTorso.transform.position, Main.ch [targetNo].transform.forward, 50f, 40f);
					}
				}
			}

			goalPos = getEscapePos (3f);
		} else {
			// While the target swings, this character freezes for 3/Main.speed4 seconds before
			// fleeing.
			if (nowSwing) { // スイング中
				LookAtNow (targetNo);
				if (Main.English) {
					showTalkText ("Be careful!");
				} else {
					showTalkText ("あぶない");
				}
				freeze = true;
				yield return new WaitForSeconds (3f / Main.speed4);
				freeze = false;
				goal = null;
				goalPos = getEscapePos (3f);
			} else {
				// If none of these branches match, goalPos keeps whatever value it had before.
				if (targetNo >= 0 && Main.chcc[targetNo].type >= Student.Type.サムライゾンビ) {
					LookAtNow (targetNo);
					if (Main.English) {
						showTalkText ("Is that\n a Zombie?!\nRun!");
					} else {
						showTalkText ("ゾンビだー");
					}
					freeze = true;
					yield return new WaitForSeconds (1f / Main.speed4);
					freeze = false;
					goal = null;
					goalNo = -1;
					if (type != Student.Type.玉城) {
						goalPos = getEscapePos (5f);
					} else {
						getEscapeGoalPos ();
					}
				}
			}
		}
		LookAtNow (targetNo);
		bool flag = true;
		while (flag) {
			calcPath ();
			isGoal = isGoal2 = false;
			while (!isGoal && !isGoal2) {
				yield return new WaitForSeconds (0.1f);
			}
			// Stopping with only isGoal2 makes it pick a new point with getEscapePos(6f) and try
			// again; only arriving with isGoal ends the loop.
			if (!isGoal) {
				goal = null;
				goalNo = -1;
				goalPos = getEscapePos (6f);
			} else {
				LookAtNow (targetNo);
				yield return new WaitForSeconds (1f / Main.speed4);
				state = Student.State.Idle;
				newGoalTanomu = true;
				flag = false;
			}
		} // flag
	}
}
}
