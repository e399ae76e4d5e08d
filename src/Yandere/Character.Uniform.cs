/*
 * Implements several pieces of Character behaviour: turning a zombie back into a human type,
 * choosing a costume from the school uniform settings, two scripted coroutines, the goal-restart
 * path, a small talk-state stack and LineRenderer drawing. Other characters are reached by index
 * through the shared static arrays Main.ch (GameObjects) and Main.chcc (Character components), and
 * this.playerNo marks the index the player controls. newGoal0 decides whether a goal may be
 * assigned, stores state and goal, then calls newGoal. newGoal stops every coroutine on the
 * component and restarts eventSystem, so a running ItemRolling or BodyThrow ends whenever a new
 * goal is set. Main.Auto lets the player's character be driven like any other.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Acts only for a non-negative index whose type is 50 or above and is neither 50 nor 54.
		/// Types 52, 53, 55, 57 and 56 map to 45, 47, 48, 46 and 49. Any other type takes a value
		/// from the index's position relative to Main.TeacherStartNo and Main.classMax. If no
		/// branch matches, for example index 65 with type 51 and no range hit, the type stays as it
		/// was, but the restore effects below still run.
		/// </summary>
		private void RestoreZombie(int no2)
		{
			bool flag = no2 < 0;
			if (!flag)
			{
				bool flag2 = Main.chcc[no2].type < 50;
				if (!flag2)
				{
					bool flag3 = Main.chcc[no2].type == 50;
					if (!flag3)
					{
						bool flag4 = Main.chcc[no2].type == 54;
						if (!flag4)
						{
							bool flag5 = Main.chcc[no2].type == 52;
							if (flag5)
							{
								Main.chcc[no2].type = 45;
							}
							else
							{
								bool flag6 = Main.chcc[no2].type == 53;
								if (flag6)
								{
									Main.chcc[no2].type = 47;
								}
								else
								{
									bool flag7 = Main.chcc[no2].type == 55;
									if (flag7)
									{
										Main.chcc[no2].type = 48;
									}
									else
									{
										bool flag8 = Main.chcc[no2].type == 57;
										if (flag8)
										{
											Main.chcc[no2].type = 46;
										}
										else
										{
											bool flag9 = Main.chcc[no2].type == 56;
											if (flag9)
											{
												Main.chcc[no2].type = 49;
											}
											else
											{
												// Example with TeacherStartNo 20 and classMax 5:
												// indexes 0–19 become 0, 20–24 become 1, 25 becomes
												// 2, 26 becomes 3, 27 becomes 4, 28 becomes 40, 29
												// becomes 41, and index 64 becomes 5. The equality
												// test for 25 runs before the less-than test, so the
												// boundary index gets 2 rather than 1.
												bool flag10 = no2 < Main.TeacherStartNo;
												if (flag10)
												{
													Main.chcc[no2].type = 0;
												}
												else
												{
													bool flag11 = no2 == Main.TeacherStartNo + Main.classMax;
													if (flag11)
													{
														Main.chcc[no2].type = 2;
													}
													else
													{
														bool flag12 = no2 < Main.TeacherStartNo + Main.classMax;
														if (flag12)
														{
															Main.chcc[no2].type = 1;
														}
														else
														{
															bool flag13 = no2 == Main.TeacherStartNo + Main.classMax + 1;
															if (flag13)
															{
																Main.chcc[no2].type = 3;
															}
															else
															{
																bool flag14 = no2 == Main.TeacherStartNo + Main.classMax + 2;
																if (flag14)
																{
																	Main.chcc[no2].type = 4;
																}
																else
																{
																	bool flag15 = no2 == Main.TeacherStartNo + Main.classMax + 3;
																	if (flag15)
																	{
																		Main.chcc[no2].type = 40;
																	}
																	else
																	{
																		bool flag16 = no2 == Main.TeacherStartNo + Main.classMax + 4;
																		if (flag16)
																		{
																			Main.chcc[no2].type = 41;
																		}
																		else
																		{
																			bool flag17 = no2 == 64;
																			if (flag17)
																			{
																				Main.chcc[no2].type = 5;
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
							// Runs for every type the guards above let through, including
							// unchanged ones. It marks mission 11 and posts a notice through
							// character 2's showMessage, showing the index one-based (no2 + 1).
							this.main.SetMissionComplete(11);
							bool english = Main.English;
							if (english)
							{
								Main.chcc[2].showMessage(string.Concat(new object[]
								{
									"#",
									no2 + 1,
									" ",
									this.getName(no2),
									" 修复"
								}));
							}
							else
							{
								Main.chcc[2].showMessage(string.Concat(new object[]
								{
									"#",
									no2 + 1,
									" ",
									this.getName(no2),
									"が人間に戻った"
								}));
							}
							// anim may not be assigned yet, so it is first fetched from the
							// mecanim object. Then all four zombie animator bools are cleared and
							// the character jumps straight to idle with a zero-length crossfade.
							bool flag18 = Main.chcc[no2].anim == null && Main.chcc[no2].mecanim != null;
							if (flag18)
							{
								Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
							}
							bool flag19 = Main.chcc[no2].anim != null;
							if (flag19)
							{
								Main.chcc[no2].anim.SetBool("Zombie", false);
								Main.chcc[no2].anim.SetBool("ZomCrawl", false);
								Main.chcc[no2].anim.SetBool("ZomWalk", false);
								Main.chcc[no2].anim.SetBool("ZomEat", false);
								Main.chcc[no2].anim.CrossFade("idle", 0f);
							}
							Main.chcc[no2].freeze = true;
							bool english2 = Main.English;
							if (english2)
							{
								Main.chcc[no2].showTalkText("什么?");
							}
							else
							{
								bool flag20 = Main.chcc[no2].sex == 0;
								if (flag20)
								{
									Main.chcc[no2].showTalkText("あれ？\n私どうしたの？");
								}
								else
								{
									Main.chcc[no2].showTalkText("あれ？\n俺どうしたの？");
								}
							}
							this.UpdateStatusName(no2);
							// An AI character, or the player while Main.Auto is on, is put back to
							// state 0 and restarted through newGoal. The player's own
							// CharacterController is re-enabled so manual movement works again.
							bool flag21 = no2 != this.playerNo || Main.Auto;
							if (flag21)
							{
								Main.chcc[no2].state = 0;
								Main.chcc[no2].newGoal();
							}
							bool flag22 = no2 == this.playerNo;
							if (flag22)
							{
								Main.chcc[no2].cc.enabled = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Coroutine that walks this character to the player and plays a pickpocket sequence. It
		/// quits at once if the character is dead or has exited. Because newGoal stops all
		/// coroutines, assigning any later goal cancels it part-way.
		/// </summary>
		private IEnumerator ItemRolling()
		{
			bool flag = this.isDead;
			if (flag)
			{
				yield break;
			}
			bool flag2 = this.isExit;
			if (flag2)
			{
				yield break;
			}
			// Requests state 1 with the player's object as goal. newGoal0 can refuse, for example
			// when the state is already 1, 3 or 4, so the state checked below may not have come
			// from this call.
			this.newGoal0(1, Main.ch[this.playerNo].gameObject);
			int count = 0;
			// Polls every 0.01 s, at most 500 times. The loop ends early if this slot is destroyed
			// or the state leaves 1.
			while (Main.ch[this.no] != null && Main.chcc[this.no].state == 1 && count < 500)
			{
				yield return new WaitForSeconds(0.01f);
				count++;
			}
			bool flag3 = Main.ch[this.no] == null;
			if (flag3)
			{
				yield break;
			}
			// The sequence goes on only when the state is still 1 after the poll, which means the
			// 500-iteration limit ran out.
			bool flag4 = this.state != 1;
			if (flag4)
			{
				yield break;
			}
			float time = Time.time;
			while (Time.time - time < 1f)
			{
				this.transform.LookAt(Main.ch[this.playerNo].transform.position);
				yield return new WaitForSeconds(0.01f);
			}
			this.freeze = true;
			this.anim.CrossFade("pickpocket", 0.5f);
			yield return new WaitForSeconds(0.5f);
			// Half a second into the animation, the player's seen flag decides the outcome. If it
			// is set, the character is unfrozen and the sequence is abandoned.
			bool seen = Main.chcc[this.playerNo].seen;
			if (seen)
			{
				this.freeze = false;
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
			AudioSource component = base.GetComponent<AudioSource>();
			component.clip = this.main.eat;
			component.Play();
			// Hides every renderer under this character's object except those on layer 13. After a
			// further 1.5 s, Unpose is called.
			Renderer[] componentsInChildren = Main.ch[no].transform.GetComponentsInChildren<Renderer>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				bool flag5 = componentsInChildren[i].gameObject.layer != 13;
				if (flag5)
				{
					componentsInChildren[i].enabled = false;
				}
			}
			yield return new WaitForSeconds(1.5f);
			this.Unpose();
			yield break;
		}

		/// <summary>
		/// After half a second, releases the drag (isDrag -1), returns to state 0 and clears the
		/// goal. A newGoal call during that half second stops this coroutine, and none of these
		/// resets happen.
		/// </summary>
		private IEnumerator BodyThrow()
		{
			yield return new WaitForSeconds(0.5f);
			this.isDrag = -1;
			this.state = 0;
			this.goal = null;
			yield break;
		}

		/// <summary>
		/// Rotates both eyebrows of character no2 by a fixed 3 degrees about their local z axis,
		/// whatever val is. Repeated calls keep adding rotation.
		/// </summary>
		public void setEyebrow(int no2, float val)
		{
			Main.chcc[no2].eyebrow_left.transform.Rotate(new Vector3(0f, 0f, 1f) * 3f);
			Main.chcc[no2].eyebrow_right.transform.Rotate(new Vector3(0f, 0f, 1f) * 3f);
		}

		/// <summary>
		/// Sets cosNo and rebuilds the appearance through main.setupHair. Types 1–3, 5 and 4 force
		/// costumes 2, 11 and 12. Types 46, 48, 40 and 41 keep their current cosNo. Any other
		/// positive type, such as 45, returns without calling setupHair. Only type 0 or below
		/// derives a costume from the environment settings.
		/// </summary>
		public void setSchoolUniform()
		{
			bool flag = this.main == null;
			if (!flag)
			{
				bool flag2 = this.type >= 1 && this.type <= 3;
				if (flag2)
				{
					this.cosNo = 2;
					this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
				}
				else
				{
					bool flag3 = this.type == 5;
					if (flag3)
					{
						this.cosNo = 11;
						this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
					}
					else
					{
						bool flag4 = this.type == 4;
						if (flag4)
						{
							this.cosNo = 12;
							this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
						}
						else
						{
							bool flag5 = this.type == 46 || this.type == 48;
							if (flag5)
							{
								this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
							}
							else
							{
								bool flag6 = this.type == 40 || this.type == 41;
								if (flag6)
								{
									this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
								}
								else
								{
									bool flag7 = this.type > 0;
									if (!flag7)
									{
										// num starts at 0, so an unlisted uniform value, such as
										// 11, or a sex/model pair outside the three handled cases
										// gives costume 0.
										int num = 0;
										bool flag8 = this.sex == 0 && this.model == 0;
										if (flag8)
										{
											bool flag9 = this.main.env1.uniform == 0;
											if (flag9)
											{
												// With uniform 0, the index picks the variant, and
												// later tests overwrite earlier ones. Index 4 gives
												// 10, index 2 gives 13, index 3 gives 1 and then 16,
												// index 5 gives 1 and then 19, and index 21 gives
												// 14.
												num = 1;
												bool flag10 = this.no % 4 == 0;
												if (flag10)
												{
													num = 10;
												}
												bool flag11 = this.no % 4 == 2;
												if (flag11)
												{
													num = 13;
												}
												bool flag12 = this.no % 20 == 1;
												if (flag12)
												{
													num = 14;
												}
												bool flag13 = this.no % 20 == 3;
												if (flag13)
												{
													num = 16;
												}
												bool flag14 = this.no % 20 == 5;
												if (flag14)
												{
													num = 19;
												}
											}
											else
											{
												bool flag15 = this.main.env1.uniform == 1;
												if (flag15)
												{
													num = 0;
												}
												else
												{
													bool flag16 = this.main.env1.uniform == 2;
													if (flag16)
													{
														num = 30;
													}
													else
													{
														bool flag17 = this.main.env1.uniform == 3;
														if (flag17)
														{
															num = 31;
														}
														else
														{
															bool flag18 = this.main.env1.uniform == 5;
															if (flag18)
															{
																num = 36;
															}
															else
															{
																bool flag19 = this.main.env1.uniform == 6;
																if (flag19)
																{
																	num = 37;
																}
																else
																{
																	bool flag20 = this.main.env1.uniform == 7;
																	if (flag20)
																	{
																		num = 38;
																	}
																	else
																	{
																		bool flag21 = this.main.env1.uniform == 8;
																		if (flag21)
																		{
																			num = 42;
																		}
																		else
																		{
																			bool flag22 = this.main.env1.uniform == 9;
																			if (flag22)
																			{
																				num = 43;
																			}
																			else
																			{
																				bool flag23 = this.main.env1.uniform == 10;
																				if (flag23)
																				{
																					num = 44;
																				}
																				else
																				{
																					bool flag24 = this.main.env1.uniform == 4;
																					if (flag24)
																					{
																						// Uniform 4 is a coin flip: Random.Range(0, 10000)
																						// below 5000 is exactly half the outcomes. One side
																						// uses the same index pattern as uniform 0, the
																						// other uses costume 0. The result is re-rolled on
																						// every call.
																						bool flag25 = UnityEngine.Random.Range(0, 10000) < 5000;
																						if (flag25)
																						{
																							num = 1;
																							bool flag26 = this.no % 4 == 0;
																							if (flag26)
																							{
																								num = 10;
																							}
																							bool flag27 = this.no % 4 == 2;
																							if (flag27)
																							{
																								num = 13;
																							}
																							bool flag28 = this.no % 20 == 1;
																							if (flag28)
																							{
																								num = 14;
																							}
																							bool flag29 = this.no % 20 == 3;
																							if (flag29)
																							{
																								num = 16;
																							}
																							bool flag30 = this.no % 20 == 5;
																							if (flag30)
																							{
																								num = 19;
																							}
																						}
																						else
																						{
																							num = 0;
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
											// For uniforms 2–7, clubNo 100–110 except 103
											// overrides whatever was chosen above with costume 45.
											bool flag31 = this.main.env1.uniform >= 2 && this.main.env1.uniform <= 7 && this.clubNo >= 100 && this.clubNo <= 110 && this.clubNo != 103;
											if (flag31)
											{
												num = 45;
											}
										}
										else
										{
											// The second female model uses the same uniform
											// switch, but with its own costume numbers and no
											// index pattern. Its club override gives 46.
											bool flag32 = this.sex == 0 && this.model == 1;
											if (flag32)
											{
												bool flag33 = this.main.env1.uniform == 0;
												if (flag33)
												{
													num = 1;
												}
												else
												{
													bool flag34 = this.main.env1.uniform == 1;
													if (flag34)
													{
														num = 0;
													}
													else
													{
														bool flag35 = this.main.env1.uniform == 2;
														if (flag35)
														{
															num = 30;
														}
														else
														{
															bool flag36 = this.main.env1.uniform == 3;
															if (flag36)
															{
																num = 31;
															}
															else
															{
																bool flag37 = this.main.env1.uniform == 5;
																if (flag37)
																{
																	num = 33;
																}
																else
																{
																	bool flag38 = this.main.env1.uniform == 6;
																	if (flag38)
																	{
																		num = 34;
																	}
																	else
																	{
																		bool flag39 = this.main.env1.uniform == 7;
																		if (flag39)
																		{
																			num = 35;
																		}
																		else
																		{
																			bool flag40 = this.main.env1.uniform == 8;
																			if (flag40)
																			{
																				num = 39;
																			}
																			else
																			{
																				bool flag41 = this.main.env1.uniform == 9;
																				if (flag41)
																				{
																					num = 40;
																				}
																				else
																				{
																					bool flag42 = this.main.env1.uniform == 10;
																					if (flag42)
																					{
																						num = 41;
																					}
																					else
																					{
																						bool flag43 = this.main.env1.uniform == 4;
																						if (flag43)
																						{
																							bool flag44 = UnityEngine.Random.Range(0, 10000) < 5000;
																							if (flag44)
																							{
																								num = 1;
																							}
																							else
																							{
																								num = 0;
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
												bool flag45 = this.main.env1.uniform >= 2 && this.main.env1.uniform <= 7 && this.clubNo >= 100 && this.clubNo <= 110 && this.clubNo != 103;
												if (flag45)
												{
													num = 46;
												}
											}
											else
											{
												// Male characters read uniform2 instead of uniform.
												// Values 2 and 3 both give costume 7, and 4 is the
												// same coin flip between 6 and 0.
												bool flag46 = this.sex == 1;
												if (flag46)
												{
													bool flag47 = this.main.env1.uniform2 == 0;
													if (flag47)
													{
														num = 6;
													}
													else
													{
														bool flag48 = this.main.env1.uniform2 == 1;
														if (flag48)
														{
															num = 0;
														}
														else
														{
															bool flag49 = this.main.env1.uniform2 == 2;
															if (flag49)
															{
																num = 7;
															}
															else
															{
																bool flag50 = this.main.env1.uniform2 == 3;
																if (flag50)
																{
																	num = 7;
																}
																else
																{
																	bool flag51 = this.main.env1.uniform2 == 5;
																	if (flag51)
																	{
																		num = 8;
																	}
																	else
																	{
																		bool flag52 = this.main.env1.uniform2 == 6;
																		if (flag52)
																		{
																			num = 9;
																		}
																		else
																		{
																			bool flag53 = this.main.env1.uniform2 == 7;
																			if (flag53)
																			{
																				num = 10;
																			}
																			else
																			{
																				bool flag54 = this.main.env1.uniform2 == 4;
																				if (flag54)
																				{
																					bool flag55 = UnityEngine.Random.Range(0, 10000) < 5000;
																					if (flag55)
																					{
																						num = 6;
																					}
																					else
																					{
																						num = 0;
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
										// setupHair is called whether or not cosNo changed, so the
										// model is rebuilt on every call that reaches this point.
										bool flag56 = this.cosNo != num;
										if (flag56)
										{
											this.cosNo = num;
										}
										this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing for a negative index or a character that is not dead. If the player is
		/// dragging this body, the drag link is cut first so the player does not keep a hold on it.
		/// </summary>
		private void makeDeadbodyToExit(int no2)
		{
			bool flag = no2 < 0;
			if (!flag)
			{
				bool flag2 = Main.chcc[no2].isDead;
				if (flag2)
				{
					bool flag3 = Main.chcc[this.playerNo].isDrag == no2;
					if (flag3)
					{
						Main.chcc[this.playerNo].dragDisConnect(no2);
						Main.chcc[this.playerNo].isDrag = -1;
					}
					// Types 50 and 54 are destroyed outright, and their slots in both Main.ch and
					// Main.chcc are set to null. Code that later reads those slots must expect
					// null. Other bodies are only flagged as exited.
					bool flag4 = Main.chcc[no2].type == 50 || Main.chcc[no2].type == 54;
					if (flag4)
					{
						Main.chcc[no2].StopAllCoroutines();
						UnityEngine.Object.Destroy(Main.ch[no2].gameObject);
						Main.ch[no2] = null;
						Main.chcc[no2] = null;
					}
					else
					{
						Main.chcc[no2].isExit = true;
					}
				}
			}
		}

		/// <summary>
		/// Refuses a new goal in any of these cases: the character is frozen while the player holds
		/// it (isDakko equals this index), it is asleep, dead or exited, it is the player outside
		/// Auto mode, or its state is 1, 3 or 4. Otherwise it stores state and goal, resets goalNo
		/// to -1 and restarts through newGoal.
		/// </summary>
		public void newGoal0(int state0, GameObject goal0)
		{
			bool flag = this.freeze && Main.chcc[this.playerNo].isDakko == this.no;
			if (!flag)
			{
				bool flag2 = this.sleep;
				if (!flag2)
				{
					bool flag3 = this.isDead || this.isExit;
					if (!flag3)
					{
						bool flag4 = this.playerNo == this.no && !Main.Auto;
						if (!flag4)
						{
							bool flag5 = this.state == 1;
							if (!flag5)
							{
								bool flag6 = this.state == 4;
								if (!flag6)
								{
									bool flag7 = this.state == 3;
									if (!flag7)
									{
										this.state = state0;
										this.goal = goal0;
										this.goalNo = -1;
										this.newGoal();
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Dead, exited and manually controlled characters are left alone. Any conversation is
		/// ended before StopAllCoroutines, and then eventSystem starts fresh. This ordering ends
		/// any running sequence in this file.
		/// </summary>
		public void newGoal()
		{
			bool flag = this.isDead || this.isExit;
			if (!flag)
			{
				bool flag2 = this.playerNo == this.no && !Main.Auto;
				if (!flag2)
				{
					bool flag3 = this.isCommunicate;
					if (flag3)
					{
						this.stopTaklingEachOther();
					}
					base.StopAllCoroutines();
					base.StartCoroutine(this.eventSystem());
				}
			}
		}

		/// <summary>
		/// Caches the forward vector and the animator's layer-0 transition and state info. The
		/// Unity bool test on anim also treats a destroyed Animator as absent. While the animator
		/// is missing or disabled, the cached info keeps its last values.
		/// </summary>
		private void CacheUpdate()
		{
			this.transformForward = base.transform.forward;
			bool flag = this.anim && this.anim.enabled;
			if (flag)
			{
				this._transitionInfo = this.anim.GetAnimatorTransitionInfo(0);
			}
			bool flag2 = this.anim && this.anim.enabled;
			if (flag2)
			{
				this._stateInfo = this.anim.GetCurrentAnimatorStateInfo(0);
			}
		}

		/// <summary>
		/// Stores the current state at stackPoint and then advances. The pointer is clamped to the
		/// last slot, so with a stack of length 4 every push past the fourth writes slot 3 again.
		/// The player outside Auto mode is skipped.
		/// </summary>
		public void pushTalk()
		{
			bool flag = this.no == this.playerNo && !Main.Auto;
			if (!flag)
			{
				this.stateStack[this.stackPoint].state = this.state;
				this.stackPoint++;
				bool flag2 = this.stackPoint >= this.stateStack.Length;
				if (flag2)
				{
					this.stackPoint = this.stateStack.Length - 1;
				}
			}
		}

		/// <summary>
		/// Steps back and restores the state from that slot. Pops on an empty stack stay at slot 0
		/// and restore whatever slot 0 last held. After a clamped push, for example at length 4,
		/// the pop reads slot 2 rather than the slot just written.
		/// </summary>
		public void popTalk()
		{
			bool flag = this.no == this.playerNo && !Main.Auto;
			if (!flag)
			{
				this.stackPoint--;
				bool flag2 = this.stackPoint < 0;
				if (flag2)
				{
					this.stackPoint = 0;
				}
				this.state = this.stateStack[this.stackPoint].state;
			}
		}

		/// <summary>
		/// Draws the current NavMesh path. It needs a LineRenderer, a path with corners, and index
		/// in the range 1 to corners.Length − 1.
		/// </summary>
		private void LineRender()
		{
			bool flag = this.LR == null;
			if (!flag)
			{
				bool flag2 = this.path == null;
				if (!flag2)
				{
					bool flag3 = this.path.corners == null;
					if (!flag3)
					{
						bool flag4 = this.index < 1;
						if (!flag4)
						{
							bool flag5 = this.index >= this.path.corners.Length;
							if (!flag5)
							{
								this.LR.SetVertexCount(this.path.corners.Length);
								int i = 0;
								while (i < this.path.corners.Length)
								{
									Vector3 vector = this.path.corners[i];
									// Corners already passed, those below index, are collapsed
									// onto the character's position, so the drawn line starts at
									// the character.
									bool flag6 = i < this.index;
									if (flag6)
									{
										vector = base.transform.position;
									}
									// Each point is raised by half the playerHead's world height.
									// For example, a head at y 1.6 lifts the line by 0.8.
									this.LR.SetPosition(i, vector + 0.5f * this.playerHead.transform.position.y * Vector3.up);
									i++;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reuses the same LineRenderer as the path line, replacing it with a single two-point
		/// segment from pos1 to pos2.
		/// </summary>
		private void gunLine(Vector3 pos1, Vector3 pos2)
		{
			this.LR.SetVertexCount(2);
			this.LR.SetPosition(0, pos1);
			this.LR.SetPosition(1, pos2);
		}
	}
}
