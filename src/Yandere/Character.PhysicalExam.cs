/*
 * Coroutines that script a character's timed actions, each driven by calcPath with a busy-wait on
 * the isGoal/isGoal2 flags: a physical exam where type 0 students change at their lockers and
 * queue through two stations guarded by the shared Main.mesure1/Main.mesure2 slots while the type
 * 4 character watches, an accident sequence, heart-shaped particle "injections" aimed at another
 * character's head, a wander to a waypoint, and an endless desk-cleaning loop. Every wait is
 * scaled by Main.speed4, so raising it shortens the scene. Each bilingual line checks Main.English
 * before calling showTalkText.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		private IEnumerator physicalMesurementMove()
		{
			GameObject locker;
			// Characters with sex 1 or type above 5 go straight back to state 0 and ask for a new
			// goal. Types 1 to 3 and 5 match no branch and leave without changing state.
			if (this.sex == 1 || this.type > 5)
			{
				this.newGoalTanomu = true;
				this.state = 0;
			}
			else if (this.type == 0)
			{
				// The speed is random, so students reach the lockers at different times instead of
				// in step.
				this.speed = UnityEngine.Random.Range(1f, 2.5f);
				if (Main.English)
				{
					this.showTalkText("Phyical Mesurement\nI'll go to my locker");
				}
				else
				{
					this.showTalkText("身体測定だから\nロッカーに行きます");
				}
				// Locker names count from 1, so character no 0 uses locker1. The goal is half a
				// unit in front of it.
				locker = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (this.no + 1));
				for (;;)
				{
					this.goal = null;
					this.goalNo = -1;
					this.goalPos = locker.transform.position + locker.transform.forward * 0.5f;
					this.calcPath();
					this.isGoal = (this.isGoal2 = false);
					// A move ends with either isGoal (arrived) or isGoal2. Only isGoal leaves the
					// loop. Otherwise the student waits and plans the same path again.
					while (!this.isGoal && !this.isGoal2)
					{
						yield return null;
					}
					if (this.isGoal)
					{
						break;
					}
					// With Main.speed4 = 1 this waits 6 s, and with 5 it waits 2 s. The same
					// formula paces every step of the scene.
					yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				}
				this.LookAtNow(locker);
				GameObject door = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (this.no + 1) + "/door");
				// The 90° rotation and offset show the door as open. The later identity/zero
				// values shut it.
				door.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
				door.transform.localPosition = new Vector3(0.015f, 0f, 0.523f);
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				// cosNo 4 is shown as the towel stage and 5 as the gym suit. costumeEyeChange
				// applies the new cosNo to this character's model.
				this.cosNo = 4;
				this.main.costumeEyeChange(this.no, this.cosNo, this.eyeColor, 0);
				if (Main.English)
				{
					this.showTalkText("I changed to bath towel");
				}
				else
				{
					this.showTalkText("バスタオルにチェンジ");
				}
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				this.cosNo = 5;
				this.main.costumeEyeChange(this.no, this.cosNo, this.eyeColor, 0);
				if (Main.English)
				{
					this.showTalkText("I changed to the gym suit");
				}
				else
				{
					this.showTalkText("体操着にチェンジ");
				}
				door.transform.localRotation = Quaternion.identity;
				door.transform.localPosition = Vector3.zero;
				this.goal = null;
				this.goalPos = this.nurse4.transform.position;
				this.calcPath();
				this.isGoal = (this.isGoal2 = false);
				// The nurse4 spot is the queue. Only isGoal ends this wait, so there is no retry
				// if the walk ends with isGoal2.
				while (!this.isGoal)
				{
					yield return null;
				}
				this.showTalkText(string.Empty);
				base.transform.position = this.goalPos;
				this.personalSpace();
				this.LookAtNow(this.nurse2.transform.position);
				for (;;)
				{
					// While queued, the student keeps pushing the nurse (Main.nurseNo) into state
					// 31 each 0.1 s tick. It leaves the loop once station one is free (mesure1 ==
					// -1). The nurse's branch sets -2 while walking, which keeps students here
					// until she has arrived.
					if (Main.nurseNo >= 0 && Main.chcc[Main.nurseNo].state != 31)
					{
						Main.chcc[Main.nurseNo].newGoal0(31, null);
					}
					if (Main.mesure1 == -1)
					{
						break;
					}
					yield return new WaitForSeconds(0.1f);
				}
				// Claims station one. The slot stays held through the weight station too and is
				// only released after "Next!", so one student at a time goes through both.
				Main.mesure1 = this.no;
				this.goal = null;
				this.goalPos = this.nurse2.transform.position;
				this.speed = 0.6f;
				this.calcPath();
				this.isGoal = (this.isGoal2 = false);
				while (!this.isGoal)
				{
					yield return null;
				}
				if (Main.English)
				{
					this.showTalkText("Has my height\nincreased?");
				}
				else
				{
					this.showTalkText("背伸びたかな？");
				}
				// Clears the bubbles of every type 0 student who has reached a goal, and the
				// nurse's, so only this exchange is shown.
				for (int j = 0; j < Main.ch.Count; j++)
				{
					if (Main.ch[j] && Main.chcc[j].isGoal && Main.chcc[j].type == 0)
					{
						Main.chcc[j].showTalkText(string.Empty);
					}
				}
				Main.chcc[Main.nurseNo].showTalkText(string.Empty);
				base.transform.rotation = this.nurse2.transform.rotation;
				base.transform.position = this.nurse2.transform.position;
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				// The height field scales a 158 cm base: height 1.05 gives 158 × 1.05 = 165.9 cm.
				float height = 158f + (this.height - 1f) * 158f;
				if (Main.English)
				{
					Main.chcc[Main.nurseNo].showTalkText("your height is\n" + height.ToString("0.0") + "cm");
				}
				else
				{
					Main.chcc[Main.nurseNo].showTalkText("身長" + height.ToString("0.0") + "cm");
				}
				yield return new WaitForSeconds(2f / Main.speed4 + 1f);
				// Waits for station two. mesure2 is only set by whoever holds mesure1, so in
				// practice it is already free here.
				while (Main.mesure2 != -1)
				{
					yield return null;
				}
				Main.mesure2 = this.no;
				this.goal = null;
				this.goalPos = this.nurse3.transform.position;
				this.speed = 0.6f;
				this.calcPath();
				this.isGoal = (this.isGoal2 = false);
				while (!this.isGoal)
				{
					yield return null;
				}
				this.showTalkText("・・・");
				base.transform.rotation = this.nurse3.transform.rotation;
				base.transform.position = this.nurse3.transform.position;
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				// The same field scales a 53 kg base. Any height at or above about 1.019 reaches
				// 54 kg, e.g. 1.02 gives 54.06 kg and the sad reaction.
				float weight = 53f + (this.height - 1f) * 53f;
				if (Main.English)
				{
					Main.chcc[Main.nurseNo].showTalkText("Your weight is\n" + weight.ToString("0.0") + "kg");
				}
				else
				{
					Main.chcc[Main.nurseNo].showTalkText("体重" + weight.ToString("0.0") + "kg");
				}
				if (weight >= 54f)
				{
					if (Main.English)
					{
						this.showTalkText("I’m \nfreaking out.");
					}
					else
					{
						this.showTalkText("やばい");
					}
					this.anim.SetTrigger("Sad");
					for (int i = 0; i < Main.ch.Count; i++)
					{
						// Each type 0 student standing at a goal has a 5000-in-10000 (half) chance
						// to echo the reaction.
						if (Main.ch[i] && Main.chcc[i].isGoal && Main.chcc[i].type == 0 && UnityEngine.Random.Range(0, 10000) < 5000)
						{
							if (Main.English)
							{
								Main.chcc[i].showTalkText("You’re \nfreaking out.");
							}
							else
							{
								Main.chcc[i].showTalkText("やばい");
							}
						}
					}
				}
				yield return new WaitForSeconds(2f / Main.speed4 + 1f);
				if (Main.English)
				{
					Main.chcc[Main.nurseNo].showTalkText("Next!");
				}
				else
				{
					Main.chcc[Main.nurseNo].showTalkText("次");
				}
				// Both stations are freed together, which lets the next queued student out of the
				// loop at nurse4.
				Main.mesure1 = -1;
				Main.mesure2 = -1;
				this.showTalkText(string.Empty);
				this.goal = null;
				locker = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (this.no + 1));
				this.goalPos = locker.transform.position + locker.transform.forward * 0.5f;
				this.calcPath();
				// Clears any sitting state before the walk back.
				this.anim.SetBool("SitDown", false);
				this.anim.SetBool("SitDown2", false);
				this.isGoal = (this.isGoal2 = false);
				this.speed = 2f;
				while (!this.isGoal)
				{
					yield return null;
				}
				this.LookAtNow(locker);
				door = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (this.no + 1) + "/door");
				door.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
				door.transform.localPosition = new Vector3(0.015f, 0f, 0.523f);
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				this.cosNo = 4;
				this.main.costumeEyeChange(this.no, this.cosNo, this.eyeColor, 0);
				if (Main.English)
				{
					this.showTalkText("I changed to bath towel");
				}
				else
				{
					this.showTalkText("バスタオルにチェンジ");
				}
				yield return new WaitForSeconds(5f / Main.speed4 + 1f);
				// The second change ends with setSchoolUniform instead of cosNo 5.
				this.setSchoolUniform();
				if (Main.English)
				{
					this.showTalkText("I changed to uniform");
				}
				else
				{
					this.showTalkText("制服にチェンジ");
				}
				door.transform.localPosition = Vector3.zero;
				door.transform.localRotation = Quaternion.identity;
				// state 0 with newGoalTanomu hands the character back to normal goal selection.
				this.state = 0;
				this.newGoalTanomu = true;
			}
			else if (this.type == 4)
			{
				// -2 marks the exam as not yet open, so queued students stay put until the nurse
				// reaches her spot and sets -1.
				Main.mesure1 = -2;
				Main.mesure2 = -2;
				this.goal = null;
				this.goalPos = this.nurse.transform.position;
				this.calcPath();
				this.isGoal = (this.isGoal2 = false);
				this.speed = 2.5f;
				while (!this.isGoal)
				{
					yield return null;
				}
				if (Main.English)
				{
					this.showTalkText("Start \nPhisical Mesurement!");
				}
				else
				{
					this.showTalkText("身体測定\nはじめるわよ");
				}
				base.transform.position = this.goalPos;
				this.LookAtNow(2);
				Main.mesure1 = -1;
				Main.mesure2 = -1;
				// Never ends. Each 0.1 s the nurse faces whoever holds station one, or else
				// station two.
				for (;;)
				{
					if (Main.mesure1 >= 0)
					{
						this.LookAtNow(Main.mesure1);
					}
					else if (Main.mesure2 >= 0)
					{
						this.LookAtNow(Main.mesure2);
					}
					yield return new WaitForSeconds(0.1f);
				}
			}
			yield break;
		}

		private IEnumerator peeing()
		{
			// The English check comes first, so in English the same line is used for both sexes.
			if (Main.English)
			{
				this.showTalkText("I had an accident.");
			}
			else if (this.sex == 0)
			{
				this.showTalkText("いやーん");
			}
			else
			{
				this.showTalkText("うわー");
			}
			this.isSitdown = true;
			this.anim.SetBool("APPREHENDED", true);
			// wait, isSitdown and the APPREHENDED animation hold the character in place for the
			// whole sequence and are cleared together afterwards.
			this.wait = true;
			yield return new WaitForSeconds(2f);
			base.StartCoroutine(this.EmotionMarkMoving("Namida", -1));
			// The Urine prefab spawns at the hip position, and the urine meter is reset to 0.
			UnityEngine.Object.Instantiate(Resources.Load("Urine"), this.playerHipmaster.transform.position, Quaternion.identity);
			this.urine = 0f;
			this.wow(false);
			// 28 s at Main.speed4 = 1, and 8 s at 5.
			yield return new WaitForSeconds(3f + 25f / Main.speed4);
			this.wait = false;
			this.anim.SetBool("APPREHENDED", false);
			this.isSitdown = false;
			if (Main.English)
			{
				this.showTalkText("It's awful");
			}
			else
			{
				this.showTalkText("最悪");
			}
			// The 50-point emotion loss is applied directly, with a blue floating text to match.
			this.emotion -= 50f;
			this.pointText("-50emotion", Color.blue);
			yield break;
		}

		private IEnumerator coolTime(int no2)
		{
			this.showTalkText(string.Empty);
			// Runs only while the target's cafeState is non-zero. The state is checked again each
			// frame of the heart's flight so the effect stops early if the target leaves.
			if (Main.chcc[no2].cafeState != 0)
			{
				this.freeze = true;
				Vector3 heartDefPos = this.heart.transform.position;
				this.heart.Play();
				this.anim.SetTrigger("HeartInjection");
				// At most two rounds. Each resets the heart to its start and lerps it toward the
				// target's head for up to 40 frames.
				for (int k = 0; k <= 1; k++)
				{
					if (Main.English)
					{
						this.showTalkText("Moe\n Moe\n injection!");
					}
					else
					{
						this.showTalkText("萌え、\n萌え、\nきゅ～ん！");
					}
					yield return null;
					this.heart.transform.position = heartDefPos;
					for (int i = 0; i < 40; i++)
					{
						// A Time.deltaTime fraction of the remaining gap is covered per frame. At
						// 60 fps that is about 1/60, so 40 frames cover roughly half the distance.
						this.heart.transform.position = Vector3.Lerp(this.heart.transform.position, Main.chcc[no2].playerHead.transform.position, Time.deltaTime);
						yield return null;
						this.LookAtNow(no2);
						if (Main.chcc[no2].cafeState == 0)
						{
							break;
						}
					}
					if (Main.chcc[no2].cafeState == 0)
					{
						break;
					}
				}
				this.showTalkText(string.Empty);
				this.heart.Stop();
				this.heart.transform.position = heartDefPos;
				// The 5-point evaluation is sent only if the target is still in a cafe state after
				// the rounds.
				if (Main.chcc[no2].cafeState != 0)
				{
					Main.chcc[no2].sendEval0(this.no, 5f);
				}
				this.freeze = false;
			}
			yield break;
		}

		private IEnumerator heartInjection(int no2)
		{
			this.showTalkText(string.Empty);
			this.freeze = true;
			Vector3 heartDefPos = this.heart.transform.position;
			this.heart.Play();
			this.anim.SetTrigger("HeartInjection");
			// Four fixed rounds of 100 frames with no early exit. At 60 fps each round moves the
			// heart about 81% of the way toward the target's head.
			for (int k = 0; k < 4; k++)
			{
				if (Main.English)
				{
					this.showTalkText("Moe\n Moe\n injection!");
				}
				else
				{
					this.showTalkText("萌え、\n萌え、\nきゅ～ん！");
				}
				yield return null;
				this.heart.transform.position = heartDefPos;
				for (int i = 0; i < 100; i++)
				{
					this.heart.transform.position = Vector3.Lerp(this.heart.transform.position, Main.chcc[no2].playerHead.transform.position, Time.deltaTime);
					yield return null;
					this.LookAtNow(no2);
				}
			}
			this.showTalkText(string.Empty);
			this.heart.Stop();
			this.heart.transform.position = heartDefPos;
			this.freeze = false;
			// After the particles stop, RestoreZombie is applied to the target. After 4 s (at
			// speed4 = 1) the target's freeze flag is cleared.
			this.RestoreZombie(no2);
			yield return new WaitForSeconds(1f + 3f / Main.speed4);
			Main.chcc[no2].freeze = false;
			yield break;
		}

		private IEnumerator heartInjection2(int no2)
		{
			this.showTalkText(string.Empty);
			this.freeze = true;
			Vector3 heartDefPos = this.heart.transform.position;
			this.heart.Play();
			this.anim.SetTrigger("HeartInjection");
			for (int k = 0; k < 4; k++)
			{
				if (Main.English)
				{
					this.showTalkText("Moe\n Moe\n injection!");
				}
				else
				{
					this.showTalkText("萌え、\n萌え、\nきゅ～ん！");
				}
				yield return null;
				this.heart.transform.position = heartDefPos;
				for (int i = 0; i < 100; i++)
				{
					this.heart.transform.position = Vector3.Lerp(this.heart.transform.position, Main.chcc[no2].playerHead.transform.position, Time.deltaTime);
					yield return null;
					this.LookAtNow(no2);
				}
			}
			this.showTalkText(string.Empty);
			this.heart.Stop();
			this.heart.transform.position = heartDefPos;
			this.freeze = false;
			// Same sequence as heartInjection, but it ends by setting the target's hp to hpMax
			// instead of calling RestoreZombie.
			Main.chcc[no2].hp = Main.chcc[no2].hpMax;
			Main.chcc[no2].pointText("hp recovery", new Color(1f, 1f, 1f));
			yield return new WaitForSeconds(1f + 3f / Main.speed4);
			Main.chcc[no2].freeze = false;
			yield break;
		}

		private IEnumerator wandering()
		{
			yield return new WaitForSeconds(2f);
			this.showTalkText(string.Empty);
			this.speed = UnityEngine.Random.Range(1f, 2f);
			for (;;)
			{
				// goalBias shifts the target away from the waypoint's own position. It is the
				// offset from here to the point getEscapePos(1f) returns.
				this.goal = this.main2.wayPoints[8];
				this.goalNo = -1;
				this.goalBias = this.getEscapePos(1f) - base.transform.position;
				this.calcPath();
				this.isGoal = (this.isGoal2 = false);
				while (!this.isGoal && !this.isGoal2)
				{
					yield return null;
				}
				if (this.isGoal)
				{
					break;
				}
				// Unlike the other retry loops, this one plans again after a single frame.
				yield return null;
			}
			// On arrival the character takes the waypoint's facing.
			base.transform.rotation = this.goal.transform.rotation;
			yield break;
		}

		private IEnumerator OnHole()
		{
			Vector3 pos;

			// Only type 0 characters clean. The others return to goal selection at once.
			if (this.type != 0)
			{
				this.state = 0;
				this.newGoalTanomu = true;
				yield break;
			}
			if (Main.English)
			{
				this.showTalkText("Let's clean");
			}
			else
			{
				this.showTalkText("掃除しよ");
			}
			this.isSitdown = false;
			this.anim.SetBool("SitDown", false);
			for (;;)
			{
				this.goal = this.getMyDesk(this.no);
				this.goalNo = -1;
				this.calcPath();
				this.isGoal = (this.isGoal2 = false);
				while (!this.isGoal && !this.isGoal2)
				{
					yield return null;
				}
				if (this.isGoal)
				{
					break;
				}
				yield return new WaitForSeconds(1f + 3f / Main.speed4);
			}
			// The desk position is taken once and used as the centre for every later cleaning
			// spot.
			pos = this.getMyDesk(this.no).transform.position;
			// tempItem holds the one temporary hand item. Any earlier one is destroyed before the
			// brush replaces it.
			if (this.tempItem != null)
			{
				UnityEngine.Object.Destroy(this.tempItem);
			}
			GameObject brush = UnityEngine.Object.Instantiate(Resources.Load("deckbrush")) as GameObject;
			// Instantiate appends "(Clone)" to the name, and this removes it.
			brush.name = brush.name.Replace("(Clone)", string.Empty);
			this.itemEquipRightHand(brush);
			this.tempItem = brush;
			// This loop never exits, so cleaning goes on until the coroutine is stopped from
			// outside.
			for (;;)
			{
				this.goal = null;
				this.goalNo = -1;
				// Each round picks a point from getEscapePos around the desk with 2f, at a random
				// slow speed between 0.3 and 1.
				this.goalPos = this.getEscapePos(pos, 2f);
				this.speed = UnityEngine.Random.Range(0.3f, 1f);
				for (;;)
				{
					this.calcPath();
					this.isGoal = (this.isGoal2 = false);
					while (!this.isGoal && !this.isGoal2)
					{
						yield return null;
					}
					if (this.isGoal)
					{
						break;
					}
					// A move that ends with isGoal2 plays Sanity for 3–5 s (scaled by speed4),
					// then plans again toward the same point.
					this.anim.SetBool("Sanity", true);
					yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f) / Main.speed4);
					this.anim.SetBool("Sanity", false);
				}
				this.anim.SetBool("Sanity", true);
				// On arrival it plays Sanity for 5–15 s before choosing the next spot.
				yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 15f) / Main.speed4);
				this.anim.SetBool("Sanity", false);
			}
		}
	}
}
