/*
 * Three coroutines let a character chase a target, revive a dead character, or deal with a body
 * found nearby. stateGotoCapture runs while state is 4: it paths to murderNo, sets speed by
 * distance, and on contact either holds the target for ten seconds or, when murderNo is 2, sets
 * Main.isGameOver and calls GameOver0 on character 2. Heal brings a dead character back by
 * resetting its stats, rendering, ragdoll, navigation and state, and the other two coroutines wait
 * for it to finish. Censer walks toward the deadNo body and makes one attempt to heal or bury the
 * nearest visible dead human. The coroutines share goal, goalNo, goalPos and calcPath for
 * movement, and they wait on the isGoal and isGoal2 flags; most exit paths set state 0 and
 * newGoalTanomu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Chase coroutine for state 4. A negative murderNo sends it straight back to state 0.
        /// Types 48 and 46, and type 0 with sex 1, chase and strike in melee; all other characters
        /// pause first and then pursue until they touch the target.
        /// </summary>
        System.Collections.IEnumerator stateGotoCapture()
        {
            // The melee strike and the type-45 Fire checks below both need timer4 to be zero or
            // less, so a fresh chase does not attack while timer4 is still 4.
            timer4 = 4;
            stackPoint = 0;
            if (murderNo < 0)
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            isCrouch = false;
            isSitdown = false;
            anim.SetBool("Crouch", false);
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);
            LookAtTarget(murderNo);
            main.safeTimer = 240;
            // Type 45 gets its own call-out line; every other type gets a line that adds the
            // target's getLname text.
            if (type == 45)
            { if (Main.English) { showTalkText("停下!"); } else { showTalkText("止まりなさい"); } }
            else
            { if (Main.English) { showTalkText("停在哪儿." + getLname(murderNo)); } else { showTalkText("待てこらー\n" + getLname(murderNo)); } }
            // The melee branch paths straight to the target by index, with goal cleared and goalNo
            // set to murderNo, and re-checks the situation every frame.
            if (type == 48 || type == 46 || (type == 0 && sex == 1))
            {
                wait = false;
                goal = null;
                goalNo = murderNo;
                calcPath();
                isGoal = isGoal2 = false;

                // Each frame the loop ends the chase and returns to state 0 in any of three cases:
                // state has left 4, murderNo is negative, or the target is dead. Otherwise it
                // strikes when close enough or keeps moving.
                while (true)
                {
                    if (state == 4)
                    {
                        if (murderNo >= 0)
                        {
                            if (Main.chcc[murderNo].isDead)
                            {
                                murderNo = -1;
                                wait = false;
                                freeze = false;
                                showTalkText("");
                                state = 0;
                                newGoalTanomu = true;
                                yield break;
                            }
                            float d = Vector3.Distance(transform.position, Main.chcc[murderNo].transform.position);
                            // The strike needs the target within 1 unit, timer4 at zero or less,
                            // and none of the Swing, Swing3 or Kick animations playing, so a new
                            // trigger never cuts off an attack that is still running.
                            if (timer4 <= 0 && d <= 1 && !isAnime("Swing3") && !isAnime("Swing") && !isAnime("Kick"))
                            {
                                wait = true;
                                LookAtNow(murderNo);
                                if (holdItem != null)
                                {
                                    // Random.Range with ints excludes the maximum, so the result
                                    // is 0 to 9999. Values 0 to 3499 give Swing, which is 35%, and
                                    // the rest give Swing3, which is 65%. A character with no held
                                    // item kicks instead.
                                    if (Random.Range(0, 10000) < 3500)
                                        anim.SetTrigger("Swing");
                                    else
                                        anim.SetTrigger("Swing3");
                                }
                                else
                                {
                                    anim.SetTrigger("Kick");
                                }
                                // firstAttack stays false for 0.1 seconds and is then set true.
                                // wait stays true for the whole 2.1 seconds that follow.
                                firstAttack = false;
                                yield return new WaitForSeconds(0.1f);

                                firstAttack = true;
                                yield return new WaitForSeconds(2f);
                                // Types 48 and 46 go back to chasing after a strike. Type 0 with
                                // sex 1 strikes once and then drops the chase.
                                if (type == 48 || type == 46)
                                    wait = false;
                                else
                                {
                                    wait = false;
                                    freeze = false;
                                    showTalkText("");
                                    state = 0;
                                    newGoalTanomu = true;
                                    yield break;
                                }
                            }
                            else
                            {
                                isGoal = isGoal2 = false;
                                wait = false;
                                // Speed steps down as the distance shrinks. At d = 12 speed is 4,
                                // at d = 7 it is 3, and at d = 5 it is 2, because the test is a
                                // strict "greater than 5".
                                if (d > 10)
                                {
                                    speed = 4;
                                }
                                else if (d > 5)
                                {
                                    speed = 3;
                                }
                                else
                                {
                                    speed = 2f;
                                }
                            }
                        }
                        else
                        {
                            wait = false;
                            freeze = false;
                            showTalkText("");
                            state = 0;
                            newGoalTanomu = true;
                            yield break;
                        }
                    }
                    else
                    {
                        wait = false;
                        freeze = false;
                        showTalkText("");
                        state = 0;
                        newGoalTanomu = true;
                        yield break;
                    }
                    yield return null;
                }
            }
            else
            {
                // The non-melee branch stands still with isGoal set and speed 0, for 3 /
                // Main.speed4 seconds. If murderNo was cleared during that pause, the chase ends.
                isGoal = true;
                anim.SetFloat("speed", 0);
                personalSpace();
                yield return new WaitForSeconds(3 / Main.speed4);
                if (murderNo < 0)
                {
                    showTalkText("");
                    state = 0;
                    newGoalTanomu = true;
                    yield break;
                }
                AngryFace();
                LookAtTarget(murderNo);
                LookAtNow(murderNo);
                isGoal = isGoal2 = false;
            }
            // Each outer round re-paths to murderNo and clears both goal flags, then runs the
            // inner loop. The outer loop stops once this character is dead, state has left 4,
            // murderNo is negative, or the target is within 0.7 units.
            while (!isDead)
            {
                // isGoal2 here is left over from the previous round. A type-45 character with
                // timer4 at zero or less and the target visible within 20 fires; any other
                // character waits 3 / Main.speed4 seconds before re-pathing.
                if (isGoal2)
                {
                    if (timer4 <= 0 && type == 45 && lookable(murderNo, 20))
                    {
                        timer4 = Random.Range(3f, 6f);
                        LookAtNow(murderNo);
                        anim.SetTrigger("Fire");
                        // SakuraFire runs half a second after the Fire trigger is set, and timer4
                        // is reloaded with 3 to 6 seconds.
                        Invoke("SakuraFire", 0.5f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(3 / Main.speed4);
                    }
                }
                goal = null;
                goalNo = murderNo;
                calcPath();
                isGoal = isGoal2 = false;
                yield return null;
                // The inner loop runs every frame until a goal flag is set. It breaks early if
                // state has left 4, murderNo is negative, or the target is closer than 0.7 units.
                while (!isGoal && !isGoal2)
                {
                    yield return null;
                    if (state != 4 || murderNo < 0)
                        break;
                    float dis = Vector3.Distance(transform.position, Main.chcc[murderNo].transform.position);
                    if (dis < 0.7f)
                        break;
                    // Type 45 moves at 4 when more than 20 units away and at 1.5 otherwise.
                    // Between shots it may detour to revive a dead character.
                    if (type == 45)
                    {
                        if (dis > 20)
                        {
                            speed = 4f;
                        }
                        else 
                        {
                            speed = 1.5f;
                        }
                        if (timer4 <= 0 && type == 45 && lookable(murderNo, 20))
                        {
                            timer4 = Random.Range(3f, 6f);
                            LookAtNow(murderNo);
                            anim.SetTrigger("Fire");
                            Invoke("SakuraFire", 0.5f);
                        }
                        else
                        {
                            // A detour starts only when the nearest dead human is type 45,
                            // unclaimed (targetedTeacher is -1) and visible within 10 units. The
                            // character then walks to that body's position.
                            int no2 = GetNearestHumanDead();
                            if (no2 != -1 && Main.chcc[no2].type == 45 && Main.chcc[no2].targetedTeacher == -1 && lookable(no2, 10))
                            {
                                StartCoroutine(EmotionMarkMoving("Warn", deadNo));
                                goal = null;
                                goalNo = -1;
                                goalPos = Main.ch[no2].transform.position;
                                calcPath();
                                isGoal = isGoal2 = false;

                                // The wait ends if the body's slot becomes null, so the next lines
                                // guard against a null entry.
                                while (!isGoal && !isDead)
                                {
                                    if (Main.chcc[no2] == null)
                                        break;
                                    yield return null;
                                }

                                // If the slot became null, the distance is float.MaxValue, so the
                                // revive condition below fails.
                                float dis2 = Main.chcc[no2] != null ? Vector3.Distance(transform.position, Main.chcc[no2].transform.position) : float.MaxValue;
                                if (isGoal && Main.chcc[no2] != null && dis2 < 3)
                                {
                                    // If someone else claimed the body during the walk, the
                                    // character speaks and breaks out of the inner loop. The outer
                                    // loop then re-paths to the target.
                                    if (Main.chcc[no2].targetedTeacher != -1)
                                    {
                                        if (Main.English)
                                            showTalkText("我会把它留给你");
                                        else
                                            showTalkText("まかせる");
                                        break;
                                    }
                                    // Setting targetedTeacher to no claims the body, so other
                                    // rescuers' targetedTeacher checks skip it. The body is then
                                    // taken from the playerNo character if that character is
                                    // dragging it in either drag slot.
                                    Main.chcc[no2].targetedTeacher = no;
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
                                    isCrouch = true;
                                    anim.SetBool("Crouch", true);
                                    personalSpace();
                                    LookAtNow(no2);
                                    yield return new WaitForSeconds(2 / Main.speed4);

                                    if (Main.English)
                                        showTalkText("我治疗了 " + getName(no2));
                                    else
                                        showTalkText(getName(no2) + "を治療しました");
                                    yield return new WaitForSeconds(1 / Main.speed4);
                                    // The crouch lasts until Heal finishes, including the
                                    // one-second pauses on either side of it.
                                    yield return StartCoroutine(Heal(no2));
                                    yield return new WaitForSeconds(1 / Main.speed4);
                                    isCrouch = false;
                                    anim.SetBool("Crouch", false);
                                }
                                // The character re-paths to murderNo whether or not the revive
                                // happened. isGoal is not reset here, so after a completed detour
                                // it is still true, the inner loop exits, and the outer loop
                                // re-paths with both flags cleared.
                                goal = null;
                                goalNo = murderNo;
                                calcPath();
                            }
                        }
                    }
                    else
                    {
                        // Types other than 45 use the same three speed tiers as the melee branch.
                        if (dis > 10)
                        {
                            speed = 4f;
                        }
                        else if (dis > 5)
                        {
                            speed = 3;
                        }
                        else
                        {
                            speed = 2f;
                        }
                    }
                }
                if (state != 4 || murderNo < 0 || getDistance(murderNo) < 0.7f)
                    break;
            }
            // The chase was cancelled instead of reaching the target, so the character resets and
            // asks for a new goal.
            if (murderNo < 0 || state != 4)
            {
                showTalkText("");
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            // A target other than index 2 is apprehended. Its state is reset and newGoal is
            // called, then it is held with wait set, a crouch, the APPREHENDED animation and a
            // cleared murderNo.
            if (murderNo != 2 && murderNo >= 0)
            {
                Main.chcc[murderNo].state = 0;
                Main.chcc[murderNo].newGoal();
                if (Main.English)
                    Main.chcc[murderNo].showTalkText("抱歉！\0\0");
                else
                    Main.chcc[murderNo].showTalkText("ごめんなさい");
                Main.chcc[murderNo].wait = true;
                Main.chcc[murderNo].murderNo = -1;
                Main.chcc[murderNo].isCrouch = true;
                Main.chcc[murderNo].anim.SetBool("APPREHENDED", true);

                if (Main.English)
                    showTalkText("我抓到你了！\0\0\0\0");
                else
                    showTalkText("捕まえたあ");

                isCrouch = true;
                anim.SetBool("Crouch", true);
                LookAtNow(murderNo);
                // Every other character that is present, alive and also chasing the same target in
                // state 4 is called off. Only this character keeps the capture.
                for (int c = 0; c < Main.ch.Count; c++)
                {
                    if (c == no)
                    {
                        continue;
                    }
                    if (c == murderNo)
                    {
                        continue;
                    }
                    if (Main.chcc[c] == null)
                    {
                        continue;
                    }
                    if (Main.chcc[c].isDead)
                    {
                        continue;
                    }
                    if (Main.chcc[c].isExit)
                    {
                        continue;
                    }
                    if (Main.chcc[c].murderNo == murderNo && Main.chcc[c].state == 4)
                    {
                        Main.chcc[c].murderNo = -1;
                        Main.chcc[c].state = 0;
                        Main.chcc[c].newGoal();
                    }
                }
                // The hold lasts a flat 10 seconds and is not scaled by Main.speed4, unlike the
                // other waits. After it, the target is released and both characters return to
                // state 0.
                yield return new WaitForSeconds(10);
                Main.chcc[murderNo].wait = false;
                Main.chcc[murderNo].freeze = false;
                Main.chcc[murderNo].state = 0;
                Main.chcc[murderNo].newGoal();
                Main.chcc[murderNo].isCrouch = false;
                Main.chcc[murderNo].anim.SetBool("APPREHENDED", false);
                showTalkText("");
                isCrouch = false;
                anim.SetBool("Crouch", false);
                murderNo = -1;
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            else
            {
                // murderNo is 2 here. The first arrival before game over gains 50 emotion, passes
                // its captureReason to character 2 and heads for getEscapePos(1f). A later arrival
                // gains 10 and uses getEscapePos(1.5f). Both set Main.isGameOver and call
                // GameOver0.
                if (!Main.isGameOver)
                {
                    if (Main.English)
                        showTalkText("我抓到你了！\0\0\0\0");
                    else
                        showTalkText("捕まえたあ");
                    emotion += 50;
                    goal = null;
                    goalPos = getEscapePos(1f);
                    Main.chcc[2].captureReason = captureReason;
                }
                else
                {
                    if (Main.English)
                        showTalkText("我也抓到你了！\0\0\0\0\0\0\0");
                    else
                        showTalkText("私も捕まえた");
                    emotion += 10;
                    goal = null;
                    goalPos = getEscapePos(1.5f);
                }
                Main.isGameOver = true;
                Main.chcc[2].GameOver0();
                calcPath();
                isGoal = isGoal2 = false;
                // The character waits until it reaches that position, then faces murderNo and
                // crouches if within 2 units. This path ends without changing state.
                while (!isGoal && !isGoal2)
                    yield return null;
            }
            personalSpace();

            LookAtNow(murderNo);
            lookTarget = murderNo;
            LookAtTarget(murderNo);
            if (getDistance(murderNo) < 2)
            {
                isCrouch = true;
                anim.SetBool("Crouch", true);
            }
        }
        /// <summary>
        /// Revives no2, but only if no2 is dead; a living character is left untouched. Types 45,
        /// 47, 50 and 54 skip the hair rebuild. Every revived character gets full o2, hp set to
        /// hpMax, a cleared murderNo and claim, and a restored ragdoll.
        /// </summary>
        System.Collections.IEnumerator Heal(int no2)
        {
            if (Main.chcc[no2].isDead)
            {
                Main.chcc[no2].isRocked = false;
                Main.chcc[no2].isIced = false;
                if (Main.chcc[no2].type != 45 && Main.chcc[no2].type != 47 && Main.chcc[no2].type != 50 && Main.chcc[no2].type != 54)
                {
                    main.setupHair(no2, Main.chcc[no2].hairNo, Main.chcc[no2].rev, Main.chcc[no2].hairColor, Main.chcc[no2].eyeColor, Main.chcc[no2].megane, Main.chcc[no2].cosNo);
                }
                // Index 2 also gets clearMurderNo(2) and its cc re-enabled when cc is present.
                if (no2 == 2)
                {
                    Main.chcc[no2].clearMurderNo(2);
                    if (Main.chcc[no2].cc)
                        Main.chcc[no2].cc.enabled = true;
                }
                Main.chcc[no2].o2 = 100;
                Main.chcc[no2].hp = Main.chcc[no2].hpMax;
                Main.chcc[no2].murderNo = -1;
                Main.chcc[no2].targetedTeacher = -1;
                Main.chcc[no2].restoreRagDoll(no2, true, true);
                // Only types below 50 speak the revival line.
                if (Main.chcc[no2].type < 50)
                {
                    if (Main.English)
                        Main.chcc[no2].showTalkText("I'm alive \nonce again!");
                    else
                        Main.chcc[no2].showTalkText("生き返った");
                }
                // Only the yaw is kept, so the revived body stands upright.
                Main.chcc[no2].transform.rotation = Quaternion.Euler(0, Main.chcc[no2].transform.rotation.eulerAngles.y, 0);
                if (Main.chcc[no2].anim != null)
                {
                    Main.chcc[no2].anim.enabled = true;
                    Main.chcc[no2].anim.speed = 1f;

                }
                // The NavMeshAgent is switched off, and its position and rotation updates are
                // disabled before that.
                if (Main.chcc[no2].agent != null)
                {
                    Main.chcc[no2].agent.updatePosition = false;
                    Main.chcc[no2].agent.updateRotation = false;
                    Main.chcc[no2].agent.enabled = false;
                }
                Main.chcc[no2].isDead = false;
                Main.chcc[no2].isExit = false;
                Main.chcc[no2].freeze = false;
                Main.chcc[no2].wait = false;
                // Character 2 lets go of the body if isDrag points at it.
                if (Main.chcc[2].isDrag == no2)
                {
                    Main.chcc[2].isDrag = -1;
                }
                // The revived character gets a fresh state and goal unless it is index 2 and
                // Main.Auto is false. Type 54 gets state 36, type 50 gets state 22, and all others
                // get state 0.
                if (no2 != 2 || Main.Auto)
                {
                    if (Main.chcc[no2].type == 54)
                    {
                        Main.chcc[no2].state = 36;
                    }
                    else if (Main.chcc[no2].type == 50)
                    {
                        Main.chcc[no2].state = 22;
                    }
                    else
                    {
                        Main.chcc[no2].state = 0;
                    }
                    Main.chcc[no2].newGoal();
                }
                // Reviving the playerNo character clears Main.isGameOver.
                if (no2 == playerNo)
                {
                    if (Main.isGameOver)
                        Main.isGameOver = false;
                }
            }
            yield break;
        }
        /// <summary>
        /// Handles the body at deadNo. It aborts at once if a chase is active (murderNo is 0 or
        /// more) or if deadNo is negative. After a pause it walks toward the body and looks for the
        /// nearest visible dead human to deal with.
        /// </summary>
        System.Collections.IEnumerator Censer()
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
            isGoal = true;
            anim.SetFloat("speed", 0);
            personalSpace();
            yield return new WaitForSeconds(3 / Main.speed4);
            goal = null;
            // deadNo is range- and null-checked again because it may have changed during the
            // pause.
            if (deadNo < 0 || deadNo >= Main.ch.Count || Main.ch[deadNo] == null)
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            goalPos = Main.ch[deadNo].transform.position;
            goalNo = -1;
            calcPath();
            isGoal = isGoal2 = false;
            // Each frame it stops if the deadNo body is gone or has exited. It keeps walking while
            // no dead human is visible within 15 units.
            while (!isGoal && !isDead)
            {
                yield return null;
                if (deadNo < 0 || Main.chcc[deadNo] == null || Main.chcc[deadNo].isExit)
                {
                    break;
                }
                int no2 = GetNearestHumanDead();
                if (no2 == -1 || !lookable(no2, 15.0f))
                {
                    continue;
                }
                // Types below 4 and type 5 never handle a type-45 body, and they leave already
                // claimed bodies to whoever claimed them.
                if ((type < 4 || type == 5) && Main.chcc[no2].type == 45)
                {
                    break;
                }
                if ((type < 4 || type == 5) && Main.chcc[no2].targetedTeacher != -1)
                {
                    if (Main.English)
                        showTalkText("I'll Leave it\n to you");
                    else
                        showTalkText("まかせる");
                    break;
                }
                // The walk to the body targets it by index through goalNo, not by position, so the
                // path follows the body if it moves.
                StartCoroutine(EmotionMarkMoving("Warn", deadNo));
                goal = null;
                goalNo = no2;
                calcPath();
                isGoal = isGoal2 = false;
                while (!isGoal && !isGoal2 && !isDead)
                {
                    if (Main.chcc[no2] == null)
                        break;
                    yield return null;
                }
                // The body is handled only when the character arrived through isGoal rather than
                // isGoal2 and is within 3 units of it.
                if (!isGoal2 && Main.chcc[no2] != null && Vector3.Distance(transform.position, Main.chcc[no2].transform.position) <= 3)
                {
                    isCrouch = true;
                    anim.SetBool("Crouch", true);
                    personalSpace();
                    LookAtNow(no2);
                    yield return new WaitForSeconds(5 / Main.speed4);

                    // The claim is checked again after the 5-second crouch, because another
                    // character may have claimed the body during it.
                    if ((type < 4 || type == 5) && Main.chcc[no2].targetedTeacher != -1)
                    {
                        if (Main.English)
                            showTalkText("I'll Leave it\n to you");
                        else
                            showTalkText("まかせる");
                        isCrouch = false;
                        anim.SetBool("Crouch", false);
                        break;
                    }

                    if (Main.English)
                        showTalkText("Oh My Gosh\n" + getName(no2) + " is Dead!\n");
                    else
                        showTalkText(getName(no2) + "さんが\n死んでる");
                    Main.chcc[no2].targetedTeacher = no;
                    yield return new WaitForSeconds(5 / Main.speed4);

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

                    // The character heals when it is Main.nurseNo or when the body is type 45 or
                    // 47. Otherwise it buries the body, unless the body is claimed by a type-4
                    // character.
                    if (Main.nurseNo == no || Main.chcc[no2].type == 45 || Main.chcc[no2].type == 47)
                    {
                        if (Main.English)
                            showTalkText("I heal " + getName(no2));
                        else
                            showTalkText(getName(no2) + "を\n治療しました");
                        yield return new WaitForSeconds(1 / Main.speed4);
                        yield return StartCoroutine(Heal(no2));
                    }
                    else if (Main.chcc[no2] != null)
                    {
                        if (Main.chcc[no2].isDead)
                        {
                            // targetedTeacher was set to no just before the last wait, so this
                            // compares this character's own type unless someone else reclaimed the
                            // body meanwhile.
                            if (Main.chcc[no2].targetedTeacher != -1 && Main.chcc[Main.chcc[no2].targetedTeacher].type == 4)
                            {
                                if (Main.English)
                                    showTalkText("I'll Leave it\n to you");
                                else
                                    showTalkText("まかせる");
                                isCrouch = false;
                                anim.SetBool("Crouch", false);
                            }
                            else if (Main.chcc[no2].skinRender)
                            {
                                if (Main.English)
                                    showTalkText("I buried the body.");
                                else
                                    showTalkText("死体は\n埋葬しました");
                                yield return new WaitForSeconds(6 / Main.speed4);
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
                            }
                        }
                    }
                }
                // Any attempt on a found body ends the walk, whether it succeeded or not.
                break;
            }
            // Every exit from the walk loop ends here: the face and crouch are reset, deadNo and
            // murderNo are cleared, and the character asks for a new goal.
            NormalFace();
            isCrouch = false;
            anim.SetBool("Crouch", false);
            deadNo = -1;
            murderNo = -1;
            state = 0;
            newGoalTanomu = true;
            yield break;
        }
    }
}
