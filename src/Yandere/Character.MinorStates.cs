using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		// State 21 (come here): its body is the iterator dg.
		IEnumerator stateCall()
		{
			return new dg { owner = this };
		}

		// Emotion icon bounce ("Smile", "Namida", "Warn"): its body is the iterator dz. no2 is the
		// character the emotion is about; the icon shows over this character.
		IEnumerator EmotionMarkMoving(string name, int no2)
		{
			return new dz { arc = this, name = name };
		}

		/// <summary>
		/// State 8, after school: changes back into outdoor shoes at the shoe locker, like
		/// stateGotoGate in the morning, then heads home (state 13).
		/// </summary>
		IEnumerator stateGotoGate2()
		{
			if (type >= 40)
			{
				newGoalTanomu = true;
				state = 0;
				yield break;
			}
			if (shoes == 1 && type != 2)
			{
				int doorNo = no % 8 + 1;
				GameObject obj2 = GameObject.Find(type == 0 ? "/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker (" + (getMyClassNo(no) - 1) + ")/door" + doorNo : "/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker (8)/door" + doorNo);
				goal = null;
				goalNo = -1;
				goalPos = obj2.transform.position + obj2.transform.forward * 0.5f;
				goalPos.y = 0;
				anim.SetBool("SitDown", false);
				anim.SetBool("SitDown2", false);
				calcPath();
				isGoal = isGoal2 = false;
				while (!isGoal && !isGoal2) { yield return null; }
				personalSpace();
				LookAtNow(obj2);
				yield return new WaitForSeconds(10f / Main.speed4 + 0.5f);
				if (Main.English)
				{
					showTalkText("I changed\n my shoes");
				}
				else
				{
					showTalkText("外履きにチェンジ");
				}
				shoes = 0;
			}
			state = 13;
			newGoalTanomu = true;
		}

		/// <summary>
		/// State 49: stays crouched and still in the box for a while, then back to free time.
		/// </summary>
		IEnumerator stateInBox()
		{
			goal = null;
			goalNo = -1;
			isGoal = true;
			showTalkText(string.Empty);
			anim.SetFloat("speed", 0f);
			isCrouch = true;
			anim.SetBool("Crouch", true);
			yield return new WaitForSeconds(UnityEngine.Random.Range(10f, 20f) / Main.speed4);
			isCrouch = false;
			anim.SetBool("Crouch", false);
			state = 0;
			newGoalTanomu = true;
		}

		/// <summary>
		/// State 42, the shrine maiden (type 49): walks to a spot by the shrine (way point 13),
		/// prays there, then back to free time, which sends her here again.
		/// </summary>
		IEnumerator stateReimu()
		{
			speed = UnityEngine.Random.Range(1f, 1.8f);
			Vector3 gPos0 = new Vector3(UnityEngine.Random.Range(-4f, 4f), 0f, UnityEngine.Random.Range(-4f, 0f));
			yield return move(main2.wayPoints[13].transform.position + gPos0, Quaternion.identity);
			personalSpace();
			anim.SetFloat("speed", 0f);
			anim.CrossFade("idle", 0f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 6f) / Main.speed4);
			anim.CrossFade("Pose7", 0f);
			yield return new WaitForSeconds(UnityEngine.Random.Range(10f, 30f) / Main.speed4);
			anim.CrossFade("idle", 0f);
			newGoalTanomu = true;
			state = 0;
		}

		// Fields of the iterator classes that their files use but do not declare.
		private sealed partial class dd
		{
			internal Character amh;
			internal int amk, amf;
			internal object ami;
			internal bool amj;
			internal GameObject amg;
		}

		private sealed partial class dz
		{
			internal Character arc;
			internal string name;
			internal int arf, aqz, ara, arb;
			internal Transform aqw;
			internal Vector3 aqx;
			internal float aqy;
			internal object ard;
			internal bool are;
		}

		// di and ei hold only their fields (the steps were lost); no routine starts them. These
		// members let them satisfy their interfaces: they end at the first step.
		private sealed partial class di
		{
			public bool MoveNext() { return false; }
			object IEnumerator<object>.Current { get { return anm; } }
			object IEnumerator.Current { get { return anm; } }
			public void Dispose() { ann = true; ano = -1; }
			public void Reset() { throw new NotSupportedException(); }
		}

		private sealed partial class ei
		{
			public bool MoveNext() { return false; }
			object IEnumerator<object>.Current { get { return atc; } }
			object IEnumerator.Current { get { return atc; } }
			public void Dispose() { atd = true; ate = -1; }
			public void Reset() { throw new NotSupportedException(); }
		}
	}
}
