/*
 * Coroutines that drive a character's behaviour in the library, in the student council room and at
 * the sea. Each one announces where it is going, walks there and then loops through random idle
 * actions. Every walk follows the same pattern: clear goal and goalNo, set goalPos, call calcPath,
 * clear isGoal and isGoal2, then yield frames until other code sets one of the two flags. The code
 * treats isGoal as arrival and isGoal2 as giving up. A seat is claimed by writing the character's
 * no into a shared ownership array on main2, where -1 marks a free seat. Most random pauses are
 * divided by Main.speed4, so a larger value shortens them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Club 103 only walks to wayPoints[12], snaps onto its pose and ends the coroutine there.
        /// Every other character walks to wayPoints[0] and, if it arrives, loops until a random
        /// roll ends the visit, choosing each pass between sitting and wandering.
        /// </summary>
        IEnumerator CalcBibIR()
        {
            if (Main.English)
            {
                showTalkText("I'll go to\nthe library.");
            }
            else
            {
                showTalkText("図書室に行きます");
            }

            if (clubNo == 103)
            {
                goal = null;
                goalNo = -1;
                goalPos = main2.wayPoints[12].transform.position;
                calcPath();
                isGoal = isGoal2 = false;
                // Unlike the other branch, isGoal2 is not checked after this loop, so the
                // character is snapped onto waypoint 12 whichever flag ended the walk.
                while (!isGoal && !isGoal2)
                {
                    yield return null;
                }
                transform.position = main2.wayPoints[12].transform.position;
                transform.rotation = main2.wayPoints[12].transform.rotation;
                yield break;
            }
            else
            {
                goal = null;
                goalNo = -1;
                goalPos = main2.wayPoints[0].transform.position;
                calcPath();
                isGoal = isGoal2 = false;
                while (!isGoal && !isGoal2)
                {
                    yield return null;
                }

                // Giving up on the walk sets state to 0 and newGoalTanomu to true, then ends the
                // coroutine. This pair of assignments is the exit used throughout this file.
                if (isGoal2)
                {
                    state = 0;
                    newGoalTanomu = true;
                    yield break;
                }
            }

            while (true)
            {
                // Integer Random.Range excludes its maximum, so the values 0–499 out of 10000 give
                // a 5% chance on each pass of ending the library visit.
                if (Random.Range(0, 10000) < 500)
                {
                    showTalkText("");
                    state = 0;
                    newGoalTanomu = true;
                    yield break;
                }

                speed = Random.Range(1.0f, 2.0f);

                // The values 8000–9999, 20% of rolls, try to sit; the other 80% wander.
                if (Random.Range(0, 10000) >= 8000)
                {
                    showTalkText("");

                    // Chairs are tried in index order, one frame apart. A chair whose owner is not
                    // -1 is skipped, and a walk is abandoned as soon as someone else claims its
                    // chair, after which the next index is tried.
                    for (int i = 0; i < main2.libChairsOwn.Length; i++)
                    {
                        yield return null;

                        if (main2.libChairsOwn[i] != -1)
                        {
                            continue;
                        }

                        goal = null;
                        goalNo = -1;
                        goalPos = main2.libChairs[i].transform.position;
                        calcPath();
                        isGoal = isGoal2 = false;
                        while (!isGoal && !isGoal2)
                        {
                            if (main2.libChairsOwn[i] != -1)
                            {
                                break;
                            }
                            yield return null;
                        }

                        // Only a real arrival claims the chair; if isGoal2 ended the walk, the
                        // loop moves on to the next chair. The 0.13 shift along the chair's
                        // forward axis moves the body off the chair's pivot.
                        if (isGoal)
                        {
                            main2.libChairsOwn[i] = no;
                            transform.position = main2.libChairs[i].transform.position;
                            transform.rotation = main2.libChairs[i].transform.rotation;
                            transform.position += main2.libChairs[i].transform.forward * 0.13f;

                            anim.SetBool("SitDown", true);
                            isSitdown = true;

                            // Example: with Main.speed4 = 2, the 10–25 s sit becomes 5–12.5 s.
                            yield return new WaitForSeconds(Random.Range(10.0f, 25.0f) / Main.speed4);

                            anim.SetBool("SitDown", false);
                            isSitdown = false;
                            // The for loop ends after one sit, so at most one chair is used per
                            // pass of the outer loop. If no chair can be reached, the pass ends
                            // with nothing done.
                            break;
                        }
                    }
                }
                else
                {
                    // Half of the wander passes show the book line; the rest clear the speech
                    // text.
                    if (Random.Range(0, 10000) < 5000)
                    {
                        if (Main.English)
                        {
                            showTalkText("Any good book?");
                        }
                        else
                        {
                            showTalkText("なんかいい本\nないかなあ");
                        }
                    }
                    else
                    {
                        showTalkText("");
                    }

                    goal = null;
                    goalNo = -1;
                    // The target comes from getEscapePos(2.0f). The outcome of the walk is not
                    // checked, and a 1–10 s pause follows either way.
                    goalPos = getEscapePos(2.0f);
                    calcPath();
                    isGoal = isGoal2 = false;
                    while (!isGoal && !isGoal2)
                    {
                        yield return null;
                    }

                    yield return new WaitForSeconds(Random.Range(1.0f, 10.0f) / Main.speed4);
                }
            }
        }

        /// <summary>
        /// Same structure as the non-club library branch, using wayPoints[2] and the council chair
        /// arrays. After arrival there is no random exit and no speech while wandering, so the loop
        /// never ends on its own.
        /// </summary>
        IEnumerator CalcCouncil() //生徒会室
        {
            if (Main.English)
            {
                showTalkText("I'll go to\nthe council.");
            }
            else
            {
                showTalkText("生徒会室に行きます");
            }

            goal = null;
            goalNo = -1;
            goalPos = main2.wayPoints[2].transform.position;
            calcPath();
            isGoal = isGoal2 = false;
            while (!isGoal && !isGoal2)
            {
                yield return null;
            }

            if (isGoal2)
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }

            while (true)
            {
                speed = Random.Range(1.0f, 2.0f);

                if (Random.Range(0, 10000) >= 8000)
                {
                    showTalkText("");

                    // Same in-order seat search as the library: skip owned seats, abort a walk
                    // when its seat is taken, and claim a seat only on isGoal.
                    for (int i = 0; i < main2.CouncilChairsOwn.Length; i++)
                    {
                        yield return null;

                        if (main2.CouncilChairsOwn[i] != -1)
                        {
                            continue;
                        }

                        goal = null;
                        goalNo = -1;
                        goalPos = main2.CouncilChairs[i].transform.position;
                        calcPath();
                        isGoal = isGoal2 = false;
                        while (!isGoal && !isGoal2)
                        {
                            if (main2.CouncilChairsOwn[i] != -1)
                            {
                                break;
                            }
                            yield return null;
                        }

                        if (isGoal)
                        {
                            main2.CouncilChairsOwn[i] = no;
                            transform.position = main2.CouncilChairs[i].transform.position;
                            transform.rotation = main2.CouncilChairs[i].transform.rotation;
                            transform.position += main2.CouncilChairs[i].transform.forward * 0.13f;

                            anim.SetBool("SitDown", true);
                            isSitdown = true;

                            yield return new WaitForSeconds(Random.Range(10.0f, 25.0f) / Main.speed4);

                            anim.SetBool("SitDown", false);
                            isSitdown = false;
                            break;
                        }
                    }
                }
                else
                {
                    goal = null;
                    goalNo = -1;
                    goalPos = getEscapePos(2.0f);
                    calcPath();
                    isGoal = isGoal2 = false;
                    while (!isGoal && !isGoal2)
                    {
                        yield return null;
                    }

                    yield return new WaitForSeconds(Random.Range(1.0f, 10.0f) / Main.speed4);
                }
            }
        }

        /// <summary>
        /// Walks to pos and retries after 2 seconds whenever the walk ends with isGoal2. Once
        /// isGoal is reached, the character is snapped exactly onto pos. The 2-second delay is not
        /// divided by Main.speed4, and wait is true only during that delay.
        /// </summary>
        IEnumerator endWait(Vector3 pos)
        {
            while (true)
            {
                goal = null;
                goalNo = -1;
                goalPos = pos;
                calcPath();
                isGoal = isGoal2 = false;
                while (!isGoal && !isGoal2)
                {
                    yield return null;
                }
                if (isGoal)
                {
                    break;
                }
                wait = true;
                yield return new WaitForSeconds(2.0f);
                wait = false;
            }
            transform.position = pos;
        }

        /// <summary>
        /// Walks to wayPoints[3], switches to a swimsuit costume for some types, drops the bag and
        /// moves away, then loops forever over random beach activities. It never sets state, so it
        /// runs until it is stopped.
        /// </summary>
        IEnumerator CalcSea() //海
        {
            if (Main.English)
            {
                showTalkText("I'll go to\nsea.");
            }
            else
            {
                showTalkText("海に行きます");
            }

            // The approach speed of 2.6–3.2 is higher than the wandering speeds used later.
            speed = Random.Range(2.6f, 3.2f);
            yield return gotoPos(main2.wayPoints[3].transform.position);

            personalSpace();

            // For type 0 with sex 0, model 1 always gets costume 32. Other models get 3 with a 40%
            // chance, otherwise 32, 33 or 35, because Random.Range(32, 35) yields 32–34 and 34 is
            // remapped to 35. Type 0 with any other sex gets 1.
            if (type == 0)
            {
                if (Main.English)
                {
                    showTalkText("I changed to swimware");
                }
                else
                {
                    showTalkText("水着にチェンジ");
                }
                if (sex == 0)
                {
                    if (model == 1)
                    {
                        cosNo = 32;
                    }
                    else if (Random.Range(0, 10000) < 4000)
                    {
                        cosNo = 3;
                    }
                    else
                    {
                        cosNo = Random.Range(32, 35);
                        if (cosNo == 34)
                        {
                            cosNo = 35;
                        }
                    }
                }
                else
                {
                    cosNo = 1;
                }
                main.costumeEyeChange(no, cosNo, eyeColor, 0);
            }

            // Types 1 to 5 get a fixed costume: 34 for sex 0, otherwise 1. Types outside 0–5 keep
            // their current costume.
            if (type >= 1 && type <= 5)
            {
                if (Main.English)
                {
                    showTalkText("I changed to swimware");
                }
                else
                {
                    showTalkText("水着にチェンジ");
                }
                if (sex == 0)
                {
                    cosNo = 34;
                }
                else
                {
                    cosNo = 1;
                }
                main.costumeEyeChange(no, cosNo, eyeColor, 0);
            }

            dropBag();

            speed = Random.Range(2.0f, 3.0f);
            yield return gotoPos(getEscapePos(5.0f));

            while (true)
            {
                // One roll decides the whole pass. When lover is non-negative, the lover branch
                // takes every roll below 3500, so the idle bands below 3000 are reached only when
                // lover is negative.
                float rnd = Random.Range(0, 10000);

                speed = Random.Range(1.0f, 2.5f);

                anim.SetBool("Swim", false);

                Vector3 pos = transform.position;

                // A z above -182 sends the character back to wayPoints[3] for this pass instead of
                // doing an activity.
                if (pos.z > -182.0f)
                {
                    yield return gotoPos(main2.wayPoints[3].transform.position);
                }
                else if (lover >= 0 && rnd < 3500)
                {
                    // goalNo is set to lover without clearing goal. The interaction runs only if
                    // goalNo is still non-negative after the walk.
                    goalNo = lover;
                    if (Main.English)
                    {
                        showTalkText("I love someone");
                    }
                    else
                    {
                        showTalkText("好き");
                    }
                    calcPath();
                    isGoal = isGoal2 = false;
                    while (!isGoal && !isGoal2)
                    {
                        yield return null;
                    }
                    if (goalNo >= 0)
                    {
                        personalSpace();
                        LookAtNow(goalNo);

                        // The two rolls are independent: Greet has a 30% chance, Greet2 gets 30%
                        // of the remaining 70%, which is 21%, and 49% of passes have no gesture.
                        if (Random.Range(0, 1000) < 300)
                        {
                            anim.SetTrigger("Greet");
                        }
                        else if (Random.Range(0, 1000) < 300)
                        {
                            anim.SetTrigger("Greet2");
                        }

                        yield return new WaitForSeconds(Random.Range(3.0f, 15.0f) / Main.speed4);
                    }
                }
                else if (rnd < 1000)
                {
                    showTalkText("");
                    anim.SetFloat("speed", 0.0f);
                    wait = true;
                    yield return new WaitForSeconds(Random.Range(5.0f, 30.0f) / Main.speed4);
                    wait = false;
                }
                else if (rnd < 1500)
                {
                    showTalkText("");
                    isSitdown = true;
                    anim.SetFloat("speed", 0.0f);
                    anim.CrossFade("Seiza", 0.0f);
                    wait = true;
                    yield return new WaitForSeconds(Random.Range(30.0f, 60.0f) / Main.speed4);
                    anim.CrossFade("idle", 0.0f);
                    isSitdown = false;
                    wait = false;
                }
                else if (rnd < 2000)
                {
                    showTalkText("");
                    isSitdown = true;
                    anim.SetBool("Bath", true);
                    wait = true;
                    yield return new WaitForSeconds(Random.Range(30.0f, 60.0f) / Main.speed4);
                    anim.SetBool("Bath", false);
                    isSitdown = false;
                    wait = false;
                }
                else if (rnd < 2500)
                {
                    showTalkText("");
                    isSleep = true;
                    anim.SetFloat("speed", 0.0f);
                    anim.CrossFade("Sleep2", 0.0f);
                    wait = true;
                    yield return new WaitForSeconds(Random.Range(30.0f, 60.0f) / Main.speed4);
                    anim.CrossFade("idle", 0.0f);
                    isSleep = false;
                    wait = false;
                }
                else if (rnd < 3000)
                {
                    showTalkText("");
                    isSleep = true;
                    anim.SetBool("Sleep", true);
                    wait = true;
                    yield return new WaitForSeconds(Random.Range(30.0f, 60.0f) / Main.speed4);
                    anim.SetBool("Sleep", false);
                    isSleep = false;
                    wait = false;
                }
                else if (type == 0 && rnd >= 9000)
                {
                    bool bl = false;

                    // The free-seat pre-check avoids spending 100 frames sampling when every seat
                    // is owned.
                    for (int i = 0; i < main2.SeaChairsOwn.Length; i++)
                    {
                        if (main2.SeaChairsOwn[i] == -1)
                        {
                            bl = true;
                            break;
                        }
                    }

                    if (bl)
                    {
                        // Up to 100 random picks are made, one frame apart. A pick is dropped if
                        // its seat is owned before or during the walk, or if the walk ends with
                        // isGoal2.
                        for (int c = 0; c < 100; c++)
                        {
                            int seaChairNo = Random.Range(0, main2.SeaChairsOwn.Length);

                            yield return null;

                            if (main2.SeaChairsOwn[seaChairNo] != -1)
                            {
                                continue;
                            }

                            speed = Random.Range(2.0f, 2.5f);

                            goal = null;
                            goalNo = -1;
                            goalPos = main2.SeaChairs[seaChairNo].transform.position;
                            calcPath();
                            isGoal = isGoal2 = false;
                            while (!isGoal && !isGoal2 && main2.SeaChairsOwn[seaChairNo] == -1)
                            {
                                yield return null;
                            }

                            if (main2.SeaChairsOwn[seaChairNo] != -1)
                            {
                                continue;
                            }

                            if (isGoal2)
                            {
                                continue;
                            }

                            if (isGoal)
                            {
                                main2.SeaChairsOwn[seaChairNo] = no;
                                transform.position = main2.SeaChairs[seaChairNo].transform.position;
                                transform.rotation = main2.SeaChairs[seaChairNo].transform.rotation;
                                isSitdown = true;

                                wait = true;
                                showTalkText("");
                                // The pose depends on the seat's GameObject name. On a
                                // loungeChair, the body is lifted 0.29, turned 180 degrees and
                                // tilted about its local X axis: 8 degrees for Sleep2 (35% of the
                                // time), otherwise 11 degrees for Sleep. An arbor_bench uses
                                // SitDown. Any other name goes straight to clearing the flags.
                                if (main2.SeaChairs[seaChairNo].name == "loungeChair")
                                {
                                    if (Random.Range(0, 10000) < 3500)
                                    {
                                        anim.SetFloat("speed", 0.0f);
                                        anim.CrossFade("Sleep2", 0.0f);
                                        transform.position += Vector3.up * 0.29f;
                                        transform.Rotate(Vector3.up * 180.0f);
                                        transform.Rotate(new Vector3(1.0f, 0.0f, 0.0f) * 8.0f);
                                        yield return new WaitForSeconds(Random.Range(60.0f, 100.0f) / Main.speed4);
                                        anim.CrossFade("idle", 0.0f);
                                    }
                                    else
                                    {
                                        anim.SetBool("Sleep", true);
                                        transform.position += Vector3.up * 0.29f;
                                        transform.Rotate(Vector3.up * 180.0f);
                                        transform.Rotate(new Vector3(1.0f, 0.0f, 0.0f) * 11.0f);
                                        yield return new WaitForSeconds(Random.Range(60.0f, 100.0f) / Main.speed4);
                                        anim.SetBool("Sleep", false);
                                    }
                                }

                                if (main2.SeaChairs[seaChairNo].name == "arbor_bench")
                                {
                                    anim.SetBool("SitDown", true);
                                    yield return new WaitForSeconds(Random.Range(60.0f, 100.0f) / Main.speed4);
                                    anim.SetBool("SitDown", false);
                                }

                                isSitdown = false;
                                wait = false;
                            }

                            // This line is reached only after an arrival, so at most one seat is
                            // used per pass.
                            break;
                        }
                    }
                }
                else
                {
                    // All remaining rolls walk to a new target from getEscapePos(5.0f).
                    yield return gotoPos(getEscapePos(5.0f));
                }
            }
        }
    }
}
