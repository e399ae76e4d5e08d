/*
 * Drives several timed character behaviors as Unity coroutines on the shared Character class:
 * asking another character to swap SNS accounts, playing tennis on the court, and gathering in the
 * gym. Each coroutine sets goal or goalPos, calls calcPath, clears isGoal and isGoal2, and yields
 * until an arrival flag becomes true, so walking is always finished before the next step. Other
 * characters are reached through Main.chcc and Main.ch, which are indexed by the same character
 * number as this.no. Delays are divided by Main.speed4, and the tennis rally keeps running only
 * while state keeps the value it was given on entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using iRobi;
using UnityEngine;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Asks character no2 to swap SNS accounts and ends in one of three ways: already swapped,
		/// accepted, or refused. no2 must be a valid index into Main.chcc, reputation and
		/// env1.email.
		/// </summary>
		private IEnumerator Invite(int no2)
		{
			this.stopTaklingEachOther();
			// Both characters are frozen so neither walks off during the exchange; every branch
			// falls through to the unfreeze at the end.
			this.freeze = true;
			Main.chcc[no2].freeze = true;
			Main.chcc[no2].showTalkText(string.Empty);
			Main.chcc[no2].LookAtNow(this.no);
			// Mission 18 is marked complete as soon as the question is asked, whatever the answer
			// is.
			this.main.SetMissionComplete(18);
			this.LookAtNow(no2);
			if (Main.English)
			{
				this.showTalkText("我可以\n获得你的社交网络账号吗?");
			}
			else
			{
				this.showTalkText("SNSのID交換しよう");
			}
			Main.chcc[no2].LookAtNow(this.no);
			// A value of 1 means the swap was already recorded, which the accepted branch writes
			// below.
			if (this.main.env1.email[no2] == 1)
			{
				yield return new WaitForSeconds(2f);
				Main.chcc[no2].LookAtNow(this.no);
				if (Main.English)
				{
					Main.chcc[no2].showTalkText("我已经给你说过了呀\n你忘了?");
				}
				else
				{
					Main.chcc[no2].showTalkText("もう教えたよ\n忘れたの？");
				}
			}
			else if (this.reputation[no2] >= 20f && ((Main.chcc[no2].type >= 0 && Main.chcc[no2].type <= 5) || Main.chcc[no2].type == 46 || Main.chcc[no2].type == 48) && (UnityEngine.Random.Range(0, 10000) < Main.chcc[no2].reputation[this.no] * 200f))
			{
				// This point is reached only if this character's reputation toward no2 is at least
				// 20, no2's type is 0 to 5, 46 or 48, and a roll in 0..9999 is below no2's
				// reputation toward this character times 200. For example, reputation 25 gives
				// 5000, about a 50% chance, and 50 or more always succeeds.
				yield return new WaitForSeconds(2f);
				Main.chcc[no2].LookAtNow(this.no);
				// The flag is set before envSave below, so the save includes it.
				this.main.env1.email[no2] = 1;
				if (Main.English)
				{
					Main.chcc[no2].showTalkText("当然可以!");
				}
				else
				{
					Main.chcc[no2].showTalkText("いいよ");
				}
				Main.chcc[no2].anim.SetTrigger("Greet2");
				yield return new WaitForSeconds(2f);
				this.GetEmotionTogether(no2, 15);
				if (Main.English)
				{
					this.showMessage(this.getName(this.no) + " 和\0\0 " + this.getName(no2) + " 交换他们的社交网络账户.");
				}
				else
				{
					this.showMessage(string.Concat(new string[]
					{
						this.getName(this.no),
						"と",
						this.getName(no2),
						"はSNSアカウント交換した"
					}));
				}
				this.main.envSave();
			}
			else
			{
				yield return new WaitForSeconds(4f);
				Main.chcc[no2].LookAtNow(this.no);
				if (Main.English)
				{
					Main.chcc[no2].showTalkText("很抱歉");
				}
				else
				{
					Main.chcc[no2].showTalkText("うーん\nどうしようかな");
				}
				Main.chcc[no2].anim.SetTrigger("Greet");
				this.LookAtNow(no2);
				this.showTalkText(".....");
				this.anim.SetTrigger("Sad");
				// On a refusal the asker loses 30 emotion, and pointText shows the loss in blue.
				this.emotion -= 30f;
				this.pointText("-30情绪值\0\0\0\0", Color.blue);
				yield return new WaitForSeconds(5f);
			}
			this.freeze = false;
			Main.chcc[no2].freeze = false;
			yield break;
		}

		/// <summary>
		/// Walks to the tennis waypoint, then repeatedly chases, kicks or passes the ball until
		/// state changes. It follows the same flow as Tennis and differs only in the English speech
		/// lines.
		/// </summary>
		private IEnumerator TennisRandom()
		{
			this.speed = UnityEngine.Random.Range(2f, 2.2f);
			this.stackPoint = 0;
			// A nonzero taikuNo selects the class wording; the same test decides below which
			// players are counted as partners.
			if (this.taikuNo != 0)
			{
				if (Main.English)
				{
					this.showTalkText("我要去上\n网球课");
				}
				else
				{
					this.showTalkText("テニスの授業へ行きます");
				}
			}
			else if (Main.English)
			{
				this.showTalkText("我要加入\n网球俱乐部");
			}
			else
			{
				this.showTalkText("テニス部へ行きます");
			}
			// State 9 is stored and copied into num3 below, and the rally loop ends as soon as any
			// other code changes state.
			this.state = 9;
			this.goal = null;
			this.goalPos = GameObject.Find("/WayPoint/tennis").transform.position;
			this.goalNo = -1;
			this.calcPath();
			// calcPath runs first and both arrival flags are cleared afterward, so the wait below
			// needs a fresh arrival.
			this.isGoal2 = (this.isGoal = false);
			this.anim.SetBool("SitDown", false);
			this.anim.SetBool("SitDown2", false);
			while (!this.isGoal)
			{
				yield return null;
			}
			// Counts the other characters who are present, alive and not frozen and who share this
			// activity: taikuNo 1 in class mode, clubNo 1 in club mode. The count sets the range
			// of the random pass target. For example, three such partners give Range(0, 3), which
			// is 0 to 2.
			int num = 0;
			for (int i = 0; i < Main.ch.Count; i++)
			{
				if (i != this.no && !(Main.ch[i] == null) && !Main.chcc[i].isDead && !Main.chcc[i].isExit && !Main.chcc[i].freeze)
				{
					if (this.taikuNo != 0 && Main.chcc[i].taikuNo == 1)
					{
						int num2 = num;
						num = num2 + 1;
					}
					if (this.taikuNo == 0 && Main.chcc[i].clubNo == 1)
					{
						int num2 = num;
						num = num2 + 1;
					}
				}
			}
			this.goalBias = Vector3.zero;
			bool isBailWant = false;
			// The court waypoint is kept so that a player who is not chasing retreats around it
			// through getEscapePos with distance 4.
			Vector3 bailPos = this.goalPos;
			int num3 = this.state;
			while (this.state == num3)
			{
				int num4 = -1;
				float num5 = 9999f;
				// Within 3 units the ball is claimed straight away. Otherwise the nearest tennis
				// player to the ball is found, and this character can win too because the search
				// does not skip this.no. If nobody qualifies, num4 stays -1.
				float num6 = Vector3.Distance(this.ball.transform.position, base.transform.position);
				if (num6 > 3f)
				{
					for (int j = 0; j < Main.ch.Count; j++)
					{
						if (Main.ch[j] != null && !Main.chcc[j].isDead && !Main.chcc[j].isExit && !Main.chcc[j].freeze && (Main.chcc[j].clubNo == 1 || Main.chcc[j].taikuNo == 1))
						{
							num6 = Vector3.Distance(this.ball.transform.position, Main.ch[j].transform.position);
							if (num6 < num5)
							{
								num5 = num6;
								num4 = j;
							}
						}
					}
				}
				else
				{
					num4 = this.no;
				}
				// The character chases only when nearest and not just after passing to character
				// 2. isBailWant forces one retreat step and is then cleared.
				if (num4 == this.no && !isBailWant)
				{
					this.goal = this.ball;
					this.goalPos = this.ball.transform.position;
					if (Main.English)
					{
						this.showTalkText("I'll follow\n the ball.");
					}
					else
					{
						this.showTalkText("ボールを追う");
					}
					this.speed = 3f;
				}
				else
				{
					isBailWant = false;
					this.goal = null;
					this.goalPos = this.getEscapePos(bailPos, 4f);
					this.speed = 1.5f;
				}
				this.calcPath();
				this.isGoal2 = (this.isGoal = false);
				while (!this.isGoal)
				{
					yield return null;
				}
				// Height is flattened to the ball's y so that only horizontal distance decides
				// whether the ball is within the 0.8 kicking reach.
				Vector3 position = base.transform.position;
				position.y = this.ball.transform.position.y;
				num6 = Vector3.Distance(this.ball.transform.position, position);
				if (!(num6 < 0.8f) || isBailWant)
				{
					// The pause is scaled by game speed; for example, a roll of 2 with speed4 of 2
					// waits 1 second.
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 3f) / Main.speed4);
					continue;
				}
				// A roll below 300 in 0..999 gives a 30% chance to pass to character 2. Character
				// 2 never takes this branch.
				if (this.no != 2 && UnityEngine.Random.Range(0, 1000) < 300)
				{
					this.LookAtNow(2);
					this.isCrouch = false;
					this.anim.SetTrigger("Kick");
					// Unity calls the method named kick 0.4 seconds later, so the ball moves after
					// the Kick animation has started.
					this.Invoke("kick", 0.4f);
					if (Main.English)
					{
						this.showTalkText("Pass the ball\n to " + this.getName(2));
					}
					else
					{
						this.showTalkText(this.getName(2) + "にボールをパス");
					}
					isBailWant = true;
					yield return new WaitForSeconds(1.5f);
				}
				else
				{
					// Picks the num7-th eligible partner by counting down over matches; num7 = 2
					// skips two and passes to the third. This list takes clubNo 1 or taikuNo 1 in
					// either mode. If nobody matches, no pass happens and the rally loop starts
					// again.
					int num7 = UnityEngine.Random.Range(0, num);
					for (int k = 0; k < Main.ch.Count; k++)
					{
						if (k != this.no && !(Main.ch[k] == null) && !Main.chcc[k].isDead && !Main.chcc[k].isExit && !Main.chcc[k].freeze)
						{
							if (Main.chcc[k].clubNo == 1 || Main.chcc[k].taikuNo == 1)
							{
								if (num7 <= 0)
								{
									this.LookAtNow(k);
									this.isCrouch = false;
									this.anim.SetTrigger("Kick");
									this.Invoke("kick", 0.4f);
									if (Main.English)
									{
										this.showTalkText("Pass the ball\n to " + this.getLname(k));
									}
									else
									{
										this.showTalkText(this.getLname(k) + "にボールをパス");
									}
									yield return new WaitForSeconds(1.5f);
									break;
								}
								num7--;
							}
						}
					}
				}
			}
			yield break;
		}

		/// <summary>
		/// Tennis routine with the same walking, rally and passing steps as TennisRandom, using its
		/// own English speech lines.
		/// </summary>
		private IEnumerator Tennis()
		{
			this.speed = UnityEngine.Random.Range(2f, 2.2f);
			this.stackPoint = 0;
			if (this.taikuNo != 0)
			{
				if (Main.English)
				{
					this.showTalkText("我要去上\n网球课");
				}
				else
				{
					this.showTalkText("テニスの授業へ行きます");
				}
			}
			else if (Main.English)
			{
				this.showTalkText("我要加入\n网球俱乐部");
			}
			else
			{
				this.showTalkText("テニス部へ行きます");
			}
			this.state = 9;
			this.goal = null;
			this.goalPos = GameObject.Find("/WayPoint/tennis").transform.position;
			this.goalNo = -1;
			this.calcPath();
			this.isGoal2 = (this.isGoal = false);
			this.anim.SetBool("SitDown", false);
			this.anim.SetBool("SitDown2", false);
			while (!this.isGoal)
			{
				yield return null;
			}
			// This partner count is recomputed only once, after arrival, so players who join or
			// leave later do not change the random range.
			int num = 0;
			for (int i = 0; i < Main.ch.Count; i++)
			{
				if (i != this.no && !(Main.ch[i] == null) && !Main.chcc[i].isDead && !Main.chcc[i].isExit && !Main.chcc[i].freeze)
				{
					if (this.taikuNo != 0 && Main.chcc[i].taikuNo == 1)
					{
						int num2 = num;
						num = num2 + 1;
					}
					if (this.taikuNo == 0 && Main.chcc[i].clubNo == 1)
					{
						int num3 = num;
						num = num3 + 1;
					}
				}
			}
			this.goalBias = Vector3.zero;
			bool isBailWant = false;
			Vector3 bailPos = this.goalPos;
			int num4 = this.state;
			while (this.state == num4)
			{
				int num5 = -1;
				float num6 = 9999f;
				float num7 = Vector3.Distance(this.ball.transform.position, base.transform.position);
				if (num7 > 3f)
				{
					for (int j = 0; j < Main.ch.Count; j++)
					{
						if (Main.ch[j] != null && !Main.chcc[j].isDead && !Main.chcc[j].isExit && !Main.chcc[j].freeze && (Main.chcc[j].clubNo == 1 || Main.chcc[j].taikuNo == 1))
						{
							num7 = Vector3.Distance(this.ball.transform.position, Main.ch[j].transform.position);
							if (num7 < num6)
							{
								num6 = num7;
								num5 = j;
							}
						}
					}
				}
				else
				{
					num5 = this.no;
				}
				// Chasing retargets goal to the ball object at 3 speed; retreating clears goal and
				// walks at 1.5.
				if (num5 == this.no && !isBailWant)
				{
					this.goal = this.ball;
					this.goalPos = this.ball.transform.position;
					if (Main.English)
					{
						this.showTalkText("我要\n跟着球.");
					}
					else
					{
						this.showTalkText("ボールを追う");
					}
					this.speed = 3f;
				}
				else
				{
					isBailWant = false;
					this.goal = null;
					this.goalPos = this.getEscapePos(bailPos, 4f);
					this.speed = 1.5f;
				}
				this.calcPath();
				this.isGoal2 = (this.isGoal = false);
				while (!this.isGoal)
				{
					yield return null;
				}
				Vector3 position = base.transform.position;
				position.y = this.ball.transform.position.y;
				num7 = Vector3.Distance(this.ball.transform.position, position);
				if (!(num7 < 0.8f) || isBailWant)
				{
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 3f) / Main.speed4);
					continue;
				}
				// As in TennisRandom, this 30% pass to character 2 sets isBailWant so the next
				// step is a retreat instead of a chase.
				if (this.no != 2 && UnityEngine.Random.Range(0, 1000) < 300)
				{
					this.LookAtNow(2);
					this.isCrouch = false;
					this.anim.SetTrigger("Kick");
					this.Invoke("kick", 0.4f);
					if (Main.English)
					{
						this.showTalkText("把球\n传给" + this.getName(2));
					}
					else
					{
						this.showTalkText(this.getName(2) + "にボールをパス");
					}
					isBailWant = true;
					yield return new WaitForSeconds(1.5f);
				}
				else
				{
					int num8 = UnityEngine.Random.Range(0, num);
					for (int k = 0; k < Main.ch.Count; k++)
					{
						if (k != this.no && !(Main.ch[k] == null) && !Main.chcc[k].isDead && !Main.chcc[k].isExit && !Main.chcc[k].freeze)
						{
							if (Main.chcc[k].clubNo == 1 || Main.chcc[k].taikuNo == 1)
							{
								if (num8 <= 0)
								{
									this.LookAtNow(k);
									this.isCrouch = false;
									this.anim.SetTrigger("Kick");
									this.Invoke("kick", 0.4f);
									if (Main.English)
									{
										this.showTalkText("把球\n 传给 " + this.getLname(k));
									}
									else
									{
										this.showTalkText(this.getLname(k) + "にボールをパス");
									}
									yield return new WaitForSeconds(1.5f);
									break;
								}
								num8--;
							}
						}
					}
				}
			}
			yield break;
		}

		/// <summary>
		/// Sends the character to its gym spot by type. Type 3 then leads an assembly, and when it
		/// ends every character below type 40 is sent off again.
		/// </summary>
		private IEnumerator GymRest()
		{
			// Types 2 and 40 or above skip the gym: state is reset to 0, newGoalTanomu is set, and
			// the coroutine ends.
			if (this.type == 2 || this.type >= 40)
			{
				this.state = 0;
				this.newGoalTanomu = true;
				yield break;
			}
			if (this.type == 0)
			{
				this.goal = null;
				this.goalPos = GameObject.Find("WayPoint/Gym1").transform.position;
				// Type 0 stands in rows of 8 from Gym1, rows spaced 1.2 along z and columns 1.5
				// along -x. For example, no = 11 gives row 1 (+1.2 z) and column 3 (-4.5 x).
				this.goalPos += (this.no / 8) * new Vector3(0f, 0f, 1f) * 1.2f;
				this.goalPos -= (this.no % 8) * new Vector3(1f, 0f, 0f) * 1.5f;
			}
			else if (this.type == 1 || this.type == 4)
			{
				this.goal = null;
				this.goalPos = GameObject.Find("WayPoint/Gym2").transform.position;
				// Types 1 and 4 line up 0.5 apart along z by no % 10, and type 5 always takes slot
				// 7. Other types keep whatever goal and goalPos they already had.
				this.goalPos += (this.no % 10) * new Vector3(0f, 0f, 0.5f);
			}
			else if (this.type == 5)
			{
				this.goal = null;
				this.goalPos = GameObject.Find("WayPoint/Gym2").transform.position;
				this.goalPos += 7f * new Vector3(0f, 0f, 0.5f);
			}
			else if (this.type == 3)
			{
				this.goal = GameObject.Find("WayPoint/Gym0");
			}
			// Walks and waits. If isGoal2 fires instead of isGoal, the character waits 5/speed4 +
			// 1 seconds and plans the path again until it truly arrives.
			while (true)
			{
				this.calcPath();
				this.isGoal2 = (this.isGoal = false);
				this.speed = UnityEngine.Random.Range(1.5f, 2.5f);
				if (this.type == 1 || this.type == 2)
				{
					this.speed = 2.5f;
				}
				if (this.type == 3)
				{
					this.speed = 1f;
				}
				while (!this.isGoal && !this.isGoal2)
				{
					yield return null;
				}
				if (this.isGoal)
				{
					break;
				}
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
			}
			// The character snaps exactly to goalPos and then takes the waypoint's facing for its
			// type.
			base.transform.position = this.goalPos;
			if (this.type == 0)
			{
				base.transform.rotation = GameObject.Find("WayPoint/Gym1").transform.rotation;
				yield break;
			}
			if (this.type == 3)
			{
				// Character no - 2 speaks as the announcer throughout the assembly, so this.no
				// must be at least 2. Every pause is divided by speed4.
				base.transform.rotation = GameObject.Find("WayPoint/Gym0").transform.rotation;
				yield return new WaitForSeconds(10f / Main.speed4);
				if (Main.English)
				{
					Main.chcc[this.no - 2].showTalkText("我们将开始\n全校会议");
				}
				else
				{
					Main.chcc[this.no - 2].showTalkText("全校集会を\n始めます");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				if (Main.English)
				{
					Main.chcc[this.no - 2].showTalkText("校长的\n演讲开始了");
				}
				else
				{
					Main.chcc[this.no - 2].showTalkText("校長先生から\nお話があります");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				if (Main.English)
				{
					this.showTalkText("大家好 ！");
				}
				else
				{
					this.showTalkText("みなさん\nこんにちわ");
				}
				Main.chcc[this.no - 2].showTalkText(string.Empty);
				yield return new WaitForSeconds(2f / Main.speed4);
				// Each present type 0 character answers with a greeting animation and a speech
				// line.
				for (int i = 0; i < Main.ch.Count; i++)
				{
					if (Main.ch[i] && Main.chcc[i].type == 0)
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
				yield return new WaitForSeconds(7f / Main.speed4);
				if (Main.English)
				{
					this.showTalkText("你没有有足够的精力了。\n再试一次!");
				}
				else
				{
					this.showTalkText("元気がないな\nもう一度！");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				if (Main.English)
				{
					this.showTalkText("大家好!");
				}
				else
				{
					this.showTalkText("みなさん\nこんにちわ！");
				}
				yield return new WaitForSeconds(1f / Main.speed4);
				for (int j = 0; j < Main.ch.Count; j++)
				{
					if (Main.ch[j] && Main.chcc[j].type == 0)
					{
						Main.chcc[j].anim.SetTrigger("Greet2");
						if (Main.English)
						{
							Main.chcc[j].showTalkText("HELLO!");
						}
						else
						{
							Main.chcc[j].showTalkText("こんにちわ！");
						}
					}
				}
				yield return new WaitForSeconds(5f / Main.speed4);
				if (Main.English)
				{
					this.showTalkText("好!");
				}
				else
				{
					this.showTalkText("よろしい");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				for (int k = 0; k < Main.ch.Count; k++)
				{
					if (Main.ch[k] && Main.chcc[k].type == 0)
					{
						Main.chcc[k].showTalkText(string.Empty);
					}
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				if (Main.English)
				{
					this.showTalkText("(校长的\n演讲)");
				}
				else
				{
					this.showTalkText("(校長からの言葉)");
				}
				yield return new WaitForSeconds(13f / Main.speed4);
				if (Main.English)
				{
					this.showTalkText("我的演讲结束了");
				}
				else
				{
					this.showTalkText("私からは\n以上です");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				if (Main.English)
				{
					Main.chcc[this.no - 2].showTalkText("全校会议\n结束了.");
				}
				else
				{
					Main.chcc[this.no - 2].showTalkText("これにて\n全校集会を\n終わります");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				if (Main.English)
				{
					Main.chcc[this.no - 2].showTalkText("Rei!");
				}
				else
				{
					Main.chcc[this.no - 2].showTalkText("一同礼！");
				}
				yield return new WaitForSeconds(1f / Main.speed4);
				for (int l = 0; l < Main.ch.Count; l++)
				{
					// This pass also checks anim for null before triggering the bow.
					if (Main.ch[l] && Main.chcc[l].type == 0 && Main.chcc[l].anim != null)
					{
						Main.chcc[l].anim.SetTrigger("Greet");
						Main.chcc[l].showTalkText(string.Empty);
					}
				}
				yield return new WaitForSeconds(5f / Main.speed4);
				if (Main.English)
				{
					Main.chcc[this.no - 2].showTalkText("解散");
				}
				else
				{
					Main.chcc[this.no - 2].showTalkText("解散！");
				}
				yield return new WaitForSeconds(3f / Main.speed4);
				// After dismissal each present character below type 40, this one included, gets
				// timer2 set to 20 and a newGoal0(0, null) call.
				for (int m = 0; m < Main.ch.Count; m++)
				{
					if (Main.ch[m])
					{
						if (Main.chcc[m].type < 40)
						{
							Main.chcc[m].timer2 = 20f;
							Main.chcc[m].newGoal0(0, null);
						}
					}
				}
				yield break;
			}
			// Every type other than 0 and 3 that reaches this point faces the Gym2 rotation.
			base.transform.rotation = GameObject.Find("WayPoint/Gym2").transform.rotation;
			yield break;
		}
	}
}
