/*
 * Drives a character's behaviour from its integer state and handles eating and drinking.
 * eventSystem is a looping coroutine. Each pass clears what the previous state left behind (cafe
 * seats, service slots, parenting, straddle and pitcher roles), picks a walking speed, then builds
 * the coroutine for the current state and runs it to completion. It only loops again if
 * newGoalTanomu was set to true while that coroutine ran. EatFoods, EatTray and EatDrinks each
 * play the eat animation, wait six seconds, check the held item again, and only then change
 * hunger, power, hp and emotion and delete the item.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
		/// <summary>
		/// Dispatcher coroutine. The checks before the loop can end it before any state runs.
		/// Inside the loop, this.routine always holds the coroutine for the current pass, and the
		/// previous one is stopped before a new one is built. The state routines can ask for
		/// another pass by setting newGoalTanomu, which this loop clears before starting each
		/// routine and reads after it finishes.
		/// </summary>
		public System.Collections.IEnumerator eventSystem()
		{
			// Runs even when one of the early exits below is taken, so a temporary item never
			// outlives a call to this method.
			if (this.tempItem != null)
			{
				UnityEngine.Object.Destroy(this.tempItem);
			}
			// In mini-game mode, a character listed in any of trumpGame.member[0..3] gets no
			// routine at all. The inclusive bound means member must have at least four entries.
			if (this.main.MiniGameMode >= 1)
			{
				for (int i = 0; i <= 3; i++)
				{
					if (this.main.trumpGame.member[i] == this.no)
					{
						yield break;
					}
				}
			}
			// Iced or rocked characters also leave without a routine, and nothing below is reset
			// for them.
			if (this.isIced)
			{
				yield break;
			}
			if (this.isRocked)
			{
				yield break;
			}
			for (;;)
			{
				// Only type 0 has its Sanity flag cleared. Every animated character snaps to idle,
				// because a cross-fade time of 0 skips blending.
				if (this.anim && this.type == 0)
				{
					this.anim.SetBool("Sanity", false);
				}
				if (this.anim)
				{
					this.anim.CrossFade("idle", 0f);
				}
				// Cafe fields go back to their neutral values, with -1 marking that no target is
				// set. This has to happen before the chair sweep below.
				this.wait = false;
				this.cafeOrder = string.Empty;
				this.cafeState = 0;
				this.cafeTargeted = -1;
				// Releases every cafe chair whose reserving character has cafeState 0. Because
				// this character's cafeState was just set to 0, its own reservations are released
				// here, along with any left by others. Every CafeChair entry must be a live
				// object, since GetComponent is called on it directly.
				for (int j = 0; j < this.main.CafeChair.Length; j++)
				{
					chair component = this.main.CafeChair[j].GetComponent<chair>();
					if (component && component.reserveNo != -1 && Main.chcc[component.reserveNo].cafeState == 0)
					{
						component.reserveNo = -1;
					}
				}
				// Also frees the chair this character last sat on, which covers a reservation the
				// sweep above would not reach.
				if (this.lastSittingChair != null && this.lastSittingChair.reserveNo == this.no)
				{
					this.lastSittingChair.reserveNo = -1;
				}
				// main.clothes and main.barber each hold the number of the character using that
				// service, or -1. The slot is kept only while this character still holds the
				// matching ticket or undo ticket. Any other held item, or none, gives the slot up.
				if (this.main.clothes == this.no && (this.holdItem == null || (this.holdItem.name != "ClothTicket" && this.holdItem.name != "ClothUndoTicket")))
				{
					this.main.clothes = -1;
				}
				if (this.main.barber == this.no && (this.holdItem == null || (this.holdItem.name != "HairTicket" && this.holdItem.name != "HairUndoTicket")))
				{
					this.main.barber = -1;
				}
				// Characters of type 50 and above only carry on in the two zombie states. The
				// cleanup above has already been done for them either way.
				if (this.type >= 50 && this.state != (int)st.zombie && this.state != (int)st.zombie2)
				{
					yield break;
				}
				if (this.isDead || this.isExit)
				{
					yield break;
				}
				// Waits one frame at a time while frozen. The state is read only after the freeze
				// ends, so a state change made during the freeze is the one that gets dispatched.
				while (this.freeze)
				{
					yield return null;
				}
				if (this.SmileImage)
				{
					this.SmileImage.enabled = false;
				}
				if (this.NamidaImage)
				{
					this.NamidaImage.enabled = false;
				}
				if (this.WarnImage)
				{
					this.WarnImage.enabled = false;
				}
				// Stops the old routine by its enumerator reference before replacing it, so two
				// state coroutines never run at once.
				if (this.routine != null)
				{
					base.StopCoroutine(this.routine);
				}
				this.routine = null;
				// Detaches from any parent every time. The ski, mobile and straddle branches
				// repeat this and also reset their own flags.
				base.transform.parent = null;
				if (this.isSki)
				{
					base.transform.parent = null;
					this.isSki = false;
				}
				// Only the player leaves mobile mode here. When a lover is set (index 0 or more),
				// that character is also unparented, unfrozen and stood up.
				if (this.no == this.playerNo && this.isMobile)
				{
					base.transform.parent = null;
					this.isMobile = false;
					this.mobileNo = -1;
					if (this.lover >= 0)
					{
						Main.ch[this.lover].transform.parent = null;
						Main.chcc[this.lover].freeze = false;
						Main.chcc[this.lover].anim.SetBool("SitDown", false);
					}
				}
				// Character 2's straddle link is cleared when it points at this character, so that
				// character stops treating this one as its mount.
				if (Main.chcc[2].isStraddle == this.no)
				{
					base.transform.parent = null;
					Main.chcc[2].isStraddle = -1;
					this.wait = false;
				}
				// The pitcher role is given up unless the new state is toBaseBallClub, which lets
				// a baseball-club character keep pitching across passes.
				if (this.main.pitcherNo == this.no && this.state != (int)st.toBaseBallClub)
				{
					this.anim.SetBool("Pitcher", false);
					this.main.pitcherNo = -1;
				}
				// goalBias starts at zero. For the listed states it becomes a random offset from
				// getEscapePos(1.5). Up to 100 samples are drawn, and the loop keeps the first one
				// longer than 0.7. An offset of length 0.58 is retried, one of 0.9 is kept, and if
				// all 100 are short the last one stays.
				this.goalBias = Vector3.zero;
				if (this.state == (int)st.FollowMe || this.state == (int)st.Call || this.state == (int)st.toCookingClub || this.state == (int)st.toMusicClub || this.state == (int)st.toGardeningClub || this.state == (int)st.toSoccerClub || this.state == (int)st.toTennisClub || this.state == (int)st.toSwimmingClub || this.state == (int)st.toGameClub || this.state == (int)st.toKarateClub || this.state == (int)st.toBaskeClub || this.state == (int)st.gotoCapture || this.state == (int)st.actToilet || this.state == (int)st.library || this.state == (int)st.physicalMeasure || this.state == (int)st.mensToilet)
				{
					for (int k = 0; k < 100; k++)
					{
						this.goalBias = this.getEscapePos(1.5f) - base.transform.position;
						if (this.goalBias.magnitude > 0.7f)
						{
							break;
						}
					}
				}
				// A free-time character that has a goal number but no goal object gets a smaller
				// spread: radius 1 and a 0.3 minimum length.
				if (this.state == (int)st.freetime && this.goalNo >= 0 && this.goal == null)
				{
					for (int l = 0; l < 100; l++)
					{
						this.goalBias = this.getEscapePos(1f) - base.transform.position;
						if (this.goalBias.magnitude > 0.3f)
						{
							break;
						}
					}
				}
				if (this.isCommunicate)
				{
					this.stopTaklingEachOther();
				}
				// Speed starts at 1, and at most one of the per-state values below applies, since
				// state matches only one. Type 50 and above overrides every state with 0.7. The
				// result is then multiplied by a random 0.9–1.2, then by 1.1 when sex is 1, then
				// by 0.5 when crouching. For example, a type 1 in gotoClassRoom at factor 1.0 gets
				// 4.2 × 1.1 = 4.62, or 2.31 when crouched.
				this.speed = 1f;
				// inBox is handled ahead of the speed table, but it is still only a routine
				// assignment. The routine does not start until StartCoroutine further down.
				if (this.state == (int)st.inBox)
				{
					this.routine = this.stateInBox();
				}
				if (this.state == (int)st.gotoClassRoom && this.type == 0)
				{
					this.speed = 4f;
				}
				if (this.state == (int)st.gotoClassRoom && this.type == 1)
				{
					this.speed = 4.2f;
				}
				// Shop, gate and free-time speeds are drawn at random on each pass, so the same
				// character moves at a different pace every time it re-enters these states.
				if (this.state == (int)st.gotoShop)
				{
					this.speed = UnityEngine.Random.Range(1f, 3.6f);
				}
				if (this.state == (int)st.gotoShop2)
				{
					this.speed = UnityEngine.Random.Range(0.7f, 1.8f);
				}
				if (this.state == (int)st.actToilet)
				{
					this.speed = 2f;
				}
				if (this.state == (int)st.mensToilet)
				{
					this.speed = 3f;
				}
				if (this.state == (int)st.gotoAccident)
				{
					this.speed = 4f;
				}
				if (this.state == (int)st.gotoCapture && this.type != 45)
				{
					this.speed = 4f;
				}
				if (this.state == (int)st.gotoCapture && this.type == 45)
				{
					this.speed = 1.5f;
				}
				if (this.state == (int)st.escape)
				{
					this.speed = 3.5f;
				}
				if (this.state == (int)st.escape2)
				{
					this.speed = 3.5f;
				}
				if (this.state == (int)st.FollowMe)
				{
					this.speed = 2.5f;
				}
				if (this.state == (int)st.Call)
				{
					this.speed = 2.5f;
				}
				if (this.state == (int)st.gotoLocker)
				{
					this.speed = 3.5f;
				}
				if (this.state == (int)st.gotoGate)
				{
					this.speed = UnityEngine.Random.Range(1f, 1.8f);
				}
				if (this.state == (int)st.gotoGate2)
				{
					this.speed = UnityEngine.Random.Range(1f, 1.8f);
				}
				if (this.state == (int)st.freetime)
				{
					this.speed = UnityEngine.Random.Range(0.6f, 1.4f);
				}
				if (this.state == (int)st.library)
				{
					this.speed = 1.8f;
				}
				if (this.state == (int)st.council)
				{
					this.speed = 2.5f;
				}
				if (this.state == (int)st.sea)
				{
					this.speed = 3f;
				}
				if (this.type >= 50)
				{
					this.speed = 0.7f;
				}
				this.speed *= UnityEngine.Random.Range(0.9f, 1.2f);
				if (this.sex == 1)
				{
					this.speed *= 1.1f;
				}
				if (this.isCrouch)
				{
					this.speed *= 0.5f;
				}
				// At most one of these routine assignments matches, for the same reason as the
				// speed table. States handled in the language branches below (finStudy,
				// finStudyAll, gotoGate2, -1) have no entry here. The gotoLocker entry can be
				// replaced below.
				if (this.state == (int)st.barber)
				{
					this.routine = this.stateBarber();
				}
				if (this.state == (int)st.clothes)
				{
					this.routine = this.stateClothes();
				}
				if (this.state == (int)st.mensToilet)
				{
					this.routine = this.stateMensToilet();
				}
				if (this.state == (int)st.library)
				{
					this.routine = this.stateLibrary();
				}
				if (this.state == (int)st.council)
				{
					this.routine = this.stateCouncil();
				}
				if (this.state == (int)st.sea)
				{
					this.routine = this.stateSea();
				}
				if (this.state == (int)st.allSchoolMeetings)
				{
					this.routine = this.stateAllSchoolMeetings();
				}
				if (this.state == (int)st.physicalMeasure)
				{
					this.routine = this.statePhysicalMeasure();
				}
				if (this.state == (int)st.gotoSchool)
				{
					this.routine = this.stateGotoSchool();
				}
				// The iterator's body does not run until the coroutine is started below, so
				// calcPath always runs before the routine's first step. Only these path-following
				// states call it.
				if (this.state == (int)st.gotoClassRoom)
				{
					this.routine = this.stateGotoClassRoom();
					this.calcPath();
				}
				if (this.state == (int)st.freetime)
				{
					this.routine = this.stateFreeTime();
				}
				if (this.state == (int)st.gotoGate)
				{
					this.routine = this.stateGotoGate();
				}
				if (this.state == (int)st.gotoShop)
				{
					this.routine = this.stateGotoShop();
					this.calcPath();
				}
				if (this.state == (int)st.afterSchool)
				{
					this.routine = this.stateAfterSchool();
					this.calcPath();
				}
				if (this.state == (int)st.actToilet)
				{
					this.routine = this.stateGotoToilet();
					this.calcPath();
				}
				if (this.state == (int)st.gotoShop2)
				{
					this.routine = this.stateGotoShop2();
					this.calcPath();
				}
				if (this.state == (int)st.escape)
				{
					this.routine = this.stateEscape();
				}
				if (this.state == (int)st.escape2)
				{
					this.routine = this.stateEscape2();
				}
				if (this.state == (int)st.gotoAccident)
				{
					this.routine = this.stateGotoAccident();
					this.calcPath();
				}
				if (this.state == (int)st.gotoCapture)
				{
					this.routine = this.stateGotoCapture();
					this.calcPath();
				}
				if (this.state == (int)st.gotoLocker)
				{
					this.routine = this.stateLocker();
				}
				if (this.state == (int)st.gotoLocker2)
				{
					this.routine = this.stateLocker2();
				}
				if (this.state == (int)st.toTennisClub)
				{
					this.routine = this.stateTennisClub();
				}
				if (this.state == (int)st.toSwimmingClub)
				{
					this.routine = this.stateSwimmingClub();
				}
				if (this.state == (int)st.toGameClub)
				{
					this.routine = this.stateGameClub();
				}
				if (this.state == (int)st.toKarateClub)
				{
					this.routine = this.statekarateClub();
				}
				if (this.state == (int)st.toBaskeClub)
				{
					this.routine = this.stateBaskeClub();
				}
				if (this.state == (int)st.toCookingClub)
				{
					this.routine = this.stateCookingClub();
				}
				if (this.state == (int)st.toMusicClub)
				{
					this.routine = this.stateMusicClub();
				}
				if (this.state == (int)st.toGardeningClub)
				{
					this.routine = this.stateGardeningClub();
				}
				if (this.state == (int)st.toSoccerClub)
				{
					this.routine = this.stateSoccerClub();
				}
				if (this.state == (int)st.toBaseBallClub)
				{
					this.routine = this.stateBaseBallClub();
				}
				if (this.state == (int)st.Call)
				{
					this.routine = this.stateCall();
					this.calcPath();
				}
				if (this.state == (int)st.FollowMe)
				{
					this.routine = this.stateFollowMe();
					this.calcPath();
				}
				if (this.state == (int)st.zombie)
				{
					this.routine = this.stateZombie();
				}
				if (this.state == (int)st.zombie2)
				{
					this.routine = this.stateZombie2();
				}
				if (this.state == (int)st.home)
				{
					this.routine = this.stateHome();
				}
				if (this.state == (int)st.home2)
				{
					this.routine = this.stateHome2();
				}
				if (this.state == (int)st.attack)
				{
					this.routine = this.stateAttack();
				}
				if (this.state == (int)st.cafe)
				{
					this.routine = this.stateCafe();
				}
				if (this.state == (int)st.cafeMaid)
				{
					this.routine = this.stateCafeMaid();
				}
				if (this.state == (int)st.bad)
				{
					this.routine = this.stateBad();
				}
				if (this.state == (int)st.reimu)
				{
					this.routine = this.stateReimu();
				}
				if (this.state == (int)st.basement)
				{
					this.routine = this.stateBasement();
				}
				if (this.state == (int)st.catchball)
				{
					this.routine = this.stateCatchBall();
				}
				if (this.state == (int)st.cleanSchool)
				{
					this.routine = this.stateCleanSchool();
				}
				if (this.state == (int)st.shrine)
				{
					this.routine = this.stateShrine();
				}
				if (this.state == (int)st.sadouClub)
				{
					this.routine = this.stateSadouClub();
				}
				// Both language branches make the same state transitions and differ only in the
				// text shown, so a change to one should be copied to the other. States reached
				// here keep the speed worked out for the earlier state. For example, a finStudy
				// character going to free time keeps the default 1 × random factor.
				if (Main.English)
				{
					if (this.state == (int)st.finStudy)
					{
						if (this.type == 1)
						{
							this.showTalkText("我将结束\n我的讲座.");
						}
						// A student gets the +5 intelligence only when standing within 2 units of
						// their own desk. A student farther away finishes the lesson without it.
						if (this.type == 0 && Vector3.Distance(base.transform.position, this.getMyDesk(this.no).transform.position) <= 2f)
						{
							this.showTalkText("我们完了.");
							this.pointText("+5 inteligence", Color.white);
							this.inteli += 5f;
						}
						this.state = (int)st.freetime;
						this.routine = this.stateFreeTime();
					}
					if (this.state == (int)st.finStudyAll)
					{
						if (this.type == 1)
						{
							this.showTalkText("今天就到此为止了.");
						}
						if (this.type == 0 && Vector3.Distance(base.transform.position, this.getMyDesk(this.no).transform.position) <= 2f)
						{
							this.showTalkText("我们终于完成了.");
							this.pointText("+5 inteligence", Color.white);
							this.inteli += 5f;
							// Only students at their desk pause, for 2–5 seconds divided by
							// Main.speed4. With speed4 = 2 the pause is 1–2.5 seconds.
							yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 5f) / Main.speed4);
						}
						// End-of-day routing. When the club needs a costume and cosNo already
						// matches, the character goes straight to the club. On a mismatch it goes
						// to the locker first. Clubs 3, 6, 7 and 8 skip the costume check. Any
						// other clubNo, including 0, falls to free time. Matching cases are tested
						// before mismatches, so sex 1, clubNo 4, cosNo 0 ends in gotoLocker.
						if (this.sex == 1)
						{
							if (this.clubNo == 1 && this.cosNo == 2)
							{
								this.state = (int)st.toTennisClub;
								this.routine = this.stateTennisClub();
							}
							else if (this.clubNo == 2 && this.cosNo == 1)
							{
								this.state = (int)st.toSwimmingClub;
								this.routine = this.stateSwimmingClub();
							}
							else if (this.clubNo == 3)
							{
								this.state = (int)st.toGameClub;
								this.routine = this.stateGameClub();
							}
							else if (this.clubNo == 4 && this.cosNo == 2)
							{
								this.state = (int)st.toKarateClub;
								this.routine = this.statekarateClub();
							}
							else if (this.clubNo == 5 && this.cosNo == 2)
							{
								this.state = (int)st.toBaskeClub;
								this.routine = this.stateBaskeClub();
							}
							else if (this.clubNo == 6)
							{
								this.state = (int)st.toGardeningClub;
								this.routine = this.stateGardeningClub();
							}
							else if (this.clubNo == 7)
							{
								this.state = (int)st.toMusicClub;
								this.routine = this.stateMusicClub();
							}
							else if (this.clubNo == 8)
							{
								this.state = (int)st.toCookingClub;
								this.routine = this.stateCookingClub();
							}
							else if (this.clubNo == 9 && this.cosNo == 2)
							{
								this.state = (int)st.toSoccerClub;
								this.routine = this.stateSoccerClub();
							}
							else if (this.clubNo == 1 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 2 && this.cosNo != 1)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 4 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 5 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 9 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else
							{
								this.state = (int)st.freetime;
								this.routine = this.stateFreeTime();
							}
						}
						else if (this.clubNo == 1 && this.cosNo != 5)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 1 && this.cosNo == 5)
						{
							this.state = (int)st.toTennisClub;
							this.routine = this.stateTennisClub();
						}
						else if (this.clubNo == 2 && this.cosNo != 3)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 2 && this.cosNo == 3)
						{
							this.state = (int)st.toSwimmingClub;
							this.routine = this.stateSwimmingClub();
						}
						else if (this.clubNo == 3)
						{
							this.state = (int)st.toGameClub;
							this.routine = this.stateGameClub();
						}
						else if (this.clubNo == 4 && this.cosNo != 11)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 4 && this.cosNo == 11)
						{
							this.state = (int)st.toKarateClub;
							this.routine = this.statekarateClub();
						}
						else if (this.clubNo == 5 && this.cosNo != 5)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 5 && this.cosNo == 5)
						{
							this.state = (int)st.toBaskeClub;
							this.routine = this.stateBaskeClub();
						}
						else if (this.clubNo == 6)
						{
							this.state = (int)st.toGardeningClub;
							this.routine = this.stateGardeningClub();
						}
						else if (this.clubNo == 7)
						{
							this.state = (int)st.toMusicClub;
							this.routine = this.stateMusicClub();
						}
						else if (this.clubNo == 8)
						{
							this.state = (int)st.toCookingClub;
							this.routine = this.stateCookingClub();
						}
						else if (this.clubNo == 9 && this.cosNo != 5)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 9 && this.cosNo == 5)
						{
							this.state = (int)st.toSoccerClub;
							this.routine = this.stateSoccerClub();
						}
						else
						{
							this.state = (int)st.freetime;
							this.routine = this.stateFreeTime();
						}
					}
					// This comes after the finStudyAll block so that a locker trip just chosen
					// there is checked as well. When taikuNo is set and the costume already fits
					// that club, the locker is skipped. For example, sex 0, taikuNo 2, cosNo 3
					// goes to toSwimmingClub. Combinations that are not listed, such as taikuNo 3,
					// keep the stateLocker routine that was already assigned.
					if (this.state == (int)st.gotoLocker && this.taikuNo != 0)
					{
						// The same costume numbers as the end-of-day table apply here, with
						// taikuNo in place of clubNo.
						if (this.sex == 1)
						{
							if (this.taikuNo == 1 && this.cosNo == 2)
							{
								this.state = (int)st.toTennisClub;
								this.routine = this.stateTennisClub();
							}
							else if (this.taikuNo == 2 && this.cosNo == 1)
							{
								this.state = (int)st.toSwimmingClub;
								this.routine = this.stateSwimmingClub();
							}
							else if (this.taikuNo == 4 && this.cosNo == 2)
							{
								this.state = (int)st.toKarateClub;
								this.routine = this.statekarateClub();
							}
							else if (this.taikuNo == 5 && this.cosNo == 2)
							{
								this.state = (int)st.toBaskeClub;
								this.routine = this.stateBaskeClub();
							}
							else if (this.taikuNo == 6)
							{
								this.state = (int)st.toGardeningClub;
								this.routine = this.stateGardeningClub();
							}
							else if (this.taikuNo == 7)
							{
								this.state = (int)st.toMusicClub;
								this.routine = this.stateMusicClub();
							}
							else if (this.taikuNo == 8)
							{
								this.state = (int)st.toCookingClub;
								this.routine = this.stateCookingClub();
							}
							else if (this.taikuNo == 9 && this.cosNo == 2)
							{
								this.state = (int)st.toSoccerClub;
								this.routine = this.stateSoccerClub();
							}
						}
						else if (this.taikuNo == 1 && this.cosNo == 5)
						{
							this.state = (int)st.toTennisClub;
							this.routine = this.stateTennisClub();
						}
						else if (this.taikuNo == 2 && this.cosNo == 3)
						{
							this.state = (int)st.toSwimmingClub;
							this.routine = this.stateSwimmingClub();
						}
						else if (this.taikuNo == 4 && this.cosNo == 11)
						{
							this.state = (int)st.toKarateClub;
							this.routine = this.statekarateClub();
						}
						else if (this.taikuNo == 5 && this.cosNo == 5)
						{
							this.state = (int)st.toBaskeClub;
							this.routine = this.stateBaskeClub();
						}
						else if (this.taikuNo == 6)
						{
							this.state = (int)st.toGardeningClub;
							this.routine = this.stateGardeningClub();
						}
						else if (this.taikuNo == 7)
						{
							this.state = (int)st.toMusicClub;
							this.routine = this.stateMusicClub();
						}
						else if (this.taikuNo == 8)
						{
							this.state = (int)st.toCookingClub;
							this.routine = this.stateCookingClub();
						}
						else if (this.taikuNo == 9 && this.cosNo == 5)
						{
							this.state = (int)st.toSoccerClub;
							this.routine = this.stateSoccerClub();
						}
					}
					// gotoGate2 gets its routine only here. A type 0 character who is not in
					// uniform goes through locker2 first, and everyone else heads for the gate.
					if (this.state == (int)st.gotoGate2)
					{
						if (this.type == 0 && !this.isUniform(this.no))
						{
							this.state = (int)st.gotoLocker2;
							this.routine = this.stateLocker2();
						}
						else
						{
							this.routine = this.stateGotoGate2();
						}
					}
					// -1 is a state no routine is built for. It is logged and replaced by free
					// time, so the pass still has something to run.
					if (this.state == (int)(Character.st)(-1))
					{
						Debug.Log("state is -1 error");
						this.state = (int)st.freetime;
						this.routine = this.stateFreeTime();
					}
				}
				else
				{
					// Same transitions as the English branch, with different text.
					if (this.state == (int)st.finStudy)
					{
						if (this.type == 1)
						{
							this.showTalkText("今日はここまで");
						}
						if (this.type == 0 && Vector3.Distance(base.transform.position, this.getMyDesk(this.no).transform.position) <= 2f)
						{
							this.showTalkText("終わったあ");
							this.pointText("+5 inteligence", Color.white);
							this.inteli += 5f;
						}
						this.state = (int)st.freetime;
						this.routine = this.stateFreeTime();
					}
					if (this.state == (int)st.finStudyAll)
					{
						if (this.type == 1)
						{
							this.showTalkText("本日の授業はここまで");
						}
						if (this.type == 0 && Vector3.Distance(base.transform.position, this.getMyDesk(this.no).transform.position) <= 2f)
						{
							this.showTalkText("全部終わったあ！");
							this.pointText("+5 inteligence", Color.white);
							this.inteli += 5f;
							yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 5f) / Main.speed4);
						}
						if (this.sex == 1)
						{
							if (this.clubNo == 1 && this.cosNo == 2)
							{
								this.state = (int)st.toTennisClub;
								this.routine = this.stateTennisClub();
							}
							else if (this.clubNo == 2 && this.cosNo == 1)
							{
								this.state = (int)st.toSwimmingClub;
								this.routine = this.stateSwimmingClub();
							}
							else if (this.clubNo == 3)
							{
								this.state = (int)st.toGameClub;
								this.routine = this.stateGameClub();
							}
							else if (this.clubNo == 4 && this.cosNo == 2)
							{
								this.state = (int)st.toKarateClub;
								this.routine = this.statekarateClub();
							}
							else if (this.clubNo == 5 && this.cosNo == 2)
							{
								this.state = (int)st.toBaskeClub;
								this.routine = this.stateBaskeClub();
							}
							else if (this.clubNo == 6)
							{
								this.state = (int)st.toGardeningClub;
								this.routine = this.stateGardeningClub();
							}
							else if (this.clubNo == 7)
							{
								this.state = (int)st.toMusicClub;
								this.routine = this.stateMusicClub();
							}
							else if (this.clubNo == 8)
							{
								this.state = (int)st.toCookingClub;
								this.routine = this.stateCookingClub();
							}
							else if (this.clubNo == 9 && this.cosNo == 2)
							{
								this.state = (int)st.toSoccerClub;
								this.routine = this.stateSoccerClub();
							}
							else if (this.clubNo == 1 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 2 && this.cosNo != 1)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 4 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 5 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else if (this.clubNo == 9 && this.cosNo != 2)
							{
								this.state = (int)st.gotoLocker;
								this.routine = this.stateLocker();
							}
							else
							{
								this.state = (int)st.freetime;
								this.routine = this.stateFreeTime();
							}
						}
						else if (this.clubNo == 1 && this.cosNo != 5)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 1 && this.cosNo == 5)
						{
							this.state = (int)st.toTennisClub;
							this.routine = this.stateTennisClub();
						}
						else if (this.clubNo == 2 && this.cosNo != 3)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 2 && this.cosNo == 3)
						{
							this.state = (int)st.toSwimmingClub;
							this.routine = this.stateSwimmingClub();
						}
						else if (this.clubNo == 3)
						{
							this.state = (int)st.toGameClub;
							this.routine = this.stateGameClub();
						}
						else if (this.clubNo == 4 && this.cosNo != 11)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 4 && this.cosNo == 11)
						{
							this.state = (int)st.toKarateClub;
							this.routine = this.statekarateClub();
						}
						else if (this.clubNo == 5 && this.cosNo != 5)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 5 && this.cosNo == 5)
						{
							this.state = (int)st.toBaskeClub;
							this.routine = this.stateBaskeClub();
						}
						else if (this.clubNo == 6)
						{
							this.state = (int)st.toGardeningClub;
							this.routine = this.stateGardeningClub();
						}
						else if (this.clubNo == 7)
						{
							this.state = (int)st.toMusicClub;
							this.routine = this.stateMusicClub();
						}
						else if (this.clubNo == 8)
						{
							this.state = (int)st.toCookingClub;
							this.routine = this.stateCookingClub();
						}
						else if (this.clubNo == 9 && this.cosNo != 5)
						{
							this.state = (int)st.gotoLocker;
							this.routine = this.stateLocker();
						}
						else if (this.clubNo == 9 && this.cosNo == 5)
						{
							this.state = (int)st.toSoccerClub;
							this.routine = this.stateSoccerClub();
						}
						else
						{
							this.state = (int)st.freetime;
							this.routine = this.stateFreeTime();
						}
					}
					if (this.state == (int)st.gotoLocker && this.taikuNo != 0)
					{
						if (this.sex == 1)
						{
							if (this.taikuNo == 1 && this.cosNo == 2)
							{
								this.state = (int)st.toTennisClub;
								this.routine = this.stateTennisClub();
							}
							else if (this.taikuNo == 2 && this.cosNo == 1)
							{
								this.state = (int)st.toSwimmingClub;
								this.routine = this.stateSwimmingClub();
							}
							else if (this.taikuNo == 4 && this.cosNo == 2)
							{
								this.state = (int)st.toKarateClub;
								this.routine = this.statekarateClub();
							}
							else if (this.taikuNo == 5 && this.cosNo == 2)
							{
								this.state = (int)st.toBaskeClub;
								this.routine = this.stateBaskeClub();
							}
							else if (this.taikuNo == 6)
							{
								this.state = (int)st.toGardeningClub;
								this.routine = this.stateGardeningClub();
							}
							else if (this.taikuNo == 7)
							{
								this.state = (int)st.toMusicClub;
								this.routine = this.stateMusicClub();
							}
							else if (this.taikuNo == 8)
							{
								this.state = (int)st.toCookingClub;
								this.routine = this.stateCookingClub();
							}
							else if (this.taikuNo == 9 && this.cosNo == 2)
							{
								this.state = (int)st.toSoccerClub;
								this.routine = this.stateSoccerClub();
							}
						}
						else if (this.taikuNo == 1 && this.cosNo == 5)
						{
							this.state = (int)st.toTennisClub;
							this.routine = this.stateTennisClub();
						}
						else if (this.taikuNo == 2 && this.cosNo == 3)
						{
							this.state = (int)st.toSwimmingClub;
							this.routine = this.stateSwimmingClub();
						}
						else if (this.taikuNo == 4 && this.cosNo == 11)
						{
							this.state = (int)st.toKarateClub;
							this.routine = this.statekarateClub();
						}
						else if (this.taikuNo == 5 && this.cosNo == 5)
						{
							this.state = (int)st.toBaskeClub;
							this.routine = this.stateBaskeClub();
						}
						else if (this.taikuNo == 6)
						{
							this.state = (int)st.toGardeningClub;
							this.routine = this.stateGardeningClub();
						}
						else if (this.taikuNo == 7)
						{
							this.state = (int)st.toMusicClub;
							this.routine = this.stateMusicClub();
						}
						else if (this.taikuNo == 8)
						{
							this.state = (int)st.toCookingClub;
							this.routine = this.stateCookingClub();
						}
						else if (this.taikuNo == 9 && this.cosNo == 5)
						{
							this.state = (int)st.toSoccerClub;
							this.routine = this.stateSoccerClub();
						}
					}
					if (this.state == (int)st.gotoGate2)
					{
						if (this.type == 0 && !this.isUniform(this.no))
						{
							this.state = (int)st.gotoLocker2;
							this.routine = this.stateLocker2();
						}
						else
						{
							this.routine = this.stateGotoGate2();
						}
					}
					if (this.state == (int)(Character.st)(-1))
					{
						Debug.Log("state is -1 error");
						this.state = (int)st.freetime;
						this.routine = this.stateFreeTime();
					}
				}
				// Cleared just before the routine starts, so only a request raised during this run
				// keeps the loop going.
				this.newGoalTanomu = false;
				// A null routine means the state matched nothing above. It is logged with its name
				// and numbers. Type 50 and above then stop. Others run free time, but state itself
				// is left unchanged, so the next pass sees the same unmatched state.
				if (this.routine == null)
				{
					Debug.Log(string.Concat(new object[]
					{
						"#",
						this.no,
						" state",
						((Character.st)this.state).ToString(),
						" clubNo=",
						this.clubNo,
						"type=",
						this.type,
						" no=",
						this.no
					}));
					if (this.type >= 50)
					{
						yield break;
					}
					this.routine = this.stateFreeTime();
					yield return base.StartCoroutine(this.routine);
				}
				else
				{
					// The dispatcher waits here until the state routine finishes, and only then
					// reads newGoalTanomu.
					yield return base.StartCoroutine(this.routine);
				}
				// Without a request the dispatcher ends, and the character stays idle until
				// eventSystem is started again.
				if (!this.newGoalTanomu)
				{
					yield break;
				}
			}
		}

		/// <summary>
		/// Takes effect only if the held item passes isFoods both before the animation and again
		/// after the six seconds of waiting. If the item is swapped or dropped in between, the
		/// coroutine ends with no stat change. Each exit path clears isStateEat, itemWindow and the
		/// panel. The waits use WaitForSeconds without the Main.speed4 division used elsewhere.
		/// </summary>
		public System.Collections.IEnumerator EatFoods()
		{
			if (!this.isFoods(this.holdItem))
			{
				this.isStateEat = false;
				this.itemWindow = false;
				this.PanelImage.enabled = false;
				yield break;
			}
			this.isStateEat = true;
			this.anim.SetTrigger("Eat");
			yield return new WaitForSeconds(2f);
			this.EatOrDrinkSound();
			yield return new WaitForSeconds(4f);
			if (!this.isFoods(this.holdItem))
			{
				this.isStateEat = false;
				this.itemWindow = false;
				this.PanelImage.enabled = false;
				yield break;
			}
			// The name is read before itemDelete, because the effect branches below depend on it
			// after the item is gone.
			string holdItemName = this.holdItem.name;
			this.itemDelete();
			this.isStateEat = false;
			this.itemWindow = false;
			this.PanelImage.enabled = false;
			// Hunger drops by 50 with a floor of 0, so 30 becomes 0. Power rises by 30 with a cap
			// of 100, so 85 becomes 100. hp rises by 30 up to hpMax. Emotion rises by 10 with no
			// cap.
			this.hungry -= 50f;
			if (this.hungry < 0f)
			{
				this.hungry = 0f;
			}
			this.pointText("-50hungry", Color.white);
			this.emotion += 10f;
			this.pointText("+10emotion", Color.yellow);
			this.power += 30f;
			if (this.power > 100f)
			{
				this.power = 100f;
			}
			this.hp += 30f;
			if (this.hp > this.hpMax)
			{
				this.hp = this.hpMax;
			}
			if (holdItemName == "ZomOyaji_head")
			{
				if (Main.English)
				{
					this.showTalkText("不好吃");
				}
				else
				{
					this.showTalkText("まずい");
				}
			}
			else if (Main.English)
			{
				this.showTalkText("好吃");
			}
			else
			{
				this.showTalkText("うまい");
			}
			// Pumpkin applies every stat gain above, then kills the eater 6.5 seconds later. When
			// the eater is the player, the game-over flag is set and the game-over routine is
			// called.
			if (holdItemName == "Pumpkin")
			{
				yield return new WaitForSeconds(4f);
				if (Main.English)
				{
					this.showTalkText("胃痛");
				}
				else
				{
					this.showTalkText("お腹が痛い");
				}
				yield return new WaitForSeconds(2.5f);
				this.kill(base.transform.forward, 10f, 0f);
				if (this.no == this.playerNo)
				{
					Main.isGameOver = true;
					this.GameOver0();
				}
			}
			else if (holdItemName == "ZomOyaji_head" && this.type < 50 && !this.isDead)
			{
				yield return new WaitForSeconds(4f);
				this.anim.SetBool("APPREHENDED", true);
				yield return new WaitForSeconds(5f);
				this.anim.SetBool("APPREHENDED", false);
				this.murderNo = -1;
				this.makeZombie(this.no);
			}
			yield break;
		}

		/// <summary>
		/// holdItem must be set, because it is used without a null check. isStateEat is raised
		/// before the tray check, so it is lowered again on that exit.
		/// </summary>
		public System.Collections.IEnumerator EatTray()
		{
			this.isStateEat = true;
			tray trayCmp = this.holdItem.GetComponent<tray>();
			if (trayCmp == null)
			{
				this.isStateEat = false;
				this.itemWindow = false;
				this.PanelImage.enabled = false;
				yield break;
			}
			// The tray's food object is put in the right hand so it shows during the eat
			// animation.
			this.itemEquipRightHand(trayCmp.food);
			this.anim.SetTrigger("Eat");
			yield return new WaitForSeconds(2f);
			this.EatOrDrinkSound();
			yield return new WaitForSeconds(4f);
			// Stats change only if an object named tray is still held after six seconds. Otherwise
			// the food is not destroyed and only the UI flags are cleared. The gains match
			// EatFoods, with no special items.
			if (this.holdItem && this.holdItem.name == "tray")
			{
				this.hungry -= 50f;
				if (this.hungry < 0f)
				{
					this.hungry = 0f;
				}
				this.pointText("-50hungry", Color.white);
				this.emotion += 10f;
				this.pointText("+10emotion", Color.yellow);
				this.power += 30f;
				if (this.power > 100f)
				{
					this.power = 100f;
				}
				this.hp += 30f;
				if (this.hp > this.hpMax)
				{
					this.hp = this.hpMax;
				}
				if (Main.English)
				{
					this.showTalkText("好吃");
				}
				else
				{
					this.showTalkText("うまい");
				}
				// The food object is destroyed on its own before itemDelete clears the held tray.
				UnityEngine.Object.Destroy(trayCmp.food);
				this.itemDelete();
			}
			this.isStateEat = false;
			this.itemWindow = false;
			this.PanelImage.enabled = false;
			yield break;
		}

		/// <summary>
		/// Same guard-wait-recheck pattern as EatFoods, using isDrink and sound se23. Drinks give
		/// smaller gains and no emotion.
		/// </summary>
		public System.Collections.IEnumerator EatDrinks()
		{
			if (!this.isDrink(this.holdItem))
			{
				this.isStateEat = false;
				this.itemWindow = false;
				this.PanelImage.enabled = false;
				yield break;
			}
			this.isStateEat = true;
			this.anim.SetTrigger("Eat");
			yield return new WaitForSeconds(2f);
			this.playSound(this.main.se23);
			yield return new WaitForSeconds(4f);
			// If a drink is no longer held after the wait, nothing is applied and the item is left
			// alone.
			if (!this.isDrink(this.holdItem))
			{
				this.itemWindow = false;
				this.PanelImage.enabled = false;
				this.isStateEat = false;
				yield break;
			}
			// Hunger drops by 30 with a floor of 0. Power and hp each rise by 20, capped at 100
			// and hpMax. For example, hp 90 with hpMax 100 becomes 100.
			this.hungry -= 30f;
			if (this.hungry < 0f)
			{
				this.hungry = 0f;
			}
			this.pointText("-30hungry", Color.white);
			this.power += 20f;
			if (this.power > 100f)
			{
				this.power = 100f;
			}
			this.hp += 20f;
			if (this.hp > this.hpMax)
			{
				this.hp = this.hpMax;
			}
			if (Main.English)
			{
				this.showTalkText("好吃");
			}
			else
			{
				this.showTalkText("うまい");
			}
			this.itemDelete();
			this.isStateEat = false;
			this.itemWindow = false;
			this.PanelImage.enabled = false;
			yield break;
		}
	}
}
