/*
 * Runs a character's zombie behaviour as Unity coroutines. Two roaming loops pick the nearest
 * human that passes a fixed set of filters, then chase it, wander, or return to zomMaster, and
 * hand off to ZombieAttack once within 0.5 units. ZombieKillHim pins a victim, plays the bite and
 * eating animations, restores the victim's ragdoll and converts it with makeZombie. stateBlood and
 * stateNoBlood end a character's life: they reset goals and pending numbers, drop items, switch to
 * the ragdoll and push it one frame later. The methods share the goal fields (goal, goalNo,
 * goalPos, isGoal, isGoal2), speed, the path length set by calcPath, and the Main.ch and Main.chcc
 * arrays indexed by character number.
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
        /// <summary>
        /// Bite coroutine against character no2. If no2 is farther than 2.3 units, it only
        /// re-enables the agent. Otherwise it yields through the attack animation, a 2 second wait,
        /// the eating time and a 0.5 second wait. It ends by converting no2 with makeZombie, unless
        /// this character died during the 2 second wait.
        /// </summary>
        public IEnumerator ZombieKillHim(int no2)
        {
            // Turns a disabled agent back on and lets it drive the transform again, which reverses
            // what stateBlood does on death.
            if (agent && !agent.enabled)
            {
                agent.enabled = true;
                agent.updatePosition = true;
            }
            float dis = Vector3.Distance(Main.ch[no2].transform.position, transform.position);
            if (dis <= 2.3f)
            {
                // Victim number 2 is not frozen here, while every other victim is held still for
                // the attack; number 2 instead gets its controller re-enabled near the end.
                if (no2 != 2)
                {
                    Main.chcc[no2].freeze = true;
                }
                freeze = true;
                emotion += 10f;
                LookAtNow(no2);
                // Snapping onto the victim overlaps the two for the attack animation; the same
                // snap is repeated after the kill.
                transform.position = Main.ch[no2].transform.position;
                clearMurderNo(no2);
                killedVoice(no2);

                // Type 49 takes its blood splash on the bone named "joint_Torso" instead of
                // "Spine".
                if (Main.chcc[no2].type == 49)
                {
                    Main.chcc[no2].splash("joint_Torso");
                }
                else
                {
                    Main.chcc[no2].splash("Spine");
                }

                anim.SetTrigger("ZomAttack");

                // Polls each frame while the ZomAttack state plays, turning to face the victim
                // again so the bite follows it if it moves.
                while (isAnime("ZomAttack"))
                {
                    LookAtNow(no2);
                    yield return null;
                }

                yield return new WaitForSeconds(2f);

                // If this zombie died during the attack and the wait, the victim is released and
                // neither the kill nor the conversion happens.
                if (isDead)
                {
                    Main.chcc[no2].freeze = false;
                }
                else
                {
                    Main.chcc[no2].splash("Spine");
                    Main.chcc[no2].kill(transform.forward, 0f, 0.5f);

                    // When the victim is the player, the effects of kill on state are undone at
                    // once: isDead and Main.isGameOver go back to false. The player is then turned
                    // into a zombie below like any other victim.
                    if (no2 == playerNo)
                    {
                        Main.chcc[no2].isDead = false;
                        Main.isGameOver = false;
                    }

                    transform.position = Main.ch[no2].transform.position;
                    LookAtNow(no2);

                    Main.chcc[no2].splash("Spine");

                    // Only types 51 and above speak while eating; the Japanese line is used when
                    // Main.English is false.
                    if (type >= 51)
                    {
                        if (Main.English)
                        {
                            showTalkText("Om nom nom nom");
                        }
                        else
                        {
                            showTalkText("むしゃむしゃ");
                        }
                    }

                    // The eating sound plays only when main.caniOS() returns true.
                    if (main.caniOS())
                    {
                        playSound(main.se15);
                    }

                    anim.SetBool("Zombie", true);
                    anim.SetBool("ZomEat", true);
                    anim.SetBool("ZomWalk", false);
                    // Hunger is halved when eating starts and set to 0 once eating ends.
                    hungry *= 0.5f;

                    // Eating time depends on whether this zombie is the player and shrinks as
                    // Main.speed4 grows. At speed4 = 2 the player eats for 1 + 3/2 = 2.5 seconds
                    // and any other zombie for 1 + 4/2 = 3 seconds.
                    if (no == playerNo)
                    {
                        yield return new WaitForSeconds(1f + (3f / Main.speed4));
                    }
                    else
                    {
                        yield return new WaitForSeconds(1f + (4f / Main.speed4));
                    }

                    anim.SetBool("Zombie", true);
                    anim.SetBool("ZomEat", false);
                    anim.SetBool("ZomWalk", false);
                    showTalkText(string.Empty);
                    hungry = 0f;

                    // The victim's isDead is cleared and its ragdoll restored first, and the 0.5
                    // second wait separates the restore from makeZombie.
                    Main.chcc[no2].isDead = false;
                    Main.chcc[no2].restoreRagDoll(no2, true, true);

                    yield return new WaitForSeconds(0.5f);

                    // Only character number 2 gets its controller re-enabled, and only when it has
                    // one.
                    if (no2 == 2 && Main.chcc[no2].cc)
                    {
                        Main.chcc[no2].cc.enabled = true;
                    }
                    makeZombie(no2);
                    // Unfreezing comes last, so the zombie stays still for the whole bite and
                    // meal.
                    freeze = false;
                }
            }
        }

        /// <summary>
        /// Roaming loop that never returns. It starts after a 4 second pause with speed 0, polls
        /// every 0.2 seconds while chasing, and rests for 4 seconds whenever isGoal turns true or
        /// an attack finishes, before choosing again.
        /// </summary>
        public IEnumerator ZombieGoalProcess()
        {
            isGoal = true;
            speed = 0f;

            yield return new WaitForSeconds(4f);

            // The speed factor grows with main.day in steps: 1 before day 2, 1.1 on days 2 to 3,
            // 1.5 on day 9, and 1.9 from day 12. Every speed below is multiplied by it; for
            // example, on day 9 a chase runs at 0.6 to 0.8 × 1.5 = 0.9 to 1.2.
            float zombiespeed = 1f;
            if (main.day >= 12)
            {
                zombiespeed *= 1.9f;
            }
            else if (main.day >= 10)
            {
                zombiespeed *= 1.7f;
            }
            else if (main.day >= 8)
            {
                zombiespeed *= 1.5f;
            }
            else if (main.day >= 6)
            {
                zombiespeed *= 1.3f;
            }
            else if (main.day >= 4)
            {
                zombiespeed *= 1.2f;
            }
            else if (main.day >= 2)
            {
                zombiespeed *= 1.1f;
            }
            int zombieno = -1;

            // The nearest human is rejected when its type is 45 or 47, when it is iced or rocked,
            // when lookable at 15 fails, or when it is this zombie's zomMaster; -1 means no
            // target. The same chain is repeated at every retarget here and in stateZombie2, so a
            // rule change has to be made in each copy.
            zombieno = GetNearestHuman();
            if (zombieno != -1 && Main.chcc[zombieno].type == 45)
            {
                zombieno = -1;
            }
            if (zombieno != -1 && Main.chcc[zombieno].type == 47)
            {
                zombieno = -1;
            }
            if (zombieno != -1 && Main.chcc[zombieno].isIced)
            {
                zombieno = -1;
            }
            if (zombieno != -1 && Main.chcc[zombieno].isRocked)
            {
                zombieno = -1;
            }
            if (zombieno != -1 && !lookable(zombieno, 15f))
            {
                zombieno = -1;
            }
            if (zombieno != -1 && zomMaster == zombieno)
            {
                zombieno = -1;
            }

            // With a target, the zombie growls, faces it with lookWeight 0 and chases at a random
            // 0.6 to 0.8 × zombiespeed; type 51 with clubNo 1 or 2 gets 10% more. Without a
            // target, it wanders toward getZombieNextPos(10) at 0.5 × zombiespeed.
            if (zombieno != -1)
            {
                if (type >= 51)
                {
                    if (Main.English)
                    {
                        showTalkText("Uuuuunnnngg");
                    }
                    else
                    {
                        showTalkText("がおー");
                    }
                }

                playSound(main.se21);

                lookTarget = zombieno;
                LookAtTarget(zombieno);
                lookWeight = 0f;

                goal = null;
                goalNo = zombieno;
                speed = UnityEngine.Random.Range(0.6f, 0.8f) * zombiespeed;

                if (type == 51 && clubNo >= 1 && clubNo <= 2)
                {
                    speed *= 1.1f;
                }
            }
            else
            {
                showTalkText(string.Empty);
                goalNo = -1;
                goal = null;
                goalPos = getZombieNextPos(10f);
                speed = 0.5f * zombiespeed;
            }
            // When calcPath leaves length at 0, the chosen goal is dropped for a wander point and
            // the path is computed again.
            calcPath();

            if (length == 0)
            {
                showTalkText(string.Empty);
                goalNo = -1;
                goal = null;
                goalPos = getZombieNextPos(10f);
                speed = 0.5f * zombiespeed;
                calcPath();
            }

            // Both arrival flags are cleared only after the path is set, so the loop below starts
            // in the moving state.
            isGoal = isGoal2 = false;

            // This retarget timer drops by 0.1 on each 0.2 second poll, so the value 6 lasts 60
            // polls, about 12 seconds, before the nearest human is checked again.
            float currenttime = 6f;

            while (true)
            {
                yield return new WaitForSeconds(0.2f);

                while (!isGoal)
                {
                    yield return new WaitForSeconds(0.2f);

                    // Only a target that is still human (type below 50) and within 0.5 units is
                    // attacked. ZombieAttack is awaited to the end, and the break then leads to
                    // the rest phase even when isGoal is still false.
                    if (zombieno >= 0 && Main.chcc[zombieno].type < 50 && Vector3.Distance(transform.position, Main.ch[zombieno].transform.position) < 0.5f)
                    {
                        yield return StartCoroutine(ZombieAttack(zombieno));
                        break;
                    }

                    // A zombie with no target that comes within 2 units of its master counts as
                    // arrived.
                    if (zombieno == -1)
                    {
                        if (zomMaster >= 0 && Vector3.Distance(transform.position, Main.ch[zomMaster].transform.position) < 2f)
                        {
                            isGoal = true;
                            break;
                        }
                    }

                    currenttime -= 0.1f;
                    // A retarget happens when the timer runs out, or sooner when the target has
                    // turned zombie (type 50 or above) or is dead.
                    if (currenttime <= 0f || (zombieno >= 0 && (Main.chcc[zombieno].type >= 50 || Main.chcc[zombieno].isDead)))
                    {
                        currenttime = 6f;

                        int zombieno2 = GetNearestHuman();
                        if (zombieno2 != -1 && Main.chcc[zombieno2].type == 45)
                        {
                            zombieno2 = -1;
                        }
                        if (zombieno2 != -1 && Main.chcc[zombieno2].type == 47)
                        {
                            zombieno2 = -1;
                        }
                        if (zombieno2 != -1 && Main.chcc[zombieno2].isIced)
                        {
                            zombieno2 = -1;
                        }
                        if (zombieno2 != -1 && Main.chcc[zombieno2].isRocked)
                        {
                            zombieno2 = -1;
                        }
                        if (zombieno2 != -1 && zomMaster == zombieno2)
                        {
                            zombieno2 = -1;
                        }
                        if (zombieno2 != -1 && !lookable(zombieno2, 15f))
                        {
                            zombieno2 = -1;
                        }

                        // A new, different target costs a 2 second standstill while the zombie
                        // turns to it. Picking the same target again changes only the timer and
                        // the flags.
                        if (zombieno2 != -1 && zombieno != zombieno2)
                        {
                            zombieno = zombieno2;

                            LookAtTarget(zombieno);
                            lookTarget = zombieno;
                            lookWeight = 0f;
                            speed = 0f;

                            yield return new WaitForSeconds(2f);

                            if (type >= 51)
                            {
                                if (Main.English)
                                {
                                    showTalkText("Uuuuunnnngg");
                                }
                                else
                                {
                                    showTalkText("がおー");
                                }
                            }

                            speed = UnityEngine.Random.Range(0.6f, 0.8f) * zombiespeed;
                            if (type == 51 && clubNo >= 1 && clubNo <= 2)
                            {
                                speed *= 1.1f;
                            }

                            playSound(main.se21);

                            goal = null;
                            goalNo = zombieno;
                            calcPath();
                            if (length == 0)
                            {
                                zombieno = -1;
                                speed = 0.5f * zombiespeed;
                                goalNo = -1;
                                goal = null;
                                goalPos = getZombieNextPos(10f);
                                calcPath();
                            }
                        }
                        else if (zombieno2 == -1)
                        {
                            // With no human found, the zombie heads to its master at 1 ×
                            // zombiespeed, but only if the master is not already the goal and a
                            // path exists. The continue skips the shared flag reset, which this
                            // branch has already done. Otherwise the zombie falls silent and
                            // wanders.
                            if (zomMaster >= 0 && goalNo != zomMaster)
                            {
                                goal = null;
                                goalNo = zomMaster;
                                calcPath();
                                if (length != 0)
                                {
                                    speed = 1f * zombiespeed;
                                    isGoal = isGoal2 = false;
                                    continue;
                                }
                            }

                            if (type >= 51)
                            {
                                showTalkText(string.Empty);
                            }

                            zombieno = -1;
                            speed = 0.5f * zombiespeed;
                            goalNo = -1;
                            goal = null;
                            goalPos = getZombieNextPos(10f);
                            calcPath();
                        }

                        isGoal = isGoal2 = false;
                    }
                }

                // This is the rest phase after arriving or attacking: personalSpace runs, the talk
                // text is cleared, and the zombie stands for 4 seconds before the filter runs
                // again.
                personalSpace();
                showTalkText(string.Empty);
                speed = 0f;

                yield return new WaitForSeconds(4f);

                zombieno = GetNearestHuman();
                if (zombieno != -1 && Main.chcc[zombieno].type == 45)
                {
                    zombieno = -1;
                }
                if (zombieno != -1 && Main.chcc[zombieno].type == 47)
                {
                    zombieno = -1;
                }
                if (zombieno != -1 && Main.chcc[zombieno].isIced)
                {
                    zombieno = -1;
                }
                if (zombieno != -1 && Main.chcc[zombieno].isRocked)
                {
                    zombieno = -1;
                }
                if (zombieno != -1 && !lookable(zombieno, 15f))
                {
                    zombieno = -1;
                }
                if (zombieno != -1 && zomMaster == zombieno)
                {
                    zombieno = -1;
                }

                if (zombieno != -1)
                {
                    if (type >= 51)
                    {
                        if (Main.English)
                        {
                            showTalkText("Uuuuunnnngg");
                        }
                        else
                        {
                            showTalkText("がおー");
                        }
                    }

                    speed = UnityEngine.Random.Range(0.6f, 0.8f) * zombiespeed;
                    if (type == 51 && clubNo >= 1 && clubNo <= 2)
                    {
                        speed *= 1.1f;
                    }

                    playSound(main.se21);

                    goal = null;
                    goalNo = zombieno;
                    calcPath();
                    if (length == 0)
                    {
                        speed = 0.5f * zombiespeed;
                        goal = null;
                        goalPos = getZombieNextPos(10f);
                        goalNo = -1;
                        calcPath();
                    }
                }
                else
                {
                    // With no target and the master within 2 units, the zombie goes to the next
                    // outer pass with isGoal unchanged. If isGoal was true, the inner loop is
                    // skipped and the zombie rests again in place. Otherwise it runs to the master
                    // at 2.5 × zombiespeed, or wanders when the master is unreachable or already
                    // the goal.
                    if (zomMaster >= 0 && goalNo != zomMaster)
                    {
                        if (Vector3.Distance(transform.position, Main.ch[zomMaster].transform.position) < 2f)
                        {
                            continue;
                        }

                        goal = null;
                        goalNo = zomMaster;
                        calcPath();
                        if (length != 0)
                        {
                            speed = 2.5f * zombiespeed;
                            isGoal = isGoal2 = false;
                            continue;
                        }
                    }

                    speed = 0.5f * zombiespeed;
                    goal = null;
                    goalPos = getZombieNextPos(10f);
                    goalNo = -1;
                    calcPath();
                }

                isGoal = isGoal2 = false;
            }
        }

        /// <summary>
        /// Per-frame zombie loop that never returns and uses a fixed speed factor of 0.8 instead of
        /// the day-based one. Target logic runs on a 0.4 second timer counted with Time.deltaTime,
        /// while the arrival check below it runs every frame.
        /// </summary>
        public IEnumerator stateZombie2()
        {
            int zombieno = -1;
            float zombiespeed = 0.8f;
            float currentTime = 0.4f;

            goal = null;
            goalNo = -1;
            goalPos = getZombieNextPos(10f);
            isGoal = isGoal2 = false;
            // The zombie starts out wandering at 1.1 × 0.8 = 0.88.
            calcPath();

            speed = 1.1f * zombiespeed;

            while (true)
            {
                yield return null;

                currentTime -= Time.deltaTime;
                if (currentTime <= 0f)
                {
                    currentTime = 0.4f;

                    // After an attack, the target is cleared, the zombie is stopped and isGoal is
                    // set, so the arrival branch below chooses the next move.
                    if (zombieno != -1 && Main.chcc[zombieno].type < 50 && Vector3.Distance(transform.position, Main.ch[zombieno].transform.position) < 0.5f)
                    {
                        isGoal = true;
                        yield return StartCoroutine(ZombieAttack(zombieno));

                        zombieno = -1;
                        speed = 0f;
                        isGoal = true;
                    }

                    if (zombieno != -1 && (Main.chcc[zombieno].type >= 50 || Main.chcc[zombieno].isDead))
                    {
                        zombieno = -1;
                        isGoal = true;
                    }

                    // The filter chain runs on every 0.4 second tick, so a different human takes
                    // over the chase as soon as it becomes the nearest one that passes.
                    int zombieno2 = GetNearestHuman();
                    if (zombieno2 != -1 && Main.chcc[zombieno2].type == 45)
                    {
                        zombieno2 = -1;
                    }
                    if (zombieno2 != -1 && Main.chcc[zombieno2].type == 47)
                    {
                        zombieno2 = -1;
                    }
                    if (zombieno2 != -1 && Main.chcc[zombieno2].isIced)
                    {
                        zombieno2 = -1;
                    }
                    if (zombieno2 != -1 && Main.chcc[zombieno2].isRocked)
                    {
                        zombieno2 = -1;
                    }
                    if (zombieno2 != -1 && !lookable(zombieno2, 15f))
                    {
                        zombieno2 = -1;
                    }
                    if (zombieno2 != -1 && zomMaster == zombieno2)
                    {
                        zombieno2 = -1;
                    }

                    // Switching targets stops the zombie for a random 0.5 to 2 seconds divided by
                    // Main.speed4, which is 0.25 to 1 second at speed4 = 2. It then chases at 2.8
                    // × 0.8 = 2.24.
                    if (zombieno2 != -1 && zombieno != zombieno2)
                    {
                        speed = 0f;

                        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2f) / Main.speed4);

                        zombieno = zombieno2;
                        goal = null;
                        goalNo = zombieno;
                        isGoal = isGoal2 = false;
                        calcPath();
                        speed = 2.8f * zombiespeed;

                        playSound(main.se21);
                    }

                    // Next to the master with no target, isGoal is set and the continue skips the
                    // arrival branch for this frame only.
                    if (zombieno2 == -1 && zombieno == -1)
                    {
                        if (zomMaster >= 0 && Vector3.Distance(transform.position, Main.ch[zomMaster].transform.position) < 2f)
                        {
                            isGoal = true;
                            continue;
                        }
                    }
                }

                // With no target, arrival brings a pause of 1 to 4 seconds divided by Main.speed4.
                // The zombie then runs to the master at 2.5 × 0.8 = 2.0, unless it is within 2
                // units or the master is already the goal; failing that, it wanders at 1.5 × 0.8 =
                // 1.2. With a target, arrival only recomputes the path toward that target.
                if (isGoal || isGoal2)
                {
                    if (zombieno == -1)
                    {
                        personalSpace();

                        speed = 0f;
                        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 4f) / Main.speed4);

                        if (zomMaster >= 0 && goalNo != zomMaster)
                        {
                            if (Vector3.Distance(transform.position, Main.ch[zomMaster].transform.position) < 2f)
                            {
                                continue;
                            }

                            goal = null;
                            goalNo = zomMaster;
                            calcPath();
                            if (length != 0)
                            {
                                speed = 2.5f * zombiespeed;
                                isGoal = isGoal2 = false;
                                continue;
                            }
                        }

                        goal = null;
                        goalNo = -1;
                        goalPos = getZombieNextPos(10f);
                        isGoal = isGoal2 = false;
                        calcPath();
                        speed = 1.5f * zombiespeed;
                    }
                    else
                    {
                        goal = null;
                        goalNo = zombieno;
                        isGoal = isGoal2 = false;
                        calcPath();
                        speed = 2.8f * zombiespeed;
                    }
                }
            }
        }

        /// <summary>
        /// Death without the blood, component disabling and status update that stateBlood does. It
        /// only drops items, switches to the ragdoll and pushes it.
        /// </summary>
        public IEnumerator stateNoBlood(Vector3 forward, float attackpower, float delay)
        {
            // A positive delay waits that long in scaled time before anything changes; zero or a
            // negative value starts at once.
            if (delay > 0f) yield return new WaitForSeconds(delay);
            emotion -= 100f;
            isGoal = true;
            goal = null;
            goalNo = -1;
            murderNo = -1;
            deadNo = -1;
            goodRumorNo = -1;
            badRumorNo = -1;
            reportNo = -1;
            deadNo = -1;
            ItemDrop();
            ItemDrop2();
            restoreRagDoll(no, false, false);

            // Waiting one frame applies the push in the frame after restoreRagDoll rather than in
            // the same frame.
            yield return null;

            // Hip and torso each get the same impulse, forward × attackpower plus up × half of
            // attackpower. With attackpower 4 and forward (0,0,1), that gives (0,2,4). A missing
            // body or Rigidbody is skipped.
            if (playerHipmaster && playerHipmaster.GetComponent<Rigidbody>())
            {
                playerHipmaster.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.Impulse);
            }

            if (playerTorso && playerTorso.GetComponent<Rigidbody>())
            {
                playerTorso.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.Impulse);
            }
        }

        /// <summary>
        /// Full death: it does what stateNoBlood does, and also disables the controller, animator
        /// and agent, spawns blood objects and updates the status name.
        /// </summary>
        public IEnumerator stateBlood(Vector3 forward, float attackpower, float delay)
        {
            if (delay > 0f) yield return new WaitForSeconds(delay);
            emotion -= 100f;
            isGoal = true;
            goal = null;
            goalNo = -1;
            murderNo = -1;
            deadNo = -1;
            badRumorNo = -1;
            goodRumorNo = -1;
            reportNo = -1;
            deadNo = -1;
            ItemDrop();
            ItemDrop2();
            // The blood point is read from the hip before the ragdoll switch, so both blood
            // objects appear where the character stood even after the body is pushed.
            // playerHipmaster must be non-null at this point.
            Vector3 bloodpoint = playerHipmaster.transform.position;

            if (cc && cc.enabled)
            {
                cc.enabled = false;
            }
            if (anim && anim.enabled)
            {
                anim.enabled = false;
            }
            // Position and rotation updates are switched off before the agent itself is disabled.
            if (agent && agent.enabled)
            {
                agent.updatePosition = false;
                agent.updateRotation = false;
                agent.enabled = false;
            }
            // Types 50 and 54 keep their talk text and never get blood.
            if (type != 50 && type != 54)
            {
                showTalkText(string.Empty);
            }
            if (Main.BloodOk)
            {
                // The first blood object also requires the character to be neither iced nor
                // rocked.
                if (type != 50 && type != 54 && !isIced && !isRocked)
                {
                    Instantiate(Resources.Load("Blood"), bloodpoint, Quaternion.identity);
                }
            }

            restoreRagDoll(no, false, false);

            yield return null;

            if (playerHipmaster && playerHipmaster.GetComponent<Rigidbody>())
            {
                playerHipmaster.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.Impulse);
            }

            if (playerTorso && playerTorso.GetComponent<Rigidbody>())
            {
                playerTorso.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower * 0.5f, ForceMode.Impulse);
            }

            // The status name is refreshed after the ragdoll switch and the push.
            UpdateStatusName();

            if (type != 50 && type != 54)
            {
                showTalkText(string.Empty);
            }

            // A second blood object appears at the same point one frame after the push. This check
            // leaves out isIced and isRocked, so an iced or rocked character still gets one blood
            // object when Main.BloodOk is true.
            if (Main.BloodOk)
            {
                if (type != 50 && type != 54)
                {
                    yield return null;

                    Instantiate(Resources.Load("Blood"), bloodpoint, Quaternion.identity);
                }
            }
        }
    }
}
