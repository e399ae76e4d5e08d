/*
 * Two coroutines send a student to their own locker, open its door, change costume there and hand
 * back a new state. stateLocker2 always changes back into school uniform and ends in state 8.
 * stateLocker changes into what the current class (taikuNo) or, when taikuNo is 0, the club
 * (clubNo) needs, and picks the state for that activity. Both leave at once when type is above 0
 * or the character already wears the right costume. Otherwise they find the locker object, walk
 * there with calcPath, wait until isGoal or isGoal2 is set, and retry the walk on isGoal2. At the
 * locker they open the door, wait, change, close the door and set newGoalTanomu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Coroutine that puts a type 0 character back into school uniform at their locker. Every
        /// exit path sets newGoalTanomu together with the new state: 0 when type is above 0, and 8
        /// otherwise.
        /// </summary>
        private IEnumerator stateLocker2()
        {
            // A character with type above 0 does not use lockers at all and drops to state 0
            // without moving.
            if (type > 0)
            {
                //投稿でないなら
                newGoalTanomu = true;
                state = 0;
                yield break;//すぐに終了
            }
            else if (isUniform(no))
            {
                // A character already in uniform gets the same end state 8 as one who has just
                // changed, so nothing else needs to tell the two cases apart.
                state = 8; //制服なら何もしない
                newGoalTanomu = true;
                yield break;//すぐに終了
            }

            // Main.English picks the English or the Japanese line. Every talk text in this file
            // follows this pattern, so both texts must be changed together.
            if (Main.English)
            {
                showTalkText("I'll go to my locker");//ロッカーに行きます
            }
            else
            {
                showTalkText("ロッカーに行きます");//ロッカーに行きます
            }

            goal = null;
            GameObject locker;
            // Girls use lockers/locker(no+1), so no 0 maps to locker1. Boys use a fixed table: no
            // 2, 7, 14, 22, 30 and 45 get Menslockers locker1 to locker6, and any other no shares
            // locker7. For example, no 22 gives locker4 and no 3 gives locker7. The door lookup
            // below repeats this table and must stay in step with it.
            if (sex == 0)
            {
                locker = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (no + 1));
            }
            else
            {
                if (no == 2) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (1));
                else if (no == 7) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (2));
                else if (no == 14) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (3));
                else if (no == 22) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (4));
                else if (no == 30) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (5));
                else if (no == 45) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (6));
                else locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (7));
            }

            // Each pass sets a new path to the locker. The loop only ends through the break in the
            // isGoal branch, so a walk that keeps ending in isGoal2 is retried without limit.
            while (true)
            {
                //----移動bgn----
                goal = null;
                goalNo = -1; //目的地の番号
                // The target point is half a unit in front of the locker along its forward axis. A
                // locker at (10, 0, 5) facing +Z gives (10, 0, 5.5).
                goalPos = locker.transform.position + locker.transform.forward * 0.5f;//locker
                calcPath(); //--- A* ---

                // Both sitting flags are cleared so the character does not stay in a seated pose
                // while walking.
                anim.SetBool("SitDown", false); //座ってない
                anim.SetBool("SitDown2", false);
                // Both arrival flags are cleared before the wait. Without this, a flag left over
                // from an earlier walk would end the wait at once.
                isGoal = isGoal2 = false;

                while (true)
                {
                    // Checks once per frame. isGoal means the locker was reached, and isGoal2
                    // alone sends control to the retry wait below.
                    if (isGoal || isGoal2) break; else yield return null;
                }

                //task1
                if (isGoal)
                {
                    // Turns the character to face the locker before the door opens.
                    LookAtNow(locker);//now目線
                    // The girls' door path is looked up first. For boys it is replaced by the same
                    // locker table used above, so the door always belongs to the locker the
                    // character walked to.
                    GameObject lockerDoor = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (no + 1) + "/door");
                    if (sex == 1)
                    {
                        if (no == 2) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (1) + "/door");
                        else if (no == 7) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (2) + "/door");
                        else if (no == 14) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (3) + "/door");
                        else if (no == 22) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (4) + "/door");
                        else if (no == 30) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (5) + "/door");
                        else if (no == 45) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (6) + "/door");
                        else lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (7) + "/door");
                    }
                    // Opens the door by turning it 90 degrees about its local Y axis and shifting
                    // it. The closing step later restores the local origin and identity rotation,
                    // which this code takes as the closed pose.
                    lockerDoor.transform.localRotation = Quaternion.Euler(new Vector3(0, 90.0f, 0));
                    lockerDoor.transform.localPosition = new Vector3(0.015f, 0.0f, 0.523f);
                    // The wait shrinks as Main.speed4 grows. With speed4 1 it is 5/1+1 = 6
                    // seconds, and with speed4 5 it is 2 seconds. For positive speeds it never
                    // drops below 1 second.
                    yield return new WaitForSeconds(5f / Main.speed4 + 1f);

                    // Only girls pass through the bath towel costume (cosNo 4), with one extra
                    // wait. Boys go straight to the uniform.
                    if (sex == 0)
                    {
                        //白バスタオルを纏ってから制服に着替える（女）
                        cosNo = 4;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to bath towel");
                        }
                        else
                        {
                            showTalkText("バスタオルにチェンジ");
                        }
                        yield return new WaitForSeconds(5f / Main.speed4 + 1f);
                    }
                    // The uniform is set in this call for both sexes.
                    setSchoolUniform();
                    if (Main.English)
                    {
                        showTalkText("I changed to uniform");
                    }
                    else
                    {
                        showTalkText("制服にチェンジ");
                    }
                    // The door is closed before control is handed back, so it is never left open
                    // after a finished change.
                    lockerDoor.transform.localPosition = Vector3.zero;
                    lockerDoor.transform.localRotation = Quaternion.identity;
                    // Ends in state 8, the same value as the early exit for a character already in
                    // uniform.
                    state = 8;
                    newGoalTanomu = true;
                    break;
                }
                // Reached only when the walk ended with isGoal2. The coroutine waits one timed
                // interval, then the outer loop plans the path again.
                yield return new WaitForSeconds(5f / Main.speed4 + 1f);
            }
            yield break;
        }

        /// <summary>
        /// Coroutine that dresses the character for the current class or club. A nonzero taikuNo
        /// always wins over clubNo. The state map is 1→9, 2→10, 3→23, 4→25, 5→29, 6→46, 7→43, 8→45,
        /// 9→44, and for taikuNo only, 10→53.
        /// </summary>
        private IEnumerator stateLocker()
        {
            // As in stateLocker2, type above 0 leaves at once in state 0 without walking.
            if (type > 0)
            {
                //投稿でないなら
                newGoalTanomu = true;
                state = 0;
                yield break;//すぐに終了
            }

            // Skips the locker trip when the character is already dressed for the activity. For
            // boys, 1, 5 and 9 need the gym suit (cosNo 2), 4 also needs cosNo 2, and 2 needs the
            // swimsuit (cosNo 1). Activities 3, 6, 7, 8 and class 10 only need isUniform(no) to be
            // true.
            if (sex == 1)
            {
                // With no class set, clubNo decides. Club values go up to 9 only, so there is no
                // club entry for 10.
                if (taikuNo == 0)
                {
                    if (clubNo == 1 && cosNo == 2) { state = 9; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (clubNo == 2 && cosNo == 1) { state = 10; newGoalTanomu = true; yield break; }//水着で水泳系の習慣
                    if (clubNo == 3 && isUniform(no)) { state = 23; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 4 && cosNo == 2) { state = 25; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (clubNo == 5 && cosNo == 2) { state = 29; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (clubNo == 6 && isUniform(no)) { state = 46; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 7 && isUniform(no)) { state = 43; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 8 && isUniform(no)) { state = 45; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 9 && cosNo == 2) { state = 44; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                }
                else
                {
                    // When taikuNo is nonzero, clubNo is not checked at all, even if the character
                    // matches their club's costume.
                    if (taikuNo == 1 && cosNo == 2) { state = 9; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 2 && cosNo == 1) { state = 10; newGoalTanomu = true; yield break; }//水着で水泳系の習慣
                    if (taikuNo == 3 && isUniform(no)) { state = 23; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 4 && cosNo == 2) { state = 25; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 5 && cosNo == 2) { state = 29; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 6 && isUniform(no)) { state = 46; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 7 && isUniform(no)) { state = 43; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 8 && isUniform(no)) { state = 45; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 9 && cosNo == 2) { state = 44; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 10 && isUniform(no)) { state = 53; newGoalTanomu = true; yield break; }//制服で何もしない
                }
            }
            else
            {
                // For girls, the gym suit is cosNo 5, the swimsuit is cosNo 3, and activity 4
                // needs cosNo 11. The uniform cases match the boys' table.
                if (taikuNo == 0)
                {
                    if (clubNo == 1 && cosNo == 5) { state = 9; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (clubNo == 2 && cosNo == 3) { state = 10; newGoalTanomu = true; yield break; }//水着で水泳系の習慣
                    if (clubNo == 3 && isUniform(no)) { state = 23; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 4 && cosNo == 11) { state = 25; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (clubNo == 5 && cosNo == 5) { state = 29; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (clubNo == 6 && isUniform(no)) { state = 46; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 7 && isUniform(no)) { state = 43; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 8 && isUniform(no)) { state = 45; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (clubNo == 9 && cosNo == 5) { state = 44; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                }
                else
                {
                    if (taikuNo == 1 && cosNo == 5) { state = 9; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 2 && cosNo == 3) { state = 10; newGoalTanomu = true; yield break; }//水着で水泳系の習慣
                    if (taikuNo == 3 && isUniform(no)) { state = 23; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 4 && cosNo == 11) { state = 25; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 5 && cosNo == 5) { state = 29; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 6 && isUniform(no)) { state = 46; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 7 && isUniform(no)) { state = 43; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 8 && isUniform(no)) { state = 45; newGoalTanomu = true; yield break; }//制服で何もしない
                    if (taikuNo == 9 && cosNo == 5) { state = 44; newGoalTanomu = true; yield break; }//体操着で運動系の習慣
                    if (taikuNo == 10 && isUniform(no)) { state = 53; newGoalTanomu = true; yield break; }//制服で何もしない
                }
            }


            if (taikuNo != 0)
            {
                if (Main.English)
                {
                    showTalkText(clubNameE[taikuNo] + " class" + "\n" + "I'll go to my locker");//ロッカーに行きます
                }
                else
                {
                    showTalkText(clubNameJ[taikuNo] + "の授業です" + "\n" + "ロッカーに行きます");//ロッカーに行きます
                }
            }
            else
            {
                if (Main.English)
                {
                    showTalkText(clubNameE[clubNo] + " club " + "\n" + "I'll go to my locker");//ロッカーに行きます
                }
                else
                {
                    showTalkText(clubNameJ[clubNo] + "部です" + "\n" + "ロッカーに行きます");//ロッカーに行きます
                }
            }

            goal = null;
            GameObject locker;
            // Same locker lookup as in stateLocker2. Boys outside the six listed numbers share
            // locker7.
            if (sex == 0)
            {
                locker = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (no + 1));
            }
            else
            {
                if (no == 2) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (1));
                else if (no == 7) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (2));
                else if (no == 14) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (3));
                else if (no == 22) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (4));
                else if (no == 30) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (5));
                else if (no == 45) locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (6));
                else locker = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (7));
            }

            // Same walk and retry loop as in stateLocker2. Only reaching isGoal leaves it.
            while (true)
            {
                //----移動bgn----
                goal = null;
                goalNo = -1; //目的地の番号
                goalPos = locker.transform.position + locker.transform.forward * 0.5f;//locker
                calcPath(); //--- A* ---

                anim.SetBool("SitDown", false); //座ってない
                anim.SetBool("SitDown2", false);
                isGoal = isGoal2 = false;

                while (true)
                {
                    if (isGoal || isGoal2) break; else yield return null;
                }

                //task1
                if (isGoal)
                {
                    LookAtNow(locker);//now目線
                    // Only this coroutine drops the bag, and it does so before the door opens.
                    dropBag();
                    GameObject lockerDoor = GameObject.Find("/SCHOOL_ALL/lockers/locker" + (no + 1) + "/door");
                    if (sex == 1)
                    {
                        if (no == 2) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (1) + "/door");
                        else if (no == 7) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (2) + "/door");
                        else if (no == 14) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (3) + "/door");
                        else if (no == 22) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (4) + "/door");
                        else if (no == 30) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (5) + "/door");
                        else if (no == 45) lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (6) + "/door");
                        else lockerDoor = GameObject.Find("/SCHOOL_ALL/Menslockers/locker" + (7) + "/door");
                    }
                    lockerDoor.transform.localRotation = Quaternion.Euler(new Vector3(0, 90.0f, 0));
                    lockerDoor.transform.localPosition = new Vector3(0.015f, 0.0f, 0.523f);
                    yield return new WaitForSeconds(5f / Main.speed4 + 1f);

                    // Boys change straight into the swimsuit (cosNo 1), with no towel step and no
                    // extra wait. This applies to class 2, or to club 2 when no class is set.
                    if (sex == 1 && (taikuNo == 2 || (taikuNo == 0 && clubNo == 2)))
                    {
                        //水着に着替える（男）
                        cosNo = 1;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to swimsuit");
                        }
                        else
                        {
                            showTalkText("水着にチェンジ");
                        }
                        state = 10;
                    }

                    if (sex == 1)
                    {
                        // Class 1, 4, 5 and 9 all give boys the gym suit (cosNo 2), including
                        // activity 4. This matches the early check, which accepts cosNo 2 for it.
                        if (taikuNo == 1 || taikuNo == 4 || taikuNo == 5 || taikuNo == 9)
                        {
                            //体操着に着替える（男）
                            cosNo = 2;
                            main.costumeEyeChange(no, cosNo, eyeColor, 0);
                            if (Main.English)
                            {
                                showTalkText("I changed to jersey");
                            }
                            else
                            {
                                showTalkText("体操着にチェンジ");
                            }
                            if (taikuNo == 1) { state = 9; }
                            if (taikuNo == 4) { state = 25; }
                            if (taikuNo == 5) { state = 29; }
                            if (taikuNo == 9) { state = 44; }
                        }
                    }

                    // The club version runs only when taikuNo is 0. That guard stops the club from
                    // overriding a class already handled above.
                    if (sex == 1 && taikuNo == 0)
                    {
                        if (clubNo == 1 || clubNo == 4 || clubNo == 5 || clubNo == 9)
                        {
                            //体操着に着替える（男）
                            cosNo = 2;
                            main.costumeEyeChange(no, cosNo, eyeColor, 0);
                            if (Main.English)
                            {
                                showTalkText("I changed to jersey");
                            }
                            else
                            {
                                showTalkText("体操着にチェンジ");
                            }
                            if (clubNo == 1) { state = 9; }
                            if (clubNo == 4) { state = 25; }
                            if (clubNo == 5) { state = 29; }
                            if (clubNo == 9) { state = 44; }
                        }
                    }

                    if (sex == 1)
                    {
                        // For boys in a uniform activity, the state is set after setSchoolUniform
                        // from the same map used in the early check. The clubNo branch has no
                        // value 10.
                        if (taikuNo != 0)
                        {
                            // Activities 3, 6, 7 and 8 and class 10 need only the uniform, so no
                            // costume number is set here.
                            if (taikuNo == 3 || taikuNo == 6 || taikuNo == 7 || taikuNo == 8 || taikuNo == 10)
                            {
                                //制服に着替えて戻る
                                if (Main.English)
                                {
                                    showTalkText("I changed to uniform");
                                }
                                else
                                {
                                    showTalkText("制服にチェンジ");
                                }
                                setSchoolUniform();
                                if (taikuNo == 3) { state = 23; }
                                if (taikuNo == 6) { state = 46; }
                                if (taikuNo == 7) { state = 43; }
                                if (taikuNo == 8) { state = 45; }
                                if (taikuNo == 10) { state = 53; }
                            }
                        }
                        else
                        {
                            if (clubNo == 3 || clubNo == 6 || clubNo == 7 || clubNo == 8)
                            {
                                //制服に着替えて戻る
                                if (Main.English)
                                {
                                    showTalkText("I changed to uniform");
                                }
                                else
                                {
                                    showTalkText("制服にチェンジ");
                                }
                                setSchoolUniform();
                                if (clubNo == 3) { state = 23; }
                                if (clubNo == 6) { state = 46; }
                                if (clubNo == 7) { state = 43; }
                                if (clubNo == 8) { state = 45; }
                            }
                        }
                    }

                    if (sex == 1)
                    {
                        // Tests the same taikuNo values 3, 6, 7 and 8 as the branch above. For
                        // those, a boy runs setSchoolUniform and shows its talk text a second
                        // time, and ends with the same state.
                        if (taikuNo == 3 || taikuNo == 6 || taikuNo == 7 || taikuNo == 8)
                        {
                            //制服に着替えて戻る
                            if (Main.English)
                            {
                                showTalkText("I changed to uniform");
                            }
                            else
                            {
                                showTalkText("制服にチェンジ");
                            }
                            setSchoolUniform();
                            if (taikuNo == 3) { state = 23; }
                            if (taikuNo == 6) { state = 46; }
                            if (taikuNo == 7) { state = 43; }
                            if (taikuNo == 8) { state = 45; }
                        }
                    }

                    // Girls always pass through the bath towel (cosNo 4) and wait again before the
                    // gym suit (cosNo 5). With speed4 1 that means 6 seconds with the door open
                    // plus 6 seconds in the towel before the suit appears.
                    if (sex == 0 && (taikuNo == 1 || taikuNo == 5 || taikuNo == 9))
                    {
                        //女性用体操着へ着替える
                        cosNo = 4;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to bath towel");
                        }
                        else
                        {
                            showTalkText("バスタオルにチェンジ");
                        }
                        yield return new WaitForSeconds(5f / Main.speed4 + 1f);
                        cosNo = 5;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to the gym suit");
                        }
                        else
                        {
                            showTalkText("体操着にチェンジ");
                        }
                        if (taikuNo == 1) { state = 9; }
                        if (taikuNo == 5) { state = 29; }
                        if (taikuNo == 9) { state = 44; }
                    }
                    // Club version of the girls' gym suit change. It runs only when taikuNo is 0,
                    // so a class always takes priority.
                    if (sex == 0 && (taikuNo == 0 && (clubNo == 1 || clubNo == 5 || clubNo == 9)))
                    {
                        //女性用体操着へ着替える
                        cosNo = 4;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to bath towel");
                        }
                        else
                        {
                            showTalkText("バスタオルにチェンジ");
                        }
                        yield return new WaitForSeconds(5f / Main.speed4 + 1f);
                        cosNo = 5;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to the gym suit");
                        }
                        else
                        {
                            showTalkText("体操着にチェンジ");
                        }
                        if (clubNo == 1) { state = 9; }
                        if (clubNo == 5) { state = 29; }
                        if (clubNo == 9) { state = 44; }
                    }
                    // Girls go through the towel, wait, then put on the swimsuit (cosNo 3). Both
                    // class 2 and club 2 end in state 10.
                    if ((taikuNo == 2 || (taikuNo == 0 && clubNo == 2)) && sex == 0)
                    {
                        //女性用水着へ着替える
                        cosNo = 4;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to bath towel");
                        }
                        else
                        {
                            showTalkText("バスタオルにチェンジ");
                        }
                        yield return new WaitForSeconds(5f / Main.speed4 + 1f);
                        cosNo = 3;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to swimsuit");
                        }
                        else
                        {
                            showTalkText("水着にチェンジ");
                        }
                        state = 10;
                    }
                    // Activity 4 gives girls a separate costume (cosNo 11) after the towel step,
                    // unlike boys, who use the gym suit. It ends in state 25.
                    if ((taikuNo == 4 || (taikuNo == 0 && clubNo == 4)) && sex == 0)
                    {
                        //女性用空手着へ着替える
                        cosNo = 4;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to bath towel");
                        }
                        else
                        {
                            showTalkText("バスタオルにチェンジ");
                        }
                        yield return new WaitForSeconds(5f / Main.speed4 + 1f);
                        cosNo = 11;
                        main.costumeEyeChange(no, cosNo, eyeColor, 0);
                        if (Main.English)
                        {
                            showTalkText("I changed to karate suit");
                        }
                        else
                        {
                            showTalkText("空手着にチェンジ");
                        }
                        state = 25;
                    }
                    if (sex == 0)
                    {
                        // Girls in a uniform activity change with no towel step. Class 10 leads to
                        // state 53.
                        if (taikuNo == 3 || taikuNo == 6 || taikuNo == 7 || taikuNo == 8 || taikuNo == 10)
                        {
                            //制服に着替えて戻る
                            if (Main.English)
                            {
                                showTalkText("I changed to uniform");
                            }
                            else
                            {
                                showTalkText("制服にチェンジ");
                            }
                            setSchoolUniform();
                            if (taikuNo == 3) { state = 23; }
                            if (taikuNo == 6) { state = 46; }
                            if (taikuNo == 7) { state = 43; }
                            if (taikuNo == 8) { state = 45; }
                            if (taikuNo == 10) { state = 53; }
                        }
                    }
                    if (sex == 0 && taikuNo == 0)
                    {
                        // Club version of the girls' uniform change. It runs only without a class,
                        // and club values stop at 8 here.
                        if (clubNo == 3 || clubNo == 6 || clubNo == 7 || clubNo == 8)
                        {
                            //制服に着替えて戻る
                            if (Main.English)
                            {
                                showTalkText("I changed to uniform");
                            }
                            else
                            {
                                showTalkText("制服にチェンジ");
                            }
                            setSchoolUniform();
                            if (clubNo == 3) { state = 23; }
                            if (clubNo == 6) { state = 46; }
                            if (clubNo == 7) { state = 43; }
                            if (clubNo == 8) { state = 45; }
                        }
                    }

                    // The door closes on every arrival. If no branch above matched, for example
                    // with taikuNo 0 and clubNo 0, the door still opens and closes but state keeps
                    // its earlier value.
                    lockerDoor.transform.localPosition = Vector3.zero;
                    lockerDoor.transform.localRotation = Quaternion.identity;
                    // newGoalTanomu is set here and on every early exit, so each way out of this
                    // coroutine raises it.
                    newGoalTanomu = true;
                    break;
                }
                // Reached only on an isGoal2 arrival. The coroutine waits one interval, then the
                // outer loop plans the walk to the locker again.
                yield return new WaitForSeconds(5f / Main.speed4 + 1f);
            }
            yield break;
        }
    }
}
