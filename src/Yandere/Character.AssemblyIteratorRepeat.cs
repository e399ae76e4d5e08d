/*
 * Hand-written coroutine state machines, nested in Character, that Unity's StartCoroutine steps
 * through by calling MoveNext once per resume. Each keeps an int stage that chooses where to
 * resume and an object that holds the yield instruction: null waits one frame, WaitForSeconds
 * waits a delay, and a Coroutine waits for another coroutine to finish. The code walks characters
 * to gym spots and runs a scripted assembly, plays timed reactions and an effect that restores
 * another character's hp, and runs a cafe visit that reserves a chair, orders, checks the item
 * handed over and eats. Most steps end by setting state to 0 and newGoalTanomu to true. They share
 * static Main settings (English, speed4, chcc), and the public Character field must be set before
 * the first MoveNext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		private sealed partial class fz : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Returns bas, the yield instruction left by the last MoveNext, so Unity can decide
			/// how long to wait.
			/// </summary>
			object IEnumerator<object>.Current => bas;

			object IEnumerator.Current => bas;

			bool IEnumerator.MoveNext()
			{
				bool startWalk = false;
				// bar is the resume point; each case first sets it to -1 so that an exception
				// mid-step leaves the iterator finished rather than replaying the step.
				switch (bar)
				{
				default:
					return false;
				case 0:
					bar = -1;
					// Types 2 and 40 and above skip the assembly: they go back to state 0, set
					// newGoalTanomu and end at once.
					if (bat.type == 2 || (bat.type >= 40))
					{
						bat.state = 0;
						bat.newGoalTanomu = true;
						return false;
					}
					if (bat.type == 0)
					{
						bat.goal = null;
						bat.goalPos = GameObject.Find("WayPoint/Gym1").transform.position;
						// Positions form a grid of 8 per row; for bat.no = 10, 10/8 = 1 adds 1.2
						// on z and 10%8 = 2 subtracts 3.0 on x from Gym1.
						bat.goalPos += (float)(bat.no / 8) * new Vector3(0f, 0f, 1.2f);
						bat.goalPos -= (float)(bat.no % 8) * new Vector3(1.5f, 0f, 0f);
					}
					else if (bat.type == 1 || bat.type == 4)
					{
						bat.goal = null;
						bat.goalPos = GameObject.Find("WayPoint/Gym2").transform.position;
						// Spreads along z in steps of 0.5, wrapping every 10; bat.no = 13 gives
						// 13%10 = 3, so 1.5 on z from Gym2.
						bat.goalPos += (float)(bat.no % 10) * new Vector3(0f, 0f, 0.5f);
					}
					else if (bat.type == 5)
					{
						bat.goal = null;
						bat.goalPos = GameObject.Find("WayPoint/Gym2").transform.position;
						// Type 5 always takes the eighth slot of the Gym2 line, 3.5 on z.
						bat.goalPos += 7f * new Vector3(0f, 0f, 0.5f);
					}
					else if (bat.type == 3)
					{
						// Type 3 targets the Gym0 object itself through goal instead of a goalPos
						// offset.
						bat.goal = GameObject.Find("WayPoint/Gym0");
					}
					startWalk = true;
					break;
				// Resumes after a one-frame poll and drops to the arrival checks below without
				// restarting the walk.
				case 1:
					bar = -1;
					break;
				// Resumes after the isGoal2 wait and restarts the walk, which recomputes the path.
				case 2:
					bar = -1;
					startWalk = true;
					break;
				// Only type 3 reaches this stage (see the arrival branch), so the scripted
				// assembly runs once from that character.
				case 3:
					bar = -1;
					if (Main.English)
					{
						// The other speaker in the script is the Main.chcc entry two below bat.no.
						Main.chcc[bat.no - 2].showTalkText("我们将开始\n全校会议");
					}
					else
					{
						Main.chcc[bat.no - 2].showTalkText("全校集会を\n始めます");
					}
					// Each delay is divided by Main.speed4; with speed4 = 2 this 3-second line
					// lasts 1.5 seconds.
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 4;
					return true;
				case 4:
					bar = -1;
					if (Main.English)
					{
						Main.chcc[bat.no - 2].showTalkText("校长的\n演讲开始了");
					}
					else
					{
						Main.chcc[bat.no - 2].showTalkText("校長先生から\nお話があります");
					}
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 5;
					return true;
				case 5:
					bar = -1;
					if (Main.English)
					{
						bat.showTalkText("大家好 ！");
					}
					else
					{
						bat.showTalkText("みなさん\nこんにちわ");
					}
					// Clears the other speaker's bubble so only one line shows at a time.
					Main.chcc[bat.no - 2].showTalkText(string.Empty);
					bas = new WaitForSeconds(2f / Main.speed4);
					bar = 6;
					return true;
				case 6:
					{
						bar = -1;
						// Every entry of type 0 whose Main.ch slot tests true greets back; other
						// types stay silent.
						for (int i = 0; i < Main.ch.Count; i++)
						{
							if ((bool)Main.ch[i] && Main.chcc[i].type == 0)
							{
								Main.chcc[i].anim.SetTrigger("Greet");
								if (Main.English)
								{
									Main.chcc[i].showTalkText("你好");
								}
								else
								{
									Main.chcc[i].showTalkText("こんにちわ");
								}
							}
						}
						bas = new WaitForSeconds(7f / Main.speed4);
						bar = 7;
						return true;
					}
				case 7:
					bar = -1;
					if (Main.English)
					{
						bat.showTalkText("你没有有足够的精力了。\n再试一次!");
					}
					else
					{
						bat.showTalkText("元気がないな\nもう一度！");
					}
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 8;
					return true;
				case 8:
					bar = -1;
					if (Main.English)
					{
						bat.showTalkText("大家好!");
					}
					else
					{
						bat.showTalkText("みなさん\nこんにちわ！");
					}
					bas = new WaitForSeconds(1f / Main.speed4);
					bar = 9;
					return true;
				case 9:
					{
						bar = -1;
						for (int j = 0; j < Main.ch.Count; j++)
						{
							if ((bool)Main.ch[j] && Main.chcc[j].type == 0)
							{
								Main.chcc[j].anim.SetTrigger("Greet2");
								if (Main.English)
								{
									Main.chcc[j].showTalkText("嗨!");
								}
								else
								{
									Main.chcc[j].showTalkText("こんにちわ！");
								}
							}
						}
						// Each of these delays gives the crowd's reply time on screen before the
						// next line from bat.
						bas = new WaitForSeconds(5f / Main.speed4);
						bar = 10;
						return true;
					}
				case 10:
					bar = -1;
					if (Main.English)
					{
						bat.showTalkText("好!");
					}
					else
					{
						bat.showTalkText("よろしい");
					}
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 11;
					return true;
				case 11:
					{
						bar = -1;
						// Clears every type 0 bubble before the next line.
						for (int k = 0; k < Main.ch.Count; k++)
						{
							if ((bool)Main.ch[k] && Main.chcc[k].type == 0)
							{
								Main.chcc[k].showTalkText(string.Empty);
							}
						}
						bas = new WaitForSeconds(3f / Main.speed4);
						bar = 12;
						return true;
					}
				case 12:
					bar = -1;
					if (Main.English)
					{
						bat.showTalkText("(校长的\n演讲)");
					}
					else
					{
						bat.showTalkText("(校長からの言葉)");
					}
					// The longest pause in the script, 13/speed4 seconds.
					bas = new WaitForSeconds(13f / Main.speed4);
					bar = 13;
					return true;
				case 13:
					bar = -1;
					if (Main.English)
					{
						bat.showTalkText("我的演讲结束了");
					}
					else
					{
						bat.showTalkText("私からは\n以上です");
					}
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 14;
					return true;
				case 14:
					bar = -1;
					if (Main.English)
					{
						Main.chcc[bat.no - 2].showTalkText("全校会议\n结束了.");
					}
					else
					{
						Main.chcc[bat.no - 2].showTalkText("これにて\n全校集会を\n終わります");
					}
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 15;
					return true;
				case 15:
					bar = -1;
					if (Main.English)
					{
						Main.chcc[bat.no - 2].showTalkText("Rei!");
					}
					else
					{
						Main.chcc[bat.no - 2].showTalkText("一同礼！");
					}
					bas = new WaitForSeconds(1f / Main.speed4);
					bar = 16;
					return true;
				case 16:
					{
						bar = -1;
						for (int l = 0; l < Main.ch.Count; l++)
						{
							// Unlike the earlier loops, this one also skips entries with no
							// Animator before firing the trigger.
							if ((bool)Main.ch[l] && Main.chcc[l].type == 0 && Main.chcc[l].anim != null)
							{
								Main.chcc[l].anim.SetTrigger("Greet");
								Main.chcc[l].showTalkText(string.Empty);
							}
						}
						bas = new WaitForSeconds(5f / Main.speed4);
						bar = 17;
						return true;
					}
				case 17:
					bar = -1;
					if (Main.English)
					{
						Main.chcc[bat.no - 2].showTalkText("解散");
					}
					else
					{
						Main.chcc[bat.no - 2].showTalkText("解散！");
					}
					bas = new WaitForSeconds(3f / Main.speed4);
					bar = 18;
					return true;
				case 18:
					{
						bar = -1;
						// Releases every active entry below type 40, not only the type 0 audience,
						// by setting timer2 to 20 and calling newGoal0; the iterator then ends.
						for (int m = 0; m < Main.ch.Count; m++)
						{
							if ((bool)Main.ch[m] && Main.chcc[m].type < 40)
							{
								Main.chcc[m].timer2 = 20f;
								Main.chcc[m].newGoal0(0, null);
							}
						}
						return false;
					}
				}
				// Runs after case 0 and case 2: builds the path and clears both goal flags so the
				// checks below wait for a fresh arrival.
				if (startWalk)
				{
					bat.calcPath();
					bat.isGoal2 = (bat.isGoal = false);
					// The random speed is overridden to a fixed 2.5 for types 1 and 2 and to 1 for
					// type 3.
					bat.speed = UnityEngine.Random.Range(1.5f, 2.5f);
					if (bat.type == 1 || bat.type == 2)
					{
						bat.speed = 2.5f;
					}
					if (bat.type == 3)
					{
						bat.speed = 1f;
					}
				}
				// With neither flag set the walk is still under way, so it yields null and polls
				// again next frame through case 1.
				if (!bat.isGoal && !bat.isGoal2)
				{
					bas = null;
					bar = 1;
					return true;
				}
				if (!bat.isGoal)
				{
					// isGoal2 without isGoal waits 5/speed4 + 1 seconds and then restarts the walk
					// through case 2.
					bas = new WaitForSeconds(5f / Main.speed4 + 1f);
					bar = 2;
					return true;
				}
				// On arrival the character is snapped exactly to goalPos and turned to face the
				// way its waypoint faces.
				bat.transform.position = bat.goalPos;
				if (bat.type == 0)
				{
					bat.transform.rotation = GameObject.Find("WayPoint/Gym1").transform.rotation;
				}
				else if (bat.type == 3)
				{
					bat.transform.rotation = GameObject.Find("WayPoint/Gym0").transform.rotation;
					// Type 3 waits 10/speed4 seconds for the others to arrive, then starts the
					// assembly script at case 3; other types end here.
					bas = new WaitForSeconds(10f / Main.speed4);
					bar = 3;
					return true;
				}
				else
				{
					bat.transform.rotation = GameObject.Find("WayPoint/Gym2").transform.rotation;
				}
				return false;
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				// These iterators cannot be rewound; start a new instance instead.
				throw new NotSupportedException();
			}
		}

		private sealed class gb : IEnumerator<object>, IEnumerator, IDisposable
		{
			/// <summary>
			/// The character acted on; it must be assigned before the first MoveNext.
			/// </summary>
			public Character bbb;

			private int stage;

			private object current;

			object IEnumerator<object>.Current => current;

			object IEnumerator.Current => current;

			[DebuggerHidden]
			public gb(int startStage)
			{
				// The starting stage; 0 runs the sequence from the start.
				stage = startStage;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
			}

			bool IEnumerator.MoveNext()
			{
				switch (stage)
				{
				default:
					return false;
				case 0:
					stage = -1;
					if (Main.English)
					{
						bbb.showTalkText("我出事了.");
					}
					else if (bbb.sex == 0)
					{
						bbb.showTalkText("いやーん");
					}
					else
					{
						bbb.showTalkText("うわー");
					}
					// isSitdown, the APPREHENDED animation flag and wait stay set for the whole
					// sequence and are cleared together in stage 2.
					bbb.isSitdown = true;
					bbb.anim.SetBool("APPREHENDED", true);
					bbb.wait = true;
					current = new WaitForSeconds(2f);
					stage = 1;
					return true;
				case 1:
					stage = -1;
					bbb.StartCoroutine(bbb.EmotionMarkMoving("Namida"));
					UnityEngine.Object.Instantiate(Resources.Load("Urine"), bbb.playerHipmaster.transform.position, Quaternion.identity);
					bbb.urine = 0f;
					bbb.wow();
					// The fixed 3 seconds do not scale with speed; with speed4 = 5 the total wait
					// is 3 + 5 = 8 seconds.
					current = new WaitForSeconds(3f + 25f / Main.speed4);
					stage = 2;
					return true;
				case 2:
					stage = -1;
					bbb.wait = false;
					bbb.anim.SetBool("APPREHENDED", false);
					bbb.isSitdown = false;
					if (Main.English)
					{
						bbb.showTalkText("太可怕了");
					}
					else
					{
						bbb.showTalkText("最悪");
					}
					// The 50-point emotion loss is not clamped here.
					bbb.emotion -= 50f;
					bbb.pointText("-50emotion", Color.blue);
					return false;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class ge : IEnumerator<object>, IEnumerator, IDisposable
		{
			public Character bbq;

			private int stage;

			private object current;

			/// <summary>
			/// Where the heart effect started, saved so every round and the end put it back.
			/// </summary>
			private Vector3 heartHome;

			/// <summary>
			/// Main.chcc index of the character the heart flies to; set before the first MoveNext.
			/// </summary>
			public int no2;

			/// <summary>
			/// Counts frames within one flight; each flight lasts 100 frames.
			/// </summary>
			private int frame;

			/// <summary>
			/// Counts finished flights; the sequence ends after the fourth.
			/// </summary>
			private int round;

			object IEnumerator<object>.Current => current;

			object IEnumerator.Current => current;

			[DebuggerHidden]
			public ge(int startStage)
			{
				stage = startStage;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
			}

			bool IEnumerator.MoveNext()
			{
				bool moving = false;
				switch (stage)
				{
				default:
					return false;
				case 0:
					stage = -1;
					bbq.showTalkText(string.Empty);
					bbq.freeze = true;
					// Saved before Play so it can be restored after the effect has moved.
					heartHome = bbq.heart.transform.position;
					bbq.heart.Play();
					bbq.anim.SetTrigger("HeartInjection");
					// Falls through with round 0, so the first line is shown and the first flight
					// starts at stage 1.
					round = 0;
					break;
				case 1:
					stage = -1;
					// Every flight starts again from the saved position.
					bbq.heart.transform.position = heartHome;
					frame = 0;
					moving = true;
					break;
				case 2:
					stage = -1;
					// Stage 2 runs once per frame, turning toward the target and counting the
					// frame.
					bbq.LookAtNow(no2);
					frame++;
					moving = true;
					break;
				case 3:
					stage = -1;
					// Clears the target's freeze after the final wait; this iterator never sets
					// it.
					Main.chcc[no2].freeze = false;
					return false;
				}
				if (moving)
				{
					if (frame < 100)
					{
						// Lerp with Time.deltaTime moves the heart that fraction of the remaining
						// gap each frame; at deltaTime 0.02 it covers 2% per frame, so it eases in
						// without quite reaching the head.
						bbq.heart.transform.position = Vector3.Lerp(bbq.heart.transform.position, Main.chcc[no2].playerHead.transform.position, Time.deltaTime);
						current = null;
						stage = 2;
						return true;
					}
					// Frames 0 to 99 each move the heart once; at frame 100 the flight ends and
					// the round counts.
					round++;
				}
				// Rounds 0 to 3 each show the line and start a new flight, so the line shows four
				// times with four flights.
				if (round < 4)
				{
					if (Main.English)
					{
						bbq.showTalkText("啊\n 啊\n 注射了!");
					}
					else
					{
						bbq.showTalkText("萌え、\n萌え、\nきゅ～ん！");
					}
					current = null;
					stage = 1;
					return true;
				}
				bbq.showTalkText(string.Empty);
				bbq.heart.Stop();
				bbq.heart.transform.position = heartHome;
				bbq.freeze = false;
				// After the last flight the target's hp is set to its hpMax.
				Main.chcc[no2].hp = Main.chcc[no2].hpMax;
				Main.chcc[no2].pointText("hp recovery", new Color(1f, 1f, 1f));
				current = new WaitForSeconds(1f + 3f / Main.speed4);
				stage = 3;
				return true;
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed class gk : IEnumerator<object>, IEnumerator, IDisposable
		{
			public Character bcn;

			private int stage;

			private object current;

			/// <summary>
			/// The chair reserved in stage 1; cleared by setting its reserveNo back to -1 on every
			/// way out after the claim.
			/// </summary>
			private chair seat;

			object IEnumerator<object>.Current => current;

			object IEnumerator.Current => current;

			[DebuggerHidden]
			public gk(int startStage)
			{
				stage = startStage;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
			}

			bool IEnumerator.MoveNext()
			{
				bool arriving = false;
				switch (stage)
				{
				default:
					return false;
				case 0:
					stage = -1;
					// Needs at least 150 money, the price charged in stage 4; with 149 it says so
					// and ends.
					if (bcn.money < 150)
					{
						if (Main.English)
						{
							bcn.showTalkText("金钱不足");
						}
						else
						{
							bcn.showTalkText("お金がない");
						}
						bcn.state = 0;
						bcn.newGoalTanomu = true;
						return false;
					}
					// Below 10 hungry it ends with no line.
					if (bcn.hungry < 10f)
					{
						bcn.state = 0;
						bcn.newGoalTanomu = true;
						return false;
					}
					current = new WaitForSeconds(2f);
					stage = 1;
					return true;
				case 1:
					{
						stage = -1;
						bcn.showTalkText(string.Empty);
						bcn.cafeOrder = string.Empty;
						bcn.cafeState = 0;
						bcn.cafeTargeted = -1;
						bcn.speed = UnityEngine.Random.Range(2.5f, 3.5f);
						seat = null;
						int num = 0;
						// Tries up to 100 random chairs for one whose reserveNo is -1; if all are
						// taken num reaches 100 and the visit is dropped.
						while (num < 100)
						{
							bcn.goal = bcn.main.CafeChair[UnityEngine.Random.Range(0, bcn.main.CafeChair.Length)];
							seat = bcn.goal.GetComponent<chair>();
							if (seat.reserveNo == -1)
							{
								break;
							}
							num++;
						}
						if (num >= 100)
						{
							bcn.state = 0;
							bcn.newGoalTanomu = true;
							bcn.cafeState = 0;
							bcn.cafeOrder = string.Empty;
							bcn.cafeTargeted = -1;
							return false;
						}
						// Claims the chair under this character's no, which the arrival check
						// compares later.
						seat.reserveNo = bcn.no;
						bcn.cafeState = 1;
						bcn.cafeType = seat.type;
						bcn.calcPath();
						bcn.isGoal = (bcn.isGoal2 = false);
						arriving = true;
						break;
					}
				case 2:
					stage = -1;
					// Giving up during the walk frees the chair and resets the cafe fields.
					if (bcn.isGoal2)
					{
						bcn.state = 0;
						bcn.newGoalTanomu = true;
						seat.reserveNo = -1;
						bcn.cafeState = 0;
						bcn.cafeOrder = string.Empty;
						bcn.cafeTargeted = -1;
						return false;
					}
					arriving = true;
					break;
				case 3:
					stage = -1;
					// cafeType, copied from the chair, picks which food list the order comes from;
					// the order is the chosen item's name.
					if (bcn.cafeType == 0)
					{
						int foodNo = UnityEngine.Random.Range(0, bcn.main.CafeFood.Length);
						bcn.cafeOrder = bcn.main.CafeFood[foodNo].name;
					}
					else
					{
						int foodNo2 = UnityEngine.Random.Range(0, bcn.main.CafeFood2.Length);
						bcn.cafeOrder = bcn.main.CafeFood2[foodNo2].name;
					}
					// Falls through to the order line at the end of MoveNext, which sets cafeState
					// to 2 and waits at stage 4.
					break;
				case 4:
					stage = -1;
					// Polls every frame until something is handed to the character.
					if (bcn.holdItem == null)
					{
						current = null;
						stage = 4;
						return true;
					}
					// cafeState must still be 2 here; any other value frees the chair and ends.
					if (bcn.cafeState != 2)
					{
						seat.reserveNo = -1;
						bcn.state = 0;
						bcn.newGoalTanomu = true;
						return false;
					}
					// Only an item whose name equals cafeOrder is accepted; it costs 150 money and
					// leads to eating.
					if ((bool)bcn.holdItem && bcn.holdItem.name == bcn.cafeOrder)
					{
						bcn.cafeOrder = string.Empty;
						bcn.cafeState = 3;
						if (Main.English)
						{
							bcn.pointText("-$1.5", Color.red);
						}
						else
						{
							bcn.pointText("-150円", Color.red);
						}
						bcn.money -= 150;
						bcn.playSound(bcn.main.se11);
						if (Main.English)
						{
							bcn.showTalkText("谢谢");
						}
						else
						{
							bcn.showTalkText("ありがとう");
						}
						bcn.anim.SetTrigger("Greet");
						current = new WaitForSeconds(2f);
						stage = 9;
						return true;
					}
					// A wrong item is renamed, rejected and dropped, then the order is asked for
					// again.
					bcn.holdItem.name = "tray";
					current = new WaitForSeconds(1f / Main.speed4);
					stage = 5;
					return true;
				case 5:
					stage = -1;
					if (Main.English)
					{
						bcn.showTalkText("我想我\n没有点这个吧.");
					}
					else
					{
						bcn.showTalkText("注文と違う!");
					}
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					stage = 6;
					return true;
				case 6:
					stage = -1;
					// Yields the Coroutine so this iterator waits until ItemDrop has finished.
					current = bcn.StartCoroutine(bcn.ItemDrop(true));
					stage = 7;
					return true;
				case 7:
					stage = -1;
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					stage = 8;
					return true;
				case 8:
					stage = -1;
					// Falls through to repeat the order and return to waiting at stage 4.
					bcn.cafeTargeted = -1;
					break;
				case 9:
					stage = -1;
					bcn.anim.SetTrigger("Eat");
					current = new WaitForSeconds(2f);
					stage = 10;
					return true;
				case 10:
					stage = -1;
					bcn.EatOrDrinkSound();
					current = new WaitForSeconds(4f);
					stage = 11;
					return true;
				case 11:
					stage = -1;
					UnityEngine.Object.Destroy(bcn.holdItem);
					bcn.holdItem = null;
					bcn.isItemHave = -1;
					current = new WaitForSeconds(1f);
					stage = 12;
					return true;
				case 12:
					stage = -1;
					if (Main.English)
					{
						bcn.showTalkText("很好");
					}
					else
					{
						bcn.showTalkText("おいしかった");
					}
					// Stats are clamped after the change: hungry 30 becomes -20, then 0; power 85
					// becomes 115, then 100; hp is capped at hpMax.
					bcn.emotion += 30f;
					bcn.hungry -= 50f;
					if (bcn.hungry < 0f)
					{
						bcn.hungry = 0f;
					}
					bcn.pointText("-50hungry", Color.white);
					bcn.power += 30f;
					if (bcn.power > 100f)
					{
						bcn.power = 100f;
					}
					bcn.hp += 30f;
					if (bcn.hp > bcn.hpMax)
					{
						bcn.hp = bcn.hpMax;
					}
					current = new WaitForSeconds(1f + 5f / Main.speed4);
					stage = 13;
					return true;
				case 13:
					stage = -1;
					bcn.cafeState = 4;
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					stage = 14;
					return true;
				case 14:
					stage = -1;
					// Frees the chair only at the very end, after eating and both waits.
					seat.reserveNo = -1;
					bcn.state = 0;
					bcn.newGoalTanomu = true;
					return false;
				}
				if (arriving)
				{
					// Still walking, so it polls each frame through stage 2.
					if (!bcn.isGoal)
					{
						current = null;
						stage = 2;
						return true;
					}
					// The goal object has gone, so the visit is abandoned and the chair freed.
					if (bcn.goal == null)
					{
						bcn.anim.SetBool("SitDown", false);
						bcn.state = 0;
						bcn.newGoalTanomu = true;
						seat.reserveNo = -1;
						bcn.cafeState = 0;
						bcn.cafeOrder = string.Empty;
						bcn.cafeType = seat.type;
						bcn.cafeTargeted = -1;
						return false;
					}
					// Another character has taken the chair, so it leaves without touching the
					// reservation.
					if (seat != null && seat.reserveNo != bcn.no)
					{
						bcn.state = 0;
						bcn.newGoalTanomu = true;
						bcn.cafeState = 0;
						bcn.cafeOrder = string.Empty;
						bcn.cafeTargeted = -1;
						bcn.anim.SetBool("SitDown", false);
						return false;
					}
					if (bcn.holdItem != null)
					{
						bcn.ItemDrop();
					}
					bcn.transform.position = bcn.goal.transform.position;
					bcn.transform.rotation = bcn.goal.transform.rotation;
					bcn.anim.SetBool("SitDown", true);
					bcn.anim.SetFloat("speed", 0f);
					bcn.anim.SetBool("Crouch", false);
					bcn.isCrouch = false;
					bcn.isSitdown = true;
					// sex 1 sits 0.2 behind the chair position, along the character's forward
					// direction.
					if (bcn.sex == 1)
					{
						bcn.transform.position = bcn.goal.transform.position - bcn.transform.forward * 0.2f;
					}
					if (Main.English)
					{
						bcn.showTalkText("打扰一下");
					}
					else
					{
						bcn.showTalkText("注文お願いします");
					}
					current = new WaitForSeconds(1f + 2f / Main.speed4);
					stage = 3;
					return true;
				}
				// Without English, known order names map to display text; any other name is shown
				// as it is.
				string orderName = bcn.cafeOrder;
				if (!Main.English)
				{
					if (bcn.cafeOrder == "burger")
					{
						orderName = "バーガー";
					}
					else if (bcn.cafeOrder == "cheese_burger")
					{
						orderName = "チーズバーガー";
					}
					else if (bcn.cafeOrder == "double_burger")
					{
						orderName = "ダブルバーガー";
					}
					else if (bcn.cafeOrder == "double_cheese_burger")
					{
						orderName = "ダブルチーズ\nバーガー";
					}
					else if (bcn.cafeOrder == "fish_burger")
					{
						orderName = "フィッシュ\nバーガー";
					}
				}
				if (Main.English)
				{
					bcn.showTalkText("我\n想要 " + bcn.cafeOrder);
				}
				else
				{
					bcn.showTalkText(orderName + "\nを頂戴");
				}
				// Sets cafeState to 2, the value stage 4 requires before it accepts an item.
				bcn.cafeState = 2;
				current = null;
				stage = 4;
				return true;
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}
		}

		private sealed partial class gt : IEnumerator<object>, IEnumerator, IDisposable
		{
			private int bdr;

			private object bds;

			public Character bdt;

			private float bdu;

			private GameObject bdv;

			[DebuggerHidden]
			public gt(int A_1)
			{
				// Stores the starting stage in bdr, as the constructors of the other iterators
				// store theirs.
				bdr = A_1;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
			}
		}
	}
}
