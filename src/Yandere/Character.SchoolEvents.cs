/*
 * Coroutines for scripted school events of a Character: walking to an assigned seat and greeting,
 * the locker and measuring sequence, heart effects aimed at another character, cleaning, wandering
 * in the basement and throwing a held ball. Most movement follows one pattern: set goal or
 * goalPos, call calcPath, clear isGoal and isGoal2, yield each frame until one is set, and retry
 * after a delay if only isGoal2 was set. Delays are divided by Main.speed4, so a larger value
 * shortens them. The statics Main.mesure1 and Main.mesure2 form a shared queue between the type 4
 * character and type 0 characters during measuring.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		IEnumerator stateGotoSchool ()
		{
			// Types 40 and above skip the whole event: state goes back to 0 and a new goal is
			// requested.
			if(type>=40)
			{
				newGoalTanomu=true;
				state=0;
				yield break;
			}

			state=12;//着席状態
			// Each attempt picks the goal again and waits for arrival; if the walk ends with only
			// isGoal2 set, it waits 1 + 3/speed4 seconds (4 seconds when speed4 is 1) and tries
			// again.
			while(true)
			{
				if(type==2)
				{
					goal=GameObject.Find("/School/shopChair");
				}
				else if(type==3)
				{
					goal=GameObject.Find("/School/TeacherRoom/Chair (6)");
				}
				else if(type==4)
				{
					goal=GameObject.Find("/WayPoint/nurse");
				}
				else if(type==5)
				{
					goal=GameObject.Find("/School/TeacherRoom/Chair (7)");
				}
				else if(type==0)
				{
					goal=getMyDesk(no);// 各々の机に割り当てる
				}
				else
				{
					// Remaining types take a chair by their offset from Main.TeacherStartNo; an
					// offset outside 0 to 5 matches no line and leaves goal as it was.
					if(no==Main.TeacherStartNo)goal=GameObject.Find("/School/TeacherRoom/Chair");
					if(no==Main.TeacherStartNo+1)goal=GameObject.Find("/School/TeacherRoom/Chair (1)");
					if(no==Main.TeacherStartNo+2)goal=GameObject.Find("/School/TeacherRoom/Chair (2)");
					if(no==Main.TeacherStartNo+3)goal=GameObject.Find("/School/TeacherRoom/Chair (3)");
					if(no==Main.TeacherStartNo+4)goal=GameObject.Find("/School/TeacherRoom/Chair (4)");
					if(no==Main.TeacherStartNo+5)goal=GameObject.Find("/School/TeacherRoom/Chair (5)");
				}
				goalNo=-1;
				calcPath();
				isGoal=isGoal2=false;
				while(!isGoal && !isGoal2)
					yield return null;
				// Only a real arrival (isGoal) leaves the loop; isGoal2 alone counts as a failed
				// attempt.
				if(isGoal)break;
				yield return new WaitForSeconds(1.0f+3.0f/Main.speed4);
			}
			if(type==3 && isGoal)
			{
				// When type 3 arrives, every living type 1 or type 5 character whose isGoal is set
				// plays Greet and shows a greeting.
				for(int i=0;i<Main.ch.Count;i++)
				{
					if(Main.chcc[i]==null)continue;
					if(Main.chcc[i].isDead)continue;
					if(Main.chcc[i].type==1 || Main.chcc[i].type==5)
					{
						if(Main.chcc[i].isGoal)
						{
							Main.chcc[i].anim.SetTrigger("Greet");
							if(Main.English)
								Main.chcc[i].showTalkText("早上好\n校长");
							else Main.chcc[i].showTalkText("おはようございます\n校長先生");
						}
					}
				}
			}
			// Each of the six checks below tests one hand and one bag name; a match parents the
			// bag to myDesk at a fixed local pose for that bag model, then empties the hand by
			// clearing the reference and setting its flag to -1.
			if(type==0 && isGoal)//机に荷物をセットする
			{
				if(isGoal &&  holdItem2!=null && holdItem2.name=="bag")
				{
					holdItem2.transform.SetParent(myDesk.transform);
					holdItem2.transform.localPosition=new Vector3(0.39f,0.055f, 0.0018f);
					holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,90f,0f));
					holdItem2=null;
					isItemHave2=-1;
				}
				if(isGoal &&  holdItem!=null && holdItem.name=="bag")
				{
					holdItem.transform.SetParent(myDesk.transform);
					holdItem.transform.localPosition=new Vector3(0.39f,  0.055f, 0.0018f);
					holdItem.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,90f,0f));
					holdItem=null;
					isItemHave=-1;
				}

				//2
				if(isGoal &&  holdItem2!=null && holdItem2.name=="bag2")
				{
					holdItem2.transform.SetParent(myDesk.transform);
					holdItem2.transform.localPosition=new Vector3(0.3168f,0.2237f, 0.004f);
					holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(-86.1f,92.26f,-90.85f));
					holdItem2=null;
					isItemHave2=-1;
				}
				if(isGoal &&  holdItem!=null && holdItem.name=="bag2")
				{
					holdItem.transform.SetParent(myDesk.transform);
					holdItem.transform.localPosition=new Vector3(0.3168f,0.2237f, 0.004f);
					holdItem.transform.localRotation = Quaternion.Euler(new Vector3(-86.1f,92.26f,-90.85f));
					holdItem=null;
					isItemHave=-1;
				}

				//3
				if(isGoal &&  holdItem2!=null && holdItem2.name=="bag3")
				{
					holdItem2.transform.SetParent(myDesk.transform);
					holdItem2.transform.localPosition=new Vector3(0.368f,0.3790f, 0.004f);
					holdItem2.transform.localRotation = Quaternion.Euler(new Vector3(-86.1f,92.26f,-90.85f));
					holdItem2=null;
					isItemHave2=-1;
				}
				if(isGoal &&  holdItem!=null && holdItem.name=="bag3")
				{
					holdItem.transform.SetParent(myDesk.transform);
					holdItem.transform.localPosition=new Vector3(0.368f,0.3790f, 0.004f);
					holdItem.transform.localRotation = Quaternion.Euler(new Vector3(-86.1f,92.26f,-90.85f));
					holdItem=null;
					isItemHave=-1;
				}
			}



			// GetNearest returns -1 when there is nobody to greet, which skips the exchange;
			// otherwise both characters turn to each other first.
			int n=GetNearest();
			if(n!=-1)
			{
				LookAtNow(n );
				LookAtMe(n );
				if(!isTeacher(Main.chcc[n].type))
				{
					if(Main.English)
						showTalkText("早上好");
                    else
                        showTalkText ("おはよう");
                    // Random.Range(0, 10000) < 5000 gives an even split between the Greet2 and
                    // Greet animations, and the coroutine waits until the chosen one finishes.
                    if (UnityEngine.Random.Range(0, 10000) < 5000)
					{
						anim.SetTrigger("Greet2");
						while(isAnime("Greet2"))yield return null;
					}
					else
					{
						anim.SetTrigger("Greet");
						while(isAnime("Greet"))yield return null;
					}
				}
				else
				{
					if(Main.English)
						showTalkText("早上好");
                    else showTalkText("おはようございます。");
                    anim.SetTrigger("Greet");
					while(isAnime("Greet"))yield return null;
				}
				yield return new WaitForSeconds(3.0f/Main.speed4);
			}

			// Only goals whose name contains "Chair" seat the character: it snaps to the chair
			// transform, sits, waits 3 to 6 seconds scaled by speed4, then runs
			// stateGetItemFromDesk to completion before going on.
			if(isGoal && goal && goal.name.IndexOf("Chair")>=0 )
			{
				transform.position=goal.transform.position;
				transform.rotation=goal.transform.rotation;
				anim.SetBool("SitDown",true);
				isSitdown=true;
				yield return new WaitForSeconds (UnityEngine.Random.Range(3.0f,6.0f)/Main.speed4);
				yield return  stateGetItemFromDesk();
			}
			while(isCommunicate)yield return null;
			state=0;
			newGoalTanomu=true;
		}
		IEnumerator statePhysicalMeasure ()
		{
			// Characters with sex 1 or type above 5 skip the event; of the rest, only types 0 and
			// 4 have a branch below.
			if(sex==1 || type>5)
			{
				newGoalTanomu=true;
				state=0;
				yield break;
			}

			// Type 0 sequence: walk to the locker, change costume twice, queue at nurse4, take the
			// first slot, get height at nurse2, take the second slot, get weight at nurse3,
			// release both slots, then return to the locker and change back.
			if(type==0)
			{
				speed=UnityEngine.Random.Range(1.0f,2.5f);
				if(Main.English)
					showTalkText("物理测试\n我要去我的储物柜");
                else
                    showTalkText ("身体測定だから\nロッカーに行きます");
                // The locker is chosen by no + 1, so character 0 uses locker1.
                GameObject locker=GameObject.Find("/SCHOOL_ALL/lockers/locker"+(no+1));
				while(true)
				{
					goal=null;
					goalNo=-1;
					// The target is half a unit in front of the locker, along its forward axis.
					goalPos=locker.transform.position+locker.transform.forward*0.5f;
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				}
				LookAtNow(locker);
				GameObject door=GameObject.Find("/SCHOOL_ALL/lockers/locker"+(no+1)+"/door");
				// The door is shown open by rotating it 90 degrees about Y with a small offset; it
				// is put back to identity rotation and zero position after changing.
				door.transform.localRotation=Quaternion.Euler(new Vector3(0.0f,90.0f,0.0f));
				door.transform.localPosition=new Vector3(0.015f,0,0.523f);
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				cosNo=4;
				main.costumeEyeChange(no,cosNo,eyeColor,0);
				if(Main.English)showTalkText("我换了浴巾");
                else showTalkText ("バスタオルにチェンジ");
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				cosNo=5;
				main.costumeEyeChange(no,cosNo,eyeColor,0);
				if(Main.English)showTalkText("我换上了运动服");
                else showTalkText("体操着にチェンジ");
				door.transform.localRotation=Quaternion.identity;
				door.transform.localPosition=Vector3.zero;
				goal=null;
				goalPos=nurse4.transform.position;
				while(true)
				{
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				}
				showTalkText(string.Empty);
				transform.position=goalPos;
				personalSpace();
				LookAtNow(nurse2.transform.position);

				// Every 0.1 seconds the character at Main.nurseNo is sent into state 31 if not
				// already there, until Main.mesure1 becomes -1; the type 4 branch holds it at -2
				// until it has arrived, so students wait here.
				while(true)
				{
					if(Main.nurseNo>=0 && Main.chcc[Main.nurseNo].state!=31)Main.chcc[Main.nurseNo].newGoal0(31,null);
					if(Main.mesure1==-1)break;
					yield return new WaitForSeconds(0.1f);
				}
				// The slot is claimed by writing this character's number into it.
				Main.mesure1=no;
				goal=null;
				goalPos=nurse2.transform.position;
				speed=0.6f;
				while(true)
				{
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				}
				if(Main.English)showTalkText("我的身高\n增加了吗?");
                else showTalkText("背伸びたかな？");
                // Speech bubbles of type 0 characters whose isGoal is set are cleared, along with
                // the one at Main.nurseNo.
                for(int i=0;i<Main.ch.Count;i++)
				{
					if(Main.ch[i] && Main.chcc[i].isGoal && Main.chcc[i].type==0)
					{
						Main.chcc[i].showTalkText(string.Empty);
					}
				}
				Main.chcc[Main.nurseNo].showTalkText(string.Empty);
				transform.rotation=nurse2.transform.rotation;
				transform.position=nurse2.transform.position;
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				// Height is 158 * height; for example height 1.05 gives 158 + 0.05 * 158 = 165.9
				// cm.
				float h=158.0f+(height-1.0f)*158.0f;
				if(Main.English)Main.chcc[Main.nurseNo].showTalkText("你的身高是\n"+h.ToString("0.0")+"cm");
                else Main.chcc[Main.nurseNo].showTalkText("身長"+h.ToString("0.0")+"cm");
				yield return new WaitForSeconds(2.0f/Main.speed4+1.0f);
				// Main.mesure1 stays claimed until both readings are done, so no other student can
				// reach this wait while this one holds the second slot.
				while(Main.mesure2!=-1)
				{
					yield return null;
				}
				Main.mesure2=no;
				goal=null;
				goalPos=nurse3.transform.position;
				speed=0.6f;
				while(true)
				{
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				}
				showTalkText("・・・");
				transform.rotation=nurse3.transform.rotation;
				transform.position=nurse3.transform.position;
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				// Weight is 53 * height; height 1.02 gives 54.06 kg, which reaches the 54.0
				// threshold below, while height 1.0 gives 53.0 and does not.
				float w=53.0f+(height-1.0f)*53.0f;
				if(Main.English)Main.chcc[Main.nurseNo].showTalkText("你的体重是\n"+w.ToString("0.0")+"kg");
                else Main.chcc[Main.nurseNo].showTalkText("体重"+w.ToString("0.0")+"kg");
				if(w>=54.0f)
				{
					if(Main.English)showTalkText("我要\n出去了.");
                    else showTalkText("やばい");
					anim.SetTrigger("Sad");
                    for (int i = 0; i < Main.ch.Count; i++)
					{
						if(Main.ch[i] && Main.chcc[i].isGoal && Main.chcc[i].type==0)
						{
							// Each type 0 character whose isGoal is set reacts with an even
							// chance.
							if(UnityEngine.Random.Range(0,10000)<5000)
							{
								if(Main.English)Main.chcc[i].showTalkText("你正在\n休息.");
                                else Main.chcc[i].showTalkText("やばい");
							}
						}
					}
				}
				yield return new WaitForSeconds(2.0f/Main.speed4+1.0f);
				if(Main.English)Main.chcc[Main.nurseNo].showTalkText("下次!");
                else Main.chcc[Main.nurseNo].showTalkText ("次");
				// Both slots are freed together, letting the next queued student past the wait on
				// Main.mesure1.
				Main.mesure1=-1;
				Main.mesure2=-1;
				showTalkText(string.Empty);
				goal=null;
				locker=GameObject.Find("/SCHOOL_ALL/lockers/locker"+(no+1));
				goalPos=locker.transform.position+locker.transform.forward*0.5f;
				anim.SetBool("SitDown",false);
				anim.SetBool("SitDown2",false);
				speed=2.0f;
				while(true)
				{
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				}
				LookAtNow(locker);
				door=GameObject.Find("/SCHOOL_ALL/lockers/locker"+(no+1)+"/door");
				door.transform.localRotation=Quaternion.Euler(new Vector3(0.0f,90.0f,0.0f));
				door.transform.localPosition=new Vector3(0.015f,0,0.523f);
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				cosNo=4;
				main.costumeEyeChange(no,cosNo,eyeColor,0);
				if(Main.English)showTalkText("我换了浴巾");
                else showTalkText ("バスタオルにチェンジ");
				yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				// setSchoolUniform replaces the costume index 5 set before measuring.
				setSchoolUniform();
				if(Main.English)showTalkText("我换了制服");
                else showTalkText ("制服にチェンジ");
				door.transform.localPosition=Vector3.zero;
				door.transform.localRotation=Quaternion.identity;
				state=0;
				newGoalTanomu=true;
			}
			else if(type==4)
			{
				// Both slots are set to -2 before walking, so students cannot claim them until
				// this character arrives and sets them to -1.
				Main.mesure1=-2;
				Main.mesure2=-2;
				goal=null;
				goalPos=nurse.transform.position;
				speed=2.5f;
				while(true)
				{
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					yield return new WaitForSeconds(5.0f/Main.speed4+1.0f);
				}
				if(Main.English)showTalkText("开始身体\n测量!");
                else showTalkText("身体測定\nはじめるわよ");
				transform.position=goalPos;
				LookAtNow(2);
				Main.mesure1=-1;
				Main.mesure2=-1;
				// This loop has no exit, so the type 4 character keeps facing whoever holds a
				// slot, preferring the first, until the coroutine is stopped from outside.
				while(true)
				{
					if(Main.mesure1>=0)LookAtNow(Main.mesure1);
					else if(Main.mesure2>=0)LookAtNow(Main.mesure2);
					yield return new WaitForSeconds(0.1f);
				}
			}
		}


		IEnumerator stateHeartAttack (int no2)
		{
			showTalkText(string.Empty);
			// Nothing happens if the target's cafeState is already 0.
			if(Main.chcc[no2].cafeState == 0)
			{
				yield break;
			}
			freeze = true;
			Vector3 old = heart.transform.position;
			heart.Play ();
			anim.SetTrigger ("HeartInjection");
			// Two passes: each resets the heart to its starting point and moves it toward the
			// target's head for up to 40 frames, aborting as soon as the target's cafeState drops
			// to 0.
			for(int ss=0;ss<=1;ss++)
			{
				if(Main.English)showTalkText("啊\n 啊\n 注射了!");
                else showTalkText ("萌え、\n萌え、\nきゅ～ん！");
				yield return null;
				heart.transform.position = old;
				for(int tt=0;tt<40;tt++)
				{
					// Lerp with Time.deltaTime moves the heart that fraction of the remaining
					// distance each frame, about 1/60 at 60 frames per second, so it eases in
					// rather than reaching the head.
					heart.transform.position = Vector3.Lerp (heart.transform.position, Main.chcc [no2].playerHead.transform.position, Time.deltaTime);
					yield return null;
					LookAtNow(no2);
					if(Main.chcc[no2].cafeState == 0)
					{
						break;
					}
				}
				if(Main.chcc[no2].cafeState == 0)
				{
					break;
				}
			}
			showTalkText(string.Empty);
			heart.Stop ();
			heart.transform.position = old;
			// sendEval0 is only called on the target if its cafeState stayed non-zero through both
			// passes.
			if(Main.chcc[no2].cafeState != 0)Main.chcc[no2].sendEval0(no,5.0f);
			freeze = false;
		}
		IEnumerator stateHeartAttack2 (int no2)
		{
			showTalkText(string.Empty);
			freeze = true;
			Vector3 old = heart.transform.position;
			heart.Play ();
			anim.SetTrigger ("HeartInjection");

			// Unlike stateHeartAttack, there are four passes of 100 frames each with no early
			// exit.
			for(int ss=0;ss<4;ss++)
			{
				if(Main.English)showTalkText("啊\n 啊\n 注射了!");
                else showTalkText ("萌え、\n萌え、\nきゅ～ん！");
				yield return null;
				heart.transform.position = old;
				for(int tt=0;tt<100;tt++)
				{
					heart.transform.position = Vector3.Lerp (heart.transform.position, Main.chcc [no2].playerHead.transform.position, Time.deltaTime);
					yield return null;

					LookAtNow(no2);
				}
			}
			showTalkText(string.Empty);
			heart.Stop ();
			heart.transform.position = old;
			freeze = false;
			// After the effect, RestoreZombie runs on the target, which is unfrozen after a
			// further 1 + 3/speed4 seconds.
			RestoreZombie(no2);
			yield return new WaitForSeconds (1.0f + 3.0f/Main.speed4);
			Main.chcc [no2].freeze = false;
		}
		IEnumerator stateCleanSchool ()
		{
			
			// Only type 0 cleans; others return to state 0 and request a new goal.
			if(type!=0)
			{
				state=0;
				newGoalTanomu=true;
				yield break;
			}
			if(Main.English)showTalkText("让我们打扫一下");
                else showTalkText("掃除しよ");
			isSitdown=false;
			anim.SetBool("SitDown",false);
			while(true)
			{
				goal=getMyDesk(no);
				goalNo=-1;
				calcPath();
				isGoal=isGoal2=false;
				while(!isGoal && !isGoal2)
					yield return null;
				if(isGoal)break;
				yield return new WaitForSeconds(1.0f+3.0f/Main.speed4);
			}
			Vector3 basePos=getMyDesk(no).transform.position;
			// Any earlier spawned item is destroyed so only one temporary tool is held.
			if(tempItem!=null)Destroy(tempItem);
			GameObject a=(GameObject)Instantiate(Resources.Load("deckbrush"));
			// Removing "(Clone)" makes the instance name equal the resource name.
			a.name = a.name.Replace("(Clone)", string.Empty);
			itemEquipRightHand(a);
			tempItem=a;
			// This loop never ends: the character keeps picking a point from getEscapePos around
			// the desk with radius 2 and a slow random speed, holding Sanity during each pause.
			while(true)
			{
				goal=null;
				goalNo=-1;
				goalPos=getEscapePos(basePos,2.0f);
				speed=UnityEngine.Random.Range(0.3f,1.0f);
				while(true)
				{
					calcPath();
					isGoal=isGoal2=false;
					while(!isGoal && !isGoal2)
						yield return null;
					if(isGoal)break;
					// A failed walk also plays Sanity for 3 to 5 scaled seconds before retrying.
					anim.SetBool("Sanity",true);
					yield return new WaitForSeconds((UnityEngine.Random.Range(3.0f,5.0f))/Main.speed4);
					anim.SetBool("Sanity",false);
				}
				anim.SetBool("Sanity",true);
				yield return new WaitForSeconds((UnityEngine.Random.Range(5.0f,15.0f))/Main.speed4);
				anim.SetBool("Sanity",false);
			}
		}
		IEnumerator stateBasement ()
		{
			if(Main.English)showTalkText("帮帮我");
            else showTalkText ("助けて");
            // The loop runs while this character is not playerNo or Main.Auto is set; the
            // condition is only checked after a full pass, including its wait.
            while(no!=playerNo || Main.Auto)
			{
				isSitdown=false;
				anim.SetBool("Bath",false);
				speed=UnityEngine.Random.Range(0.4f,1.3f);
				goal=null;
				goalNo=-1;
				goalPos=getEscapePos(2.0f);
				calcPath();
				isGoal=isGoal2=false;
				while(!isGoal && !isGoal2)
					yield return null;
				// rr splits into four bands: under 1000, 1000 to 1999 and 2000 to 2999 each pick a
				// line (10% apiece), and the remaining 70% clears the bubble.
				int rr=UnityEngine.Random.Range(0,10000);
				if(Main.English)
				{
					if(rr<1000)showTalkText("帮帮我");
					else if(rr<2000)showTalkText("我想回家");
					else if(rr<3000)showTalkText("我很害怕!");
					else showTalkText(string.Empty);
				}
				else
				{
					if(rr<1000)showTalkText("助けて");
					else if(rr<2000)showTalkText("家に帰りたい");
					else if(rr<3000)showTalkText("怖い!");
					else showTalkText(string.Empty);
				}
				// With 20% chance the character sits with Bath set for 10 to 20 scaled seconds;
				// otherwise it pauses 1 to 20.
				if(UnityEngine.Random.Range(0,10000)<2000)
				{
					isSitdown=true;
					anim.SetBool("Bath",true);
					yield return new WaitForSeconds(UnityEngine.Random.Range(10.0f,20.0f)/Main.speed4);
				}
				else
				{
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f,20.0f)/Main.speed4);
				}
			}
			showTalkText(string.Empty);
		}
		public void goCatchBall()
		{
			// state is set before StopAllCoroutines stops every coroutine on this component, and
			// eventSystem is then restarted with state 48.
			state = 48;
			StopAllCoroutines();
			StartCoroutine(eventSystem());
		}
		IEnumerator stateCatchBall()
		{
			// targetNo of -1 means there is no partner; it is checked again after each wait
			// because it can change while suspended.
			if(targetNo == -1)yield break;
			wait = true;
			LookAtNow(targetNo);
			yield return new WaitForSeconds(UnityEngine.Random.Range(2.0f,3.0f)/Main.speed4);
			wait = false;
			if(targetNo != -1)
			{
				isSitdown = false;
				anim.SetBool("Bath",false);
				goal=null;
				goalNo=-1;
				// A partner farther than 10 units is approached quickly to a point near them;
				// otherwise the character shuffles slowly around its own spot.
				if(Vector3.Distance(transform.position,Main.ch[targetNo].transform.position) > 10.0f)
				{
					goalPos=getEscapePos(Main.ch[targetNo].transform.position,2.0f);
					speed=UnityEngine.Random.Range(1.5f,3.0f);
				}
				else
				{
					goalPos=getEscapePos(transform.position,2.0f);
					speed=UnityEngine.Random.Range(0.4f,1.3f);
				}
				calcPath();
				isGoal=isGoal2=false;
				// There is no retry here; the walk also stops if targetNo is cleared.
				while(!isGoal && !isGoal2){
					if(targetNo == -1)
					{
						break;
					}
					yield return null;
				}
				if(targetNo != -1)
				{
					LookAtNow(targetNo);
					yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f,3.0f)/Main.speed4);
				}
			}
			if(targetNo == -1)yield break;
			LookAtNow(targetNo);
			// A held "sball" is kicked and any other item swung; after 0.7 seconds, not scaled by
			// speed4, the item is released.
			if(holdItem != null)
			{
				playSound(main.se27);
				if(holdItem.name == "sball") anim.SetTrigger("Kick");
				else anim.SetTrigger("Swing3");
				yield return new WaitForSeconds(0.7f);
				holdItem.transform.parent = null;
				// The ball is detached, made non-kinematic without gravity and given a solid
				// collider, aimed at a point 1 unit above the partner, tagged with this owner and
				// a 5 second timer on ball2, then pushed with an impulse of 2 along its forward
				// axis.
				holdItem.GetComponent<Rigidbody>().useGravity = false;
				holdItem.GetComponent<Rigidbody>().isKinematic = false;
				holdItem.GetComponent<SphereCollider>().isTrigger = false;
				Quaternion rotation = Quaternion.LookRotation(Main.ch[targetNo].transform.position+Vector3.up*1.0f-holdItem.transform.position);
				holdItem.transform.rotation = rotation;
				holdItem.GetComponent<ball2>().owner = no;
				holdItem.GetComponent<ball2>().timer = 5.0f;
				holdItem.GetComponent<Rigidbody>().AddForce(holdItem.transform.forward*2.0f,ForceMode.Impulse);
				isItemHave = -1;
				holdItem = null;
				if(Main.English)showTalkText("这里，\n接住!");
                else showTalkText("いくよー");
				LookAtNow(targetNo);
				yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f,3.0f)/Main.speed4);
			}
			// The partner is cleared and state returns to 0 whether or not a ball was thrown.
			targetNo = -1;
			state = 0;
			newGoalTanomu=true;
		}
	}
}
