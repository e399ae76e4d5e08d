/*
 * Runs each character's per-frame logic. Early returns first skip work while loading or paused, on
 * the top menu, for students numbered over the limit and for exited characters. The method then
 * counts down timers and updates needs (urine, power, hungry, o2, mp, emotion), cleans up dead
 * characters and handles drowning, falling, sleep and freeze. Characters react to the player's
 * nowSwing/nowMurder flags, to bodies, nearby zombies, toilets and hunger; each reaction sets
 * `state`, calls newGoal() and usually returns, so at most one reaction starts per frame. Some
 * types hand off to Mob(), Zombie() or Player(). The rest walk path.corners toward goalPos,
 * calling calcPath() again when the goal has moved. State shared between characters lives in the
 * static Main.ch/Main.chcc arrays, indexed by character number `no`.
 */
using UnityEngine;
using System;
using System.Runtime;
using System.Security.Cryptography;
namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// The gates at the top are ordered: each later step assumes main is loaded, the game is
		/// not paused and the character is neither over-limit, exited nor dead. Moving a step above
		/// its gate would run it for characters that are meant to be hidden or frozen.
		/// </summary>
		void Update()
		{
			mInstance = this; // これ必要
			// Until main exists and reports loadComplete, nothing below runs; not even timers
			// count down.
			if(main == null || !main.loadComplete){
				return;
			}

			

			// A type-0 student whose number is above env1.studentMax is stripped every frame: held
			// items are dropped, the bag and kasa are destroyed, the ragdoll is restored if it is
			// physical, and the animator, agent, renderers, balloon and arm band are switched off.
			// A studentMax of -1 turns the limit off. Example: with studentMax 30, student 31 is
			// hidden and student 30 stays active.
			if(type == 0 && main.env1.studentMax != -1 && no > main.env1.studentMax){
				setupNPC2(no,true);
				if(holdItem != null){
					ItemDrop();
					// isItemHave is reset to -1 and holdItem cleared right after ItemDrop, so the
					// drop is not repeated on the next frame.
					isItemHave=-1;
					holdItem=null;
				}

				if(holdItem2 != null){
					ItemDrop2();
					isItemHave2=-1;
					holdItem2=null;
				}

				if(myBag){
					Destroy(myBag);
				}

				// restoreRagDoll only runs while the rigidbody is non-kinematic, that is while the
				// body is being simulated by physics.
				if(rb.isKinematic==false){
					restoreRagDoll(no,true,true);
				}

				if(anim && anim.enabled){
					anim.enabled = false;
				}

				if(agent && agent.enabled){
					agent.enabled = false;
				}

				if(skinRender && skinRender.enabled){
					skinRender.enabled = false;
				}

				if(myHair && myHair.enabled){
					myHair.enabled = false;
				}

				if(myHair2 && myHair2.enabled){
					myHair2.enabled = false;
				}

				if(myHair3 && myHair3.enabled){
					myHair3.enabled = false;
				}

				if(myMegane && myMegane.enabled){
					myMegane.enabled = false;
				}

				if(Baloon && Baloon.active){
					Baloon.SetActive(false);
				}

				if(armBand && armBand.enabled){
					armBand.enabled = false;
				}

				if(kasa != null){
					Destroy(kasa);
				}

				return;
			}

			// While isNoRagDoll is false, the navigation agent is forced off every frame.
			if(isNoRagDoll == false && agent != null && agent.enabled){
				agent.enabled = false;
			}

			// When there is no playerHipmaster, exactly one of these two calls runs each frame:
			// setupNPC(no,true) for an active character, setupNPC(no,false) once it is frozen,
			// asleep or dead.
			if(playerHipmaster == null && freeze == false && sleep == false && isDead == false) {
				setupNPC(no,true);
			}

			if(playerHipmaster == null){
				if(freeze || sleep || isDead){
					setupNPC(no,false);
				}
			}

			// magicFlag stops the rest of Update, including timer countdowns, needs and movement.
			if(magicFlag){
				return;
			}

			// Only for characters that are alive, awake, present and below LOD level 3, the
			// Animator is looked up again each frame while `anim` is null. It comes from the
			// mecanim child first; only numbers 45, 47 and 2 fall back to an Animator on this
			// GameObject.
			if(isDead == false && sleep == false && isExit == false && useLOD < 3){
				if(anim == null && mecanim != null){
					anim = mecanim.GetComponent<Animator>();
				}
				if(no == 45 && anim == null){
					anim = this.GetComponent<Animator>();
				}
				if(no == 47 && anim == null){
					anim = this.GetComponent<Animator>();
				}
				if(no == 2 && anim == null){
					anim = this.GetComponent<Animator>();
				}
			}

			// For the player character, both swings and the krutil are left as soon as the player
			// jumps, dies, sleeps or goes to ragdoll (isNoRagDoll false). Each swing is
			// unparented, its axis is zeroed, its rotation is reset and the player's scale is set
			// back to a uniform `height`.
			if(no == playerNo){
				setupNPC2(no,true);
				if(main.onSwing == true){
					if(isJump==true || isDead == true || isSleep == true || isNoRagDoll == false){
						main.onSwing = false;
						transform.parent = null;
						main.swing_axis = 0;
						main.swing.transform.localRotation = Quaternion.EulerAngles(0,0,0);
						// The `* 1.0f` leaves the value unchanged; the scale becomes
						// (height,height,height).
						transform.localScale = new Vector3(height,height,height) * 1.0f;
					}
				}

				if(main.onSwing2 == true){
					if(isJump==true || isDead == true || isSleep == true || isNoRagDoll == false){
						main.onSwing2 = false;
						transform.parent = null;
						main.swing_axis2 = 0;
						main.swing2.transform.localRotation = Quaternion.EulerAngles(0,0,0);
						transform.localScale = new Vector3(height,height,height) * 1.0f;

					}
				}

				if(isJump==true || isDead == true || isSleep == true || isNoRagDoll == false){
					// The parent is cleared before getoffNearHuman so the character is already
					// detached from the krutil when it is placed.
					if(main.inKrutil == true){
						transform.parent = null;
						main.inKrutil = false;
						getoffNearHuman(main.krutil);
					}
				}
			}

			// On the top menu only the player updates its balloon, and types 50 and up stop here;
			// other NPCs carry on to the checks below.
			if(Main.isTopMenu){
				if(no == playerNo){
					BaloonUpdate ();
					return;
				}else if (type >= 50){
					return;
				}
			}

			if(main.loadComplete3 == false){
				return;
				}
			// While paused, the animator's speed parameter is zeroed so walk cycles freeze instead
			// of playing in place.
			if(Main.pause && anim){
				anim.SetFloat("speed",0);

				return;
				}

			if(Main.pause){
				return;
				}

			if(main.loadComplete == false){
				return;
			}

			// A dead player keeps calling GameOver2 on every frame until something outside this
			// method changes state.
			if(no == playerNo && isDead){
				BaloonUpdate ();
				GameOver2 ();
				return;
			}
			// Exited characters get the same teardown as over-limit students, but for any type.
			// This check runs after the pause and load gates, so an exit taken while paused is
			// handled after unpausing.
			if(isExit){
				setupNPC2(no,true);
				if(holdItem != null){
					ItemDrop();
					isItemHave=-1;
					holdItem=null;
				}

				if(holdItem2 != null){
					ItemDrop2();
					isItemHave2=-1;
					holdItem2=null;
				}

				if(myBag){
					Destroy(myBag);
				}

				if(rb.isKinematic==false){
					restoreRagDoll(no,true,true);
				}

				if(anim && anim.enabled){
					anim.enabled = false;
				}

				if(agent && agent.enabled){
					agent.enabled = false;
				}

				if(skinRender && skinRender.enabled){
					skinRender.enabled = false;
				}

				if(myHair && myHair.enabled){
					myHair.enabled = false;
				}

				if(myHair2 && myHair2.enabled){
					myHair2.enabled = false;
				}

				if(myHair3 && myHair3.enabled){
					myHair3.enabled = false;
				}

				if(myMegane && myMegane.enabled){
					myMegane.enabled = false;
				}

				if(Baloon && Baloon.active){
					Baloon.SetActive(false);
				}

				if(armBand && armBand.enabled){
					armBand.enabled = false;
				}

				if(kasa != null){
					Destroy(kasa);
				}

				return;
				}
			
			// Hair and glasses setup for sex-0 characters with type below 45 is retried every
			// frame until at least one of myHair or myHair2 has been assigned.
			if(myHair == null && myHair2 == null && sex == 0 && type < 45 && useLOD < 3){
				myHairMeganeSetup();
			}

			// Each countdown only subtracts while it is still at or above zero, so an expired
			// timer sits just below zero until some code sets it again; the `<= 0` checks below
			// rely on this.
			if(timerFast >= 0) timerFast -= Time.deltaTime;
			if(timerFast2 >= 0) timerFast2 -= Time.deltaTime;
			if(timer3 >= 0) timer3 -= Time.deltaTime;
			if(pointTimer >= 0) pointTimer -= Time.deltaTime;

			// Dead characters clear their speech, break links to others, switch off animation and
			// navigation, and then only manage visibility before returning.
			if(isDead){
				showTalkText("");
				
				// targetedTeacher is dropped once the character it points to is dead as well.
				if (targetedTeacher != -1 && Main.chcc [targetedTeacher].isDead) {
					targetedTeacher = -1;
				}
				
				// The lover link is mutual: the other side is cleared only if it still points back
				// to this character, and then this side is reset to -1.
				if(lover >= 0){
					if(Main.chcc[lover].lover == no) Main.chcc[lover].lover = -1;
					lover = -1;
				}
				
				// Types 50 and 54 are removed once ztimer goes negative. The player first lets go
				// if it is dragging this body, then coroutines stop, the GameObject is destroyed
				// and both Main.ch[no] and Main.chcc[no] become null. Loops over these arrays must
				// therefore skip null entries.
				if(type==50 || type == 54){
					
					if(ztimer < 0.0f){
						if(Main.chcc[playerNo].isDrag==no){
							Main.chcc[playerNo].dragDisConnect(isDrag);
							Main.chcc[playerNo].isDrag = -1;
						}
						
						StopAllCoroutines();
						Destroy(this.gameObject);
						Main.ch[no] = null;
						Main.chcc[no] = null;
						return;
					}else ztimer -= Time.deltaTime;
				}
				
				if(anim && anim.enabled){
					anim.enabled = false;
				}
				
				if(agent && agent.enabled){
					agent.enabled = false;
				}
				
				if(kasa != null){
					Destroy(kasa);
				}
				
				// Bodies that are not being rendered and are farther than 20 units from the camera
				// have every renderer switched off. Otherwise the renderers come back on, with the
				// arm band only when isArmBand is set. Both branches return, so a dead character
				// does nothing more this frame.
				if(isRendere == false && distCamera > 20.0f){
					if(skinRender && skinRender.enabled){
						skinRender.enabled = false;
					}
					
					if(myHair && myHair.enabled){
						myHair.enabled = false;
					}
					
					if(myHair2 && myHair2.enabled){
						myHair2.enabled = false;
					}

					if(myHair3 && myHair3.enabled){
						myHair3.enabled = false;
					}
					
					if(myMegane && myMegane.enabled){
						myMegane.enabled = false;
					}
					
					if(Baloon && Baloon.active){
						Baloon.SetActive(false);
					}
					
					if(armBand && armBand.enabled){
						armBand.enabled = false;
					}
					
					return;
				}else{
					if(skinRender && skinRender.enabled==false){
						skinRender.enabled = true;
					}
					
					if(myHair && myHair.enabled==false){
						myHair.enabled = true;
					}
					
					if(myHair2 && myHair2.enabled==false){
						myHair2.enabled = true;
					}

					if(myHair3 && myHair3.enabled==false){
						myHair3.enabled = true;
					}
					
					if(myMegane && myMegane.enabled==false){
						myMegane.enabled = true;
					}
					
					if(Baloon && !Baloon.active){
						Baloon.SetActive(true);
					}
					
					if(isArmBand && armBand && armBand.enabled==false){
						armBand.enabled = true;
					}
				}
				return;
				}
			

			// Once ballonTalkTimer runs out, the bubble is cleared on every later frame until the
			// timer is set again.
			if(ballonTalkTimer >= 0){
				ballonTalkTimer -= Time.deltaTime;
			}else{
				showTalkText("");
			}

			// Once talkTimer runs out, stopTaklingEachOther is called on every later frame.
			if(talkTimer >= 0){
				talkTimer -= Time.deltaTime;
			}else{
				stopTaklingEachOther();
			}

			// While env1.greenTimer is positive, kissTimer runs down twice as fast; timer2 below
			// follows the same rule.
			if(main.env1.greenTimer > 0){
				if(kissTimer >= 0) kissTimer -= Time.deltaTime * 2;
			}else{
				if(kissTimer >= 0) kissTimer -= Time.deltaTime;
			}

			// Only the player owns gameMessage; it is cleared once mesTimer goes negative.
			if(no == playerNo && gameMessage != null){
				if(mesTimer >= 0) mesTimer -= Time.deltaTime;
				if(mesTimer < 0) showMessage("");
			}

			CacheUpdate();

			// distCamera is refreshed after CacheUpdate and is read by the thinking interval, the
			// culling and the look/information throttles below.
			distCamera = Vector3.Distance(cameraTransform.position,this.transform.position);

			// NPC thinking also runs for the player while Main.Auto is on. The heavier checks only
			// run when timer5 has expired, and timer5 is then reset from the camera distance.
			if(no != playerNo || Main.Auto){
			if(freeze==false && sleep==false && isDead==false){
				// The agent is switched off whenever this block runs; it is switched back on only
				// by the checks at the end of the timer5 branch.
				if(agent && agent.enabled) agent.enabled = false;
				if(timer5 >= 0) timer5 -= Time.deltaTime;
				else {
						if(no != playerNo && type == 0){
							// The Sanity animator flag is cleared for NPC students with no
							// tempItem, and for the player when its right hand is empty.
							if(tempItem == null && anim != null && anim.GetBool("Sanity") == true){
								anim.SetBool("Sanity",false);
							}
						}

						if(no == playerNo && holdItem == null && anim != null && anim.GetBool("Sanity") == true){
							anim.SetBool("Sanity",false);
						}

				// A lover whose reputation value drops to zero or below is dropped, using the same
				// mutual clear as on death.
				if(lover >= 0){
					if(reputation[lover] <= 0) {
						if(Main.chcc[lover].lover == no) Main.chcc[lover].lover = -1;
						lover = -1;
					}
				}

				// The two sex branches are the same: a type-0 student other than number 2, in
				// state 7 or 0, who is not in uniform while datetime is in [25200, 28800), is put
				// into uniform.
				if(no != 2 && (state == 7 || state == 0)){
					if(sex == 0 && type == 0 && main.datetime >= 25200 && main.datetime < 28800 && isUniform(no) == false){
						setSchoolUniform();
					}
					if(sex == 1 && type == 0 && main.datetime >= 25200 && main.datetime < 28800 && isUniform(no) == false){
						setSchoolUniform();
					}
				}
				stateCheckUpdate();

				// Club activity starts for type-0 students in state 0 while datetime is in [52200,
				// 64800). Each clubNo maps to one state, and some clubs also need a specific
				// cosNo, which differs by sex. Example: sex 1, clubNo 4, cosNo 2 gives state 25;
				// with cosNo 3 the state stays 0. Since clubNo has one value, at most one line
				// matches.
				if(type==0 && main.datetime >= 52200 && main.datetime < 64800 && clubNo > 0 && state == 0){
					if(sex == 0){
						if(clubNo == 1 && cosNo == 5) {state = 9; newGoal();}
						if(clubNo == 2 && cosNo == 3) {state = 10; newGoal();}
						if(clubNo == 3) {state = 23; newGoal();}
						if(clubNo == 4 && cosNo == 11) {state = 25; newGoal();}
						if(clubNo == 5 && cosNo == 5) {state = 29; newGoal();}
						if(clubNo == 6) {state = 46; newGoal();}
						if(clubNo == 7) {state = 43; newGoal();}
						if(clubNo == 8) {state = 45; newGoal();}
						if(clubNo == 9 && cosNo == 5) {state = 44; newGoal();}
					}else{
						if(clubNo == 1 && cosNo == 2) {state = 9; newGoal();}
						if(clubNo == 2 && cosNo == 1) {state = 10; newGoal();}
						if(clubNo == 3) {state = 23; newGoal();}
						if(clubNo == 4 && cosNo == 2) {state = 25; newGoal();}
						if(clubNo == 5 && cosNo == 2) {state = 29; newGoal();}
						if(clubNo == 6) {state = 46; newGoal();}
						if(clubNo == 7) {state = 43; newGoal();}
						if(clubNo == 8) {state = 45; newGoal();}
						if(clubNo == 9 && cosNo == 2) {state = 44; newGoal();}
					}
				}

				// Types up to 5 with shoes set to 1 and in state 0 switch to state 8 when datetime
				// is 64800 or later, or earlier than 21600. The return skips the timer5 reset
				// below, so the next frame thinks again at once.
				if(type <= 5){
					if(main.datetime >= 64800 || main.datetime < 21600){
						/* 特殊生徒でない*/
						if(state == 0 && shoes == 1){
							state = 8;
							newGoal();
							
							return;
							}
						}
					}

				// Nearer characters think more often. Example: distCamera 8 gives a 0.5 s
				// interval; distCamera 25 gives 5 s.
				if(distCamera < 4.0f) timer5 = 0.1f;
				else if(distCamera < 6.0f) timer5 = 0.2f;
				else if(distCamera < 10.0f) timer5 = 0.5f;
				else if(distCamera < 15.0f) timer5 = 1.3f;
				else if(distCamera < 20.0f) timer5 = 2.0f;
				else timer5 = 5.0f;

				// The agent is switched on only if the character is on the nav mesh, not
				// ragdolled, not jumping or sitting, not on a slope (isSakamichi), kinematic, not
				// playing SitDown and not already at its goal. The general case also needs
				// isRendere; types 45 and 47 are enabled even when not rendered.
				if(isNoNavMesh == false && isNoRagDoll && isJump == false && isJump2 == false && isSitdown == false && useLOD < 3){
                                            if(isSakamichi==false && agent && isRendere && !agent.enabled && rb.isKinematic == true && !isAnime("SitDown") && !isGoal){
						/* 3Dナビ使用 */
						agent.enabled = true;
						agent.updatePosition = true;
						agent.updateRotation = true;
					}

                                            if(type==45 && isSakamichi==false && agent && !agent.enabled && rb.isKinematic == true && !isAnime("SitDown") && !isGoal){
						/* 3Dナビ使用 */
						agent.enabled = true;
						agent.updatePosition = true;
						agent.updateRotation = true;
					}

                                            if(type==47 && isSakamichi==false && agent && !agent.enabled && rb.isKinematic == true && !isAnime("SitDown") && !isGoal){
						/* 3Dナビ使用 */
						agent.enabled = true;
						agent.updatePosition = true;
						agent.updateRotation = true;
					}
					}
					}
				}
			}

			// `timer` throttles the goal-moved path checks near the end of Update.
			if(timer >= 0) timer -= Time.deltaTime;

			// When timer2 expires, lastCommunicateNo is forgotten; an expired timer2 also allows
			// talkNearest further down.
			if(main.env1.greenTimer > 0){
				if(timer2 >= 0) timer2 -= Time.deltaTime * 2;
				if(timer2 <= 0) {
					lastCommunicateNo = -1;
				}
			}else{
				if(timer2 >= 0) timer2 -= Time.deltaTime;
				if(timer2 <= 0) {
					lastCommunicateNo = -1;
				}
			}

			// nowMurder and nowSwing stay set until timer4 runs out. Other characters read them
			// from the player's entry in Main.chcc, so this is how long a witness can still notice
			// the act.
			if(timer4 >= 0) timer4 -= Time.deltaTime;
			else {
				if(nowMurder){
					nowMurder = false;
				}

				if(nowSwing){
					nowSwing = false;
				}
			}

			// When the cooking timer crosses zero, which happens once thanks to the `> 0` guard,
			// the sound and gas stop and main.cookingFood goes into the right hand. If the right
			// hand is busy, its item moves to the torso; if both hands are busy, the right-hand
			// item is dropped. cookingFood is then cleared.
			if(timer6 > 0) {
				timer6 -= Time.deltaTime;
				if(timer6 <= 0){
					stopSound();
					main.gas.Stop();
					if(holdItem == null){
                            holdItem = main.cookingFood;
                            itemEquipRightHand(holdItem);
					}else if(holdItem2 == null){
                            holdItem2 = holdItem;
                            itemEquipTorso(holdItem2);
                            holdItem = main.cookingFood;
                            itemEquipRightHand(holdItem);

					}else{
						ItemDrop();
						// holdItem is set to null and then overwritten at once with the cooked
						// food.
						holdItem = null;
						holdItem = main.cookingFood;
                            itemEquipRightHand(holdItem);
					}
					main.cookingFood = null;
				}
			}
			// Outside states 13 and 24: urine +0.02/s, power +0.1/s, hungry +0.006/s. In those
			// states urine stops and hunger rises at 0.008/s. Urine and power only change for
			// types below 50. Example: at 0.02/s urine rises from 0 to 80 in 4000 s.
			if(state != 13 && state != 24){
				if(type < 50) urine += Time.deltaTime * 0.02f;
				if(type < 50) power += Time.deltaTime * 0.1f;
				hungry += Time.deltaTime * 0.006f;
			}else{
				if(type < 50) power += Time.deltaTime * 0.1f;
				hungry += Time.deltaTime * 0.008f;
			}

			// Types 2, 47 and 41 never get hungry, because hunger is zeroed every frame.
			if(type == 2) hungry = 0;
			if(type == 47) hungry = 0;
			if(type == 41) hungry = 0;

			// While alive, o2 refills at 10/s. Drowning below takes 15/s, so the net loss is 5/s:
			// from 100 it reaches 0 in 20 s.
			if(isDead == false) o2 += 10.0f * Time.deltaTime;

			// Drowning applies in water when the character is crouching, or is being dragged or
			// carried by the player. Beyond z -210 it applies when the character is low enough: y
			// ≤ -0.70 if dragged, y ≤ -1.0 if crouching, or y ≤ -1.972 in any case. The speech
			// lines get more urgent as o2 falls below 40, 30 and 10.
			if(
				(inWater && (isCrouch==true || Main.chcc[playerNo].isDrag2 == no || Main.chcc[playerNo].isDakko == no))
				||
				(this.transform.position.z < -210 &&
				 this.transform.position.y <= -0.70f && Main.chcc[playerNo].isDrag2 == no || 
				 (this.transform.position.z < -210 &&this.transform.position.y <= -1.972f)
				 || (this.transform.position.z < -210 == true && isCrouch == true && this.transform.position.y <= -1.0f))){

					if(Main.English){
						if(o2 < 10.0f) showTalkText("(帮帮我!)");
						else if(o2 < 30.0f) showTalkText("(我不 能\n呼吸了)");
						else if(o2 < 40.0f) showTalkText("(I can't breathe!)");
					}else{
						if(o2 < 10.0f) showTalkText("(助けて)");
						else if(o2 < 30.0f) showTalkText("(息ができない)");
						else if(o2 < 40.0f) showTalkText("(首が伸ばせない!)");
					}
						o2 -= Time.deltaTime * 15.0f;
				}

			// o2 is clamped to [0,100]. At zero the character is killed without blood; for the
			// player this means game over, and for an NPC it adds one to humanKillerCount unless
			// main.isZombie is set.
			if(o2 >= 100.0f) o2 = 100.0f;
			if(o2 <= 0.0f){
				o2 = 0.0f;
				noBloodkill(this.transform.forward,10.0f,0.0f);
				if(no == playerNo){
					Main.isGameOver = true;
					GameOver0();
				}else{
					if(main.isZombie == false){
						Main.humanKillerCount ++;
					}
				}
			}
			// mp regenerates at 0.3 × magicLevel per second, so a magicLevel of 0 gives no
			// regeneration. The clamps after this keep power and hungry in [0,100], cap mp and
			// urine at 100, and keep emotion in [-100,100].
			if(type < 50) mp += Time.deltaTime * 0.3f * magicLevel;
			if(mp >= 100.0f) mp = 100.0f;
			if(power >= 100.0f) power = 100.0f;
			if(power < 0.0f) power = 0.0f;
			if(hungry >= 100.0f) hungry = 100.0f;
			if(hungry < 0.0f) hungry = 0.0f;
			if(urine >= 100.0f) urine = 100.0f;
			if(emotion > 100) emotion = 100;
			if(emotion < -100) emotion = -100;

			/* 眠ってる時間が終了したら起きる*/
			if(sleep && sleepTimer > 0){
				// Once sleepTimer reaches zero, a sleeping character that is alive and present
				// wakes: the ragdoll is restored, NPC setup runs again, it says a line and
				// returns.
				sleepTimer -= Time.deltaTime;
				}
			if(sleep && sleepTimer <= 0){
				if(isDead==false && isExit==false){
					restoreRagDoll(no,true,true);
					setupNPC(no,true);
					sleep = false;
					if(Main.English) showTalkText("我睡得很好.");
					else showTalkText("よく寝た");
					return;
				}
			}

			// Frozen or sleeping characters only look around, refresh information and check for a
			// landing, then return.
			if(freeze || sleep){
				
				// While character 2 is carrying this one (isDakko) and it is not the player, it
				// scans the others. Within 1.5 units the nearest becomes targetNo; a farther one
				// can become the look target only if a linecast from head to head on layer mask 1
				// is clear. Both share minDist, so a close match blocks a farther look target
				// found later.
				if(no == Main.chcc[2].isDakko && no != playerNo){
					float minDist = 999;
					int target3 = -1;
                    for (int i = 0; i < Main.ch.Count; i++)
					{
						if(i != 2 && no != i && Main.ch[i] != null){
							Character ch2 = Main.chcc[i];
							if(ch2.isExit == false){
								float tDist = getDistance(i);
								float tDot = this.getDot(i);
								if(tDist <= 3 || tDot >= -0.2f){
									if(tDist <= 0.2f || tDist >= 3 || tDot >= -0.4f){
										if(tDist < minDist && tDist < 1.5f){
											minDist = tDist;
											targetNo = i;
										}else if(tDist < minDist && playerHead && Physics.Linecast(playerHead.transform.position,ch2.playerHead.transform.position,out hit,1) == false){
											minDist = tDist;
											target3 = i;
										}
									}
								}
							}
						}
					}
					// lookWeight and lookCount restart only when the look target actually changes.
					if(target3 != -1 &&  lookTarget != target3){
						lookTarget = target3;
						lookWeight = 0;
						lookCount = 0;
					}
				}

				// informationUpdate runs at most every 0.6 s, and only for rendered characters of
				// any type other than 50 that are within 10 units of the camera.
				if(type != 50 && timerFast <= 0 && distCamera < 10.0f && isRendere){
					timerFast = 0.6f;
					informationUpdate();
				}
				
				ax = ay = 0;
				if(anim && anim.enabled)anim.SetFloat("speed",0);

				if(sleep){
					showTalkText("ZZzzz");
				}

				// Landing check: the body is physical, not being dragged by the player, alive, its
				// vertical speed is in [0, 0.05], and a 0.6-unit ray from 0.5 above hits layer
				// mask 1. Fall height is dropPositionY minus the current y, and dropPositionY is
				// reset to 0 after. Damage is applied only for falls of 2 or more, and only when
				// main.caniOS() is true. Example: a 3.5-unit fall gives (int)3.5 × 4 = 12.
				if(magicFlag==false && rb && rb.isKinematic==false && Main.chcc[playerNo].isDrag2 != no && isDead==false && rb.velocity.y >= 0 && rb.velocity.y <= 0.05f && Physics.Raycast(this.transform.position + Vector3.up * 0.5f,Vector3.down,out hit,0.6f,1) == true){
					float dist = dropPositionY - this.transform.position.y;
					dropPositionY = 0;
					if(dist >= 2 || sleep == false){
						if(dist >= 2){
							if(main.caniOS()) getDamage2(no,"Spine",this.transform.position,Vector3.up,13.0f,((int)dist) * 4);
						}
					}

					// Only a character that is awake gets up: the ragdoll is restored, freeze is
					// cleared, the damage animation plays and state goes to 0. Setting timer5 to
					// -1 makes it think again on the next frame.
					if(isDead==false && sleep == false){
					restoreRagDoll(no,true,true);
					timer5 = -1;
					freeze = false;
					anim.SetTrigger("damage");
					state = 0;
					newGoal();
					}

				}
				return;
				}else{
					// Only the first of these that holds takes emotion away at 0.05/s: hungry
					// above 70, power below 20, urine above 79.
					if(hungry > 70){
						emotion -= Time.deltaTime * 0.05f;
					}else if(power < 20){
						emotion -= Time.deltaTime * 0.05f;
					}else if(urine > 79){
						emotion -= Time.deltaTime * 0.05f;
					}
				}
			/*動物、犬*/
			if(anim == null) return;
			// Types 40 and 41 run Mob() in place of all the logic below.
			if(type >= 40 && type <= 41){
				Mob();
				return;
			}
			// Types 50 and up run Zombie() unless they are the player with Main.Auto off.
			if(type >= 50){
				if(no != playerNo || (no == playerNo && Main.Auto == true)){
					Zombie();
					return;
					}
				}
			if(anim)anim.SetBool("Zombie",false);
			// Without Auto, the player only runs Player(). With Auto on, Player() runs and then
			// the NPC logic below also runs, unless setupWindow is open or wait is set.
			if(no == playerNo){
				if(Main.Auto == false){
					Player();
					return;
					}else{
						if(Main.Auto) Player();
					}
					if(setupWindow)return;
					if(wait){
						ax = ay = 0;
						if(anim && anim.enabled) anim.SetFloat("speed",0);
						return;
						}
				}
			if(skinRender && no != playerNo)LOD();
			// flag means this character saw the player swing, within lookable range 12. flag2
			// means it saw a murder: a character aiming a weapon notices one within 20 units
			// whether or not it can see it, others need lookable range 15. A murder sighting
			// overrides a swing sighting, and main.isZombie turns both off.
			bool flag = Main.chcc[playerNo].nowSwing;
			if(flag && lookable(playerNo,12) == false) flag = false;
			bool flag2 = Main.chcc[playerNo].nowMurder;
			if(flag2){
				if(isAimWeapon()){
					if(getDistance(playerNo) > 20){
						flag2 = false;
					}
				}else{
					if(lookable(playerNo,15) == false) flag2 = false;
				}
			}
			if(flag2) flag = false;

			if(main.isZombie){
				flag = flag2 = false;
			}

			// A player who is on a vehicle and moving faster than 1.5 within 1.3 units makes this
			// character flee (state 2) and lowers reputation by 10.
			if(Main.chcc[playerNo].isMobile && state != 2 && Main.chcc[playerNo].speed > 1.5f && getDistance(playerNo) < 1.3f){
				targetNo = playerNo;
				if(Main.English) showTalkText("小心!");
				else showTalkText("あぶない");
                setReputation2(no, playerNo, -10.0f);
                state = 2;
				newGoal();
				return;
			}
			// Types 40–41, 47 and 49 flee after seeing a murder or the current murderNo, unless
			// they are already in state 1, 2 or 4; this also resets humanKillerCount to 0.
			if(state != 2 && state != 1 && state != 4){
				if(type >= 40 && type <= 41 || type == 47 || type == 49){
					if(flag2 || lookable(murderNo,15) == true){
						Main.humanKillerCount = 0;


						if(Main.English) showTalkText("嗷，天呐!");
						else showTalkText("きゃー");
						state = 2;
						newGoal();
						return;
					}
				}
			}
			// Type-0 students outside clubs 110 and 100 switch to state 1 with the player as
			// murderNo and goal. deadNo is only taken from the nearest body when an actual murder
			// was seen. The Japanese message to character 2 is also only sent in that case.
			if(state != 1 && state != 4){
				if(type == 0 && clubNo != 110 && clubNo != 100 && (flag2 || lookable(murderNo,15) == true)){
					Main.humanKillerCount = 0;



					if(Main.English){
						showTalkText("嗷，天呐!\n我要去\n告诉老师");
						Main.chcc[2].showMessage("这事情被 " + getName(no) + "看到了(#"+(no+1)+")");
					}
					else{
						if(sex == 0) showTalkText("きゃー\n先生に伝えないと");
						else showTalkText("うわ\n先生に言わないと");
						if(flag2)
						Main.chcc[2].showMessage(getName(no) + "(#"+(no+1)+")に見られた");
					}
					if(flag2){
						deadNo = GetNearestHumanDead();
					}
					murderNo = playerNo;
					goal = Main.ch[murderNo];
					state = 1;
					newGoal();
					return;
				}
				}
			// Teachers and clubs 110/100 switch to state 4 with captureReason 0. There is no
			// return here, so the later checks in this frame still run.
			if(state != 4){
				if(isTeacher(type) || clubNo == 110 || clubNo == 100){
					if(flag2 || lookable(murderNo,15) == true){
						Main.humanKillerCount = 0;
						if(Main.English){
							showTalkText("你在做什么?");
							Main.chcc[2].showMessage("这事情被 " + getName(no) + "看到了(#"+(no+1)+")");
						}
						else {
							showTalkText("なにやってるの！？");
							if(flag2)
							Main.chcc[2].showMessage(getName(no) + "(#"+(no+1)+")に見られた");
						}
						murderNo = playerNo;
						goal = Main.ch[murderNo];
						goalNo = playerNo;
						captureReason = 0;
						state = 4;
						newGoal();
						}
					}
				}
			// A swing seen by a teacher-like character with no murderNo yet lowers reputation by
			// 10 and starts state 4 with captureReason 3.
			if(state != 4 && (isTeacher(type) || clubNo == 110 || clubNo == 100) && flag && flag2 == false && murderNo < 0){
				targetNo = playerNo;
				if(Main.English) {
					showTalkText("当心!");
					Main.chcc[2].showMessage("这事情被 " + getName(no) + "看到了(#"+(no+1)+")");
				}
				else{
					if(sex == 0) showTalkText("あぶないでしょ");
					else showTalkText("あぶないだろ");
					Main.chcc[2].showMessage(getName(no) + "(#"+(no+1)+")に見られました");
				}
                setReputation(no, playerNo, -10.0f);
                murderNo = playerNo;
				goal = Main.ch[murderNo];
				goalNo = playerNo;
				captureReason = 3;
				state = 4;
				newGoal();
			}
			// Other witnesses of a swing simply flee (state 2).
			if(state != 4 && state != 2 && (type==0 && clubNo != 110 && clubNo != 100 || type >= 40 && type <= 41 ||type == 47 || type == 49) && flag && flag2 == false){
				targetNo = playerNo;
				if(Main.English) showTalkText("小心!");
				else showTalkText("あぶない");
				state = 2;
				newGoal();
				return;
			}
			// Types 48 and 46 also need the player within lookable range 5 before they switch to
			// state 4 with captureReason 3.
			if(state != 4 && (type == 48 || type == 46) && flag && flag2 == false && murderNo < 0 && lookable(playerNo,5)){
				targetNo = playerNo;
				if(Main.English) {
					showTalkText("当心!");
					Main.chcc[2].showMessage("这被 " + getName(no) + "看到了(#"+(no+1)+")");
				}
				else {
					showTalkText("なんだお前？");
					Main.chcc[2].showMessage(getName(no) + "(#"+(no+1)+")に見られました");
				}
				murderNo = playerNo;
				goal = Main.ch[murderNo];
				goalNo = playerNo;
				captureReason = 3;
				state = 4;
				newGoal();
			}

			BaloonUpdate();

			// The toilet and dressing-area checks run at most once per second.
			if(timerFast2 <= 0){
				timerFast2 = 1.0f;
				if((sex==1 && inMensToilet) || (sex==0 && inWomensToilet)){
					if(state != 2 && state != 1 && state != 4 && state != 3){
						for (int i = 0; i < Main.ch.Count; i++)
						{
							// Only a sex-0 character in the women's toilet matches here, when it
							// sees a living sex-1 character of type below 50 there within range 5.
							// If that is character 2 and this one is a teacher, state 4 starts
							// with captureReason 2; otherwise it flees. The first match ends the
							// loop.
							if(i != no && Main.chcc[i] != null && Main.chcc[i].isDead==false && Main.chcc[i].isExit == false && Main.chcc[i].type < 50 && sex==0 && Main.chcc[i].sex==1 && inWomensToilet && Main.chcc[i].inWomensToilet && lookable(i,5)){
								anim.SetTrigger("Surprised");
								LookAtNow(i);
								if(Main.English){
									if(Main.chcc[2].sex == 1 && state == 20){
										showTalkText("我感到惭愧.");
									}else{
										showTalkText(" 出去!");
									}
								}else{
									if(Main.chcc[2].sex == 1 && state == 20){
										showTalkText("入っちゃだめ");
									}else{
										showTalkText("きゃー\n男子がいる");
									}
								}
								if(i == 2 && isTeacher(type)){
									reportNo = 2;
									murderNo = 2;
									deadNo = -1;
									captureReason = 2;
									state = 4;
									goal = null;
									goalNo = 2;
									newGoal();
								}else{
									state = 2;
									newGoal();
								}
								break;
							}
						}
					}
				}

				// Same reaction for the dressing area, but with captureReason 5 when a teacher
				// catches character 2.
				if(sex==0 && inDressingArea && state != 2 && state != 1 && state != 4 && state != 3){
					for (int i = 0; i < Main.ch.Count; i++)
					{
							if(i != no && Main.chcc[i] != null && Main.chcc[i].isDead==false && Main.chcc[i].isExit == false && Main.chcc[i].type < 50 && Main.chcc[i].sex==1 && Main.chcc[i].inDressingArea && lookable(i,5)){
						anim.SetTrigger("Surprised");
						LookAtNow(i);
							if(Main.English){
									if(Main.chcc[2].sex == 1 && state == 20){
										showTalkText("我感到羞愧.");
									}else{
									showTalkText("出去!");
									}
							}else{
									if(Main.chcc[2].sex == 1 && state == 20){
										showTalkText("入っちゃだめ");
									}else{
							showTalkText("きゃー\n男子がいる");
									}
							}
						if(i == 2 && isTeacher(type)){
							reportNo = 2;
							murderNo = 2;
							deadNo = -1;
							captureReason = 5;
							state = 4;
							goal = null;
							goalNo = 2;
							newGoal();
						}else{
							state = 2;
							newGoal();
						}
						break;
						}
					}
				}
			}

			// Work in this block runs on the timerFast period, not every frame.
			if(timerFast <= 0){

				if(anim == null && mecanim != null){
					// The animator is only taken from the mecanim child when that child has one of
					// these names; the Zombie flag is set to match this character's type.
					if(mecanim.name == "f02_h_noRag" || mecanim.name == "f05_h_noRag" || mecanim.name == "m01_h_noRag" || mecanim.name == "furyo_norag" || mecanim.name == "Reimu_norag" || mecanim.name == "ZomOyaji_noRag" || mecanim.name == "zgirl_noRag" || mecanim.name == "zomOyaji"){
						anim = mecanim.GetComponent<Animator>();
						if(anim){
						if(type >= 50){
							anim.SetBool("Zombie",true);
						}else{
							anim.SetBool("Zombie",false);
						}
						}

					}
				}

				updateKasa();
				setupNPC2(no,true);
				updateMurderNo();

				// Missions 12, 13 and 14 are completed when humanKillerCount reaches 1, 5 and 30.
				if(Main.humanKillerCount >= 1){
					main.SetMissionComplete(12);
				}

				if(Main.humanKillerCount >= 5){
					main.SetMissionComplete(13);
				}

				if(Main.humanKillerCount >= 30){
					main.SetMissionComplete(14);
				}

				// The heart effect plays while LoveMax is at least 100 toward a visible other
				// character. It stops when love drops, LoveMaxNo becomes negative, zombie mode is
				// on, or that character is out of lookable range 6.
				if(isHeartMoving == false && LoveMax >= 100 && LoveMaxNo >= 0 && no != LoveMaxNo && heart != null && lookable(LoveMaxNo,6)){
					heart.Play();
					isHeartMoving = true;
				}
				if(isHeartMoving == true && heart != null){
					if(LoveMax < 100 || LoveMaxNo < 0 || main.isZombie == true) {
						heart.Stop();
						isHeartMoving = false;
					}
				}
				if(isHeartMoving == true && heart != null && lookable(LoveMaxNo,6) == false) {
					heart.Stop();
					isHeartMoving = false;
				}
				lookableNearestNo= GetNearest();

					// NPCs within 15 units of the camera turn to look at the nearest character
					// found by GetNearest().
					if(no != playerNo && distCamera < 15.0f){
						LookNearestCharacter();
					}

				/* 倒れてる人*/
				if(distCamera < 10.0f && isRendere){
				informationUpdate();
				}
			}

			// The first timerFast block does not reset timerFast, so this block runs in the same
			// frame and sets the next interval: 0.4 + no/500 s when rendered, 0.8 + no/500
			// otherwise. Example: no 50 rendered gives 0.5 s; each number gets a slightly
			// different period.
			if(timerFast <= 0){

				if(isRendere) timerFast = 0.4f + no / 500f;
				else timerFast = 0.8f + no / 500f;

				// A toilet reservation is released once its holder is not in state 18 and is 1.5
				// or more units from that toilet.
				if(Main.Toilet01 == no && state != 18){
					if(Vector3.Distance(this.transform.position,Main.Toilet01Pos.transform.position) >= 1.5f){
						Main.Toilet01 = -1;
					}
				}

				if(Main.Toilet02 == no && state != 18){
					if(Vector3.Distance(this.transform.position,Main.Toilet02Pos.transform.position) >= 1.5f){
						Main.Toilet02 = -1;
					}
					}

						// This local deadNo hides the field of the same name; `this.deadNo` below
						// refers to the field. Bodies and zombies only count if they are within
						// lookable range 15.
						int deadNo = GetNearestHumanDead();
						if(deadNo != -1 && !lookable(deadNo,15)) deadNo = -1;
						/* ゾンビを見つけたら交戦開始!!*/
						int target2 = GetNearestZombie();
						if(target2 != -1 && !lookable(target2,15))target2 = -1;
						/* ゾンビが見える */

						if(type == 47 && target2 != -1 && Main.chcc[target2].type >= 51 && state != 28){
							targetNo = target2;
							if(Main.English) showTalkText("僵尸!");
							else showTalkText("ゾンビだ");
							state = 28;
							newGoal();
							return;
						}

						if(target2 != -1 && type == 45 && state != 28){
							targetNo = target2;
							if(Main.English) showTalkText("僵尸!");
							else showTalkText("ゾンビだ");
							state = 28;
							newGoal();
							return;
						}

						if(target2 != -1 && type < 50 && state != 28 && holdItem && isAimWeapon()){
							targetNo = target2;
							if(Main.English) showTalkText("僵尸!");
							else showTalkText("ゾンビだ");
							state = 28;
							newGoal();
							return;
						}
						
						if(state != 2 && state != 28 && target2 != -1 && type < 50){
							targetNo = target2;
							if(Main.English) showTalkText("僵尸!");
							else showTalkText("ゾンビだ");
							state = 2;
							newGoal();
							return;
						}

						// A type-0 character whose nearest visible character is the player, with
						// bloody at 3 or more, flees.
						if(state != 2 && state != 1 && state != 4 && state != 3 && lookableNearestNo == playerNo && Main.chcc[lookableNearestNo].bloody >= 3 && type == 0 && type < 50){
							targetNo = lookableNearestNo;
							if(Main.English) showTalkText("你\n受伤了!");
							else{
								if(sex == 0) showTalkText("血まみれよ!");
								else showTalkText("血まみれだ!");
							}
							state = 2;
							newGoal();
							return;
						}

						if(type == 0 || type == 47){


							// Comparing with this.deadNo makes each body trigger a report only
							// once; a new body triggers again.
							if(deadNo != -1 && murderNo < 0 && this.deadNo != deadNo && state != 28 && state != 1 && state != 2 &&!flag2){
								if(Main.English) showTalkText("哦，我的天啊!\n你做了什么!");
								else showTalkText("死んでる");
								this.deadNo = deadNo;
								murderNo = -1;
								state = 1;
								newGoal();
								return;
							}
						}

					// Types 1–3 take charge of a body (state 3) only if no teacher has
					// targetedTeacher set on it; otherwise they just speak.
					if(type >= 1 && type <= 3 && deadNo != -1 && murderNo < 0 && this.deadNo != deadNo && state != 28 && state != 4 && state != 3 && !flag2){
						if(Main.chcc[deadNo].targetedTeacher == -1){
							if(Main.English) showTalkText("哦，我的天！\n太可怕了！\n谁能做到这一点!");
							else showTalkText("死んでる");
							this.deadNo = deadNo;
							murderNo = -1;
							state = 3;
							newGoal();
							return;
						}else{
							if(Main.English) showTalkText("这取决于你");
							else showTalkText("まかせる");
						}
							}

						// Type 4 takes charge of any body it has not reported yet, with no
						// targetedTeacher check.
						if(type == 4 && deadNo != -1 && murderNo < 0 && this.deadNo != deadNo && state != 4 && state != 3 && !flag2){
							if(Main.English) showTalkText("哦我的天!\n太可怕了!\n谁能做到这一点!");
							else showTalkText("死んでる");
							this.deadNo = deadNo;
							murderNo = -1;
							state = 3;
							newGoal();
							return;
						}
					// Type 45 only reacts to bodies that are themselves type 45, and only when
					// isTeacher(45) is true.
					if(type == 45 && deadNo != -1 && Main.chcc[deadNo].type == 45 && murderNo < 0 && this.deadNo != deadNo && state != 28 && state != 4 && state != 3 && isTeacher(type) && !flag2){
					if(Main.chcc[deadNo].targetedTeacher == -1){
					if(Main.English) showTalkText("哦我的天!\n太可怕了!\n谁能做到这一点!");
					else showTalkText("死んでる");
					this.deadNo = deadNo;
					murderNo = -1;
					state = 3;
					newGoal();
					return;
									}else{
										if(Main.English) showTalkText("这取决于你");
										else showTalkText("まかせる");
									}
								}

						// At full urine, characters of type below 50 that are not waiting or busy
						// with states 1–4 start statePee.
						if(urine >= 100 && type < 50 && wait==false && state != 1 && state != 2 && state != 4 && state != 3){
							StartCoroutine(statePee());
							return;
							}

						// From 80, sex-0 characters of type up to 5 or type 46 head for toilet03
						// in state 18. During class (state 11 with Main.startStudy set for the
						// 1-based class number) their line is replaced by an announcement.
						if(urine >= 80){
							/* 女子生徒*/
							if(type <= 5 || type == 46){
								if(sex==0 && state != 4 && state != 3 && state != 1 && state != 2 && state != 18 && state != 37){
									if(Main.English) showTalkText("我需要嘘嘘，\n真糟糕!");
									else showTalkText("トイレに行こう");
										if(type == 0 && state == 11 && Main.startStudy[getMyClassNo(no)-1]){
										if(Main.English) showTalkText("老师\n我要去\n 洗手间.");
										else showTalkText("先生\nトイレに\n行ってきます");
										}
									state = 18;
									goal = toilet03;
									newGoal();
									return;
								}
							}
						}

						// Sex-1 characters of any type use state 37 and have no fixed toilet goal.
						if(urine >= 80 && sex==1 && state != 4 && state != 3 && state != 1 && state != 2 && state != 18 && state != 37){
							if(Main.English) showTalkText("我真的要嘘嘘\n真糟糕!");
							else showTalkText("トイレに行こう");
							if(type == 0 && state == 11 && Main.startStudy[getMyClassNo(no)-1]){
								if(Main.English) showTalkText("老师\n我要去\n 洗手间.");
								else showTalkText("先生\nトイレに\n行ってきます");
							}
							state = 37;
							newGoal();
							return;
						}


						// talkNearest is tried only after timer2 has expired and outside the busy
						// states and class.
						if(timer2 <= 0 && state != 4 && state != 3 && state != 1 && state != 2 && state != 18 &&state != 37 && state != 11){
						talkNearest();
						}

					// Complaints only replace an empty bubble (fukidasi.text == ""). isBarabara
					// overrides that check and also drains emotion at 1/s.
					if(distCamera < 15.0f && isCommunicate == false){
				if(no != playerNo || (no == playerNo && Main.Auto == true)){
					if(Main.English){
							if(isBarabara > 0){
							emotion -= Time.deltaTime;
							showTalkText("哎哟!");
							}else
					if(hungry > 76 && fukidasi.text == ""){
					showTalkText("我饿了.");
					}else
					if(power < 15 && fukidasi.text == ""){
					showTalkText("我累了.");
					}else
					if(sex == 0 && state != 18 &&urine > 79 && fukidasi.text == ""){
					showTalkText("我要炸了!");
					}else if(sex == 1 && state != 37 &&urine > 79 && fukidasi.text == ""){
					showTalkText("我要炸了!");
					}
						}else{
							if(isBarabara > 0){
							emotion -= Time.deltaTime;
							showTalkText("痛い");
							}else
					if(hungry > 76 && fukidasi.text == ""){
					showTalkText("腹減ったあ");
					}else
					if(power < 15 && fukidasi.text == ""){
					showTalkText("疲れた");
					}else
					if(sex == 0 && state != 18 &&urine > 79 && fukidasi.text == ""){
					showTalkText("トイレ行きたい");
					}else if(sex == 1 && state != 37 && urine > 79 && fukidasi.text == ""){
					showTalkText("トイレ行きたい");
					}
						}
						}
					}
					// At 80 hunger, held food is eaten. Otherwise, with at least 120 money: type
					// 45 goes to WayPoint/shop2; others after datetime 64800 pick WayPoint/shop2
					// or state 34; earlier they pick School/shop2, which needs a living shopper,
					// or state 34. Random.Range(0,10000) < 5000 is an exact 50% chance, since the
					// integer upper bound is excluded.
					if(hungry >= 80 && state != 4 && state != 3 && state != 1 && state != 2 && state != 37 && state != 18 && state != 34 && state != 16 && state != 26){
						if(holdItem != null && isFoods(holdItem)){
							StartCoroutine(eatFood());
						}else{

							if(money >= 120){
								if(type == 45){
									state = 26;
									goal = GameObject.Find("/WayPoint/shop2");
									newGoal();
									return;
								}else{
									if(main.datetime >= 64800){
								/* お腹減ったのでコンビニ*/
									if(UnityEngine.Random.Range(0,10000) < 5000){
											state = 26;
											goal = GameObject.Find("/WayPoint/shop2");
											newGoal();
										}else{
											state = 34;
											newGoal();
										}
									}else{
                                        if (UnityEngine.Random.Range(0, 10000) < 5000 && Main.shopperNo >= 0 && Main.chcc[Main.shopperNo].isDead == false)
                                        {
											state = 16;
											goal = GameObject.Find("/School/shop2");
											newGoal();
										}else{
											state = 34;
											newGoal();
										}
									}
								}
							}
						}
					}
				}

				/* アニメーション停止*/
				if(anim && anim.enabled)	anim.SetFloat("speed",0);

				/* 会話中*/
				if(isCommunicate==true && talkingNo >= 0){
				
					emotion += Time.deltaTime * 0.5f;
					if(distCamera < 8.0f && Baloon){
						Baloon.SetActive(true);
						Fukidasi.SetActive(true);
						LookAtNow(talkingNo);
						lookTarget = talkingNo;
                        LookAtTarget(talkingNo);
						}
					return;
				}

				/* プレイヤーに指定されてる時*/
				if(wait) return;
				// A speed of 0 or a reached goal stops movement.
				if(speed == 0) return;
				if(isGoal) return;

				// On a vehicle, the sitting pose is kept. Vehicle 6 spins both wheels by 600 ×
				// speed × deltaTime degrees, and bikeAngle wraps by subtracting 360.
				if(isMobile){
					
						anim.SetBool("SitDown",true);
						if(mobileNo == 6 && BikeZenrin != null)
						{
							bikeAngle += Time.deltaTime * speed;
							if(bikeAngle >= 360){
								bikeAngle -= 360;
								}

							BikeZenrin.transform.Rotate(new Vector3(600 * (speed * Time.deltaTime),0,0));
                            BikeKourin.transform.Rotate(new Vector3(600 * (speed * Time.deltaTime),0,0));
						}
					}

				/* 移動!*/
				if(isMobile==false){
				// Pose flags are cleared. Sitting, greeting and reaction clips and the listed
				// transitions are left to finish by returning. Poses, dances and hugs are cut
				// straight to idle with a zero-length CrossFade.
				if(anim && anim.enabled){
				if(isCrouch)anim.SetBool("Crouch",true);
				else anim.SetBool("Crouch",false);
				anim.SetBool("Piano",false);
				anim.SetBool("BlackBoard",false);
				anim.SetBool("Sleep",false);
				anim.SetBool("SitDown",false);
				anim.SetBool("SitDown2",false);
				anim.SetBool("SitDown3",false);
				anim.SetBool("typing",false);
				anim.SetBool("Bath",false);
				anim.SetBool("Sanity",false);
				if(anim.GetBool("SitDown"))return;
				if(anim.GetBool("SitDown2"))return;
				if(isAnime("SitDown"))return;
				if(isAnime("SitDown2"))return;
				if(isAnime("Greet"))return;
				if(isAnime("Greet2"))return;
				if(isAnime("Surprised"))return;
				if(isAnime("Joy"))return;
				if(isAnime("damage"))return;
				if(isAnime("Sad"))return;
				if(isAnime("Fire"))return;
				if(isAnimeTransit("SitDown -> idle"))return;
				if(isAnimeTransit("SitDown2 -> idle"))return;
				if(isAnimeTransit("SitDown -> Walk"))return;
				if(isAnimeTransit("SitDown -> Run"))return;
				if(isAnime("Seiza"))	anim.CrossFade("idle",0);
				if(isAnime("Sleep2"))	anim.CrossFade("idle",0);
				if(isAnime("Peace"))	anim.CrossFade("idle",0);
				if(isAnime("UsaPeace"))	anim.CrossFade("idle",0);
				if(isAnime("Pose2"))	anim.CrossFade("idle",0);
				if(isAnime("Pose3"))	anim.CrossFade("idle",0);
				if(isAnime("Pose4"))	anim.CrossFade("idle",0);
				if(isAnime("Pose5"))	anim.CrossFade("idle",0);
				if(isAnime("Pose6"))	anim.CrossFade("idle",0);
				if(isAnime("Pose7"))	anim.CrossFade("idle",0);
				if(isAnime("JankenGu"))	anim.CrossFade("idle",0);
				if(isAnime("JankenPa"))	anim.CrossFade("idle",0);
				if(isAnime("JankenChoki"))	anim.CrossFade("idle",0);
				if(isAnime("Dance"))	anim.CrossFade("idle",0);
				if(isAnime("Dance2"))	anim.CrossFade("idle",0);
				if(isAnime("Dance3"))	anim.CrossFade("idle",0);
				if(isAnime("Dance4"))	anim.CrossFade("idle",0);
				if(isAnime("Dance5"))	anim.CrossFade("idle",0);
				if(isAnime("Hug"))	anim.CrossFade("idle",0);
				}

				// A disabled animator is enabled for a moment so its SitDown flags can be read. It
				// stays enabled if either flag is set; otherwise it is switched off again.
				if(anim && anim.enabled == false){
					anim.enabled = true;
					if(anim.GetBool("SitDown"))return;
					if(anim.GetBool("SitDown2"))return;
					anim.enabled = false;
					}
			}

			// Sitting and sleeping flags and the ob1/ob2 objects are reset before walking.
			isSitdown = false;
			isSleep = false;
			if(ob1 && ob1.active)ob1.SetActive(false);

			if(ob2 && ob2.active)ob2.SetActive(false);

			if(isMobile==false){
				// The animation speed follows the walk speed multiplied by the global factors
				// Main.speed2 and Main.speed4, the same factors used for movement.
				anim.SetFloat("speed",speed * Main.speed2 * Main.speed4);
			}

			// In state 4, the path is dropped near the target. Within 0.4 units it stops at the
			// goal. Within 1.5 units, or 2 units if the target is not jumping, it turns toward the
			// target (yaw only, lerp rate 10 × speed4) and steps along its own forward, with the y
			// taken from the direction to the target.
			if(state == 4 && goal != null && goalNo >= 0){
				float d = Vector3.Distance(this.transform.position,goal.transform.position);
				if(d < 0.4f){
					isGoal = true;
					if(anim && anim.enabled) anim.SetFloat("speed",0.0f);
					return;
				}else if(d < 1.5f){
					/* 寄せる */
					Quaternion rot = Quaternion.LookRotation(goal.transform.position - this.transform.position);
					rot = Quaternion.Euler(0,rot.eulerAngles.y,0);
					this.transform.rotation = Quaternion.Lerp(this.transform.rotation, rot, Time.deltaTime * 10.0f* Main.speed4);
					Vector3 p = (goal.transform.position - this.transform.position).normalized;
					Vector3 tt = this.transform.forward;
					tt.y = p.y;
					tt = tt.normalized;
					this.transform.position += (tt * Time.deltaTime * speed * Main.speed2* Main.speed4);
					return;
				}else if(d < 2.0f && !Main.chcc[goalNo].isJump){
					/* 寄せる */
					Quaternion rot = Quaternion.LookRotation(goal.transform.position - this.transform.position);
					rot = Quaternion.Euler(0,rot.eulerAngles.y,0);
					this.transform.rotation = Quaternion.Lerp(this.transform.rotation, rot, Time.deltaTime * 10.0f * Main.speed4);
					Vector3 p = (goal.transform.position - this.transform.position).normalized;
					Vector3 tt = this.transform.forward;
					tt.y = p.y;
					tt = tt.normalized;
					this.transform.position += (tt * Time.deltaTime * speed * Main.speed2* Main.speed4);
					return;
				}
			}

			// Once a second (every 3 s for types 50 and up), the path is rebuilt if a living goal
			// character is more than 1 unit from goalPos. Height gaps under 1.5 are ignored.
			// Example: goalPos (0,0,0) and goal at (0,1,2): y is levelled to 1, the distance is 2
			// > 1, so calcPath runs.
			if(timer <= 0 && goal != null && goalNo >= 0 && Main.chcc[goalNo] != null && Main.chcc[goalNo].isDead == false){
				timer = 1.0f;
				if(type >= 50) timer = 3.0f;
				Vector3 a = goalPos;
				if(Mathf.Abs(a.y - goal.transform.position.y) < 1.5f){
					a.y = goal.transform.position.y;
				}
				float d = Vector3.Distance(a,goal.transform.position + goalBias);
				if(d > 1.0f){
					calcPath();
					return;
					}
				}

			// Club states 9, 10 and 29 get the same once-a-second recheck even when no goal
			// character number is set.
			if(timer <= 0 && goal != null && clubNo > 0 && (state == 9 || state == 10 || state == 29)){
				timer = 1.0f;
				Vector3 a = goalPos;
				if(Mathf.Abs(a.y - goal.transform.position.y) < 1.5f){
					a.y = goal.transform.position.y;
				}
				float d = Vector3.Distance(a,goal.transform.position + goalBias);
				if(d > 1.0f){
					calcPath();
					return;
					}
				}

			// Arrival means within 0.4 units of goalPos, with height gaps under 1.5 ignored. If
			// the goal character has moved more than 1 unit, the path is rebuilt first; otherwise
			// the character snaps onto goalPos and sets isGoal.
			Vector3 aa = this.transform.position;
			if(Mathf.Abs(aa.y - goalPos.y) < 1.5f){
				aa.y = goalPos.y;
			}
			float dd = Vector3.Distance(aa,goalPos);
			/* 目的地に着いちゃえば終了*/
			if(dd < 0.4f){

				if(goal && goalNo >= 0 && Main.chcc[goalNo].isDead == false){
					/* もし対象が移動してたら修正 */
					float d = Vector3.Distance(goal.transform.position + goalBias,goalPos);
					if(d > 1.0f){
						/* 計算しなおす*/
						calcPath();
						return;
						}
				}

				this.transform.position = goalPos;
				isGoal = true;
				if(anim && anim.enabled) anim.SetFloat("speed",0.0f);
				return ;
			}

			// An empty path counts as finished through isGoal2, not isGoal.
			if(path.corners.Length == 0){
				isGoal2 = true;
				if(anim && anim.enabled) anim.SetFloat("speed",0.0f);
				return ;
			}

			// index is clamped into the valid range of corners, in case the path was rebuilt
			// shorter.
			if(index > path.corners.Length-1) index = path.corners.Length-1;
			if(index < 0) index = 0;

			Vector3 a2 = this.transform.position;
			if(Mathf.Abs(a2.y - path.corners[index].y) < 1.5f){
				a2.y = path.corners[index].y;
				}
			// When a corner is within 0.3 units (height gaps under 1.5 ignored), the character
			// snaps onto it and moves on to the next corner. At the last corner it sets isGoal2
			// and stops.
			float d3 = Vector3.Distance(a2,path.corners[index]);
			if(d3 < 0.3f){
				this.transform.position = path.corners[index];
				if(index < path.corners.Length-1){
				index++;
				NextPos = path.corners[index];
				return;
				}else{
					if(anim && anim.enabled) anim.SetFloat("speed",0.0f);
					isGoal2 = true;
					return ;
				}
			}

			// The character turns by yaw only but moves along the full 3D direction. isSakamichi
			// is set when the vertical part of the direction is 0.1 or more either way; that flag
			// keeps the agent from being enabled.
			Quaternion rot2 = Quaternion.LookRotation(path.corners[index] - this.transform.position);
			rot2 = Quaternion.Euler(0,rot2.eulerAngles.y,0);
			Vector3 p2 = (path.corners[index] - this.transform.position).normalized;
			isSakamichi = true;
			if(p2.y < 0.1f && p2.y > -0.1f) isSakamichi = false;
			Vector3 t = this.transform.position + (p2  * Time.deltaTime * speed * Main.speed2 * Main.speed4);
			this.transform.SetPositionAndRotation(t,rot2);

			// Walking costs power at 0.15 × speed per second and adds hunger at 0.06 × speed per
			// second, except in state 13. Example: at speed 1.5, power drops by 0.225 per second.
			if(state != 13){
				power -= speed * Time.deltaTime * 0.15f;
				hungry += speed * Time.deltaTime * 0.06f;
			}
			
		}
}
}
