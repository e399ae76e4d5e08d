/*
 * Coroutines that drive one character through a club or class activity. Each one picks "class" or
 * "club" wording from taikuNo, sets a state number, paths to a fixed waypoint and waits for
 * isGoal. It then loops for as long as state keeps that number, so the loop only ends when other
 * code changes state. The ball routines read the shared Main.ch and Main.chcc lists by the same
 * index to find eligible players. The game-club routine claims and frees seats in the shared
 * Main.FreeSeats array, using this character's no as the owner mark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Yandere{
	public partial class Character : MonoBehaviour {
	/// <summary>
	/// Walks to waypoint 4, drops the bag, then keeps wandering near that point until state
	/// changes.
	/// </summary>
	IEnumerator ClubMove29 (){//園芸
		speed = Random.Range (2.0f, 2.2f);
		stackPoint = 0;
		// A nonzero taikuNo selects the class wording; zero selects the club wording.
		if (taikuNo != 0) {
			if (Main.English) {
				showTalkText ("I'll go to\n the gardening class");//英語化1
			}else{
				showTalkText ("園芸の授業へ行きます");
			}
		}else{
			if (Main.English) {
				showTalkText ("I'll go to\n the gardening club");//英語化1
			}else{
				showTalkText ("園芸部へ行きます");
			}
		}
		// The loop below compares state against this 46, so the loop runs until state holds a
		// different value.
		state = 46;
		goal = null;
		goalPos = main2.wayPoints[4].transform.position;
		goalNo = -1;
		calcPath ();
		// Both flags are cleared before waiting, or a true left over from an earlier walk would
		// end the wait at once.
		isGoal = isGoal2 = false;
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		while (isGoal == false) {
			yield return null;
		}
		dropBag();
		// The arrival point is kept so that every wander is centred on it instead of drifting from
		// the last random spot.
		Vector3 goalPos9 = goalPos;
		int stateNow = state;
		while (state == stateNow) {
			int rnd = Random.Range (0, 10000);
			// rnd is 0 to 9999, so about half the walks use radius 2 and the rest radius 4.
			if (rnd <= 5000) {
				goalPos = getEscapePos (goalPos9, 2.0f);
			}else{
				goalPos = getEscapePos (goalPos9, 4.0f);
			}
			calcPath ();
			isGoal = isGoal2 = false;
			anim.SetBool ("SitDown", false);
			// Either flag ends the walk, so isGoal2 also counts as arriving here.
			while (isGoal == false && isGoal2 == false) {
				yield return null;
			}
			personalSpace ();
			// The pause is divided by Main.speed4; with speed4 at 2, the 6 to 10 s pause becomes 3
			// to 5 s.
			yield return new WaitForSeconds (Random.Range (6.0f, 10.0f) / Main.speed4);
		}
	}
	/// <summary>
	/// Tennis routine: the eligible player nearest the ball chases it and the others roam. A player
	/// who reaches the ball kicks it to character 2 or to a random teammate.
	/// </summary>
	IEnumerator stateTennisClub(){//テニス
		speed = Random.Range (2.0f, 2.2f);
		stackPoint = 0;
		if (taikuNo != 0) {
			if (Main.English) {
				showTalkText ("I'll go to\n the tennis class");//英語化1
			}else{
				showTalkText ("テニスの授業へ行きます");
			}
		}else{
			if (Main.English) {
				showTalkText ("I'll go to\n the tennis club");//英語化1
			}else{
				showTalkText ("テニス部へ行きます");
			}
		}
		state = 9;
		goal = null;
		goalPos = GameObject.Find ("/WayPoint/tennis").transform.position;
		goalNo = -1;
		calcPath ();
		isGoal = isGoal2 = false;
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		while (isGoal == false) {
			yield return null;
		}
		// Counts the other active teammates, leaving out this character and any null, dead, exited
		// or frozen one. It matches taikuNo 1 in class mode and clubNo 1 otherwise, and the total
		// sets the range for a random pass.
		int clubMember = 0;//--------部員数カウント開始
		for (int i = 0; i < Main.ch.Count; i++) {
			if (i == no || Main.ch [i] == null) {
				continue;
			}
			if (Main.chcc [i].isDead == true || Main.chcc [i].isExit == true || Main.chcc [i].freeze == true) {
				continue;
			}
			if (taikuNo != 0 && Main.chcc [i].taikuNo == 1) {
				clubMember++;
			}
			if (taikuNo == 0 && Main.chcc [i].clubNo == 1) {
				clubMember++;
			}
		}//-------------------------部員数カウント終了
		goalBias = Vector3.zero;
		bool passed = false;
		Vector3 goalPos10 = goalPos;
		int stateNow = state;
		while (state == stateNow) {
			int current = -1;
			float dist = 9999.0f;
			// Within 3 units of the ball, this character takes the chase without scanning the
			// others.
			float dist2 = Vector3.Distance (ball.transform.position, transform.position);//先頭差し替え用距離取得開始
			if (dist2 > 3.0f) {
				// Unlike the count above, this scan does not skip this character, and it accepts
				// clubNo 1 or taikuNo 1 in either mode.
				for (int i = 0; i < Main.ch.Count; i++) {
					if (Main.ch [i] == null) {
						continue;
					}
					if (Main.chcc [i].isDead == true || Main.chcc [i].isExit == true || Main.chcc [i].freeze == true) {
						continue;
					}
					if (Main.chcc [i].clubNo != 1 && Main.chcc [i].taikuNo != 1) {
						continue;
					}
					dist2 = Vector3.Distance (ball.transform.position, Main.ch [i].transform.position);
					if (dist2 < dist) {
						dist = dist2;
						current = i;
					}
				}
			}else{
				current = no;
			}//先頭差し替え用距離取得終了
			// After a pass, passed is true, so the next round roams and clears passed instead of
			// chasing the ball it just kicked.
			if (current == no && passed == false) {
				goal = ball;
				goalPos = ball.transform.position;
				if (Main.English) {
					showTalkText ("I'll follow\n the ball.");//英語化1
				}else{
					showTalkText ("ボールを追う");
				}
				speed = 3.0f;
			}else{
				passed = false;
				goal = null;
				// Roamers stay within radius 4 of the court waypoint, not of the ball.
				goalPos = getEscapePos (goalPos10, 4.0f);
				speed = 1.5f;
			}
			calcPath ();
			isGoal = isGoal2 = false;
			while (isGoal == false) {
				yield return null;
			}
			// The height is copied from the ball, so only the horizontal gap is tested against
			// 0.8.
			Vector3 legPos = transform.position;
			legPos.y = ball.transform.position.y;
			dist2 = Vector3.Distance (ball.transform.position, legPos);
			if (dist2 < 0.8f && passed == false) {
				// Character 2 never passes to itself; anyone else passes to character 2 on a roll
				// below 300 of 1000, about 30%.
				if (no != 2 && Random.Range (0, 1000) < 300) {
					LookAtNow (2);
					isCrouch = false;
					anim.SetTrigger ("Kick");
					// The kick method runs 0.4 s after the animation trigger.
					Invoke ("kick", 0.4f);
					if (Main.English) {
						showTalkText ("Pass the ball\n to "+getName(2));
					}else{
						showTalkText (getName(2)+"にボールをパス");
					}
					passed = true;
					yield return new WaitForSeconds (1.5f);
				}else{
					// chosen runs from 0 to clubMember-1, and the loop counts it down over
					// eligible players. For example, clubMember 3 and chosen 2 skip two players
					// and pass to the third. If chosen is never reached, no pass happens, and
					// passed stays false on this branch.
					int chosen = Random.Range (0, clubMember);//だめだったらランダムで誰かにボールをパスする
					for (int i = 0; i < Main.ch.Count; i++) {
						if (i == no || Main.ch [i] == null) {
							continue;
						}
						if (Main.chcc [i].isDead == true || Main.chcc [i].isExit == true || Main.chcc [i].freeze == true) {
							continue;
						}
						if (Main.chcc [i].clubNo != 1 && Main.chcc [i].taikuNo != 1) {
							continue;
						}
						if (chosen <= 0) {
							LookAtNow (i);
							isCrouch = false;
							anim.SetTrigger ("Kick");
							Invoke ("kick", 0.4f);
							if (Main.English) {
								showTalkText ("Pass the ball\n to "+getLname(i));
							}else{
								showTalkText (getLname(i)+"にボールをパス");
							}
							yield return new WaitForSeconds (1.5f);
							break;
						}else{
							chosen--;
						}
					}
				}
			}else{
				// Reached the goal but not the ball, so wait 1.5 to 3 s, scaled by speed4.
				yield return new WaitForSeconds(Random.Range (1.5f, 3.0f)/Main.speed4);
			}
		}
	}
	/// <summary>
	/// Swimming version of the tennis routine, using the pool waypoint, ball2, club and class
	/// number 2, and a Punch animation whose punch call runs after 0.6 s; the chaser moves at 2.0.
	/// </summary>
	IEnumerator ClubMove6(){//水泳
		speed = Random.Range (1.8f, 2.3f);
		stackPoint = 0;
		if (taikuNo != 0) {
			if (Main.English) {
				showTalkText ("I'll go to\n the swimming class");//英語化1
			}else{
				showTalkText ("水泳の授業へ行きます");
			}
		}else{
			if (Main.English) {
				showTalkText ("I'll go to\n the swimming club");//英語化1
			}else{
				showTalkText ("水泳部へ行きます");
			}
		}
		state = 10;
		goal = null;
		goalPos = GameObject.Find ("/WayPoint/pool").transform.position;
		goalNo = -1;
		calcPath ();
		isGoal = isGoal2 = false;
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		while (isGoal == false) {
			yield return null;
		}
		int clubMember = 0;//--------部員数カウント開始
		for (int i = 0; i < Main.ch.Count; i++) {
			if (i == no || Main.ch [i] == null) {
				continue;
			}
			if (Main.chcc [i].isDead == true || Main.chcc [i].isExit == true || Main.chcc [i].freeze == true) {
				continue;
			}
			if (taikuNo != 0 && Main.chcc [i].taikuNo == 2) {
				clubMember++;
			}
			if (taikuNo == 0 && Main.chcc [i].clubNo == 2) {
				clubMember++;
			}
		}//-------------------------部員数カウント終了
		goalBias = Vector3.zero;
		bool passed = false;
		Vector3 goalPos10 = goalPos;
		int stateNow = state;
		while (state == stateNow) {
			int current = -1;
			float dist = 9999.0f;
			// Within 3 units of ball2, this character chases it without scanning the others.
			float dist2 = Vector3.Distance (ball2.transform.position, transform.position);//先頭差し替え用距離取得開始
			if (dist2 > 3.0f) {
				for (int i = 0; i < Main.ch.Count; i++) {
					if (Main.ch [i] == null) {
						continue;
					}
					if (Main.chcc [i].isDead == true || Main.chcc [i].isExit == true || Main.chcc [i].freeze == true) {
						continue;
					}
					if (Main.chcc [i].clubNo != 2 && Main.chcc [i].taikuNo != 2) {
						continue;
					}
					dist2 = Vector3.Distance (ball2.transform.position, Main.ch [i].transform.position);
					if (dist2 < dist) {
						dist = dist2;
						current = i;
					}
				}
			}else{
				current = no;
			}//先頭差し替え用距離取得終了
			if (current == no && passed == false) {
				goal = ball2;
				goalPos = ball2.transform.position;
				if (Main.English) {
					showTalkText ("I'll follow\n the ball.");//英語化1
				}else{
					showTalkText ("ボールを追う");
				}
				speed = 2.0f;
			}else{
				passed = false;
				goal = null;
				goalPos = getEscapePos (goalPos10, 4.0f);
				speed = 1.5f;
			}
			calcPath ();
			isGoal = isGoal2 = false;
			while (isGoal == false) {
				yield return null;
			}
			Vector3 legPos = transform.position;
			legPos.y = ball2.transform.position.y;
			dist2 = Vector3.Distance (ball2.transform.position, legPos);
			if (dist2 < 0.8f && passed == false) {
				// Same pass choice as tennis: character 2 gets the ball about 30% of the time,
				// unless character 2 is the one passing.
				if (no != 2 && Random.Range (0, 1000) < 300) {
					LookAtNow (2);
					isCrouch = false;
					anim.SetTrigger ("Punch");
					Invoke ("punch", 0.6f);
					if (Main.English) {
						showTalkText ("Pass the ball\n to "+getName(2));
					}else{
						showTalkText (getName(2)+"にボールをパス");
					}
					passed = true;
					yield return new WaitForSeconds (1.5f);
				}else{
					// Picks the chosen-th eligible teammate by countdown, the same way as the
					// tennis pass.
					int chosen = Random.Range (0, clubMember);//だめだったらランダムで誰かにボールをパスする
					for (int i = 0; i < Main.ch.Count; i++) {
						if (i == no || Main.ch [i] == null) {
							continue;
						}
						if (Main.chcc [i].isDead == true || Main.chcc [i].isExit == true || Main.chcc [i].freeze == true) {
							continue;
						}
						if (Main.chcc [i].clubNo != 2 && Main.chcc [i].taikuNo != 2) {
							continue;
						}
						if (chosen <= 0) {
							LookAtNow (i);
							isCrouch = false;
							anim.SetTrigger ("Punch");
							Invoke ("punch", 0.6f);
							if (Main.English) {
								showTalkText ("Pass the ball\n to "+getLname(i));
							}else{
								showTalkText (getLname(i)+"にボールをパス");
							}
							yield return new WaitForSeconds (1.5f);
							break;
						}else{
							chosen--;
						}
					}
				}
			}else{
				yield return new WaitForSeconds(Random.Range (1.5f, 3.0f)/Main.speed4);
			}
		}
	}
	/// <summary>
	/// Game club routine with no class wording. After arriving and dropping the bag, it either
	/// wanders or claims a free seat and types there.
	/// </summary>
	IEnumerator ClubMove9(){//PC
		speed = Random.Range (1.4f, 1.6f);
		stackPoint = 0;
		if (Main.English) {
			showTalkText ("I'll go to\n the game club");//英語化1
		}else{
			showTalkText ("ゲーム研究会へ行きます");
		}
		state = 23;
		goal = null;
		goalPos = GameObject.Find ("/WayPoint/game").transform.position;
		goalNo = -1;
		calcPath ();
		isGoal = isGoal2 = false;
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		while (isGoal == false){
			yield return null;
		}
		dropBag();
		bool tyouzyou = false;
		Vector3 goalPos8 = goalPos;
		int stateNow = state;
		while (state == stateNow) {
			// A roll below 3000 of 10000, about 30%, stands the character up and wanders, giving
			// back any seat it holds.
			if (Random.Range(0, 10000)<3000) {//たまに適当な位置を歩く
				anim.SetBool ("SitDown", false);
				anim.SetBool ("SitDown2", false);
				// Every seat marked with this character's no is reset to -1 in both FreeSeats and
				// sittingSeat.
				for (int i = 0; i < Main.FreeSeats.Length; i++) {
					if (Main.FreeSeats [i] == no) {
						Main.FreeSeats [i] = Main.sittingSeat [i] = -1;
					}
				}
				tyouzyou = false;
				goal = null;
				goalPos = getEscapePos (goalPos8, 4.0f);
			}else{
				if (tyouzyou == false) {
					goal = null;
					// -1 marks a free seat. The seats are tried in a fixed order, 10 then 31 to
					// 36, and the first free one is reserved with no before walking to it.
					if (Main.FreeSeats [10] == -1) {
						goal = Main.freeSeat [10];
						Main.FreeSeats [10] = no;
					} else if (Main.FreeSeats [31] == -1) {
						goal = Main.freeSeat [31];
						Main.FreeSeats [31] = no;
					} else if (Main.FreeSeats [32] == -1) {
						goal = Main.freeSeat [32];
						Main.FreeSeats [32] = no;
					} else if (Main.FreeSeats [33] == -1) {
						goal = Main.freeSeat [33];
						Main.FreeSeats [33] = no;
					} else if (Main.FreeSeats [34] == -1) {
						goal = Main.freeSeat [34];
						Main.FreeSeats [34] = no;
					} else if (Main.FreeSeats [35] == -1) {
						goal = Main.freeSeat [35];
						Main.FreeSeats [35] = no;
					} else if (Main.FreeSeats [36] == -1) {
						goal = Main.freeSeat [36];
						Main.FreeSeats [36] = no;
					} else {
						anim.SetBool ("SitDown", false);
						anim.SetBool ("SitDown2", false);
						for (int i = 0; i < Main.FreeSeats.Length; i++) {
							if (Main.FreeSeats [i] == no) {
								Main.FreeSeats [i] = Main.sittingSeat [i] = -1;
							}
						}
						tyouzyou = false;
						goal = null;
						goalPos = getEscapePos (goalPos8, 4.0f);
					}
				}
			}
			// While seated, no path is computed; the character only waits 6 to 10 s, and continue
			// starts the next round.
			if (tyouzyou == false) {
				calcPath ();
				isGoal = isGoal2 = false;
			}else{
				showTalkText (string.Empty);
				yield return new WaitForSeconds (Random.Range (6.0f, 10.0f) / Main.speed4);
				continue;
			}
			while (isGoal == false && isGoal2 == false) {
				yield return null;
			}
			// Ending on isGoal2 means the walk stopped short, so the character mills around for 2
			// to 3 s.
			if (isGoal2 == true) {//目的地が丁度近い場合はその付近を歩く
				personalSpace ();
				yield return new WaitForSeconds (Random.Range (2.0f, 3.0f) / Main.speed4);
			}else{
				// Only a goal whose name contains "Chair" counts as a seat. The character snaps to
				// its position and rotation, starts typing and stays 20 to 50 s, with tyouzyou
				// marking it as seated for later rounds.
				if (goal && goal.name.IndexOf ("Chair") >= 0) {
					tyouzyou = true;
					if (Main.English) {
						showTalkText ("I'm fun.");//英語化1
					}else{
						showTalkText ("楽しい");
					}
					transform.position = goal.transform.position;
					transform.rotation = goal.transform.rotation;
					anim.SetBool ("typing", true);
					yield return new WaitForSeconds (Random.Range (20.0f, 50.0f) / Main.speed4);
				}else{
					personalSpace ();
					showTalkText (string.Empty);
					yield return new WaitForSeconds (Random.Range (6.0f, 10.0f) / Main.speed4);
				}
			}
		}
	}
	/// <summary>
	/// Same pattern as the gardening routine, using waypoint 9 and state 45.
	/// </summary>
	IEnumerator ClubMove10(){//調理
		speed = Random.Range (1.4f, 1.6f);
		stackPoint = 0;
		if (taikuNo != 0) {
			if (Main.English) {
				showTalkText ("I'll go to\n the cooking class");//英語化1
			}else{
				showTalkText ("調理の授業へ行きます");
			}
		}else{
			if (Main.English) {
				showTalkText ("I'll go to\n the cooking club");//英語化1
			}else{
				showTalkText ("調理部へ行きます");
			}
		}
		state = 45;
		goal = null;
		goalPos = main2.wayPoints[9].transform.position;
		goalNo = -1;
		calcPath ();
		isGoal = isGoal2 = false;
		anim.SetBool ("SitDown",false);
		anim.SetBool ("SitDown2", false);
		while (isGoal == false) {
			yield return null;
		}
		dropBag();
		Vector3 goalPos11 = goalPos;
		int stateNow = state;
		while (state == stateNow) {
			int rnd = Random.Range (0, 10000);
			// About half the wanders use radius 2 and the rest radius 4 around the kept arrival
			// point.
			if (rnd <= 5000) {
				goalPos = getEscapePos (goalPos11, 2.0f);
			}else{
				goalPos = getEscapePos (goalPos11, 4.0f);
			}
			calcPath ();
			isGoal = isGoal2 = false;
			anim.SetBool ("SitDown", false);
			while (isGoal == false && isGoal2 == false) {
				yield return null;
			}
			personalSpace ();
			yield return new WaitForSeconds (Random.Range (6.0f, 10.0f) / Main.speed4);
		}
	}
	/// <summary>
	/// Karate routine: after arriving, it either plays a practice move with a sound or takes a
	/// short walk, then pauses.
	/// </summary>
	IEnumerator ClubMoveKarate(){//空手
		speed = Random.Range (1.4f, 1.6f);
		stackPoint = 0;
		if (taikuNo != 0) {
			if (Main.English) {
				showTalkText ("I'll go to\n the karate class");//英語化1
			}else{
				showTalkText ("空手の授業へ行きます");
			}
		}else{
			if (Main.English) {
				showTalkText ("I'll go to\n the karate club");//英語化1
			}else{
				showTalkText ("空手部へ行きます");
			}
		}
		state = 25;
		goal = null;
		goalPos = GameObject.Find ("/WayPoint/karate").transform.position;
		goalNo = -1;
		calcPath ();
		isGoal = isGoal2 = false;
		anim.SetBool ("SitDown", false);
		anim.SetBool ("SitDown2", false);
		while (isGoal == false) {
			yield return null;
		}
		showTalkText (string.Empty);
		Vector3 goalPos12 = goalPos;
		int stateNow = state;
		// state is checked at the top of each round, after SitDown is cleared, so the loop leaves
		// only at the start of a round.
		while (true) {
			anim.SetBool ("SitDown", false);
			if (state != stateNow) {
				break;
			}
			int rnd = Random.Range (0, 10000);
			// rnd is 0 to 9999: up to 1000 is a throw with a shout (about 10%), up to 2500 a
			// punch, up to 4000 Kick2 and up to 5500 Kick (about 15% each), and the remaining
			// about 45% walks.
			if (rnd <= 1000) {
				anim.SetTrigger ("Nage");
				playSound (main.se27);
				if (Main.English) {
					showTalkText ("Seiyah!");//英語化1
				}else{
					showTalkText ("せいや");
				}
			}else if (rnd <= 2500) {
				anim.SetTrigger ("Punch");
				playSound (main.se27);
			}else if (rnd <= 4000) {
				anim.SetTrigger ("Kick2");
				playSound (main.se27);
			}else if (rnd <= 5500) {
				anim.SetTrigger ("Kick");
				playSound (main.se27);
			}else{
				showTalkText (string.Empty);
				// Walks stay within radius 2 of the dojo waypoint.
				goalPos = getEscapePos (goalPos12, 2.0f);
				calcPath ();
				isGoal = isGoal2 = false;
				while (isGoal == false && isGoal2 == false) {
					yield return null;
				}
				personalSpace ();
			}
			// Every round ends with a pause of 6 to 10 s scaled by speed4, whether or not a move
			// was played.
			yield return new WaitForSeconds (Random.Range (6.0f, 10.0f) / Main.speed4);
		}
	}
}
}
