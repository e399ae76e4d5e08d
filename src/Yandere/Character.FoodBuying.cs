/*
 * Coroutines that run one Character's food purchase and meal, moving between AI states by setting
 * state and newGoalTanomu before each exit. stateBuyingFood and stateEatFoodFromDelivery first eat
 * any food already held via eatFood. Otherwise they require hungry of at least 15 and money of at
 * least 120, walk to the shop by polling isGoal, and pay 120. They then instantiate a random food
 * that isBuyFood accepts, hold it as holdItem, and eat it in place or at a seat. Every eating path
 * lowers hungry by 50 and raises power and hp by 30, clamped to 0, 100 and hpMax.
 */
using UnityEngine;
using System.Collections;

namespace Yandere
{

	public partial class Character : MonoBehaviour
	{

		public IEnumerator stateBuyingFood()
		{
			// 食べる
			if (holdItem != null && isFoods(holdItem))
			{
				// eatFood destroys the held object but leaves holdItem pointing at it, so holdItem
				// is cleared below. isDead is checked first because the Pumpkin branch of eatFood
				// ends in kill().
				yield return eatFood();

				if (isDead)
					yield break;

				if (Main.English)
					showTalkText("盛宴!");
				else
					showTalkText("ごちそうさま！");

				holdItem = null;
				state = (int)AI.ST.TOMONI_HOUGA;
				newGoalTanomu = true;
				yield break;
			}

			// The hunger check comes before the money check here; stateEatFoodFromDelivery checks
			// them in the opposite order, which only changes which line is spoken when both fail.
			if (hungry < 15)
			{
				if (Main.English)
					showTalkText("我不饿.");
				else
					showTalkText("お腹すいてない");
				state = (int)AI.ST.TOMONI_HOUGA;
				newGoalTanomu = true;
				yield break;
			}
			if (money < 120)
			{
				if (Main.English)
					showTalkText("金钱不足.");
				else
					showTalkText("お金がない");
				state = (int)AI.ST.TOMONI_HOUGA;
				newGoalTanomu = true;
				yield break;
			}
			emotion += 10;


			//立ち上がる
			anim.SetBool("SitDown", false);
			anim.SetBool("SitDown2", false);
			// Each frame is held until the SitDown animation ends, so the character has stood up
			// before it starts walking.
			while (isAnime("SitDown"))
				yield return null;

			isGoal = isGoal2 = false;
			if (Main.English)
				showTalkText("快点去商店");
			else
				showTalkText("お店に急げ");
			// isGoal was reset to false just above and is polled every frame. If hungry drops
			// below 15 on the way, the trip is dropped before any money is spent.
			while (!isGoal)
			{
				if (hungry < 15)
				{
					state = (int)AI.ST.TOMONI_HOUGA;
					newGoalTanomu = true;
					yield break;
				}
				yield return null;
			}
			//向きを補正
			transform.rotation = goal.transform.rotation;

			//パーソナルスペース、その方向を見る
			personalSpace();

			if (holdItem != null)
				ItemDrop();

			if (Main.English)
				showTalkText("我要这个.");
			else
				showTalkText("これください");
			emotion += 10;
			//============================================
			yield return new WaitForSeconds(Random.Range(1F, 3F) / Main.speed4);
			//============================================

			playSound(main.se11);
			// The price is always 120, which is why 120 is the minimum money checked above. The
			// English label shows it as -$1.2.
			money -= 120;
			if (Main.English)
				pointText("-$1.2", Color.red);
			else
				pointText("-120円", Color.red);


			//ランダムな食品を購入、おぼんを持ち上げる
			int foodNo = 0;
			// Random.Range with ints excludes the upper bound, so foodNo is 0 to foods.Length-1.
			// The draw repeats until isBuyFood accepts an index.
			do
			{
				foodNo = Random.Range(0, foods.Length);
			} while (!isBuyFood(foodNo));
			// The food spawns 0.5 units above the shop and is then moved to the right hand. The
			// "(Clone)" suffix is stripped so later name checks, such as those in eatFood, see the
			// bare prefab name.
			GameObject temp = (GameObject)Instantiate(Resources.Load("foods/" + foods[foodNo]), shop.transform.position + Vector3.up * 0.5F, Quaternion.identity);
			//子作成すると"(Clone)"が付いてしまう。
			temp.name = temp.name.Replace("(Clone)", "");

			itemEquipRightHand(temp);
			holdItem = temp;

			// Characters whose type is not OBAKE and whose no is below 4 carry the tray to a fixed
			// point. ACHI goes to points[7], OSO to points[12], EEN to points[2] and any other to
			// points[15]. All other characters eat at the shop below.
			if (type != (int)AI.TYPE.OBAKE && no < 4)
			{
				if (no == (int)AI.Yan.ACHI)
					goal = main.points[7];
				else if (no == (int)AI.Yan.OSO)
					goal = main.points[12];
				else if (no == (int)AI.Yan.EEN)
					goal = main.points[2];
				else
					goal = main.points[15];

				calcPath();
				isGoal = isGoal2 = false;
				yield return new WaitUntil(() => isGoal);
				// Eating happens only when the reached goal's name contains "sofa". Otherwise the
				// block is skipped and holdItem still refers to temp when the state switches.
				if (goal && goal.name.IndexOf("sofa") >= 0)
				{
					//各椅子の向きを補正する。
					transform.position = goal.transform.position;
					transform.rotation = goal.transform.rotation;
					anim.SetBool("SitDown", true);
					isSitdown = true;

					yield return new WaitForSeconds(2.0F / Main.speed4);

					if (Main.English)
						showTalkText("Itadakimasu!");
					else
						showTalkText("いただきます！");
					yield return new WaitForSeconds(2.0F);
					anim.SetTrigger("Eat");
					yield return new WaitForSeconds(2);
					EatOrDrinkSound();
					yield return new WaitForSeconds(5);
					//食事によるデータ処理
					emotion += 30;
					// Worked example: hungry 40 gives -10 and is clamped to 0. Power 85 gives 115
					// and is capped at 100.
					hungry -= 50;
					if (hungry < 0)
						hungry = 0;
					pointText("-50饥饿", Color.white);
					power += 30;
					if (power > 100)
						power = 100;
					hp += 30;
					if (hp > hpMax)
						hp = hpMax;
					yield return new WaitForSeconds(5);

					Destroy(temp);
					holdItem = null;
					yield return new WaitForSeconds(10);

					if (Main.English)
						showTalkText("Gochisosama!");
					else
						showTalkText("ごちそうさま！");
				}

				//通常状態に戻る
				state = (int)AI.ST.TOMONI_HOUGA;
				newGoalTanomu = true;
				yield break;
			}

			if (Main.English)
				showTalkText("Itadakimasu!");
			else
				showTalkText("いただきます！");
			yield return new WaitForSeconds(2.0F);
			anim.SetTrigger("Eat");
			yield return new WaitForSeconds(2);
			EatOrDrinkSound();
			yield return new WaitForSeconds(5);
			//食事によるデータ処理
			emotion += 30;
			hungry -= 50;
			if (hungry < 0)
				hungry = 0;
			pointText("-50饥饿", Color.white);
			power += 30;
			if (power > 100)
				power = 100;
			hp += 30;
			if (hp > hpMax)
				hp = hpMax;
			yield return new WaitForSeconds(5);

			Destroy(temp);
			holdItem = null;
			yield return new WaitForSeconds(10);


			if (Main.English)
				showTalkText("Gochisosama!");
			else
				showTalkText("ごちそうさま！");

			// OBAKE characters return to WAIT after eating; all others return to TOMONI_HOUGA.
			if (type == (int)AI.TYPE.OBAKE)
			{
				state = (int)AI.ST.WAIT;
				newGoalTanomu = true;
			}
			else
			{
				state = (int)AI.ST.TOMONI_HOUGA;
				newGoalTanomu = true;
			}

			yield break;
		}


