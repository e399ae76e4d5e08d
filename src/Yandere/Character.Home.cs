/*
 * Three coroutines run a character's off-duty routines and share its fields: goal, goalPos, the
 * isGoal/isGoal2 arrival flags, animator bools, state and newGoalTanomu. The two home loops never
 * end on their own. Each cycle they pick a weighted random destination, call calcPath and poll
 * every frame until an arrival flag is set. Then they snap into a seat or bed pose and wait.
 * stateGotoShop eats held food, or refuses, or runs the cafe routine, or buys and eats food from
 * the shopper character, and then hands control back by setting state 0 and newGoalTanomu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        private IEnumerator stateHome()
       {
				stackPoint = 0;
				// Characters with no of 8 or more mark isExit and end at once; their renderers are
				// hidden only when skinRender is assigned.
				if(no >= 8)
				{
					isExit = true;
					if(skinRender)
					{
						skinRender.enabled =false;
						if(myHair)
						myHair.enabled = false;
						if(myHair2)
						myHair2.enabled = false;
						if(myHair3)
						myHair3.enabled = false;
						if(myMegane)
						myMegane.enabled = false;
						if (Baloon.active)
						{
							Baloon.SetActive(false);
						}
					}
					yield break;
				}
				Vector3 goalPositionDefault = goalPos;
				if(no == 0)
				{
					goalPositionDefault = main.points[9].transform.position;
				}
				if(no == 1)
				{
					goalPositionDefault = main.points[11].transform.position;
				}
				if(no == 2)
				{
					goalPositionDefault = home.transform.position;
				}
				if(no == 3)
				{
					goalPositionDefault = main.points[16].transform.position;
				}


				while (true)
				{
					showTalkText(string.Empty);
					int randA = Random.Range(0,1000);

					// datetime is compared against hour times 3600, so the test is true from 79200
					// until it wraps past 21600. During that window randA is forced to 250, which
					// always takes the second branch.
					if(main.datetime >= 22*3600 || main.datetime < 6 * 3600)
					{
						randA = 200 + 50;
					}

					// Roll ranges are 0–199 (20%), 200–299, 300–399, 400–499 and 500–599 (10%
					// each), and 600–999 (40%, a random escape position). For no values 4 to 7 the
					// first two branches leave goal unchanged.
					if(randA < 200)
					{
						anim.SetBool("Sleep", false);
						if(no == 0)
						{
							goal = main.points[7];
						}
						if(no == 1)
						{
							goal = main.points[12];
						}
						if(no == 2)
						{
							goal = main.points[2];
						}
						if(no == 3)
						{
							goal = main.points[15];
						}

					}
					else if(randA < 300)
					{
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						if(no == 0)
						{
							goal = main.points[6];
						}
						if(no == 1)
						{
							goal = main.points[13];
						}
						if(no == 2)
						{
							goal = main.points[3];
						}
						if(no == 3)
						{
							goal = main.points[14];
						}

					}
					else if(randA < 400)
					{
						anim.SetBool("Sleep", false);
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						goal = main.points[1];
					}
					else if(randA < 500)
					{
						anim.SetBool("Sleep", false);
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						goal = main.points[20];
					}
					else if(randA < 600)
					{
						anim.SetBool("Sleep", false);
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						goal = main.points[21];
					}
					else
					{
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						anim.SetBool("Sleep", false);
						goal = null;
						goalPos = getEscapePos(transform.position, 4);
					}

					// If the character is already in the Sleep animation and goal names a bed, it
					// stays put for 20–30 seconds divided by Main.speed4 instead of walking again.
					if(isAnime("Sleep") && goal && goal.name.IndexOf("bed")>=0)
					{
						yield return new WaitForSeconds(Random.Range(20f,30f) / Main.speed4);
					}
					else
					{
						calcPath();
						// Both flags are cleared after calcPath so the loop below waits for this
						// trip; isGoal2 leads only to a 1–2 second pause.
						isGoal = isGoal2 = false;
						while(!isGoal && !isGoal2)
						{
							yield return null;
						}
						if(isGoal2)
						{
							yield return new WaitForSeconds(Random.Range(1f,2f) / Main.speed4);
						}
						else if(goal && goal.name.IndexOf("sofa")>=0)
						{
							// Snapping to the goal transform lines the sit pose up with the seat
							// before SitDown is set.
							transform.position = goal.transform.position;
							transform.rotation = goal.transform.rotation;
							anim.SetBool("SitDown", true);
							isSitdown = true;
							yield return new WaitForSeconds(Random.Range(6f,20f) / Main.speed4);
						}
						else if(goal && goal.name.IndexOf("bed")>=0)
						{
							transform.position = goal.transform.position;
							transform.rotation = goal.transform.rotation;
							anim.SetBool("Sleep", true);
							yield return new WaitForSeconds(Random.Range(10f,20f) / Main.speed4);
						}
						else
						{
							yield return new WaitForSeconds(Random.Range(3f,10f) / Main.speed4);
						}
					}
				}
        }

        /// <summary>
        /// Same cycle as stateHome, but the seat and bed come from the character's OneRoom, and the
        /// seated arrival matches "chair" instead of "sofa".
        /// </summary>
        private IEnumerator stateHome2()
       {
				stackPoint = 0;
				if(no >= 8)
				{
					isExit = true;
					if(skinRender)
					{
						skinRender.enabled =false;
						if(myHair)
						myHair.enabled = false;
						if(myHair2)
						myHair2.enabled = false;
						if(myHair3)
						myHair3.enabled = false;
						if(myMegane)
						myMegane.enabled = false;
						if (Baloon.active)
						{
							Baloon.SetActive(false);
						}
					}
					yield break;
				}
				// The room is searched under the M, L and R prefixes in that order; for example,
				// no 5 first tries "/OneRooms/OneRoomM5".
				GameObject r = GameObject.Find("/OneRooms/OneRoomM"+no.ToString());
				if(r== null)
				{
					r = GameObject.Find("/OneRooms/OneRoomL"+no.ToString());
				}
				if(r== null)
				{
					r = GameObject.Find("/OneRooms/OneRoomR"+no.ToString());
				}
				OneRoom or = r.GetComponent<OneRoom>();
				GameObject homeObj = or.home;
				GameObject bedObj = or.bed;
				GameObject chairObj = or.chair;

				while (true)
				{
					showTalkText(string.Empty);
					int randA = Random.Range(0,1000);

					if(main.datetime >= 22*3600 || main.datetime < 6 * 3600)
					{
						randA = 200 + 50;
					}

					if(randA < 200)
					{
						anim.SetBool("Sleep", false);
						goal = chairObj;

					}
					else if(randA < 300)
					{
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
							goal = bedObj;

					}
					else if(randA < 400)
					{
						anim.SetBool("Sleep", false);
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						goal = main.points[1];
					}
					else if(randA < 500)
					{
						anim.SetBool("Sleep", false);
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						goal = main.points[20];
					}
					else if(randA < 600)
					{
						anim.SetBool("Sleep", false);
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						goal = main.points[21];
					}
					else
					{
						anim.SetBool("SitDown", false);
						anim.SetBool("SitDown2", false);
						anim.SetBool("Sleep", false);
						goal = null;
						goalPos = getEscapePos(transform.position, 4);
					}

					if(isAnime("Sleep") && goal && goal.name.IndexOf("bed")>=0)
					{
						yield return new WaitForSeconds(Random.Range(20f,30f) / Main.speed4);
					}
					else
					{
						calcPath();
						isGoal = isGoal2 = false;
						while(!isGoal && !isGoal2)
						{
							yield return null;
						}
						if(isGoal2)
						{
							yield return new WaitForSeconds(Random.Range(1f,2f) / Main.speed4);
						}
						else if(goal && goal.name.IndexOf("chair")>=0)
						{
							transform.position = goal.transform.position;
							transform.rotation = goal.transform.rotation;
							anim.SetBool("SitDown", true);
							isSitdown = true;
							yield return new WaitForSeconds(Random.Range(6f,20f) / Main.speed4);
						}
						else if(goal && goal.name.IndexOf("bed")>=0)
						{
							transform.position = goal.transform.position;
							transform.rotation = goal.transform.rotation;
							anim.SetBool("Sleep", true);
							yield return new WaitForSeconds(Random.Range(10f,20f) / Main.speed4);
						}
						else
						{
							yield return new WaitForSeconds(Random.Range(3f,10f) / Main.speed4);
						}
					}
				}
        }

		 private IEnumerator stateGotoShop()
        {
			//食べ物を食べる
			if(holdItem != null && isFoods(holdItem))
			{
				// If the character dies while eating, state is left unchanged and the coroutine
				// only ends.
				yield return eatFood();
				if (!isDead)
				{
					if(Main.English)
					showTalkText("Gochisosama!");
					else
					showTalkText("ごちそうさま！");
					holdItem = null;
					state = 0;
					newGoalTanomu = true;
				}
				yield break;
			}

			// 120 is the fixed price paid to the shopper further down.
			if(money < 120)
			{
				if(Main.English)
				showTalkText("no enough money.");
				else
				showTalkText("お金がない");
				state = 0;
				newGoalTanomu = true;
				yield break;
			}

			if(hungry < 15)
			{
				if(Main.English)
				showTalkText("I'm not hungry.");
				else
				showTalkText("お腹すいてない");
				state = 0;
				newGoalTanomu = true;
				yield break;
			}

			// Only the random part of this delay is scaled by Main.speed4; the leading 1 second is
			// not.
			yield return new WaitForSeconds(1 + Random.Range(0f,8f) / Main.speed4);

			// The roll succeeds when it is below 4000 out of 10000 (40%) and money is at least
			// 150. state reads 34 while stateCafe runs, then returns to 0.
			if(Random.Range(0,10000) < 4000 && money >= 150)
			{
				state = 34;
				yield return StartCoroutine(stateCafe());

				state = 0;
				newGoalTanomu = true;
				yield break;
			}

			emotion +=  10;


			anim.SetBool("SitDown", false);
			anim.SetBool("SitDown2", false);
			// The walk does not start until the sit animation has finished.
			while(isAnime("SitDown"))
			{
				yield return null;
			}
			isGoal = isGoal2 = false;

			if(Main.English)
			showTalkText("I need to \nhurry to the store");
			else
			showTalkText("購買に急げ");


			// Only isGoal ends this wait. Hunger that falls below 15 on the way cancels the trip.
			while(!isGoal)
			{
				if(hungry < 15)
				{
					state = 0;
					newGoalTanomu = true;
					yield break;
				}
				yield return null;
			}

			transform.rotation = goal.transform.rotation;
			personalSpace();

			//購買くんが死んでいたら、やめ
			if(Main.chcc[Main.shopperNo].isDead)
			{
				state = 0;
				newGoalTanomu = true;
				yield break;
			}

			float timeCount =0;
			// The buyer waits until the shopper character is within 2 units of the shop; the
			// shopper's death also cancels the wait.
			while(Vector3.Distance(Main.ch[Main.shopperNo].transform.position, shop.transform.position) > 2)
			{
				yield return null;
				timeCount += Time.deltaTime;
				if(timeCount > 120 || Main.chcc[Main.shopperNo].isDead)
				{//2分間購買くんが来なかったら終了
					state = 0;
					newGoalTanomu = true;
					yield break;
				}
			}

			// Any held item is dropped so the hand is free for the bought food.
			if(holdItem != null)
			ItemDrop();


			LookAtNow(Main.shopperNo);

			while(Main.chcc[Main.shopperNo].isAnime("Greet"))
			{
				yield return null;
			}
			if(Main.English)
			showTalkText("I’ll take this.");
			else
			showTalkText("これください");
			emotion += 10;

			Main.chcc[Main.shopperNo].emotion += 10;
			Main.chcc[Main.shopperNo].anim.SetTrigger("Greet");
			yield return new WaitForSeconds (Random.Range(1f,3f)/Main.speed4);

			playSound(main.se11);
			// Money moves from buyer to shopper in equal amounts, so the total between them stays
			// the same.
			Main.chcc[Main.shopperNo].money += 120;
			money -= 120;
			int a =0;

			// Food indexes are drawn at random until isBuyFood accepts one.
			while(true)
			{
				a = Random.Range(0, foods.Length);
				if(isBuyFood(a))
				{
					break;
				}
			}
			// The prefab is loaded from the Resources path "foods/" plus the chosen name and
			// spawned 0.5 units above the shop.
			GameObject item = Instantiate((GameObject) Resources.Load("foods/" + foods[a]),shop.transform.position+Vector3.up*0.5f, Quaternion.identity) as GameObject;
			// Removing the "(Clone)" suffix lets the instance name match the food name again.
			item.name = item.name.Replace("(Clone)",string.Empty);
			itemEquipRightHand(item);
			holdItem = item;
			// getSeat picks the target before calcPath plans the walk to it.
			getSeat();
			calcPath();
			isGoal = isGoal2 = false;


			while(!isGoal)
			{
				yield return null;
			}
			transform.position = goal.transform.position;
			transform.rotation = goal.transform.rotation;
			anim.SetBool("SitDown", true);
			isSitdown = true;

			while(isAnime("SitDown"))
			{
				yield return null;
			}

			// These fixed waits are not divided by Main.speed4, unlike the random ones above.
			yield return new WaitForSeconds (10);

			if(Main.English)
			showTalkText("Itadakimasu!");
			else
			showTalkText("いただきます！");

			yield return new WaitForSeconds (2);
			anim.SetTrigger("Eat");
			yield return new WaitForSeconds (2);

			EatOrDrinkSound();

			yield return new WaitForSeconds (5);
			emotion += 30;
			// Each stat is clamped after the change. For example, hungry 40 becomes -10 and is
			// clamped to 0, and power 90 becomes 120 and is capped at 100.
			hungry -= 50;
			if(hungry < 0)
			hungry= 0;
			pointText("-50hungry",Color.white);
			power += 30;
			if(power > 100)
			power = 100;
			hp +=30;
			if(hp>hpMax)
			{
				hp = hpMax;
			}


			yield return new WaitForSeconds (5);
			// The food object is destroyed and the reference cleared, so holdItem no longer points
			// at it.
			Destroy(item);
			holdItem = null;
			yield return new WaitForSeconds (10);

			if(Main.English)
			showTalkText("Gochisosama!");
			else
			showTalkText("ごちそうさま！");

			// state 0 with newGoalTanomu hands control back to normal goal selection, as every
			// early exit above also does.
			state = 0;
			newGoalTanomu = true;
        }
    }
}
