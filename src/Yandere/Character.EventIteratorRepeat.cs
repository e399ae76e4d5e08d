/*
 * Drives two Character coroutines as hand-written enumerators. In each, an integer step field
 * records where MoveNext resumes, and a current-value field holds what the scheduler waits on
 * next. The hq enumerator first clears shared cafe, chair, clothes and barber claims. It then
 * picks a per-state speed and state routine, starts that routine with StartCoroutine and yields
 * it. It loops back to reset and choose again only if the routine set newGoalTanomu. The ht
 * enumerator runs one cafe visit: it reserves a random free CafeChair, walks there and sits,
 * orders, checks the delivered item, pays 150 and eats. It hands control back by setting state 0
 * and newGoalTanomu.
 */
namespace Yandere
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System;
	using UnityEngine.UI;

	public partial class Character:MonoBehaviour
	{
		private sealed partial class hq:IEnumerator, IDisposable, IEnumerator<object>
		{
			/// <summary>
			/// The resume point is chosen by bhq, and each case first sets bhq to -1 so that a
			/// MoveNext after the enumerator ends returns false. Case 0 is the first call and case
			/// 1 re-checks freeze after a one-frame wait. Cases 2 and 3 follow the end-of-lesson
			/// delay, and cases 4 and 5 run after the started routine has finished.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				Character self = bhs;
				switch(bhq) {
				case 0:
					bhq = -1;
					// The temporary item is destroyed before any of the early-exit checks below,
					// so it goes away even when no new routine is started.
					if (self.tempItem != null) {
						UnityEngine.Object.Destroy(self.tempItem);
					}
					// While a mini game is running, a character listed in any of the four
					// trumpGame.member slots (indices 0 to 3) ends this enumerator at once,
					// skipping the reset entirely.
					if (self.main.MiniGameMode >= 1) {
						for (int i = 0; i <= 3; i++) {
							if (self.main.trumpGame.member[i] == self.no) {
								return false;
							}
						}
					}
					// Iced or rocked characters also end here with nothing cleared and no routine
					// started.
					if (self.isIced) {
						return false;
					}
					if (self.isRocked) {
						return false;
					}
					return resetState(self);
				case 1:
					bhq = -1;
					return chooseRoutine(self);
				case 2:
				case 3:
					bhq = -1;
					return runRoutine(self);
				case 4:
				case 5:
					bhq = -1;
					// Reached once the started routine has completed. If that routine set
					// newGoalTanomu, the driver runs the full reset and choice again; otherwise it
					// ends.
					if (!self.newGoalTanomu) {
						return false;
					}
					return resetState(self);
				default:
					return false;
				}
			}

			/// <summary>
			/// Clears per-visit claims before a new routine is chosen: the Sanity flag and idle
			/// pose, the cafe order fields, and every CafeChair reservation whose holder has
			/// cafeState 0, not only this character's. The clothes and barber slots in Main are
			/// released only when this character owns them and is not holding a matching ticket, so
			/// a character carrying a ticket keeps its slot.
			/// </summary>
			private bool resetState(Character self)
			{
				if (self.anim && self.type == 0) {
					self.anim.SetBool("Sanity", false);
				}
				if (self.anim) {
					self.anim.CrossFade("idle", 0f);
				}
				self.wait = false;
				self.cafeOrder = string.Empty;
				self.cafeState = 0;
				self.cafeTargeted = -1;
				for (int i = 0; i < self.main.CafeChair.Length; i++) {
					chair cafeChair = self.main.CafeChair[i].GetComponent<chair>();
					// Main.chcc is indexed by reserveNo, so any reservation other than -1 must be
					// a valid character index here.
					if (cafeChair && cafeChair.reserveNo != -1 && Main.chcc[cafeChair.reserveNo].cafeState == 0) {
						cafeChair.reserveNo = -1;
					}
				}
				// The last chair sat on is released only if it is still reserved for this
				// character; a chair since reserved by another character is left alone.
				if (self.lastSittingChair != null && self.lastSittingChair.reserveNo == self.no) {
					self.lastSittingChair.reserveNo = -1;
				}
				if (self.main.clothes == self.no) {
					if (self.holdItem == null || (self.holdItem.name != "ClothTicket" && self.holdItem.name != "ClothUndoTicket")) {
						self.main.clothes = -1;
					}
				}
				if (self.main.barber == self.no) {
					if (self.holdItem == null || (self.holdItem.name != "HairTicket" && self.holdItem.name != "HairUndoTicket")) {
						self.main.barber = -1;
					}
				}
				// After cleanup, characters with type 50 or higher get a new routine only in
				// states 22 and 36, and dead or exiting characters get none; both cases end the
				// driver with the cleanup already done.
				if (self.type >= 50 && self.state != 22 && self.state != 36) {
					return false;
				}
				if (self.isDead | self.isExit) {
					return false;
				}
				return chooseRoutine(self);
			}

			private bool chooseRoutine(Character self)
			{
				// A frozen character yields null and comes back through case 1, so this check
				// repeats once per frame until freeze clears, with nothing else changed meanwhile.
				if (self.freeze) {
					bhr = null;
					bhq = 1;
					return true;
				}
				if (self.SmileImage) {
					self.SmileImage.enabled = false;
				}
				if (self.NamidaImage) {
					self.NamidaImage.enabled = false;
				}
				if (self.WarnImage) {
					self.WarnImage.enabled = false;
				}
				// The old routine is stopped before the reference is cleared; dropping it without
				// StopCoroutine would leave it running alongside the new one.
				if (self.routine != null) {
					self.StopCoroutine(self.routine);
				}
				self.routine = null;
				self.transform.parent = null;
				if (self.isSki) {
					self.transform.parent = null;
					self.isSki = false;
				}
				// When the player leaves a mobile ride, the lover character, if any, is also
				// unparented, unfrozen and taken out of its SitDown pose through Main.ch and
				// Main.chcc.
				if (self.no == self.playerNo && self.isMobile) {
					self.transform.parent = null;
					self.isMobile = false;
					self.mobileNo = -1;
					if (self.lover >= 0) {
						Main.ch[self.lover].transform.parent = null;
						Main.chcc[self.lover].freeze = false;
						Main.chcc[self.lover].anim.SetBool("SitDown", false);
					}
				}
				// If character 2's isStraddle equals this character's number, that link is reset
				// to -1, and this character is unparented and stops waiting.
				if (Main.chcc[2].isStraddle == self.no) {
					self.transform.parent = null;
					Main.chcc[2].isStraddle = -1;
					self.wait = false;
				}
				if (self.main.pitcherNo == self.no && self.state != 51) {
					self.anim.SetBool("Pitcher", false);
					self.main.pitcherNo = -1;
				}
				self.goalBias = Vector3.zero;
				// For these states goalBias becomes an offset toward a point from
				// getEscapePos(1.5f), retried up to 100 times until its length exceeds 0.7; if no
				// try succeeds, the last offset is kept anyway.
				if (self.state == 20 || self.state == 21 || self.state == 45 || self.state == 43 || self.state == 46 || self.state == 44 || self.state == 9 || self.state == 10 || self.state == 23 || self.state == 25 || self.state == 29 || self.state == 4 || self.state == 18 || self.state == 38 || self.state == 31 || self.state == 37) {
					for (int attempt = 0; attempt < 100; attempt++) {
						self.goalBias = self.getEscapePos(1.5f) - self.transform.position;
						if (self.goalBias.magnitude > 0.7f) {
							break;
						}
					}
				}
				// Free time with a goal number but no goal object uses the same retry with
				// getEscapePos(1f) and a 0.3 threshold.
				if (self.state == 0 && self.goalNo >= 0 && self.goal == null) {
					for (int attempt = 0; attempt < 100; attempt++) {
						self.goalBias = self.getEscapePos(1f) - self.transform.position;
						if (self.goalBias.magnitude > 0.3f) {
							break;
						}
					}
				}
				if (self.isCommunicate) {
					self.stopTaklingEachOther();
				}
				// Speed is built in stages. A base of 1 is replaced by a per-state value, which is
				// overridden to 0.7 for type 50 and above. The result is then scaled by a random
				// 0.9 to 1.2, by 1.1 when sex is 1, and by 0.5 while crouching. For example, state
				// 1 gives 3.5; a roll of 1.0 with sex 1 makes 3.85, and crouching halves that to
				// 1.925.
				self.speed = 1f;
				if (self.state == 49) {
					self.routine = self.stateInBox();
				}
				if (self.state == 11 && self.type == 0) {
					self.speed = 4f;
				}
				if (self.state == 11 && self.type == 1) {
					self.speed = 4.2f;
				}
				if (self.state == 16) {
					self.speed = UnityEngine.Random.Range(1f, 3.6f);
				}
				if (self.state == 26) {
					self.speed = UnityEngine.Random.Range(0.7f, 1.8f);
				}
				if (self.state == 18) {
					self.speed = 2f;
				}
				if (self.state == 37) {
					self.speed = 3f;
				}
				if (self.state == 3) {
					self.speed = 4f;
				}
				if (self.state == 4 && self.type != 45) {
					self.speed = 4f;
				}
				if (self.state == 4 && self.type == 45) {
					self.speed = 1.5f;
				}
				if (self.state == 1) {
					self.speed = 3.5f;
				}
				if (self.state == 2) {
					self.speed = 3.5f;
				}
				if (self.state == 20) {
					self.speed = 2.5f;
				}
				if (self.state == 21) {
					self.speed = 2.5f;
				}
				if (self.state == 5) {
					self.speed = 3.5f;
				}
				if (self.state == 7) {
					self.speed = UnityEngine.Random.Range(1f, 1.8f);
				}
				if (self.state == 8) {
					self.speed = UnityEngine.Random.Range(1f, 1.8f);
				}
				if (self.state == 0) {
					self.speed = UnityEngine.Random.Range(0.6f, 1.4f);
				}
				if (self.state == 38) {
					self.speed = 1.8f;
				}
				if (self.state == 39) {
					self.speed = 2.5f;
				}
				if (self.state == 40) {
					self.speed = 3f;
				}
				if (self.type >= 50) {
					self.speed = 0.7f;
				}
				self.speed = self.speed * UnityEngine.Random.Range(0.9f, 1.2f);
				if (self.sex == 1) {
					self.speed = self.speed * 1.1f;
				}
				if (self.isCrouch) {
					self.speed = self.speed * 0.5f;
				}
				if (self.state == 54) {
					self.routine = self.stateBarber();
				}
				if (self.state == 55) {
					self.routine = self.stateClothes();
				}
				if (self.state == 37) {
					self.routine = self.stateMensToilet();
				}
				if (self.state == 38) {
					self.routine = self.stateLibrary();
				}
				if (self.state == 39) {
					self.routine = self.stateCouncil();
				}
				if (self.state == 40) {
					self.routine = self.stateSea();
				}
				if (self.state == 30) {
					self.routine = self.stateAllSchoolMeetings();
				}
				if (self.state == 31) {
					self.routine = self.statePhysicalMeasure();
				}
				if (self.state == 12) {
					self.routine = self.stateGotoSchool();
				}
				// States 11, 16, 13, 18, 26, 3, 4, 21 and 20 call calcPath right after their
				// routine is created; the other branches leave the path as it was.
				if (self.state == 11) {
					self.routine = self.stateGotoClassRoom();
					self.calcPath();
				}
				if (self.state == 0) {
					self.routine = self.stateFreeTime();
				}
				if (self.state == 7) {
					self.routine = self.stateGotoGate();
				}
				if (self.state == 16) {
					self.routine = self.stateGotoShop();
					self.calcPath();
				}
				if (self.state == 13) {
					self.routine = self.stateAfterSchool();
					self.calcPath();
				}
				if (self.state == 18) {
					self.routine = self.stateGotoToilet();
					self.calcPath();
				}
				if (self.state == 26) {
					self.routine = self.stateGotoShop2();
					self.calcPath();
				}
				if (self.state == 1) {
					self.routine = self.stateEscape();
				}
				if (self.state == 2) {
					self.routine = self.stateEscape2();
				}
				if (self.state == 3) {
					self.routine = self.stateGotoAccident();
					self.calcPath();
				}
				if (self.state == 4) {
					self.routine = self.stateGotoCapture();
					self.calcPath();
				}
				if (self.state == 5) {
					self.routine = self.stateLocker();
				}
				if (self.state == 6) {
					self.routine = self.stateLocker2();
				}
				if (self.state == 9) {
					self.routine = self.stateTennisClub();
				}
				if (self.state == 10) {
					self.routine = self.stateSwimmingClub();
				}
				if (self.state == 23) {
					self.routine = self.stateGameClub();
				}
				if (self.state == 25) {
					self.routine = self.statekarateClub();
				}
				if (self.state == 29) {
					self.routine = self.stateBaskeClub();
				}
				if (self.state == 45) {
					self.routine = self.stateCookingClub();
				}
				if (self.state == 43) {
					self.routine = self.stateMusicClub();
				}
				if (self.state == 46) {
					self.routine = self.stateGardeningClub();
				}
				if (self.state == 44) {
					self.routine = self.stateSoccerClub();
				}
				if (self.state == 51) {
					self.routine = self.stateBaseBallClub();
				}
				if (self.state == 21) {
					self.routine = self.stateCall();
					self.calcPath();
				}
				if (self.state == 20) {
					self.routine = self.stateFollowMe();
					self.calcPath();
				}
				if (self.state == 22) {
					self.routine = self.stateZombie();
				}
				if (self.state == 36) {
					self.routine = self.stateZombie2();
				}
				if (self.state == 24) {
					self.routine = self.stateHome();
				}
				if (self.state == 32) {
					self.routine = self.stateHome2();
				}
				if (self.state == 28) {
					self.routine = self.stateAttack();
				}
				if (self.state == 34) {
					self.routine = self.stateCafe();
				}
				if (self.state == 35) {
					self.routine = self.stateCafeMaid();
				}
				if (self.state == 41) {
					self.routine = self.stateBad();
				}
				if (self.state == 42) {
					self.routine = self.stateReimu();
				}
				if (self.state == 47) {
					self.routine = self.stateBasement();
				}
				if (self.state == 48) {
					self.routine = self.stateCatchBall();
				}
				if (self.state == 50) {
					self.routine = self.stateCleanSchool();
				}
				if (self.state == 52) {
					self.routine = self.stateShrine();
				}
				if (self.state == 53) {
					self.routine = self.stateSadouClub();
				}
				// States 14 and 15 have no routine of their own. In state 14, a type 0 character
				// within 2 units of getMyDesk(no) gains 5 inteli, and the state switches to free
				// time. Because speed was set while the state was still 14, it keeps the default
				// base of 1. In state 15, the same nearby character gains 5 and waits before
				// runRoutine, resuming through case 2 or 3; any other state 15 character goes
				// straight on.
				if (Main.English) {
					if (self.state == 14) {
						if (self.type == 1) {
							self.showTalkText("我将结束\n我的讲座.");
						}
						if (self.type == 0 && Vector3.Distance(self.transform.position, self.getMyDesk(self.no).transform.position) <= 2f) {
							self.showTalkText("我们完了.");
							self.pointText("+5 智力", Color.white);
							self.inteli += 5f;
						}
						self.state = 0;
						self.routine = self.stateFreeTime();
					}
					if (self.state == 15) {
						if (self.type == 1) {
							self.showTalkText("今天就到此为止了.");
						}
						if (self.type == 0 && Vector3.Distance(self.transform.position, self.getMyDesk(self.no).transform.position) <= 2f) {
							self.showTalkText("我们终于完成了.");
							self.pointText("+5 智力", Color.white);
							self.inteli += 5f;
							// The wait is 2 to 5 seconds divided by Main.speed4; with speed4 at 2
							// it lasts 1 to 2.5 seconds.
							bhr = new WaitForSeconds(UnityEngine.Random.Range(2f, 5f) / Main.speed4);
							bhq = 2;
							return true;
						}
					}
				} else {
					if (self.state == 14) {
						if (self.type == 1) {
							self.showTalkText("今日はここまで");
						}
						if (self.type == 0 && Vector3.Distance(self.transform.position, self.getMyDesk(self.no).transform.position) <= 2f) {
							self.showTalkText("終わったあ");
							self.pointText("+5 智力", Color.white);
							self.inteli += 5f;
						}
						self.state = 0;
						self.routine = self.stateFreeTime();
					}
					if (self.state == 15) {
						if (self.type == 1) {
							self.showTalkText("本日の授業はここまで");
						}
						if (self.type == 0 && Vector3.Distance(self.transform.position, self.getMyDesk(self.no).transform.position) <= 2f) {
							self.showTalkText("全部終わったあ！");
							self.pointText("+5 智力", Color.white);
							self.inteli += 5f;
							bhr = new WaitForSeconds(UnityEngine.Random.Range(2f, 5f) / Main.speed4);
							bhq = 3;
							return true;
						}
					}
				}
				return runRoutine(self);
			}

			/// <summary>
			/// Resolves states that still need a decision, clears newGoalTanomu and starts the
			/// routine, yielding the Coroutine so this enumerator resumes only after the routine
			/// completes.
			/// </summary>
			private bool runRoutine(Character self)
			{
				// State 15 is mapped by clubNo. It goes to the club state when cosNo is that
				// club's costume for this sex, to the locker (state 5) when it is not, and to free
				// time for any other club number; clubs 3, 6, 7 and 8 skip the costume check. For
				// example, sex 1 with clubNo 2 and cosNo 1 goes to state 10, while cosNo 3 goes to
				// the locker.
				if (self.state == 15) {
					if (self.sex == 1) {
						if (self.clubNo == 1 && self.cosNo == 2) {
							self.state = 9;
							self.routine = self.stateTennisClub();
						} else {
							if (self.clubNo == 2 && self.cosNo == 1) {
								self.state = 10;
								self.routine = self.stateSwimmingClub();
							} else {
								if (self.clubNo == 3) {
									self.state = 23;
									self.routine = self.stateGameClub();
								} else {
									if (self.clubNo == 4 && self.cosNo == 2) {
										self.state = 25;
										self.routine = self.statekarateClub();
									} else {
										if (self.clubNo == 5 && self.cosNo == 2) {
											self.state = 29;
											self.routine = self.stateBaskeClub();
										} else {
											if (self.clubNo == 6) {
												self.state = 46;
												self.routine = self.stateGardeningClub();
											} else {
												if (self.clubNo == 7) {
													self.state = 43;
													self.routine = self.stateMusicClub();
												} else {
													if (self.clubNo == 8) {
														self.state = 45;
														self.routine = self.stateCookingClub();
													} else {
														if (self.clubNo == 9 && self.cosNo == 2) {
															self.state = 44;
															self.routine = self.stateSoccerClub();
														} else {
															if (self.clubNo == 1 && self.cosNo != 2) {
																self.state = 5;
																self.routine = self.stateLocker();
															} else {
																if (self.clubNo == 2 && self.cosNo != 1) {
																	self.state = 5;
																	self.routine = self.stateLocker();
																} else {
																	if (self.clubNo == 4 && self.cosNo != 2) {
																		self.state = 5;
																		self.routine = self.stateLocker();
																	} else {
																		if (self.clubNo == 5 && self.cosNo != 2) {
																			self.state = 5;
																			self.routine = self.stateLocker();
																		} else {
																			if (self.clubNo == 9 && self.cosNo != 2) {
																				self.state = 5;
																				self.routine = self.stateLocker();
																			} else {
																				self.state = 0;
																				self.routine = self.stateFreeTime();
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					} else {
						if (self.clubNo == 1 && self.cosNo != 5) {
							self.state = 5;
							self.routine = self.stateLocker();
						} else {
							if (self.clubNo == 1 && self.cosNo == 5) {
								self.state = 9;
								self.routine = self.stateTennisClub();
							} else {
								if (self.clubNo == 2 && self.cosNo != 3) {
									self.state = 5;
									self.routine = self.stateLocker();
								} else {
									if (self.clubNo == 2 && self.cosNo == 3) {
										self.state = 10;
										self.routine = self.stateSwimmingClub();
									} else {
										if (self.clubNo == 3) {
											self.state = 23;
											self.routine = self.stateGameClub();
										} else {
											if (self.clubNo == 4 && self.cosNo != 11) {
												self.state = 5;
												self.routine = self.stateLocker();
											} else {
												if (self.clubNo == 4 && self.cosNo == 11) {
													self.state = 25;
													self.routine = self.statekarateClub();
												} else {
													if (self.clubNo == 5 && self.cosNo != 5) {
														self.state = 5;
														self.routine = self.stateLocker();
													} else {
														if (self.clubNo == 5 && self.cosNo == 5) {
															self.state = 29;
															self.routine = self.stateBaskeClub();
														} else {
															if (self.clubNo == 6) {
																self.state = 46;
																self.routine = self.stateGardeningClub();
															} else {
																if (self.clubNo == 7) {
																	self.state = 43;
																	self.routine = self.stateMusicClub();
																} else {
																	if (self.clubNo == 8) {
																		self.state = 45;
																		self.routine = self.stateCookingClub();
																	} else {
																		if (self.clubNo == 9 && self.cosNo != 5) {
																			self.state = 5;
																			self.routine = self.stateLocker();
																		} else {
																			if (self.clubNo == 9 && self.cosNo == 5) {
																				self.state = 44;
																				self.routine = self.stateSoccerClub();
																			} else {
																				self.state = 0;
																				self.routine = self.stateFreeTime();
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// This runs after the state 15 mapping, so a character just sent to the locker can
				// still be rerouted. With a non-zero taikuNo and that club's costume already worn
				// (same pairs as above, no club 3), it goes straight to the club; otherwise state
				// 5 and stateLocker remain.
				if (self.state == 5 && self.taikuNo != 0) {
					if (self.sex == 1) {
						if (self.taikuNo == 1 && self.cosNo == 2) {
							self.state = 9;
							self.routine = self.stateTennisClub();
						} else {
							if (self.taikuNo == 2 && self.cosNo == 1) {
								self.state = 10;
								self.routine = self.stateSwimmingClub();
							} else {
								if (self.taikuNo == 4 && self.cosNo == 2) {
									self.state = 25;
									self.routine = self.statekarateClub();
								} else {
									if (self.taikuNo == 5 && self.cosNo == 2) {
										self.state = 29;
										self.routine = self.stateBaskeClub();
									} else {
										if (self.taikuNo == 6) {
											self.state = 46;
											self.routine = self.stateGardeningClub();
										} else {
											if (self.taikuNo == 7) {
												self.state = 43;
												self.routine = self.stateMusicClub();
											} else {
												if (self.taikuNo == 8) {
													self.state = 45;
													self.routine = self.stateCookingClub();
												} else {
													if (self.taikuNo == 9 && self.cosNo == 2) {
														self.state = 44;
														self.routine = self.stateSoccerClub();
													}
												}
											}
										}
									}
								}
							}
						}
					} else {
						if (self.taikuNo == 1 && self.cosNo == 5) {
							self.state = 9;
							self.routine = self.stateTennisClub();
						} else {
							if (self.taikuNo == 2 && self.cosNo == 3) {
								self.state = 10;
								self.routine = self.stateSwimmingClub();
							} else {
								if (self.taikuNo == 4 && self.cosNo == 11) {
									self.state = 25;
									self.routine = self.statekarateClub();
								} else {
									if (self.taikuNo == 5 && self.cosNo == 5) {
										self.state = 29;
										self.routine = self.stateBaskeClub();
									} else {
										if (self.taikuNo == 6) {
											self.state = 46;
											self.routine = self.stateGardeningClub();
										} else {
											if (self.taikuNo == 7) {
												self.state = 43;
												self.routine = self.stateMusicClub();
											} else {
												if (self.taikuNo == 8) {
													self.state = 45;
													self.routine = self.stateCookingClub();
												} else {
													if (self.taikuNo == 9 && self.cosNo == 5) {
														self.state = 44;
														self.routine = self.stateSoccerClub();
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// State 8 goes to the second locker routine (state 6) when a type 0 character is
				// not in uniform; otherwise it goes to stateGotoGate2.
				if (self.state == 8) {
					if (self.type == 0 && !self.isUniform(self.no)) {
						self.state = 6;
						self.routine = self.stateLocker2();
					} else {
						self.routine = self.stateGotoGate2();
					}
				}
				if (self.state == -1) {
					self.state = 0;
					self.routine = self.stateFreeTime();
				}
				// Cleared just before the routine starts so that only a request raised by this
				// routine triggers the loop in cases 4 and 5.
				self.newGoalTanomu = false;
				// When no state matched, type 50 and above end here and others fall back to free
				// time. Cases 4 and 5 behave the same after the routine completes.
				if (self.routine == null) {
					if (self.type >= 50) {
						return false;
					}
					self.routine = self.stateFreeTime();
					bhr = self.StartCoroutine(self.routine);
					bhq = 4;
					return true;
				}
				bhr = self.StartCoroutine(self.routine);
				bhq = 5;
				return true;
			}

			/// <summary>
			/// Both Current properties return bhr: the wait object or started coroutine from the
			/// last MoveNext, or null for a one-frame wait.
			/// </summary>
			object IEnumerator<object>.Current {
				[System.Diagnostics.DebuggerHiddenAttribute]
				get {
					return bhr;
				}
			}

			/// <summary>
			/// Restarting is not supported; running again needs a new instance.
			/// </summary>
			[System.Diagnostics.DebuggerHiddenAttribute]
			void IEnumerator.Reset()
			{
				throw new System.NotSupportedException();
			}

			object IEnumerator.Current {
				[System.Diagnostics.DebuggerHiddenAttribute]
				get {
					return bhr;
				}
			}
		}

		private sealed partial class ht:IEnumerator, IDisposable, IEnumerator<object>
		{
			/// <summary>
			/// Resume point for MoveNext; it is -1 while a step runs and after the visit ends, so
			/// further calls return false.
			/// </summary>
			private int step;

			/// <summary>
			/// Value handed to the scheduler: a WaitForSeconds, a started Coroutine, or null to
			/// resume next frame.
			/// </summary>
			private object current;

			/// <summary>
			/// Character making the cafe visit; it must be set before the first MoveNext because
			/// every step reads it.
			/// </summary>
			public Character owner;

			/// <summary>
			/// Chair reserved in step 1; it is released through reserveNo when the visit ends after
			/// reserving it.
			/// </summary>
			private chair seat;

			/// <summary>
			/// The initial step is the case the first MoveNext runs; 0 starts the visit with the
			/// money and hunger checks.
			/// </summary>
			[System.Diagnostics.DebuggerHiddenAttribute]
			public ht(int initialStep)
			{
				this.step = initialStep;
			}

			/// <summary>
			/// Dispose clears nothing, so the chair reservation and cafe fields are not released by
			/// it.
			/// </summary>
			[System.Diagnostics.DebuggerHiddenAttribute]
			void IDisposable.Dispose()
			{
			}

			/// <summary>
			/// Steps run in this order: 0, then 1, then 2 while walking, then 3 to order. Step 4 is
			/// polled each frame until an item arrives, steps 5 to 8 handle a wrong item, and steps
			/// 9 to 14 handle eating after payment. Every step that ends the visit sets state 0 and
			/// newGoalTanomu.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				Character self = owner;
				switch (step) {
				default:
					return false;
				case 0:
					step = -1;
					// The visit needs at least 150 money, the amount pay later takes, and hungry
					// of at least 10; otherwise it ends before any chair is touched.
					if (self.money < 150) {
						if (Main.English) {
							self.showTalkText("金钱不足");
						} else {
							self.showTalkText("お金がない");
						}
						self.state = 0;
						self.newGoalTanomu = true;
						return false;
					}
					if (self.hungry < 10f) {
						self.state = 0;
						self.newGoalTanomu = true;
						return false;
					}
					current = new WaitForSeconds(2f);
					step = 1;
					return true;

				case 1:
					step = -1;
					self.showTalkText(string.Empty);
					self.cafeOrder = string.Empty;
					self.cafeState = 0;
					self.cafeTargeted = -1;
					self.speed = UnityEngine.Random.Range(2.5f, 3.5f);
					seat = null;
					int attempt = 0;
					// Up to 100 random CafeChair picks look for one with reserveNo -1. The counter
					// is declared outside the loop so that reaching 100 can be told apart from a
					// break.
					for (; attempt < 100; attempt++) {
						self.goal = self.main.CafeChair[UnityEngine.Random.Range(0, self.main.CafeChair.Length)];
						seat = self.goal.GetComponent<chair>();
						if (seat.reserveNo == -1) {
							break;
						}
					}
					if (attempt >= 100) {
						self.state = 0;
						self.newGoalTanomu = true;
						self.cafeState = 0;
						self.cafeOrder = string.Empty;
						self.cafeTargeted = -1;
						return false;
					}
					// The chair is claimed before walking so that other customers checking
					// reserveNo skip it. cafeType copies the chair's type and later selects the
					// menu in step 3.
					seat.reserveNo = self.no;
					self.cafeState = 1;
					self.cafeType = seat.type;
					self.calcPath();
					// Both arrival flags are cleared so that only arrival along the path just
					// computed counts.
					self.isGoal = (self.isGoal2 = false);
					return walkToSeat(self);

				case 2:
					step = -1;
					// While walking, isGoal2 turning true ends the visit and frees the seat;
					// otherwise walkToSeat polls again.
					if (!self.isGoal2) {
						return walkToSeat(self);
					}
					self.state = 0;
					self.newGoalTanomu = true;
					seat.reserveNo = -1;
					self.cafeState = 0;
					self.cafeOrder = string.Empty;
					self.cafeTargeted = -1;
					return false;

				case 3:
					step = -1;
					// cafeType 0 orders from CafeFood and any other type from CafeFood2. The order
					// is the chosen object's name, which step 4 compares with the held item's
					// name.
					if (self.cafeType == 0) {
						int index = UnityEngine.Random.Range(0, self.main.CafeFood.Length);
						self.cafeOrder = self.main.CafeFood[index].name;
					} else {
						int index = UnityEngine.Random.Range(0, self.main.CafeFood2.Length);
						self.cafeOrder = self.main.CafeFood2[index].name;
					}
					return announceOrder(self);

				case 4:
					step = -1;
					// Step 4 polls each frame. An empty hand keeps waiting, and a cafeState no
					// longer equal to 2 ends the visit. An item named like the order is paid for;
					// anything else is rejected.
					if (self.holdItem == null) {
						return waitForOrder();
					}
					if (self.cafeState != 2) {
						return leave(self);
					}
					if (self.holdItem && self.holdItem.name == self.cafeOrder) {
						return pay(self);
					}
					// The rejected item is renamed tray, dropped with ItemDrop(true) in step 6
					// after a complaint, and the same order is announced again in step 8.
					self.holdItem.name = "tray";
					current = new WaitForSeconds(1f / Main.speed4);
					step = 5;
					return true;

				case 5:
					step = -1;
					if (Main.English) {
						self.showTalkText("我想我\n没有点这个吧.");
					} else {
						self.showTalkText("注文と違う!");
					}
					// Waits scale with Main.speed4: at speed4 1 this wait is 3 seconds, and at 4
					// it is 1.5.
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					step = 6;
					return true;

				case 6:
					step = -1;
					current = self.StartCoroutine(self.ItemDrop(true));
					step = 7;
					return true;

				case 7:
					step = -1;
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					step = 8;
					return true;

				case 8:
					step = -1;
					self.cafeTargeted = -1;
					return announceOrder(self);

				case 9:
					step = -1;
					self.anim.SetTrigger("Eat");
					current = new WaitForSeconds(2f);
					step = 10;
					return true;

				case 10:
					step = -1;
					self.EatOrDrinkSound();
					current = new WaitForSeconds(4f);
					step = 11;
					return true;

				case 11:
					step = -1;
					UnityEngine.Object.Destroy(self.holdItem);
					self.holdItem = null;
					self.isItemHave = -1;
					current = new WaitForSeconds(1f);
					step = 12;
					return true;

				case 12:
					step = -1;
					if (Main.English) {
						self.showTalkText("很好");
					} else {
						self.showTalkText("おいしかった");
					}
					// Eating adds 30 emotion with no cap, takes 50 hungry floored at 0, and adds
					// 30 power capped at 100 and 30 hp capped at hpMax. For example, hungry 35
					// becomes 0 and power 85 becomes 100.
					self.emotion = self.emotion + 30f;
					self.hungry = self.hungry - 50f;
					if (self.hungry < 0f) {
						self.hungry = 0f;
					}
					self.pointText("-50饥饿", Color.white);
					self.power = self.power + 30f;
					if (self.power > 100f) {
						self.power = 100f;
					}
					self.hp = self.hp + 30f;
					if (self.hp > self.hpMax) {
						self.hp = self.hpMax;
					}
					current = new WaitForSeconds(1f + 5f / Main.speed4);
					step = 13;
					return true;

				case 13:
					step = -1;
					// cafeState 4 is set after eating and held through one more wait before leave
					// frees the chair.
					self.cafeState = 4;
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					step = 14;
					return true;

				case 14:
					step = -1;
					return leave(self);
				}
			}

			/// <summary>
			/// Yields null each frame through step 2 until isGoal is set. On arrival it ends the
			/// visit if the goal object is gone, or if the chair is now reserved for someone else,
			/// leaving that reservation untouched. Otherwise it drops any held item, snaps to the
			/// chair, sits, calls out and waits before ordering in step 3.
			/// </summary>
			private bool walkToSeat(Character self)
			{
				if (!self.isGoal) {
					current = null;
					step = 2;
					return true;
				}
				if (self.goal == null) {
					self.anim.SetBool("SitDown", false);
					self.state = 0;
					self.newGoalTanomu = true;
					seat.reserveNo = -1;
					self.cafeState = 0;
					self.cafeOrder = string.Empty;
					self.cafeType = seat.type;
					self.cafeTargeted = -1;
					return false;
				}
				if (seat != null && seat.reserveNo != self.no) {
					self.state = 0;
					self.newGoalTanomu = true;
					self.cafeState = 0;
					self.cafeOrder = string.Empty;
					self.cafeTargeted = -1;
					self.anim.SetBool("SitDown", false);
					return false;
				}
				if (self.holdItem != null) {
					self.ItemDrop();
				}
				self.transform.position = self.goal.transform.position;
				self.transform.rotation = self.goal.transform.rotation;
				self.anim.SetBool("SitDown", true);
				self.anim.SetFloat("speed", 0f);
				self.anim.SetBool("Crouch", false);
				self.isCrouch = false;
				self.isSitdown = true;
				if (self.sex == 1) {
					// Characters with sex 1 sit 0.2 units back from the chair along their new
					// facing.
					self.transform.position = self.goal.transform.position - self.transform.forward * 0.2f;
				}
				if (Main.English) {
					self.showTalkText("打扰一下");
				} else {
					self.showTalkText("注文お願いします");
				}
				current = new WaitForSeconds(1f + 2f / Main.speed4);
				step = 3;
				return true;
			}

			/// <summary>
			/// The non-English branch maps the five burger names to display names and shows any
			/// other order by its raw name. Setting cafeState 2 opens the wait in step 4, which
			/// ends the visit if cafeState later differs from 2.
			/// </summary>
			private bool announceOrder(Character self)
			{
				string orderName = self.cafeOrder;
				if (!Main.English) {
					if (self.cafeOrder == "burger") {
						orderName = "バーガー";
					} else {
						if (self.cafeOrder == "cheese_burger") {
							orderName = "チーズバーガー";
						} else {
							if (self.cafeOrder == "double_burger") {
								orderName = "ダブルバーガー";
							} else {
								if (self.cafeOrder == "double_cheese_burger") {
									orderName = "ダブルチーズ\nバーガー";
								} else {
									if (self.cafeOrder == "fish_burger") {
										orderName = "フィッシュ\nバーガー";
									}
								}
							}
						}
					}
				}
				if (Main.English) {
					self.showTalkText("我\n想要 " + self.cafeOrder);
				} else {
					self.showTalkText(orderName + "\nを頂戴");
				}
				self.cafeState = 2;
				return waitForOrder();
			}

			/// <summary>
			/// Yields null so that step 4 runs again next frame.
			/// </summary>
			private bool waitForOrder()
			{
				current = null;
				step = 4;
				return true;
			}

			/// <summary>
			/// Frees the reserved chair and hands control back; cafeOrder, cafeState and
			/// cafeTargeted keep their last values here.
			/// </summary>
			private bool leave(Character self)
			{
				seat.reserveNo = -1;
				self.state = 0;
				self.newGoalTanomu = true;
				return false;
			}

			/// <summary>
			/// Clears the order, sets cafeState 3, takes 150 money (matching the minimum checked in
			/// step 0), plays se11 and greets, then continues to eating in step 9.
			/// </summary>
			private bool pay(Character self)
			{
				self.cafeOrder = string.Empty;
				self.cafeState = 3;
				if (Main.English) {
					self.pointText("-$1.5", Color.red);
				} else {
					self.pointText("-150円", Color.red);
				}
				self.money -= 150;
				self.playSound(self.main.se11);
				if (Main.English) {
					self.showTalkText("谢谢");
				} else {
					self.showTalkText("ありがとう");
				}
				self.anim.SetTrigger("Greet");
				current = new WaitForSeconds(2f);
				step = 9;
				return true;
			}

			/// <summary>
			/// Returns the object the last step yielded, or null for a one-frame wait.
			/// </summary>
			object IEnumerator<object>.Current {
				[System.Diagnostics.DebuggerHiddenAttribute]
				get {
					return current;
				}
			}

			[System.Diagnostics.DebuggerHiddenAttribute]
			void IEnumerator.Reset()
			{
				throw new System.NotSupportedException();
			}
		}
	}
}