		/// <summary>
		/// Same flow as stateBuyingFood, but it always returns to WAIT. Payment goes to the
		/// character Main.shopperNo, who must be alive and near the shop, and the meal is eaten at
		/// a seat from getSeat.
		/// </summary>
		public IEnumerator stateEatFoodFromDelivery()
		{
			//食べる
			if (holdItem != null && isFoods(holdItem))
			{
				yield return eatFood();

				if (isDead)
					yield break;

				if (Main.English)
					showTalkText("盛宴!");
				else
					showTalkText("ごちそうさま！");

				holdItem = null;
				state = (int)AI.ST.WAIT;
				newGoalTanomu = true;
				yield break;
			}

			if (money < 120)
			{
				if (Main.English)
					showTalkText("金钱不足.");
				else
					showTalkText("お金がない");
				state = (int)AI.ST.WAIT;
				newGoalTanomu = true;
				yield break;
			}

			if (hungry < 15)
			{
				if (Main.English)
					showTalkText("我不饿.");
				else
					showTalkText("お腹すいてない");
				state = (int)AI.ST.WAIT;
				newGoalTanomu = true;
				yield break;
			}

			//============================================
			yield return new WaitForSeconds(1 + Random.Range(0F, 8F) / Main.speed4);
			//============================================

			if (Random.Range(0, 10000) < 4000 && money >= 150)
			{
				state = (int)AI.ST.CAFE;
				// Random.Range(0, 10000) < 4000 gives a 40% chance, and only with at least 150
				// money. The cafe coroutine runs to completion before the state is reset to WAIT.
				yield return StartCoroutine(stateCafe());

				state = (int)AI.ST.WAIT;
				newGoalTanomu = true;
				yield break;
			}

			emotion += 10;

			//立ち上がる
			anim.SetBool("SitDown", false);
			anim.SetBool("SitDown2", false);
			while (isAnime("SitDown"))
				yield return null;


			isGoal = isGoal2 = false;
			if (Main.English)
				showTalkText("我需要\n快点到商店");
			else
				showTalkText("購買に急げ");
			while (!isGoal)
			{
				if (hungry < 15)
				{
					state = (int)AI.ST.WAIT;
					newGoalTanomu = true;
					yield break;
				}
				yield return null;
			}
			//向きを補正
			transform.rotation = goal.transform.rotation;

			//パーソナルスペース、その方向を見る
			personalSpace();

			//プレイヤーがいない場合、とりやめる。
			if (Main.chcc[Main.shopperNo].isDead)
			{
				state = (int)AI.ST.WAIT;
				newGoalTanomu = true;
				yield break;
			}

			float t = 0;
			// Waits until the shopper is within 2 units of the shop. t adds up frame time, so the
			// purchase is dropped after 120 seconds or as soon as the shopper is dead.
			while (Vector3.Distance(Main.ch[Main.shopperNo].transform.position, shop.transform.position) > 2)
			{
				//============================================
				yield return null;
				//============================================
				t += Time.deltaTime;
				if (t > 120 || Main.chcc[Main.shopperNo].isDead)
				{
					state = (int)AI.ST.WAIT;
					newGoalTanomu = true;
					yield break;
				}
			}

			if (holdItem != null)
				ItemDrop();

			// Waiting out any running Greet lets the trigger set below start a new greeting rather
			// than merge into the current one.
			LookAtNow(Main.shopperNo);
			//まだ挨拶してない場合も
			while (Main.chcc[Main.shopperNo].isAnime("Greet"))
			{
				//============================================
				yield return null;
				//============================================
			}

			if (Main.English)
				showTalkText("我要这个.");
			else
				showTalkText("これください");
			emotion += 10;
			Main.chcc[Main.shopperNo].emotion += 10;
			//購入店員に挨拶アニメ
			Main.chcc[Main.shopperNo].anim.SetTrigger("Greet");
			//============================================
			yield return new WaitForSeconds(Random.Range(1F, 3F) / Main.speed4);
			//============================================

			playSound(main.se11);
			// The 120 moves from buyer to shopper, so the total money of the two is unchanged.
			Main.chcc[Main.shopperNo].money += 120;
			money -= 120;

			//ランダムな食品を購入、おぼんを持ち上げる
			int no = 0;
			do
			{
				no = Random.Range(0, foods.Length);
			} while (!isBuyFood(no));
			GameObject temp = (GameObject)Instantiate(Resources.Load("foods/" + foods[no]), shop.transform.position + Vector3.up * 0.5F, Quaternion.identity);
			//子作成すると"(Clone)"が付いてしまう。
			temp.name = temp.name.Replace("(Clone)", "");

			itemEquipRightHand(temp);
			holdItem = temp;

			// getSeat picks the goal and calcPath routes to it. On arrival the position and
			// rotation are snapped to the seat before sitting.
			getSeat();
			calcPath();
			isGoal = isGoal2 = false;
			yield return new WaitUntil(() => isGoal);



			transform.position = goal.transform.position;
			transform.rotation = goal.transform.rotation;
			//各椅子の向きを補正する。
			anim.SetBool("SitDown", true);
			isSitdown = true;
			yield return new WaitWhile(() => isAnime("SitDown"));
			yield return new WaitForSeconds(10);




			//食う
			if (Main.English)
				showTalkText("Itadakimasu!");
			else
				showTalkText("いただきます！");
			yield return new WaitForSeconds(2.0F);
			anim.SetTrigger("Eat");
			yield return new WaitForSeconds(2);
			EatOrDrinkSound();
			yield return new WaitForSeconds(5);
			//食事によるデータ処理
			emotion += 30;
			hungry -= 50;
			if (hungry < 0)
				hungry = 0;
			pointText("-50饥饿", Color.white);
			power += 30;
			if (power > 100)
				power = 100;
			hp += 30;
			if (hp > hpMax)
				hp = hpMax;
			yield return new WaitForSeconds(5);

			Destroy(temp);
			holdItem = null;
			yield return new WaitForSeconds(10);


			//再び元の状態に戻る。
			if (Main.English)
				showTalkText("Gochisosama!");
			else
				showTalkText("ごちそうさま！");
			state = (int)AI.ST.WAIT;
			newGoalTanomu = true;

			yield break;
		}


