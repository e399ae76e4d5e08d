/*
 * Drives a character's reactions to other characters through coroutines that share navigation
 * fields (goal, goalNo, goalPos, speed, isGoal, isGoal2, and length as read after calcPath).
 * stateAttack polls for the nearest opposing character within 16 units and flees, fires or chases
 * depending on distance. stateGotoAccident walks to a recorded corpse, then examines, heals or
 * hides the nearest visible dead human. ZombieAttack kills a nearby victim, revives it and hands
 * it to makeZombie, which remaps its type to 51 or above. stateZombie loops forever between
 * resting, choosing a visible human to chase, following zomMaster or wandering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using iRobi;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Adds y to the height of pos but clamps the result at zero; e.g. pos.y 1 with y -3 gives
        /// 0, with y 2 gives 3.
        /// </summary>
        Vector3 getPosWithY(Vector3 pos, float y)
        {
            if (pos.y + y<0f)
            {
                return new Vector3(pos.x, 0f, pos.z);
            }
            return new Vector3(pos.x, pos.y + y, pos.z);
        }

        /// <summary>
        /// Re-evaluates every 0.3 s and ends only when no candidate is within 16 units. Under 5
        /// units it retreats, from 5 to 9 it attacks, and from 9 to 16 it chases.
        /// </summary>
        IEnumerator stateAttack()
        {
            // Crouch and sit poses are cleared first so the character can move while fleeing or
            // chasing.
            isCrouch = false;
            isSitdown = false;
            anim.SetBool("Crouch", false);
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);
            // Holds the last chased index so the path is rebuilt only when the chase target
            // changes, not on every 0.3 s poll.
            int oldTarget = -1;
            while (true)
            {
                yield return new WaitForSeconds(0.3f);
                // 999 is only a sentinel for the minimum; the 16-unit limit below decides whether
                // a candidate counts at all.
                float min = 999f;
                targetNo = -1;
                for (int i = 0; i < Main.ch.Count; i++)
                {
                    if (Main.ch[i] == null || i == no)
                    {
                        continue;
                    }
                    // Type 47 accepts only targets of type 51 and up; every other type accepts
                    // targets of type 50 and up.
                    if (type != 47 && Main.chcc[i].type < 50)
                    {
                        continue;
                    }
                    if (type == 47 && Main.chcc[i].type < 51)
                    {
                        continue;
                    }
                    if (Main.chcc[i].isDead || Main.chcc[i].isExit)
                    {
                        continue;
                    }
                    float distance = Vector3.Distance(transform.position, Main.ch[i].transform.position);
                    if (distance < 16f && distance < min)
                    {
                        min = distance;
                        targetNo = i;
                    }
                }
                // With no candidate in range the loop ends and the tail below hands control back
                // to state 0.
                if (targetNo == -1)
                {
                    break;
                }
                // Closer than 5 units means retreat 6 units by getEscapePos at speed 3.5. The
                // exception is type 47 facing index 2, which falls through to the attack checks
                // instead. The coroutine waits for either arrival flag before polling again.
                if (min < 5f && (type != 47 || targetNo != 2))
                {
                    freeze = false;
                    speed = 3.5f;
                    goal = null;
                    goalPos = getEscapePos(6f);
                    goalNo = -1;
                    calcPath();
                    isGoal = isGoal2 = false;
                    while (!isGoal && !isGoal2)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    continue;
                }
                // Between 5 and 9 units one attack branch is picked in order. Each branch that
                // acts resets timer4 to a random 2.5 to 5, so the next attack waits until timer4
                // is negative again.
                if (min < 9f)
                {
                    freeze = false;
                    // Types below 45 with reload at or below zero only speak, unless lover is 2;
                    // in that case they fall through to the later branches.
                    if (type < 45 && reload <= 0 && lover != 2)
                    {
                        if (Main.English)
                        {
                            showTalkText("没有子弹！\n无法换弹夹");
                        }
                        else
                        {
                            showTalkText("弾が無い!");
                        }
                    }
                    else if (type == 45 && timer4 < 0f)
                    {
                        LookAtNow(targetNo);
                        timer4 = UnityEngine.Random.Range(2.5f, 5f);
                        NPCfire(targetNo);
                    }
                    else if (type == 47 && timer4 < 0f && Main.chcc[targetNo].type >= 51 && lookable(targetNo, 12f) && Main.chcc[targetNo].type != 54)
                    {
                        LookAtNow(targetNo);
                        timer4 = UnityEngine.Random.Range(2.5f, 5f);
                        // Yielding on the nested coroutine holds the poll loop until
                        // stateHeartAttack2 finishes. The target must be type 51 or higher, not
                        // 54, and lookable within 12 units.
                        yield return StartCoroutine(stateHeartAttack2(targetNo));
                    }
                    else if (type < 50 && holdItem != null && isAimWeapon() && timer4 < 0f)
                    {
                        LookAtNow(targetNo);
                        timer4 = UnityEngine.Random.Range(2.5f, 5f);
                        NPCfire(targetNo);
                    }
                }
                else
                {
                    // Beyond 9 units (and under 16) the character chases at speed 2. Because
                    // goalNo is set rather than goalPos, calcPath paths to the character itself.
                    freeze = false;
                    if (oldTarget != targetNo)
                    {
                        goal = null;
                        goalNo = targetNo;
                        calcPath();
                        isGoal = isGoal2 = false;
                        speed = 2f;
                        oldTarget = targetNo;
                    }
                }
            }
            // state 0 together with newGoalTanomu asks the normal behaviour to choose a fresh
            // goal.
            state = 0;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Only runs when a corpse index is recorded in deadNo and murderNo is unset; otherwise it
        /// returns to state 0 at once. Almost every path through the main loop ends in break, so
        /// one investigation happens per call.
        /// </summary>
        IEnumerator stateGotoAccident()
        {
            stackPoint = 0;
            if (murderNo >= 0 || deadNo < 0)
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            isCrouch = false;
            anim.SetBool("Crouch", false);
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);
            // The character first stands still for 3 / Main.speed4 seconds; with speed4 2 that is
            // 1.5 s.
            isGoal = true;
            anim.SetFloat("speed", 0f);
            personalSpace();
            yield return new WaitForSeconds(3f / Main.speed4);
            goal = null;
            // deadNo is checked again after the wait because it can change or become invalid
            // during it.
            if (deadNo < 0 || deadNo >= Main.ch.Count || Main.ch[deadNo] == null)
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            // goalNo -1 makes calcPath use the fixed position of the corpse, captured at this
            // moment.
            goalPos = Main.ch[deadNo].transform.position;
            goalNo = -1;
            calcPath();
            isGoal = isGoal2 = false;
            // Runs once per frame while walking. A continue keeps walking when no dead human is
            // visible, and every other outcome leaves with break.
            while (!isGoal && !isDead)
            {
                yield return null;
                // Stops if the recorded corpse is cleared or has already been removed with isExit.
                if (deadNo < 0 || Main.chcc[deadNo] == null || Main.chcc[deadNo].isExit)
                {
                    break;
                }
                int no2 = GetNearestHumanDead();
                // Only a dead human that is lookable within 15 units is examined; it may differ
                // from deadNo.
                if (no2 == -1 || !lookable(no2, 15f))
                {
                    continue;
                }
                // Types up to 3 and type 5 do not handle a body of type 45.
                if ((type <= 3 || type == 5) && Main.chcc[no2].type == 45)
                {
                    break;
                }
                // A body whose targetedTeacher is already set is left to that claimant by types up
                // to 3 and type 5.
                if (Main.chcc[no2].targetedTeacher != -1 && (type <= 3 || type == 5))
                {
                    if (Main.English)
                    {
                        showTalkText("我会把它留给你");
                    }
                    else
                    {
                        showTalkText("まかせる");
                    }
                    break;
                }
                // The warning mark is attached to deadNo even though the walk below heads for no2.
                StartCoroutine(EmotionMarkMoving("Warn", deadNo));
                goal = null;
                goalNo = no2;
                calcPath();
                isGoal = isGoal2 = false;
                // The null check lets the wait end if the body disappears mid-walk.
                while (!isGoal && !isGoal2 && !isDead)
                {
                    if (Main.chcc[no2] == null)
                    {
                        break;
                    }
                    yield return null;
                }
                // The investigation is abandoned when arrival came through isGoal2, the body
                // vanished, or the character stopped more than 3 units away.
                if (isGoal2 || Main.chcc[no2] == null || Vector3.Distance(transform.position, Main.chcc[no2].transform.position) > 3f)
                {
                    break;
                }
                // The character crouches and examines for 5 / Main.speed4 seconds.
                isCrouch = true;
                anim.SetBool("Crouch", true);
                personalSpace();
                LookAtNow(no2);
                yield return new WaitForSeconds(5f / Main.speed4);
                // The claim is checked again because another character may have claimed the body
                // during the wait.
                if (Main.chcc[no2].targetedTeacher != -1 && (type <= 3 || type == 5))
                {
                    if (Main.English)
                    {
                        showTalkText("我会把它留给你");
                    }
                    else
                    {
                        showTalkText("まかせる");
                    }
                    isCrouch = false;
                    anim.SetBool("Crouch", false);
                    break;
                }
                if (Main.English)
                {
                    showTalkText("天啊\n" + getName(no2) + " 死了!\n");
                }
                else
                {
                    showTalkText(getName(no2) + "さんが\n死んでる");
                }
                // Writing its own index claims the body, so later visitors of types up to 3 or 5
                // defer to it.
                Main.chcc[no2].targetedTeacher = no;
                yield return new WaitForSeconds(5f / Main.speed4);
                // If the player is dragging this body through either drag slot, that drag is
                // disconnected and the slot cleared before the body is handled.
                if (Main.chcc[playerNo].isDrag == no2)
                {
                    Main.chcc[playerNo].dragDisConnect(Main.chcc[playerNo].isDrag);
                    Main.chcc[playerNo].isDrag = -1;
                }
                else if (Main.chcc[playerNo].isDrag2 == no2)
                {
                    Main.chcc[playerNo].dragDisConnect(Main.chcc[playerNo].isDrag2);
                    Main.chcc[playerNo].isDrag2 = -1;
                }
                // The character whose index is Main.nurseNo, or any visitor to a body of type 45
                // or 47, heals instead of hiding. The heal coroutine is awaited before finishing.
                if (Main.nurseNo == no || Main.chcc[no2].type == 45 || Main.chcc[no2].type == 47)
                {
                    if (Main.English)
                    {
                        showTalkText("我治疗了 " + getName(no2));
                    }
                    else
                    {
                        showTalkText(getName(no2) + "を\n治療しました");
                    }
                    yield return new WaitForSeconds(1f / Main.speed4);
                    yield return StartCoroutine(Heal(no2));
                    break;
                }
                // Stops if the body was removed or revived during the wait.
                if (Main.chcc[no2] == null || !Main.chcc[no2].isDead)
                {
                    break;
                }
                // The recorded claimant is looked up by index, and a claimant of type 4 keeps the
                // body.
                if (Main.chcc[no2].targetedTeacher != -1 && Main.chcc[Main.chcc[no2].targetedTeacher].type == 4)
                {
                    if (Main.English)
                    {
                        showTalkText("我会把它留给你");
                    }
                    else
                    {
                        showTalkText("まかせる");
                    }
                    isCrouch = false;
                    anim.SetBool("Crouch", false);
                    break;
                }
                // Hiding needs the skin renderer; without it the body is left as is.
                if (!Main.chcc[no2].skinRender)
                {
                    break;
                }
                if (Main.English)
                {
                    showTalkText("我把尸体埋了.");
                }
                else
                {
                    showTalkText("死体は\n埋葬しました");
                }
                // After 6 / Main.speed4 seconds the claim is released and every renderer that
                // exists is disabled. isExit then marks the body as gone, which also stops the
                // check at the top of this loop.
                yield return new WaitForSeconds(6f / Main.speed4);
                Main.chcc[no2].targetedTeacher = -1;
                Main.chcc[no2].skinRender.enabled = false;
                if (Main.chcc[no2].myHair)
                {
                    Main.chcc[no2].myHair.enabled = false;
                }
                if (Main.chcc[no2].myHair2)
                {
                    Main.chcc[no2].myHair2.enabled = false;
                }
                if (Main.chcc[no2].myHair3)
                {
                    Main.chcc[no2].myHair3.enabled = false;
                }
                if (Main.chcc[no2].myMegane)
                {
                    Main.chcc[no2].myMegane.enabled = false;
                }
                if (Main.chcc[no2].armBand)
                {
                    Main.chcc[no2].armBand.enabled = false;
                }
                Main.chcc[no2].isExit = true;
                break;
            }
            // Every break and normal arrival end here, restoring face and posture and clearing
            // both indices before requesting a new goal.
            NormalFace();
            isCrouch = false;
            anim.SetBool("Crouch", false);
            deadNo = -1;
            murderNo = -1;
            state = 0;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Plays a death sound on the victim by index, and plays nothing when AMenu.is_review() is
        /// true. Types 50 and above get se5. Sex 0 gets se3 or se4 with even odds, since Range(0,
        /// 1000) below 500 is half the values. Any other sex gets se28.
        /// </summary>
        void killedVoice(int no2)
        {
            if (AMenu.is_review())
            {
                return;
            }
            if (Main.chcc[no2].type >= 50)
            {
                Main.chcc[no2].playSound(main.se5);
                return;
            }
            if (Main.chcc[no2].sex == 0)
            {
                if (UnityEngine.Random.Range(0, 1000) < 500)
                {
                    Main.chcc[no2].playSound(main.se3);
                    return;
                }
                Main.chcc[no2].playSound(main.se4);
                return;
            }
            else
            {
                Main.chcc[no2].playSound(main.se28);
            }
        }

        /// <summary>
        /// Makes the same sound choice for a character passed directly, without the review-mode
        /// check.
        /// </summary>
        public void killedVoice(Character ch)
        {

            if (ch.type >= 50)
            {
                ch.playSound(main.se5);
                return;
            }
            if (ch.sex == 0)
            {
                if (UnityEngine.Random.Range(0, 1000) < 500)
                {
                    ch.playSound(main.se3);
                    return;
                }
                ch.playSound(main.se4);
                return;
            }
            else
            {
                ch.playSound(main.se28);
            }
        }

        /// <summary>
        /// Runs a bite on character no2: pin both characters, play the attack, kill the victim,
        /// wait out an eating phase, then revive the victim and convert it.
        /// </summary>
        IEnumerator ZombieAttack(int no2)
        {
            // The NavMeshAgent is re-enabled with position updates so the attacker moves normally
            // again after the attack.
            if (agent && !agent.enabled)
            {
                agent.enabled = true;
                agent.updatePosition = true;
            }
            // Beyond 2.3 units nothing happens; the chase loop in stateZombie calls this only
            // under 0.5 units.
            if (Vector3.Distance(Main.ch[no2].transform.position, transform.position) > 2.3f)
            {
                yield break;
            }
            // Every victim except index 2 is frozen in place for the attack.
            if (no2 != 2)
            {
                Main.chcc[no2].freeze = true;
            }
            freeze = true;
            emotion += 10f;
            LookAtNow(no2);
            // The attacker is snapped onto the victim's position so the attack animation lines up.
            transform.position = Main.ch[no2].transform.position;
            clearMurderNo(no2);
            killedVoice(no2);
            // Type 49 uses a different bone name for the first splash; the later splashes always
            // use Spine.
            if (Main.chcc[no2].type == 49)
            {
                Main.chcc[no2].splash("joint_Torso");
            }
            else
            {
                Main.chcc[no2].splash("Spine");
            }
            anim.SetTrigger("ZomAttack");
            // Keeps facing the victim each frame while the attack animation state is active.
            while (isAnime("ZomAttack"))
            {
                LookAtNow(no2);
                yield return null;
            }
            yield return new WaitForSeconds(2f);
            // If the attacker died during the 2 s pause, the victim is released and no kill
            // happens.
            if (isDead)
            {
                Main.chcc[no2].freeze = false;
                yield break;
            }
            Main.chcc[no2].splash("Spine");
            Main.chcc[no2].kill(transform.forward, 0f, 0.5f);
            // For the player, the kill's isDead and game-over flags are cleared at once, so the
            // player is converted rather than ending the game.
            if (no2 == playerNo)
            {
                Main.chcc[no2].isDead = false;
                Main.isGameOver = false;
            }
            transform.position = Main.ch[no2].transform.position;
            LookAtNow(no2);
            Main.chcc[no2].splash("Spine");
            if (type >= 51)
            {
                if (Main.English)
                {
                    showTalkText("糊糊的");
                }
                else
                {
                    showTalkText("むしゃむしゃ");
                }
            }
            if (main.caniOS())
            {
                playSound(main.se15);
            }
            anim.SetBool("Zombie", true);
            anim.SetBool("ZomEat", true);
            anim.SetBool("ZomWalk", false);
            hungry *= 0.5f;
            // Eating lasts 1 + 3 / speed4 seconds when the attacker is the player and 1 + 4 /
            // speed4 otherwise; with speed4 1 that is 4 s or 5 s.
            if (no == playerNo)
            {
                yield return new WaitForSeconds(1f + 3f / Main.speed4);
            }
            else
            {
                yield return new WaitForSeconds(1f + 4f / Main.speed4);
            }
            anim.SetBool("Zombie", true);
            anim.SetBool("ZomEat", false);
            anim.SetBool("ZomWalk", false);
            showTalkText(string.Empty);
            // hungry was halved when eating started and is zeroed when it ends.
            hungry = 0f;
            // The victim is revived and its ragdoll restored before conversion. Index 2 also gets
            // its CharacterController back after the half-second settle.
            Main.chcc[no2].isDead = false;
            Main.chcc[no2].restoreRagDoll(no2, true, true);
            yield return new WaitForSeconds(0.5f);
            if (no2 == 2 && Main.chcc[no2].cc)
            {
                Main.chcc[no2].cc.enabled = true;
            }
            makeZombie(no2);
            freeze = false;
            yield break;
        }

        /// <summary>
        /// Converts character no2 in place; types already at 50 or above are left alone.
        /// </summary>
        void makeZombie(int no2)
        {
            if (Main.chcc[no2].type >= 50)
            {
                return;
            }
            if (no2 == playerNo)
            {
                clearMurderNo(playerNo);
            }
            // Characters without a ragdoll keep their animator, so its aim, sit, crouch, arrest
            // and speed parameters are reset before the Zombie flag is set.
            if (Main.chcc[no2].isNoRagDoll && Main.chcc[no2].anim != null)
            {
                Main.chcc[no2].anim.enabled = true;
                Main.chcc[no2].anim.SetBool("Aim", false);
                Main.chcc[no2].anim.SetBool("AimP", false);
                Main.chcc[no2].anim.SetBool("SitDown", false);
                Main.chcc[no2].anim.SetBool("SitDown2", false);
                Main.chcc[no2].anim.SetBool("SitDown3", false);
                Main.chcc[no2].isCrouch = false;
                Main.chcc[no2].anim.SetBool("Crouch", false);
                Main.chcc[no2].anim.SetBool("APPREHENDED", false);
                Main.chcc[no2].anim.SetFloat("speed", 0f);
                Main.chcc[no2].anim.SetBool("Zombie", true);
            }
            // The type is remapped as 45→52, 47→53, 46→57, 48→55, 49→56, and any other type
            // becomes 51. Every result is at least 51, so the guard above blocks a second
            // conversion.
            if (Main.chcc[no2].type == 45)
            {
                Main.chcc[no2].type = 52;
            }
            else if (Main.chcc[no2].type == 47)
            {
                Main.chcc[no2].type = 53;
            }
            else if (Main.chcc[no2].type == 46)
            {
                Main.chcc[no2].type = 57;
            }
            else if (Main.chcc[no2].type == 48)
            {
                Main.chcc[no2].type = 55;
            }
            else if (Main.chcc[no2].type == 49)
            {
                Main.chcc[no2].type = 56;
            }
            else
            {
                Main.chcc[no2].type = 51;
            }
            Main.chcc[no2].hungry = 100f;
            Main.chcc[no2].urine = 0f;
            Main.chcc[no2].UpdateStatusName();
            Main.chcc[no2].showTalkText(string.Empty);
            // AI characters, and the player only when Main.Auto is on, are switched to state 22
            // and given a new goal. Otherwise the player keeps manual control.
            if (no2 != playerNo || Main.Auto)
            {
                Main.chcc[no2].state = 22;
                Main.chcc[no2].goal = null;
                Main.chcc[no2].newGoal();
            }
            // A character still flagged dead stays frozen.
            if (!Main.chcc[no2].isDead)
            {
                Main.chcc[no2].freeze = false;
            }
        }

        /// <summary>
        /// Repeats a cycle: chase a target until arrival or a bite, stand still 4 s, then pick the
        /// next target, the master or a wander point.
        /// </summary>
        public IEnumerator stateZombie()
        {
            //生成時は歩みを止める
            isGoal = true;
            speed = 0f;
            yield return new WaitForSeconds(4f);

            // The speed multiplier grows with main.day: 1.0 before day 2, then 1.1, 1.2, 1.3, 1.5,
            // 1.7 and 1.9 from day 12. For example day 9 gives 1.5.
            float zomSpeedbase = 1f;
            if (main.day >= 12)
            {
                zomSpeedbase = 1.9f;
            }
            else if (main.day >= 10)
            {
                zomSpeedbase = 1.7f;
            }
            else if (main.day >= 8)
            {
                zomSpeedbase = 1.5f;
            }
            else if (main.day >= 6)
            {
                zomSpeedbase = 1.3f;
            }
            else if (main.day >= 4)
            {
                zomSpeedbase = 1.2f;
            }
            else if (main.day >= 2)
            {
                zomSpeedbase = 1.1f;
            }

            // A candidate is the nearest human, rejected if it is type 45 or 47, iced, rocked, not
            // lookable within 15 units, or the zomMaster itself. The same filter is repeated in
            // the retarget and rest steps below.
            int no2 = -1;
            no2 = GetNearestHuman();
            if (no2 != -1 && Main.chcc[no2].type == 45)
            {
                no2 = -1;
            }
            if (no2 != -1 && Main.chcc[no2].type == 47)
            {
                no2 = -1;
            }
            if (no2 != -1 && Main.chcc[no2].isIced)
            {
                no2 = -1;
            }

            if (no2 != -1 && Main.chcc[no2].isRocked)
            {
                no2 = -1;
            }

            if (no2 != -1 && !lookable(no2, 15f))
            {
                no2 = -1;
            }
            if (no2 != -1 && zomMaster == no2)
            {
                no2 = -1;
            }

            if (no2 != -1)
            {
                //近づいた時の鳴き声
                if (type >= 51)
                {
                    if (Main.English)
                    {
                        showTalkText("呜嘎");
                    }
                    else
                    {
                        showTalkText("がおー");
                    }
                }

                playSound(main.se21);

                // lookWeight is reset to 0 after turning toward the target.
                lookTarget = no2;
                this.LookAtTarget(no2);
                lookWeight = 0;

                //速度変更
                goal = null;
                goalNo = no2;
                // Chase speed is 0.6 to 0.8 times the base, and type 51 with clubNo 1 or 2 gets
                // another 10 percent. At day 9, a roll of 0.7 gives 1.05, or 1.155 with the bonus.
                speed = UnityEngine.Random.Range(0.6f, 0.8f) * zomSpeedbase;
                if (type == 51 && clubNo >= 1 && clubNo <= 2)
                {
                    speed *= 1.1f;
                }

            }
            else
            {
                // Without prey the character wanders toward a point from getZombieNextPos(10f) at
                // half the base speed.
                showTalkText(string.Empty);

                goalNo = -1;
                goal = null;

                //獲物ではない場合
                goalPos = getZombieNextPos(10f);
                speed = 0.5f * zomSpeedbase;
            }


            calcPath();

            // A length of 0 after calcPath means no usable path, so it falls back to wandering.
            if (length == 0)
            {
                showTalkText(string.Empty);
                goalNo = -1;
                goal = null;

                goalPos = getZombieNextPos(10f);
                speed = 0.5f * zomSpeedbase;
                calcPath();
            }

            isGoal = isGoal2 = false;

            // cronometer drops by 0.1 per 0.2 s tick, so from 6 it runs out after 60 ticks, about
            // 12 s, forcing a retarget.
            float cronometer = 6f;
            while (true)
            {
                yield return new WaitForSeconds(0.2f);
                while (!isGoal)
                {
                    yield return new WaitForSeconds(0.2f);
                    // Within 0.5 units of a still-human target, the coroutine waits for the whole
                    // bite and then leaves the chase for the rest phase.
                    if (no2 >= 0 && Main.chcc[no2].type < 50 && Vector3.Distance(base.transform.position, Main.ch[no2].transform.position) < 0.5f)
                    {
                        yield return base.StartCoroutine(ZombieAttack(no2));
                        break;
                    }
                    // With no prey, being within 2 units of the master counts as arrival.
                    if (no2 == -1 && zomMaster >= 0 && Vector3.Distance(transform.position, Main.ch[zomMaster].transform.position) < 2)
                    {
                        isGoal = true;
                    }
                    else
                    {
                        cronometer -= 0.1f;
                        // A retarget happens when the timer expires or the current target has been
                        // converted or died.
                        if ((cronometer <= 0f || (no2 >= 0 && Main.chcc[no2].type >= 50) || (no2 >= 0 && Main.chcc[no2].isDead)))
                        {
                            cronometer = 6f;

                            int num3 = GetNearestHuman();
                            if (num3 != -1 && Main.chcc[num3].type == 45)
                            {
                                num3 = -1;
                            }

                            if (num3 != -1 && Main.chcc[num3].type == 47)
                            {
                                num3 = -1;
                            }

                            if (num3 != -1 && Main.chcc[num3].isIced)
                            {
                                num3 = -1;
                            }

                            if (num3 != -1 && Main.chcc[num3].isRocked)
                            {
                                num3 = -1;
                            }

                            if (num3 != -1 && zomMaster == num3)
                            {
                                num3 = -1;
                            }

                            if (num3 != -1 && !lookable(num3, 15f))
                            {
                                num3 = -1;
                            }

                            // Only a different new target triggers a 2 s pause facing it before
                            // the chase. Finding nothing or the same target falls to the else
                            // branch.
                            if (num3 != -1 && no2 != num3)
                            {
                                no2 = num3;
                                this.LookAtTarget(no2);
                                lookTarget = no2;
                                lookWeight = 0;
                                speed = 0f;
                                yield return new WaitForSeconds(2f);

                                if (type >= 51)
                                {
                                    if (Main.English)
                                    {
                                        showTalkText("呜嘎");
                                    }
                                    else
                                    {
                                        showTalkText("がおー");
                                    }
                                }

                                speed = UnityEngine.Random.Range(0.6f, 0.8f) * zomSpeedbase;
                                if (type == 51 && clubNo >= 1 && clubNo <= 2)
                                {
                                    speed *= 1.1f;
                                }

                                playSound(main.se21);

                                goal = null;
                                goalNo = no2;
                                calcPath();
                                if (length == 0)
                                {
                                    no2 = -1;
                                    speed = 0.5f * zomSpeedbase;
                                    goalNo = -1;
                                    goal = null;
                                    goalPos = getZombieNextPos(10f);
                                    calcPath();
                                }
                            }
                            else
                            {
                                // The character follows the master at 1× base speed when a path
                                // exists. continue resumes the inner loop with the flags already
                                // cleared.
                                if (zomMaster >= 0 && goalNo != zomMaster)
                                {
                                    goal = null;
                                    goalNo = zomMaster;
                                    calcPath();
                                    if (length != 0)
                                    {
                                        speed = 1f * zomSpeedbase;
                                        isGoal = isGoal2 = false;
                                        continue;
                                    }
                                }

                                if (type >= 51)
                                {
                                    showTalkText(string.Empty);
                                }

                                no2 = -1;
                                speed = 0.5f * zomSpeedbase;
                                goalNo = -1;
                                goal = null;
                                goalPos = getZombieNextPos(10f);
                                calcPath();
                            }
                            isGoal = isGoal2 = false;
                        }
                    }
                }

                // Reached after arrival or an attack; the character clears its speech and stands
                // still for 4 s.
                personalSpace();
                showTalkText(string.Empty);

                //動かないでいる時間
                speed = 0f;
                yield return new WaitForSeconds(4f);

                //ゾンビ（歩く）
                no2 = GetNearestHuman();
                if (no2 != -1 && Main.chcc[no2].type == 45)
                {
                    no2 = -1;
                }
                if (no2 != -1 && Main.chcc[no2].type == 47)
                {
                    no2 = -1;
                }
                if (no2 != -1 && Main.chcc[no2].isIced)
                {
                    no2 = -1;
                }
                if (no2 != -1 && Main.chcc[no2].isRocked)
                {
                    no2 = -1;
                }
                if (no2 != -1 && !lookable(no2, 15f))
                {
                    no2 = -1;
                }
                if (no2 != -1 && zomMaster == no2)
                {
                    no2 = -1;
                }
                if (no2 != -1)
                {
                    if (type >= 51)
                    {
                        if (Main.English)
                        {
                            showTalkText("呜嘎");
                        }
                        else
                        {
                            showTalkText("がおー");
                        }
                    }

                    speed = UnityEngine.Random.Range(0.6f, 0.8f) * zomSpeedbase;
                    if (type == 51 && clubNo >= 1 && clubNo <= 2)
                    {
                        speed *= 1.1f;
                    }

                    playSound(main.se21);
                    goal = null;
                    goalNo = no2;
                    calcPath();
                    if (length == 0)
                    {
                        speed = 0.5f * zomSpeedbase;
                        goal = null;
                        goalPos = getZombieNextPos(10f);
                        goalNo = -1;
                        calcPath();
                    }
                }
                else
                {
                    if (zomMaster >= 0 && goalNo != zomMaster)
                    {
                        // Already within 2 units of the master, continue skips the reset at the
                        // end. Because isGoal is still true, the next pass skips the chase loop
                        // and rests another 4 s.
                        if (Vector3.Distance(transform.position, Main.ch[zomMaster].transform.position) < 2)
                        {
                            continue;
                        }
                        goal = null;
                        goalNo = zomMaster;
                        calcPath();
                        if (length != 0)
                        {
                            // The master is followed faster here, at 2.5× base speed.
                            speed = 2.5f * zomSpeedbase;
                            isGoal = isGoal2 = false;
                            continue;
                        }
                    }

                    speed = 0.5f * zomSpeedbase;
                    goal = null;
                    goalPos = getZombieNextPos(10f);
                    goalNo = -1;
                    calcPath();
                }

                // Clearing both arrival flags lets the next pass run the chase loop toward the
                // goal just chosen.
                isGoal = isGoal2 = false;
            }
        }
    }
}
