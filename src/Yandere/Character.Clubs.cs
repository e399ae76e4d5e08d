/*
 * Coroutines that drive one character through scripted activities: a shrine visit, several club or
 * class routines, and a walk to a shoe locker before moving on. Most routines set speed and show a
 * talk text chosen by Main.English and, for most clubs, taikuNo. They then set goal or goalPos,
 * call calcPath and yield until isGoal or isGoal2 becomes true. The club routines store their own
 * state value and loop until other code changes state, so they never end by themselves; the shrine
 * and gate routines finish by setting newGoalTanomu and a new state. Main.FreeSeats and
 * Main.sittingSeat are static arrays, so a seat claimed here is seen by every Character.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

namespace Yandere {
/// <summary>
/// キャラクター
/// </summary>
public partial class Character : MonoBehaviour {

	/// <summary>
	/// Walks to wayPoints[13] with a random offset, holds a pose for a while, then sets
	/// newGoalTanomu and state 0. The first yield null delays all of this by one frame.
	/// </summary>
	IEnumerator stateShrine() {
        yield return null;
        speed = Random.Range(2.5f,4f);
        if(Main.English){
          showTalkText("我要去\n神殿");
        }else{
          showTalkText("神社に行きます");
        }
        // The offset spans x from -3 to 3 and z from -3 to 0, so arrivals spread out on one side
        // of the waypoint instead of stacking on it.
        Vector3 gPos0 = new Vector3(Random.Range(-3f,3f),0f,Random.Range(-3f,0f));
        // Waits for the move coroutine to finish; nothing below runs until it completes.
        yield return move(main2.wayPoints[13].transform.position+gPos0,Quaternion.identity);
        personalSpace();
        showTalkText("");
        transform.rotation = Quaternion.identity;
        anim.SetFloat("speed",0f);
        anim.CrossFade("idle",0f);
        // Dividing by Main.speed4 scales every wait by that factor; for example a 4 s draw with
        // speed4 = 2 waits 2 s.
        yield return new WaitForSeconds(Random.Range(1f,5f)/Main.speed4);
        anim.CrossFade("Pose7",0f);
        yield return new WaitForSeconds(Random.Range(10f,20f)/Main.speed4);
        anim.CrossFade("idle",0f);
        newGoalTanomu = true;
        state = 0;
  }

  /// <summary>
  /// Walks to wayPoints[10], then wanders around that point; the loop only ends when other code
  /// changes state away from the value set here.
  /// </summary>
  IEnumerator stateSoccerClub() {
		speed = Random.Range(2f,2.2f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去\n上足球课");
			}else{
				showTalkText("サッカーの授業へ行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我要去\n足球俱乐部");
			}else{
				showTalkText("サッカー部へ行きます");
			}
		}
		// state0 below captures this value, and the loop compares against it only after each wait,
		// so a state change takes effect at the next check.
		state = 44;//部活動アプローチ　確率行動ルーチン
		goal = null;
		goalPos = main2.wayPoints[10].transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		// Only isGoal ends this wait; isGoal2 alone does not.
		while(!isGoal){yield return null;}
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			// Integer Random.Range excludes the upper bound, so 0..5000 is 5001 of 10000 outcomes,
			// a little over half, choosing the 2f argument for getEscapePos over 4f.
			if(Random.Range(0,10000) <= 5000){
				goalPos = getEscapePos(pos0,2f);
			}else{
				goalPos = getEscapePos(pos0,4f);
			}
			calcPath();
			isGoal = isGoal2 = false;
			anim.SetBool("SitDown",false);
			// Either flag ends the step, and the character then rests 6 to 10 s before the next
			// pick.
			while(!isGoal && !isGoal2){yield return null;}
			personalSpace();
			yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
		}
  }


  /// <summary>
  /// Like the soccer routine but at wayPoints[11], with a random instrument equipped on arrival and
  /// an occasional sit on libChairs[25].
  /// </summary>
  IEnumerator stateMusicClub() {
		speed = Random.Range(1.4f,1.6f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去\n上音乐课");
			}else{
				showTalkText("音楽の授業へ行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我要参加\n音乐俱乐部");
			}else{
				showTalkText("音楽部へ行きます");
			}
		}
		state = 43;//部活動アプローチ　確率行動ルーチン
		goal = null;
		goalPos = main2.wayPoints[11].transform.position;
		goalNo = -1;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		isSitdown = false;
		isCrouch = false;

		// calcPath is repeated until isGoal; a stop flagged only by isGoal2 paths again toward the
		// same goalPos.
		do{
			calcPath();
			isGoal = isGoal2 = false;
			while(!isGoal && !isGoal2){yield return null;}
		}while(!isGoal);
		// Destroying the previous tempItem first keeps only one spawned item attached.
		if(tempItem != null)Destroy(tempItem);
		// Ints 0..4999 are exactly half of the 10000 outcomes: gameItems[6] goes to the right
		// hand, otherwise gameItems[5] goes on the torso.
		if(Random.Range(0,10000) < 5000){
      	GameObject obj4 = (GameObject)Instantiate(main.gameItems[6],Vector3.zero,Quaternion.identity);//maraca
			// Unity appends "(Clone)" to instantiated names; removing it leaves the prefab's name
			// on the copy.
			obj4.name = obj4.name.Replace("(Clone)","");
         itemEquipRightHand(obj4);
			tempItem = obj4;
		}else{
			GameObject obj4 = (GameObject)Instantiate(main.gameItems[5],Vector3.zero,Quaternion.identity);//tambourine
			obj4.name = obj4.name.Replace("(Clone)","");
         itemEquipTorso(obj4);
			tempItem = obj4;
		}

		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			// goal is cleared each pass so the chair check below only matches when this pass chose
			// the chair.
			goal = null;
			goalNo = -1;
			// About 10% of passes (1001 of 10000) try chair 25, and only when libChairsOwn[25] is
			// -1, the free marker here.
			if(Random.Range(0,10000) <= 1000 && main2.libChairsOwn[25] == -1){
				goal = main2.libChairs[25];
			}else{
				goalPos = getEscapePos(pos0,2f);
			}
			calcPath();
			isGoal = isGoal2 = false;
			anim.SetBool("SitDown",false);
			while(!isGoal && !isGoal2){yield return null;}
			if(goal == main2.libChairs[25]){
				// Writes no into libChairsOwn[25] on arrival, so a later check of that slot sees
				// it taken; the pose is then snapped to the chair's transform before SitDown.
				main2.libChairsOwn[25] = no;
				transform.position = main2.libChairs[25].transform.position;
				transform.rotation = main2.libChairs[25].transform.rotation;
				anim.SetBool("SitDown",true);
				yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
			}else{
				personalSpace();
				yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
			}
		}
  }

  /// <summary>
  /// Same walk-and-wander pattern as the soccer routine, at wayPoints[4], with dropBag called once
  /// on arrival before the loop starts.
  /// </summary>
  IEnumerator stateGardeningClub() {
		speed = Random.Range(2f,2.2f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去上\n园艺课");
			}else{
				showTalkText("園芸の授業へ行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我要参加\n园艺俱乐部");
			}else{
				showTalkText("園芸部へ行きます");
			}
		}
		state = 46;//部活動アプローチ　確率行動ルーチン
		goal = null;
		goalPos = main2.wayPoints[4].transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		while(!isGoal){yield return null;}
		dropBag();
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			if(Random.Range(0,10000) <= 5000){
				goalPos = getEscapePos(pos0,2f);
			}else{
				goalPos = getEscapePos(pos0,4f);
			}
			calcPath();
			isGoal = isGoal2 = false;
			anim.SetBool("SitDown",false);
			while(!isGoal && !isGoal2){yield return null;}
			personalSpace();
			yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
		}
  }

  /// <summary>
  /// Same walk-and-wander pattern at wayPoints[9], also dropping the bag on arrival.
  /// </summary>
  IEnumerator stateCookingClub() {
		speed = Random.Range(1.4f,1.6f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去上\n烹饪课");
			}else{
				showTalkText("調理の授業へ行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我想加入\n烹饪俱乐部");
			}else{
				showTalkText("調理部へ行きます");
			}
		}
		state = 45;
		goal = null;
		goalPos = main2.wayPoints[9].transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		while(!isGoal){yield return null;}
		dropBag();
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			if(Random.Range(0,10000) <= 5000){
				goalPos = getEscapePos(pos0,2f);
			}else{
				goalPos = getEscapePos(pos0,4f);
			}
			calcPath();
			isGoal = isGoal2 = false;
			anim.SetBool("SitDown",false);
			while(!isGoal && !isGoal2){yield return null;}
			personalSpace();
			yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
		}
  }

  /// <summary>
  /// Walks to the pool waypoint, then runs a ball game with ball2: the eligible entry nearest the
  /// ball chases it, and when close enough passes it on.
  /// </summary>
  IEnumerator stateSwimmingClub() {
		speed = Random.Range(1.8f,2.3f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去上\n游泳课");
			}else{
				showTalkText("水泳の授業へ行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我要参加\n游泳俱乐部");
			}else{
				showTalkText("水泳部へ行きます");
			}
		}
		state = 10;//部活動アプローチ　確率行動ルーチン
		goal = null;
		// The leading slash makes Find match only from a root object named WayPoint, so the
		// hierarchy must match exactly.
		goalPos = GameObject.Find("/WayPoint/pool").transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		while(!isGoal){yield return null;}
		// Counts entries other than index no that are not isDead, isExit or freeze and share group
		// 2, judged by taikuNo when this character's taikuNo is nonzero and by clubNo otherwise;
		// the pass draw below uses this count.
		int clubCount2 = 0;
		for(var i=0;i < Main.ch.Count; i++){
			if(i != no && Main.ch[i]!=null && !Main.chcc[i].isDead && !Main.chcc[i].isExit && !Main.chcc[i].freeze){
				if( taikuNo!=0 && Main.chcc[i].taikuNo==2){
					clubCount2++;
				}
				if( taikuNo==0 && Main.chcc[i].clubNo==2){
					clubCount2++;
				}
			}
		}
		goalBias = Vector3.zero;
		bool stop = false;
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			var nearNo = -1;
			var nearDis = 9999.0f;
			// Within 3 units of ball2 this character claims it outright; farther away, every
			// eligible entry, including index no, is compared and only the nearest chases.
			var dis = Vector3.Distance(ball2.transform.position,transform.position);
			if(dis > 3f){
				for(var i = 0;i < Main.ch.Count;i++){//ボールを最初に持った人を追尾する
					if( Main.ch[i] == null )continue;
					if( Main.chcc[i].isDead || Main.chcc[i].isExit || Main.chcc[i].freeze)continue;
					if( Main.chcc[i].clubNo==2 || Main.chcc[i].taikuNo==2 ){
						dis = Vector3.Distance(ball2.transform.position,Main.ch[i].transform.position);
						if( dis < nearDis ){
							nearDis = dis;
							nearNo = i;
						}
					}
				}
			}else{
				nearNo = no;//ボールに近かったら俺が最初に持つ
			}

			// stop skips chasing for one round after a pass to index 2 and is cleared in the else
			// branch, so the passer wanders once before it can chase again.
			if(nearNo == no && !stop){//俺が最初に持つ
				goal = ball2;
				goalPos = ball2.transform.position;
				if(Main.English){
					showTalkText("我要\n跟紧球。");
				}else{
					showTalkText("ボールを追う");
				}
				// Chasers move at 2 and wanderers at 1.5, replacing the random speed set at the
				// start.
				speed = 2f;
			}else{
				stop = false;
				goal = null;
				goalPos = getEscapePos(pos0,4f);
				speed = 1.5f;
			}
			calcPath();
			isGoal = isGoal2 = false;
			while(!isGoal){yield return null;}
			Vector3 pos1 = transform.position;
			// Copying the ball's y makes the 0.8 check a horizontal distance, so ball height does
			// not block a pass.
			pos1.y = ball2.transform.position.y;
			dis = Vector3.Distance(ball2.transform.position,pos1);
			if(dis<0.8f && !stop){
				int r = Random.Range(0,1000);
				// When no is not 2, r below 300 (30%) passes to index 2 and sets stop; otherwise a
				// random teammate is picked.
				if(no != 2 && r < 300){//はパス
          	LookAtNow(2);
            isCrouch = false;
            anim.SetTrigger("Punch");
            // Invoke calls punch by name 0.6 s later, after the Punch trigger has started the
            // animation.
            Invoke("punch",0.6f);
					if(Main.English){
						showTalkText("把球\n 传给 " + getName(2));
					}else{
						showTalkText(getName(2)+"にボールをパス");
					}
					stop = true;
					yield return new WaitForSeconds(1.5f);
				}else{
					// r2 counts down over eligible entries in list order; for example with
					// clubCount2 = 3 and r2 = 1, the first eligible one lowers r2 to 0 and the
					// second receives the pass. If the list runs out first, no pass is made this
					// round.
					int r2 = Random.Range(0,clubCount2);
					for(var i = 0;i < Main.ch.Count;i++){
						if(i == no)continue;
						if( Main.ch[i] == null )continue;
						if( Main.chcc[i].isDead || Main.chcc[i].isExit || Main.chcc[i].freeze)continue;
						if( Main.chcc[i].clubNo==2 || Main.chcc[i].taikuNo==2 ){
							if(r2 <= 0){
		          	LookAtNow(i);
	              isCrouch = false;
	              anim.SetTrigger("Punch");
	              Invoke("punch",0.6f);
								if(Main.English){
									showTalkText("把球\n传给 "+ getLname(i));
								}else{
									showTalkText(getLname(i)+"にボールをパス");
								}
								yield return new WaitForSeconds(1.5f);
								break;
							}else{
								r2--;
							}
						}
					}
				}

			}else{
				// Not close to the ball after arriving: waits 1.5 to 3 s, scaled by speed4, before
				// the next nearest check.
				yield return new WaitForSeconds(Random.Range(1.5f,3f)/Main.speed4);
			}
		}
  }

  /// <summary>
  /// Walks to the game waypoint, drops the bag, then alternates between claiming a free seat to
  /// type at and wandering near the waypoint.
  /// </summary>
  IEnumerator stateGameClub() {
		speed = Random.Range(1.4f,1.6f);
		stackPoint = 0;
		if(Main.English){
			showTalkText("我要加入\n游戏俱乐部");
		}else{
			showTalkText("ゲーム研究会へ行きます");
		}
		state = 23;
		goal = null;
		goalPos = GameObject.Find("/WayPoint/game").transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		while(!isGoal){yield return null;}
		dropBag();
		//待機時間短い、ランダム＋移動
		bool sitdown = false;
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			// About 30% of rounds (ints 0..2999) stand up: every FreeSeats slot holding no is
			// reset to -1 in both FreeSeats and sittingSeat, releasing the seat.
			if(Random.Range(0,10000) < 3000){//たまに移動
				anim.SetBool("SitDown",false);
				anim.SetBool("SitDown2",false);
				for(var i=0;i<Main.FreeSeats.Length;i++){
					if(Main.FreeSeats[i] == no ){
						Main.FreeSeats[i] = Main.sittingSeat[i] = -1;//次の椅子を見つけよう
					}
				}
				sitdown = false;
				goal = null;
				goalPos = getEscapePos(pos0,4f);
			}else if(!sitdown){
				goal = null;
				// Seats 10 and 31 to 36 are tried in that order, and the first at -1 is claimed by
				// writing no before walking, so a later check of that slot sees it taken.
				if(Main.FreeSeats[10] == -1){
					goal = Main.freeSeat[10];
					Main.FreeSeats[10] = no;
				}else if(Main.FreeSeats[31] == -1){
					goal = Main.freeSeat[31];
					Main.FreeSeats[31] = no;
				}else if(Main.FreeSeats[32] == -1){
					goal = Main.freeSeat[32];
					Main.FreeSeats[32] = no;
				}else if(Main.FreeSeats[33] == -1){
					goal = Main.freeSeat[33];
					Main.FreeSeats[33] = no;
				}else if(Main.FreeSeats[34] == -1){
					goal = Main.freeSeat[34];
					Main.FreeSeats[34] = no;
				}else if(Main.FreeSeats[35] == -1){
					goal = Main.freeSeat[35];
					Main.FreeSeats[35] = no;
				}else if(Main.FreeSeats[36] == -1){
					goal = Main.freeSeat[36];
					Main.FreeSeats[36] = no;
				}else{//移動
					anim.SetBool("SitDown",false);
					anim.SetBool("SitDown2",false);
					for(var i=0;i<Main.FreeSeats.Length;i++){
						if(Main.FreeSeats[i] == no ){
							Main.FreeSeats[i] = Main.sittingSeat[i] = -1;//次の椅子を見つけよう
						}
					}
					sitdown = false;
					goal = null;
					goalPos = getEscapePos(pos0,4f);
				}
			}
			if(!sitdown){
				calcPath();
				isGoal = isGoal2 = false;
				while(!isGoal && !isGoal2){yield return null;}
				// isGoal2 ends the walk at a turnaround point; the character makes room and waits
				// only 2 to 3 s.
				if(isGoal2){//リバース地点
					personalSpace();
					yield return new WaitForSeconds(Random.Range(2f,3f)/Main.speed4);
				}else if(goal && goal.name.IndexOf("Chair") >= 0){
					sitdown = true;
					if(Main.English){
						showTalkText("我很有趣.");
					}else{
						showTalkText("楽しい");
					}
					transform.position = goal.transform.position;
					transform.rotation = goal.transform.rotation;
					anim.SetBool("typing",true);
					yield return new WaitForSeconds(Random.Range(20f,50f)/Main.speed4);
				}else{//リバース地点
					personalSpace();
					showTalkText("");
					yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
				}
			}else{
				// While seated and not standing up, the character stays put and waits 6 to 10 s.
				showTalkText("");
				yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
			}

		}
  }

  /// <summary>
  /// Walks to the karate waypoint and then, each round, either plays one of four attack animations
  /// with sound or takes a short wander, looping until state changes.
  /// </summary>
  IEnumerator statekarateClub() {
		speed = Random.Range(1.4f,1.6f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去上\n空手道课");
			}else{
				showTalkText("空手の授業へ行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我要加入\n空手道俱乐部");
			}else{
				showTalkText("空手部へ行きます");
			}
		}
		state = 25;//部活動アプローチ　確率行動ルーチン
		goal = null;
		goalPos = GameObject.Find("/WayPoint/karate").transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		while(!isGoal){yield return null;}
		showTalkText("");
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(true){
			anim.SetBool("SitDown",false);
			// The state check sits at the top of an endless loop, so the routine exits only here.
			if(state != state0)break;
			// Shares of r over 0..9999: Nage about 10% (0..1000), Punch, Kick2 and Kick 15% each,
			// and the remaining 4499 values wander.
			int r = Random.Range(0,10000);
			if(r <= 1000){
	          anim.SetTrigger("Nage");
          	playSound(main.se27);
				if(Main.English){
					showTalkText("天呐!");
				}else{
					showTalkText("せいや");
				}
			}else if(r <= 2500){
	          anim.SetTrigger("Punch");
          	playSound(main.se27);
			}else if(r <= 4000){
	          anim.SetTrigger("Kick2");
          	playSound(main.se27);
			}else if(r <= 5500){
	          anim.SetTrigger("Kick");
          	playSound(main.se27);
			}else{
				showTalkText("");
				goalPos = getEscapePos(pos0,2f);
				calcPath();
				isGoal = isGoal2 = false;
				while(!isGoal && !isGoal2){yield return null;}
				personalSpace();
				// An isGoal2 stop waits here and continues, skipping the shared wait below, so
				// both kinds of arrival wait 6 to 10 s once.
				if(isGoal2){
					yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
					continue;
				}
			}
			yield return new WaitForSeconds(Random.Range(6f,10f)/Main.speed4);
		}
  }

  /// <summary>
  /// Same ball game as the pool routine but with ball3, group 5, chase speed 3, and a Kick trigger
  /// with kick2 invoked 0.4 s later.
  /// </summary>
  IEnumerator stateBaskeClub() {
		speed = Random.Range(2.4f,2.6f);
		stackPoint = 0;
		if(taikuNo!=0){
			if(Main.English){
				showTalkText("我要去上\n篮球课");
			}else{
				showTalkText("バスケの授業に行きます");
			}
		}else{
			if(Main.English){
				showTalkText("我要去参加\n篮球俱乐部");
			}else{
				showTalkText("バスケ部へ行きます");
			}
		}
		state = 29;
		goal = null;
		goalPos = GameObject.Find("/WayPoint/baske").transform.position;
		goalNo = -1;
		calcPath();
		isGoal = isGoal2 = false;
		anim.SetBool("SitDown",false);
		anim.SetBool("SitDown2",false);
		while(!isGoal){yield return null;}
		// Counted the same way as clubCount2 in the pool routine; it bounds the teammate draw
		// below.
		int clubCount = 0;
		for(var i=0;i < Main.ch.Count; i++){
			if(i != no && Main.ch[i]!=null && !Main.chcc[i].isDead && !Main.chcc[i].isExit && !Main.chcc[i].freeze){
				if( taikuNo!=0 && Main.chcc[i].taikuNo==5){
					clubCount++;
				}
				if( taikuNo==0 && Main.chcc[i].clubNo==5){
					clubCount++;
				}
			}
		}
		goalBias = Vector3.zero;
		bool stop = false;
		Vector3 pos0 = goalPos;
		int state0 = state;
		while(state == state0){
			var nearNo = -1;
			var nearDis = 9999.0f;
			var dis = Vector3.Distance(ball3.transform.position,transform.position);
			if(dis > 3f){
				for(var i = 0;i < Main.ch.Count;i++){//ボールを最初に持った人を追尾する
					if( Main.ch[i] == null )continue;
					if( Main.chcc[i].isDead || Main.chcc[i].isExit || Main.chcc[i].freeze)continue;
					if( Main.chcc[i].clubNo==5 || Main.chcc[i].taikuNo==5 ){
						dis = Vector3.Distance(ball3.transform.position,Main.ch[i].transform.position);
						if( dis < nearDis ){
							nearDis = dis;
							nearNo = i;
						}
					}
				}
			}else{
				nearNo = no;//ボールに近かったら俺が最初に持つ
			}

			if(nearNo == no && !stop){//俺が最初に持つ
				goal = ball3;
				goalPos = ball3.transform.position;
				if(Main.English){
					showTalkText("我会\n紧跟着球.");
				}else{
					showTalkText("ボールを追う");
				}
				speed = 3f;
			}else{
				stop = false;
				goal = null;
				goalPos = getEscapePos(pos0,4f);
				speed = 1.5f;
			}
			calcPath();
			isGoal = isGoal2 = false;
			while(!isGoal){yield return null;}
			Vector3 pos1 = transform.position;
			pos1.y = ball3.transform.position.y;
			dis = Vector3.Distance(ball3.transform.position,pos1);
			if(dis<0.8f && !stop){
				int r = Random.Range(0,1000);
				if(no != 2 && r < 300){//はパス
          	LookAtNow(2);
            isCrouch = false;
            anim.SetTrigger("Kick");
            Invoke("kick2",0.4f);
					if(Main.English){
						showTalkText("把球\n 传给"+getName(2));
					}else{
						showTalkText(getName(2)+"にボールをパス");
					}
					stop = true;
					yield return new WaitForSeconds(1.5f);
				}else{
					// Same countdown pick as in the pool routine: r2 skips that many eligible
					// entries before one receives the pass.
					int r2 = Random.Range(0,clubCount);
					for(var i = 0;i < Main.ch.Count;i++){
						if(i == no)continue;
						if( Main.ch[i] == null )continue;
						if( Main.chcc[i].isDead || Main.chcc[i].isExit || Main.chcc[i].freeze)continue;
						if( Main.chcc[i].clubNo==5 || Main.chcc[i].taikuNo==5 ){
							if(r2 <= 0){
		          	LookAtNow(i);
	              isCrouch = false;
	              anim.SetTrigger("Kick");
	              Invoke("kick2",0.4f);
								if(Main.English){
									showTalkText("把球\n传给 "+(getLname(i)));
								}else{
									showTalkText(getLname(i)+"にボールをパス");
								}
								yield return new WaitForSeconds(1.5f);
								break;
							}else{
								r2--;
							}
						}
					}
				}

			}else{
				yield return new WaitForSeconds(Random.Range(1.5f,3f)/Main.speed4);
			}
		}
  }

  /// <summary>
  /// Walks to a shoe locker to change shoes, then sets state 12 and newGoalTanomu; type 40 and
  /// above skips all of it and gets state 0.
  /// </summary>
  IEnumerator stateGotoGate() {
    if(type>=40){
    	newGoalTanomu = true;
        state = 0;
		yield break;
	}
    if(type == 0){
		// Both bag steps apply only to type 0 when no differs from playerNo.
		if(myBag==null && no != playerNo){//カバンが無い
			if(Main.English){
				showTalkText("我的包\n丢了!");
			}else{
				showTalkText("カバンが無い！");
			}
		}
		// If Main.chcc[2] holds this bag in either slot, that slot and its isItemHave flag are
		// cleared before the bag goes back on this character's torso, so the bag is not held
		// twice.
		if(holdItem2==null && myBag != null && no != playerNo){//カバンを戻す
			if(Main.chcc[2].holdItem  == myBag){
				Main.chcc[2].holdItem = null;
				Main.chcc[2].isItemHave = -1;
			}
			if(Main.chcc[2].holdItem2 == myBag){
				Main.chcc[2].holdItem2 = null;
				Main.chcc[2].isItemHave2 = -1;
			}
			itemEquipTorso(myBag);
			isItemHave2 = 14;
			holdItem2 = myBag;
		}
    }

	if(shoes == 0){//もし上履きを履いていなければ履く
		// no%8+1 picks locker door 1 to 8; for example no = 11 gives 11%8 = 3 and door 4. The
		// clamp keeps the number at 8 or below.
		int doorNo = no%8+1;
		if(doorNo > 8)doorNo = 8;
		goal = null;
		goalNo = -1;
		GameObject obj2;
		// type 2 sets goalPos to the shop chair and leaves at once with state 12, skipping the
		// shoe change, so shoes stays 0.
		if(type == 2){//売り子さん
			goalPos = GameObject.Find("/School/shopChair").transform.position;
      state = 12;//クラブへ
      newGoalTanomu = true;
			yield break;
		}else if(type == 1||type == 3||type == 4||type == 5){//先生たち
			obj2 = GameObject.Find("/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker (8)/door"+doorNo);
			// The target is half a unit in front of the door, flattened to y = 0.
			goalPos = obj2.transform.position+obj2.transform.forward*0.5f;
			goalPos.y = 0;
		}else{
			obj2 = GameObject.Find("/SCHOOL_ALL/SCHOOL_EQUIP/shoesLocker ("+(getMyClassNo(no)-1)+")/door"+doorNo);
			goalPos = obj2.transform.position+obj2.transform.forward*0.5f;
			goalPos.y = 0;
		}
		if(obj2 == null)Debug.Log("#"+no+"ob is null");
		// Repeats calcPath until isGoal; an isGoal2 stop waits 1 s and tries again.
		while(true){
			calcPath();
      		anim.SetBool("SitDown",false);
            anim.SetBool("SitDown2",false);
			isGoal = isGoal2 = false;
			while(!isGoal && !isGoal2){yield return null;}
			if(isGoal){
				break;
			}else{
				yield return new WaitForSeconds(1f);
			}
		}personalSpace();
		// Opens the door by rotating it -90 degrees about y and shifting it by an offset shared by
		// doors 1 and 5, 2 and 6, 3 and 7, 4 and 8, waits 10/speed4 + 0.5 s, then puts it back at
		// zero position and identity rotation.
		if(type==0){
			LookAtNow(obj2);
			obj2.transform.localRotation = Quaternion.Euler(new Vector3(0f,-90f,0f));
			if(doorNo==1||doorNo==5)obj2.transform.localPosition = new Vector3(0.5f,0f,-0.1f);
			if(doorNo==2||doorNo==6)obj2.transform.localPosition = new Vector3(0.203f,0f,0.196f);
			if(doorNo==3||doorNo==7)obj2.transform.localPosition = new Vector3(-0.13f,0f,0.48f);
			if(doorNo==4||doorNo==8)obj2.transform.localPosition = new Vector3(-0.414f,0f,0.8f);
			yield return new WaitForSeconds(10f/Main.speed4+0.5f);
			obj2.transform.localPosition = Vector3.zero;
			obj2.transform.localRotation = Quaternion.identity;
			if(Main.English){
				showTalkText("我换了 \n鞋");
			}else{
				showTalkText("上履きにチェンジ");
			}
			shoes = 1;
		}
		// Types 1 to 5 run the same door sequence; type 2 never gets here because it left earlier.
		// Other types walk to the locker but keep shoes at 0.
		if(type>=1 && type <= 5){
			LookAtNow(obj2);
			obj2.transform.localRotation = Quaternion.Euler(new Vector3(0f,-90f,0f));
			if(doorNo==1||doorNo==5)obj2.transform.localPosition = new Vector3(0.5f,0f,-0.1f);
			if(doorNo==2||doorNo==6)obj2.transform.localPosition = new Vector3(0.203f,0f,0.196f);
			if(doorNo==3||doorNo==7)obj2.transform.localPosition = new Vector3(-0.13f,0f,0.47f);
			if(doorNo==4||doorNo==8)obj2.transform.localPosition = new Vector3(-0.414f,0f,0.8f);
			yield return new WaitForSeconds(10f/Main.speed4+0.5f);
			obj2.transform.localPosition = Vector3.zero;
			obj2.transform.localRotation = Quaternion.identity;
			if(Main.English){
				showTalkText("我换了 \n鞋");
			}else{
				showTalkText("上履きにチェンジ");
			}
			shoes = 1;
		}
	}
    // Also reached when shoes was already nonzero, so a character already wearing them goes
    // straight to state 12.
    state = 12;//クラブへ
    newGoalTanomu = true;
  }
}
}//namespace