		/// <summary>
		/// Does nothing unless holdItem is food. The stats change once, right after the Eat2
		/// trigger, and then the item is handled by name.
		/// </summary>
		public IEnumerator eatFood()
		{
			if (holdItem == null)
				yield break;
			if (!isFoods(holdItem))
				yield break;

			//==================================================
			yield return new WaitForSeconds(1);
			//==================================================

			//咀嚼音
			anim.SetTrigger("Eat2");
			EatOrDrinkSound();
			pointText("-50饥饿", Color.white);
			hungry -= 50;
			if (hungry < 0)
				hungry = 0;
			power += 30;
			if (power > 100)
				power = 100;
			hp += 30;
			if (hp > hpMax)
				hp = hpMax;


			if (holdItem.name == "ZomOyaji_head")
			{
				if (Main.English)
					showTalkText("不好吃");
				else
					showTalkText("まずい");
			}
			else
			{
				if (Main.English)
					showTalkText("好吃");
				else
					showTalkText("うまい");
			}

			// Only types below ZOM that are alive are affected. The head is destroyed, the
			// character is restrained for 5 s, and then makeZombie(no) is called with murderNo
			// reset to -1. yield break skips the final Destroy because the head is already gone.
			if (holdItem.name == "ZomOyaji_head" && type < (int)AI.TYPE.ZOM && !isDead)
			{
				//==================================================
				yield return new WaitForSeconds(4);
				//==================================================
				//頭を破壊
				Destroy(holdItem);
				//拘束
				anim.SetBool("APPREHENDED", true);
				//苦しみ音
				//==================================================
				yield return new WaitForSeconds(5);
				//==================================================
				//ゾンビ化
				anim.SetBool("APPREHENDED", false);
				murderNo = -1;
				makeZombie(no);
				yield break;
			}

			//カボチャを食べる
			if (holdItem.name == "Pumpkin")
			{
				//==================================================
				yield return new WaitForSeconds(5.0F);
				//==================================================

				Destroy(holdItem);

				//苦しみ音
				if (Main.English)
					showTalkText("胃痛");
				else
					showTalkText("お腹が痛い");

				//拘束
				//==================================================
				yield return new WaitForSeconds(5);
				//==================================================
				anim.SetBool("APPREHENDED", true);
				// If this character is the player, Main.isGameOver is set before GameOver0 is
				// called.
				kill(transform.forward, 10, 0);

				//ゲーム終了
				if (no == playerNo)
				{
					Main.isGameOver = true;
					GameOver0();
				}
				yield break;
			}



			//==================================================
			yield return new WaitForSeconds(2);
			//==================================================


			//証拠を隠滅
			Destroy(holdItem);
		}
	}
}
