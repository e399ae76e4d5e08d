/*
 * Drives conversations and social reactions between the characters in Main.chcc, plus the capture
 * and death screens. startTalk2 opens a talk by setting isCommunicate and talkingNo and calling
 * pushTalk. The stateTalk coroutine later reads those fields to pick one outcome: a kiss, a
 * confession, a rumor pass, or a good or bad remark. stopTalking or stopTalking(int) clears the
 * fields again and calls popTalk. The sendEval variants turn a value into emotion, a facial
 * reaction, a spoken line and setReputation calls, and stateTalk routes its results through them;
 * sendFollowMe, sendCall, sendByeBye, report and the GameOver methods set states and UI on the
 * characters around the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Returns false and changes nothing when no or no2 is negative or not below
        /// reputation.Length, so both indexes are bounded by this character's own reputation array.
        /// On success it sets state 19, sets the speed parameter to 0, marks the talk active with
        /// no2 as partner, bumps reputation[no], shows the text and sets talkTimer to 20, which
        /// stateTalk later resets and shortens.
        /// </summary>
        public bool startTalk2(int no2, string text)
        {
            if (no < 0 || no2 < 0)
            {
                return false;
            }

            if (no >= reputation.Length)
            {
                return false;
            }

            if (no2 >= reputation.Length)
            {
                return false;
            }

            // pushTalk runs only after every bounds check has passed, so a rejected call leaves no
            // pushTalk for stopTalking's popTalk to match.
            pushTalk();

            state = 19;
            anim.SetFloat("speed", 0f);

            if (no == playerNo)
            {
                ax = ay = 0f;
            }

            // A student talking to the manual player opens the player's talk window.
            if (no == playerNo && !Main.Auto)
            {
                main.talkWindow.SetActive(true);
                PanelImage.enabled = true;
            }

            // The isCommunicate and talkingNo values set here are what stateTalk tests before and
            // after its wait, and what stopTalking and stopTaklingEachOther clear.
            LookAtNow(no2);
            lookTarget = no2;
            LookAtTarget(no2);
            lastCommunicateNo = no2;
            isCommunicate = true;
            talkingNo = no2;

            // Random.Range with int arguments excludes the upper bound, so timer2 becomes 20 to 34
            // when no is playerNo and 40 to 99 otherwise.
            if (no == playerNo)
            {
                timer2 = Random.Range(20, 35);
            }
            else
            {
                timer2 = Random.Range(40, 100);
            }

            // The checks above already keep no below reputation.Length; the extra no < 70 test
            // means an index of 70 or more is never incremented, even if the array is longer.
            if (no >= 0 && no < 70 && reputation.Length > no)
            {
                reputation[no]++;
            }

            // An empty text is replaced with a fixed placeholder line picked by Main.English, so
            // showTalkText never gets an empty string from this method; stopTalking passes
            // string.Empty instead.
            if (text == string.Empty)
            {
                if (Main.English)
                {
                    text = "嗡嗡嗡...";
                }
                else
                {
                    text = "ひそひそ";
                }
            }

            showTalkText(text);

            // personalSpace is skipped while the SitDown animation is playing.
            if (!isAnime("SitDown"))
            {
                personalSpace();
            }

            talkTimer = 20f;

            return true;
        }

        /// <summary>
        /// Coroutine that resolves one exchange with no2 after a delay. It quits at once unless a
        /// talk is active and no2 indexes reputation. It then waits and checks again, because the
        /// talk may have been stopped during the wait, and in that case it calls stopTalking
        /// itself. Only one outcome runs per call: the romance and rumor branches end with yield
        /// break before the general remark roll.
        /// </summary>
        IEnumerator stateTalk(int no2)
        {
            if (!isCommunicate || talkingNo == -1)
            {
                yield break;
            }

            if (no2 < 0 || no2 >= reputation.Length)
            {
                yield break;
            }

            talkTimer = 20f;
            float a = 6f;
            if (no2 == playerNo)
            {
                a = 1f;
            }

            // The wait is 6 seconds, or 1 when no2 is playerNo, divided by Main.speed4; with
            // speed4 = 2 the waits are 3 and 0.5 seconds.
            yield return new WaitForSeconds(a / Main.speed4);
            if (!isCommunicate || talkingNo == -1)
            {
                stopTalking();
                yield break;
            }

            // Romance and rumor handling apply only when this character and the current partner
            // both have type 0. Random.Range(0, 10000) < 5000 gives an even chance to try the
            // romance checks first.
            if (type == 0 && Main.chcc[talkingNo].type == 0)
            {
                if (Random.Range(0, 10000) < 5000)
                {
                    // A mutual lover pair where this character is not the player starts the kiss
                    // coroutine and ends the exchange.
                    if (no != playerNo && lover == no2 && Main.chcc[no2].lover == no)
                    {
                        StartCoroutine(kiss(no2));
                        yield break;
                    }

                    // A confession needs neither side to be the player and the two not to be
                    // lovers in either direction. It also needs Main.chcc[no].reputation[no2]
                    // halved to reach 70, that is a raw value of at least 140.
                    if (no != playerNo && no2 != playerNo && lover != no2 && Main.chcc[no2].lover != no && Main.chcc[no].reputation[no2] / 2f >= 70f)
                    {
                        if (Main.English)
                        {
                            showTalkText("我爱你");
                        }
                        else
                        {
                            showTalkText("好きです");
                        }

                        // The partner accepts on the same test in reverse, reputation[no] of at
                        // least 140, and then both lover fields point at each other. Otherwise the
                        // partner refuses and sendEval0 gives it a value of 5 to 14 toward no,
                        // because int Random.Range excludes 15.
                        if (Main.chcc[no2].reputation[no] / 2f >= 70f)
                        {
                            if (Main.English)
                            {
                                Main.chcc[no2].showTalkText("当然!");
                            }
                            else
                            {
                                Main.chcc[no2].showTalkText("ありがとう");
                            }

                            // An accepting partner plays the Greet2 trigger, while a refusing one
                            // plays Greet.
                            Main.chcc[no2].anim.SetTrigger("Greet2");
                            Main.chcc[no].lover = no2;
                            Main.chcc[no2].lover = no;
                        }
                        else
                        {
                            if (Main.English)
                            {
                                Main.chcc[no2].showTalkText("我很抱歉");
                            }
                            else
                            {
                                Main.chcc[no2].showTalkText("ごめんなさい");
                            }

                            Main.chcc[no2].anim.SetTrigger("Greet");

                            float point6 = Random.Range(5, 15);
                            Main.chcc[no2].sendEval0(no, point6);
                        }

                        // After a confession talkTimer drops to 2 and the coroutine waits 3 /
                        // speed4 seconds before ending, so the rumor and remark steps are skipped.
                        talkTimer = 2f;
                        yield return new WaitForSeconds(3 / Main.speed4);

                        yield break;
                    }
                }

                // A good rumor passes on only when this character carries one (goodRumorNo not -1
                // and power above 0) whose subject is not the listener. The listener must have no
                // good rumor or one about the same subject, so this path never gives a listener a
                // second, different good-rumor subject.
                if (goodRumorNo != talkingNo && goodRumorPower > 0 && goodRumorNo != -1)
                {
                    if (Main.chcc[talkingNo].goodRumorNo == -1 || goodRumorNo == Main.chcc[talkingNo].goodRumorNo)
                    {
                        if (Main.English)
                        {
                            showTalkText(getName(goodRumorNo) + "\n 是善良的.");
                        }
                        else
                        {
                            showTalkText(getName(goodRumorNo) + "って\n優しいよね");
                        }

                        if (Main.English)
                        {
                            // Messages go out through Main.chcc[2].showMessage and print the
                            // speaker and the listener as 1-based numbers, no + 1 and talkingNo +
                            // 1.
                            Main.chcc[2].showMessage(getName(goodRumorNo) + "'好话语到处流传(#" + (no + 1) + "->#" + (talkingNo + 1) + ")");
                        }
                        else
                        {
                            Main.chcc[2].showMessage(getName(goodRumorNo) + "の良い噂が流れた(#" + (no + 1) + "->#" + (talkingNo + 1) + ")");
                        }

                        // Worked example with goodRumorPower 40: setReputation gets 20, and the
                        // listener's goodRumorPower grows by 20. This character's power falls to
                        // 28, and later passes leave 19, 13 and then 9. Because 9 is at most 10,
                        // the rumor is then cleared to -1 and 0.
                        setReputation(talkingNo, goodRumorNo, goodRumorPower * 0.5f);
                        Main.chcc[talkingNo].goodRumorNo = goodRumorNo;
                        Main.chcc[talkingNo].goodRumorPower += (int)(goodRumorPower * 0.5f);
                        goodRumorPower = (int)(goodRumorPower * 0.7f);

                        if (goodRumorPower <= 10)
                        {
                            goodRumorNo = -1;
                            goodRumorPower = 0;
                        }

                        // After a rumor pass both sides get a short timer2 of 5 to 19.
                        timer2 = Random.Range(5, 20);
                        Main.chcc[talkingNo].timer2 = Random.Range(5, 20);

                        yield break;
                    }
                }

                // Bad rumors follow the same rules as good ones, but setReputation gets minus 0.4
                // times the power. With badRumorPower 50 that is -20; the listener's power grows
                // by 25 and this character's drops to 35.
                if (badRumorNo != talkingNo && badRumorPower > 0 && badRumorNo != -1)
                {
                    if (Main.chcc[talkingNo].badRumorNo == -1 || badRumorNo == Main.chcc[talkingNo].badRumorNo)
                    {
                        if (Main.English)
                        {
                            showTalkText(getName(badRumorNo) + "\n 太可怕了.");
                        }
                        else
                        {
                            showTalkText(getName(badRumorNo) + "って\n酷いよね");
                        }

                        setReputation(talkingNo, badRumorNo, -(float)badRumorPower * 0.4f);

                        if (Main.English)
                        {
                            Main.chcc[2].showMessage(getName(badRumorNo) + "的坏谣言四处传播(#" + (no + 1) + "->#" + (talkingNo + 1) + ")");
                        }
                        else
                        {
                            Main.chcc[2].showMessage(getName(badRumorNo) + "の悪い噂が流れた(#" + (no + 1) + "->#" + (talkingNo + 1) + ")");
                        }

                        Main.chcc[talkingNo].badRumorNo = badRumorNo;
                        Main.chcc[talkingNo].badRumorPower += (int)(badRumorPower * 0.5f);
                        badRumorPower = (int)(badRumorPower * 0.7f);

                        if (badRumorPower <= 10)
                        {
                            badRumorNo = -1;
                            badRumorPower = 0;
                        }

                        timer2 = Random.Range(5, 20);
                        Main.chcc[talkingNo].timer2 = Random.Range(5, 20);

                        yield break;
                    }
                }
            }

            // General remark roll: num runs from 0 to 9999 and is compared with num2, a threshold
            // taken from reputation[no2]. A num above num2 gives a good remark and a num from 1001
            // up to num2 gives a bad one. A num of 1000 or less gives neither and only sets
            // talkTimer to 4.
            int num = Random.Range(0, 10000);
            int num2 = 5000;
            // These overrides force the result. 10000 beats every threshold, the highest being
            // 9000, so a teacher talking to the player and type 3 always give a good remark. 1001
            // is above 1000 but below the lowest threshold of 2000, so types 46 and 48 talking to
            // other types always give a bad one. The type 3 check runs last, so its value wins.
            if (isTeacher(type) && no2 == playerNo)
            {
                num = 10000;
            }

            if (type == 46 && Main.chcc[no2].type != 46 && Main.chcc[no2].type != 48)
            {
                num = 1001;
            }

            if (type == 48 && Main.chcc[no2].type != 46 && Main.chcc[no2].type != 48)
            {
                num = 1001;
            }

            if (type == 3)
            {
                num = 10000;
            }

            // Higher reputation lowers the threshold and raises the share of good remarks. With
            // reputation[no2] = 50, num2 is 4000: 5999 of 10000 rolls give good, 3000 give bad and
            // 1001 give neither. Values from -10 to 10 inclusive keep the even 5000.
            if (reputation[no2] > 80f)
            {
                num2 = 2000;
            }
            else if (reputation[no2] > 30f)
            {
                num2 = 4000;
            }
            else if (reputation[no2] > 10f)
            {
                num2 = 4500;
            }
            else if (reputation[no2] < -80f)
            {
                num2 = 9000;
            }
            else if (reputation[no2] < -30f)
            {
                num2 = 7000;
            }
            else if (reputation[no2] < -10f)
            {
                num2 = 6000;
            }
            else
            {
                num2 = 5000;
            }

            if (num > num2)
            {
                // When Main.English is set, both sex branches draw from good2E; otherwise sex 0
                // uses good2 and any other value uses b_good2.
                if (sex == 0)
                {
                    if (Main.English)
                    {
                        showTalkText(good2E[Random.Range(0, good2E.Length)]);
                    }
                    else
                    {
                        showTalkText(good2[Random.Range(0, good2.Length)]);
                    }
                }
                else if (Main.English)
                {
                    showTalkText(good2E[Random.Range(0, good2E.Length)]);
                }
                else
                {
                    showTalkText(b_good2[Random.Range(0, b_good2.Length)]);
                }

                // A good remark lowers this character's emotion by 3 and sends 5 to 14 to the
                // listener. The call goes through Main.chcc[talkingNo], but the three-argument
                // sendEval acts only on Main.chcc[no0], here no2, with no as the other side.
                float num3 = Random.Range(5, 15);
                emotion -= 3f;
                Main.chcc[talkingNo].sendEval(no2, no, num3);
            }
            else if (num > 1000)
            {
                if (sex == 0)
                {
                    if (Main.English)
                    {
                        showTalkText(bad2E[Random.Range(0, bad2E.Length)]);
                    }
                    else
                    {
                        showTalkText(bad2[Random.Range(0, bad2.Length)]);
                    }
                }
                else if (Main.English)
                {
                    showTalkText(bad2E[Random.Range(0, bad2E.Length)]);
                }
                else
                {
                    showTalkText(b_bad2[Random.Range(0, b_bad2.Length)]);
                }

                // A bad remark raises this character's emotion by 20 and sends -5 to -14 to the
                // listener through the same path.
                float num4 = Random.Range(5, 15);
                emotion += 20f;
                Main.chcc[talkingNo].sendEval(no2, no, -num4);
            }
            else
            {
                talkTimer = 4f;
            }

            yield return new WaitForSeconds(3 / Main.speed4);
        }

        /// <summary>
        /// Ends the talk on both sides. The partner is stopped first because stopTalking resets
        /// talkingNo to -1, after which the partner's index would be lost.
        /// </summary>
        public void stopTaklingEachOther()
        {
            if (talkingNo >= 0 && Main.chcc[talkingNo].isCommunicate)
            {
                Main.chcc[talkingNo].stopTalking(talkingNo);
            }

            if (isCommunicate)
            {
                stopTalking();
            }
        }

        /// <summary>
        /// Hides PanelImage whenever it is enabled, even if no talk is active. The rest runs only
        /// while isCommunicate is set, so repeated calls do not call popTalk again. For the player
        /// outside Main.Auto it returns after closing the talk window. For any other character,
        /// holding HairTicket or HairUndoTicket switches to state 54, and ClothTicket or
        /// ClothUndoTicket switches to state 55, each followed by newGoal.
        /// </summary>
        public void stopTalking()
        {
            if (PanelImage && PanelImage.enabled)
            {
                PanelImage.enabled = false;
            }

            if (isCommunicate)
            {
                popTalk();
                isCommunicate = false;
                talkingNo = -1;
                showTalkText(string.Empty);
                isConfess = false;
                freeze = false;
                if (no == playerNo) main.talkWindow.SetActive(false);
                if (no == playerNo && !Main.Auto)
                {
                    return;
                }

                // Each ticket check skips when state already has its target value, so once one
                // ticket matches, the other check for the same state cannot call newGoal a second
                // time.
                if (state != 54 && holdItem != null && holdItem.name == "HairTicket")
                {
                    state = 54;
                    newGoal();
                }

                if (state != 54 && holdItem != null && holdItem.name == "HairUndoTicket")
                {
                    state = 54;
                    newGoal();
                }

                if (state != 55 && holdItem != null && holdItem.name == "ClothTicket")
                {
                    state = 55;
                    newGoal();
                }

                if (state != 55 && holdItem != null && holdItem.name == "ClothUndoTicket")
                {
                    state = 55;
                    newGoal();
                }
            }
        }

        /// <summary>
        /// Same teardown as stopTalking, applied to Main.chcc[no2], with PanelImage left as it is
        /// and the same ticket-driven switches to states 54 and 55.
        /// </summary>
        public void stopTalking(int no2)
        {
            if (Main.chcc[no2].isCommunicate)
            {
                Main.chcc[no2].popTalk();
                Main.chcc[no2].isCommunicate = false;
                Main.chcc[no2].talkingNo = -1;
                Main.chcc[no2].showTalkText(string.Empty);
                Main.chcc[no2].isConfess = false;
                Main.chcc[no2].freeze = false;
                if (no2 == playerNo) main.talkWindow.SetActive(false);
                if (no == playerNo && !Main.Auto)
                {
                    return;
                }

                if (Main.chcc[no2].state != 54 && Main.chcc[no2].holdItem != null && Main.chcc[no2].holdItem.name == "HairTicket")
                {
                    Main.chcc[no2].state = 54;
                    Main.chcc[no2].newGoal();
                }

                if (Main.chcc[no2].state != 54 && Main.chcc[no2].holdItem != null && Main.chcc[no2].holdItem.name == "HairUndoTicket")
                {
                    Main.chcc[no2].state = 54;
                    Main.chcc[no2].newGoal();
                }

                if (Main.chcc[no2].state != 55 && Main.chcc[no2].holdItem != null && Main.chcc[no2].holdItem.name == "ClothTicket")
                {
                    Main.chcc[no2].state = 55;
                    Main.chcc[no2].newGoal();
                }

                if (Main.chcc[no2].state != 55 && Main.chcc[no2].holdItem != null && Main.chcc[no2].holdItem.name == "ClothUndoTicket")
                {
                    Main.chcc[no2].state = 55;
                    Main.chcc[no2].newGoal();
                }
            }
        }

        /// <summary>
        /// Spawns a floating text from the point prefab loaded through Resources. Nothing spawns
        /// while distCamera is above 6 or pointTimer is above 0. Setting pointTimer to 0.3 blocks
        /// further calls until it is back at zero or below.
        /// </summary>
        public void pointText(string text, Color col)
        {
            if (distCamera > 6f)
            {
                return;
            }

            if (pointTimer > 0f)
            {
                return;
            }

            pointTimer = 0.3f;

            // Each spawn starts 0.5 below playerHead and is shifted by up to 0.1 on every axis, so
            // texts spawned close together do not sit at exactly the same spot.
            Vector3 a = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));

            GameObject gameObject = (GameObject)Instantiate(Resources.Load("point"), playerHead.transform.position - Vector3.up * 0.5F + a, transform.rotation);
            point component = gameObject.GetComponent<point>();
            component.text = text;
            component.col = col;
        }

        /// <summary>
        /// This character reacts to a value from no2. A positive value clears isSitdown, adds to
        /// emotion, plays Joy unless it is already playing, says a line from the good pools and
        /// starts the Smile mark. A negative value does the same with Sad, the bad pools and
        /// Namida. A zero value only turns to look and calls setReputation with 0, and both
        /// reputation directions get the same value.
        /// </summary>
        public void sendEval(int no2, float value)
        {
            LookAtNow(no2);
            if (value > 0f)
            {
                isSitdown = false;
                emotion += value;
                if (!isAnime("Joy"))
                {
                    JoyFace(no);
                    if (anim)
                    {
                        anim.SetTrigger("Joy");
                    }
                }

                if (Main.English)
                {
                    if (sex == 0)
                    {
                        showTalkText(goodE[Random.Range(0, goodE.Length)]);
                    }
                    else
                    {
                        showTalkText(goodE[Random.Range(0, goodE.Length)]);
                    }
                }
                else if (sex == 0)
                {
                    showTalkText(good[Random.Range(0, good.Length)]);
                }
                else
                {
                    showTalkText(b_good[Random.Range(0, b_good.Length)]);
                }

                StartCoroutine(EmotionMarkMoving("Smile", no2));
            }

            if (value < 0f)
            {
                isSitdown = false;
                emotion += value;
                if (!isAnime("Sad"))
                {
                    SadFace(no);
                    if (anim)
                    {
                        anim.SetTrigger("Sad");
                    }
                }

                if (Main.English)
                {
                    if (sex == 0)
                    {
                        showTalkText(badE[Random.Range(0, badE.Length)]);
                    }
                    else
                    {
                        showTalkText(badE[Random.Range(0, badE.Length)]);
                    }
                }
                else if (sex == 0)
                {
                    showTalkText(bad[Random.Range(0, bad.Length)]);
                }
                else
                {
                    showTalkText(b_bad[Random.Range(0, b_bad.Length)]);
                }

                StartCoroutine(EmotionMarkMoving("Namida", no2));
            }

            setReputation(no, no2, value);
            setReputation(no2, no, value);
        }

        /// <summary>
        /// Same reaction as sendEval(no2, value), but carried out on Main.chcc[no0] instead of this
        /// instance, which lets stateTalk drive the listener. The line pools goodE, good, b_good,
        /// badE, bad and b_bad are read from this instance, not from Main.chcc[no0].
        /// </summary>
        public void sendEval(int no0, int no2, float value)
        {
            Main.chcc[no0].LookAtNow(no2);
            if (value > 0f)
            {
                Main.chcc[no0].isSitdown = false;
                Main.chcc[no0].emotion += value;
                if (!Main.chcc[no0].isAnime("Joy"))
                {
                    Main.chcc[no0].JoyFace(no0);
                    if (Main.chcc[no0].anim)
                    {
                        Main.chcc[no0].anim.SetTrigger("Joy");
                    }
                }

                if (Main.English)
                {
                    if (Main.chcc[no0].sex == 0)
                    {
                        Main.chcc[no0].showTalkText(goodE[Random.Range(0, goodE.Length)]);
                    }
                    else
                    {
                        Main.chcc[no0].showTalkText(goodE[Random.Range(0, goodE.Length)]);
                    }
                }
                else if (Main.chcc[no0].sex == 0)
                {
                    Main.chcc[no0].showTalkText(good[Random.Range(0, good.Length)]);
                }
                else
                {
                    Main.chcc[no0].showTalkText(b_good[Random.Range(0, b_good.Length)]);
                }

                Main.chcc[no0].StartCoroutine(Main.chcc[no0].EmotionMarkMoving("Smile", no2));
            }

            if (value < 0f)
            {
                Main.chcc[no0].isSitdown = false;
                Main.chcc[no0].emotion += value;
                if (!Main.chcc[no0].isAnime("Sad"))
                {
                    Main.chcc[no0].SadFace(no0);
                    if (Main.chcc[no0].anim)
                    {
                        Main.chcc[no0].anim.SetTrigger("Sad");
                    }
                }

                if (Main.English)
                {
                    if (Main.chcc[no0].sex == 0)
                    {
                        Main.chcc[no0].showTalkText(badE[Random.Range(0, badE.Length)]);
                    }
                    else
                    {
                        Main.chcc[no0].showTalkText(badE[Random.Range(0, badE.Length)]);
                    }
                }
                else if (Main.chcc[no0].sex == 0)
                {
                    Main.chcc[no0].showTalkText(bad[Random.Range(0, bad.Length)]);
                }
                else
                {
                    Main.chcc[no0].showTalkText(b_bad[Random.Range(0, b_bad.Length)]);
                }

                Main.chcc[no0].StartCoroutine(Main.chcc[no0].EmotionMarkMoving("Namida", no2));
            }

            Main.chcc[no0].setReputation(no0, no2, value);
            Main.chcc[no0].setReputation(no2, no0, value);
        }

        /// <summary>
        /// Quieter variant that speaks no line and calls setReputation(no, no2, value) in one
        /// direction only. The positive branch is skipped whole while Joy is playing, emotion gain
        /// included. The negative branch always adds to emotion and only skips the Sad animation.
        /// </summary>
        public void sendEval0(int no2, float value)
        {
            LookAtNow(no2);
            if (value > 0f && !isAnime("Joy"))
            {
                isSitdown = false;
                emotion += value;
                JoyFace(no);
                if (anim)
                {
                    anim.SetTrigger("Joy");
                }

                StartCoroutine(EmotionMarkMoving("Smile", no2));
            }

            if (value < 0f)
            {
                isSitdown = false;
                emotion += value;
                if (!isAnime("Sad"))
                {
                    SadFace(no);
                    if (anim)
                    {
                        anim.SetTrigger("Sad");
                    }
                }

                StartCoroutine(EmotionMarkMoving("Namida", no2));
            }

            setReputation(no, no2, value);
        }

        /// <summary>
        /// Sends every eligible character within 6 units into state 20 with goalNo = no and a fresh
        /// newGoal. It skips this character, null entries in Main.ch or Main.chcc, anyone in state
        /// 20 or 21, anyone dead, exited, asleep, rocked or iced, types of 50 or above, and the
        /// index held in the player's isDakko. The loop runs to Main.ch.Count but reads Main.chcc
        /// with the same indexes.
        /// </summary>
        public void sendFollowMe()
        {
            if (Main.English)
            {
                showTalkText("跟我来");
            }
            else
            {
                showTalkText("ついてきて");
            }

            for (int i = 0; i < Main.ch.Count; i++)
            {
                if (no == i || Main.ch[i] == null)
                {
                    continue;
                }

                Character character = Main.chcc[i];
                if (character == null)
                {
                    continue;
                }

                if (character.state == 20)
                {
                    continue;
                }

                if (character.state == 21)
                {
                    continue;
                }

                if (character.isDead || character.isExit || character.isSleep || character.sleep || character.isRocked || character.isIced)
                {
                    continue;
                }

                if (character.type >= 50)
                {
                    continue;
                }

                if (Main.chcc[playerNo].isDakko == i)
                {
                    continue;
                }

                if (getDistance(i) > 6f)
                {
                    continue;
                }

                character.state = 20;
                character.goal = null;
                character.goalNo = no;
                character.newGoal();
            }
        }

        /// <summary>
        /// Uses the same filters as sendFollowMe but puts characters into state 21 and stores no in
        /// reportNo. goalNo is set to -1 and goalPos is this character's position at the moment of
        /// the call, so moving afterwards does not change the called characters' goalPos here.
        /// </summary>
        public void sendCall()
        {
            if (Main.English)
            {
                showTalkText("呼叫");
            }
            else
            {
                showTalkText("こっちにきて");
            }

            for (int i = 0; i < Main.ch.Count; i++)
            {
                if (no == i || Main.ch[i] == null)
                {
                    continue;
                }

                Character character = Main.chcc[i];
                if (character == null)
                {
                    continue;
                }

                if (character.state == 20)
                {
                    continue;
                }

                if (character.state == 21)
                {
                    continue;
                }

                if (character.isDead || character.isExit || character.isSleep || character.sleep || character.isRocked || character.isIced)
                {
                    continue;
                }

                if (character.type >= 50)
                {
                    continue;
                }

                if (Main.chcc[playerNo].isDakko == i)
                {
                    continue;
                }

                if (getDistance(i) > 6f)
                {
                    continue;
                }

                character.reportNo = no;
                character.state = 21;
                character.goal = null;
                character.goalPos = transform.position;
                character.goalNo = -1;
                character.newGoal();
            }
        }

        /// <summary>
        /// Releases followers and called characters: any eligible character in state 20 or 21 goes
        /// back to state 0 with a new goal. There is no distance check and goalNo is not compared,
        /// so characters sent by any caller are released.
        /// </summary>
        public void sendByeBye()
        {
            showTalkText("再见");
            for (int i = 0; i < Main.ch.Count; i++)
            {
                if (no == i || Main.ch[i] == null)
                {
                    continue;
                }

                Character character = Main.chcc[i];
                if (character == null)
                {
                    continue;
                }

                if (character.isDead || character.isExit || character.isSleep || character.sleep || character.isRocked || character.isIced)
                {
                    continue;
                }

                if (character.type >= 50)
                {
                    continue;
                }

                if (Main.chcc[playerNo].isDakko == i)
                {
                    continue;
                }

                if (character.state == 20 || character.state == 21)
                {
                    character.state = 0;
                    character.newGoal();
                }
            }
        }

        /// <summary>
        /// Only teachers act. If a murderer is known (murderNo2 of 0 or more), a teacher not in
        /// state 4 and with murderNo still negative posts a message, then chases murderNo2 in state
        /// 4 with captureReason 0. If only a body is known, a teacher in neither state 3 nor 4,
        /// with murderNo and deadNo both negative, goes to state 3 toward the body's position.
        /// </summary>
        public void report(int murderNo2, int deadNo2, int talkNo)
        {
            if (!isTeacher(type))
            {
                return;
            }

            if (murderNo2 >= 0 && state != 4 && murderNo < 0)
            {
                // The message is posted before the anim null check, so it still appears when the
                // method then returns without changing state.
                if (Main.English)
                {
                    Main.chcc[2].showMessage(getName(no) + " 从 " + getName(talkNo) + "得到报告(#" + (talkNo + 1) + ")");
                }
                else
                {
                    Main.chcc[2].showMessage(getName(no) + "が" + getName(talkNo) + "(#" + (talkNo + 1) + ")から報告を受けた");
                }

                if (anim == null)
                {
                    return;
                }

                anim.SetFloat("speed", 0f);
                isGoal = true;
                LookAtNow(talkNo);
                reportNo = talkNo;
                murderNo = murderNo2;
                deadNo = deadNo2;
                state = 4;
                captureReason = 0;
                goal = null;
                goalNo = murderNo2;
                newGoal();
                return;
            }
            else if (murderNo2 < 0 && deadNo2 >= 0 && state != 3 && state != 4 && murderNo < 0 && deadNo < 0)
            {
                // A type 45 teacher ignores a body unless the dead character is also type 45.
                if (type == 45 && Main.chcc[deadNo2].type != 45)
                {
                    return;
                }
                
                if (anim == null)
                {
                    return;
                }

                anim.SetFloat("speed", 0f);
                isGoal = true;
                LookAtNow(talkNo);
                reportNo = talkNo;
                // Here murderNo receives the negative murderNo2, and state 3 is not 4, so the
                // murderer branch can still fire for this teacher later.
                murderNo = murderNo2;
                deadNo = deadNo2;
                state = 3;
                goal = null;
                goalPos = Main.ch[deadNo2].transform.position;
                newGoal();
            }
        }

        /// <summary>
        /// Starts the capture of this character. If its type is below 50, every other character
        /// below type 50 that is not in state 3 or 4 and passes lookable(no, 15f) goes to state 21
        /// toward this character's current position. Type 0 ones also say a line that depends on
        /// whether Main.chcc[2] is dead. The method then closes the sniper, phone and item UI,
        /// zeroes movement, drops the held item and clears the crosshairs and gunLine.
        /// </summary>
        public void GameOver0()
        {
            if (type < 50)
            {
                for (int i = 0; i < Main.ch.Count; i++)
                {
                    if (i == no)
                    {
                        continue;
                    }

                    if (Main.chcc[i] == null)
                    {
                        continue;
                    }

                    if (Main.chcc[i].type >= 50)
                    {
                        continue;
                    }

                    if (Main.chcc[i].state != 4 && Main.chcc[i].state != 3 && Main.chcc[i].lookable(no, 15f))
                    {
                        Main.chcc[i].state = 21;
                        Main.chcc[i].goal = null;
                        Main.chcc[i].reportNo = no;
                        Main.chcc[i].goalPos = transform.position;
                        Main.chcc[i].goalNo = -1;
                        Main.chcc[i].newGoal();
                        if (Main.chcc[i].type == 0)
                        {
                            if (!Main.chcc[2].isDead)
                            {
                                if (Main.English)
                                {
                                    Main.chcc[i].showTalkText("太可怕了.");
                                }
                                else
                                {
                                    Main.chcc[i].showTalkText("ひどいよ");
                                }
                            }
                            else
                            {
                                if (Main.English)
                                {
                                    Main.chcc[i].showTalkText("你还好吗?");
                                }
                                else
                                {
                                    Main.chcc[i].showTalkText("大丈夫？");
                                }
                            }
                        }
                    }
                }
            }

            main.stopSound2();
            main.isSniper = false;
            main.ScopeFrame.enabled = false;
            main.SmartPhoneFrame.enabled = false;
            itemWindow = false;
            if (PanelImage)
            {
                PanelImage.enabled = false;
            }

            ax = 0f;
            ay = 0f;
            speed = 0f;
            ItemDrop();
            crosshair.enabled = false;
            crosshair2.enabled = false;
            gunLine(Vector3.zero, Vector3.zero);
            if (!isDead)
            {
                // The animator parameters and the APPREHENDED pose are set only when isMobile is
                // false, and the pose is skipped while sitting. The spoken line is shown either
                // way.
                if (!isMobile)
                {
                    anim.SetFloat("speed", 0f);
                    anim.SetBool("Crouch", false);
                    anim.SetBool("Aim", false);
                    anim.SetBool("AimP", false);
                    if (!isAnime("SitDown"))
                    {
                        isCrouch = true;
                        anim.SetBool("APPREHENDED", true);
                    }
                }

                if (Main.English)
                {
                    showTalkText("我很抱歉");
                }
                else
                {
                    showTalkText("ごめんなさい");
                }
            }

            // All action texts and the shared message line are blanked, so the game-over screen
            // starts without leftover text.
            showActionText(string.Empty);
            showActionText2(string.Empty);
            showActionStatic(string.Empty);
            Main.chcc[2].showMessage(string.Empty);
        }

        /// <summary>
        /// Capture screen. Input is read inside the method, so a button press is only seen on a
        /// call made while buttonA or buttonB reports it. Each call hides the talk window if it is
        /// active with no talk going on, closes the sniper and phone frames, and updates the
        /// balloon and player status.
        /// </summary>
        void GameOver()
        {
            if (!isCommunicate && main.talkWindow.active)
            {
                main.talkWindow.SetActive(false);
            }

            main.isSniper = false;
            main.ScopeFrame.enabled = false;
            main.SmartPhoneFrame.enabled = false;
            BaloonUpdate();
            playerStatusUpdate();

            // A character caught mid-jump with cc enabled gets isJump cleared, FlyMove reset to 0
            // and a single cc.Move of 2 units downward.
            if (!isMobile && isJump && cc && cc.enabled)
            {
                isJump = false;
                anim.SetInteger("FlyMove", 0);
                cc.Move(Vector3.down * 2f);
            }

            // arg holds a label for captureReason 0 to 5 and a fallback for any other value; only
            // the message shown when Main.English is off inserts it.
            string arg = string.Empty;

            if (Main.English)
            {
                if (captureReason == 0)
                {
                    arg = "暴行";
                }
                else if (captureReason == 1)
                {
                    arg = "亲吻";
                }
                else if (captureReason == 2)
                {
                    arg = "厕所入侵";
                }
                else if (captureReason == 3)
                {
                    arg = "使用武器";
                }
                else if (captureReason == 4)
                {
                    arg = "偷窃";
                }
                else if (captureReason == 5)
                {
                    arg = "更衣室入侵";
                }
                else
                {
                    arg = "未知";
                }
            }
            else
            {
                if (captureReason == 0)
                {
                    arg = "暴行";
                }
                else if (captureReason == 1)
                {
                    arg = "キス";
                }
                else if (captureReason == 2)
                {
                    arg = "トイレ侵入";
                }
                else if (captureReason == 3)
                {
                    arg = "武器使用";
                }
                else if (captureReason == 4)
                {
                    arg = "窃盗";
                }
                else if (captureReason == 5)
                {
                    arg = "更衣室侵入";
                }
                else
                {
                    arg = "不明";
                }
            }

            // The (B) continue option is offered only while Advertisement.IsReady reports the
            // rewardedVideo placement ready. Choosing it hides PanelImage and calls
            // ShowRewardedAd(0).
            if (Advertisement.IsReady("rewardedVideo"))
            {
                if (Main.English)
                {
                    showActionText1("游戏结束\n你被捕了\n(A)再试一次\n(B)看广告可继续");
                }
                else
                {
                    showActionText1("ゲームオーバー\nあなたは捕まった(" + arg + ")\n(A)はじめから\n(B)動画広告を見て続ける");
                }

                if (main.buttonB())
                {
                    PanelImage.enabled = false;
                    main.ads.ShowRewardedAd(0);
                }
            }
            else
            {
                if (Main.English)
                {
                    showActionText1("游戏结束\n你被捕了\n(A)再试一次");
                }
                else
                {
                    showActionText1("ゲームオーバー\nあなたは捕まった(" + arg + ")\n(A)はじめから");
                }
            }

            // (A) restarts the game: when Main.AdFlag is set and main.ads exists, an ad is shown
            // first, then the current scene is reloaded by name with Application.LoadLevel.
            if (main.buttonA())
            {
                if (Main.AdFlag && main.ads != null)
                {
                    main.ads.ShowAd();
                }

                Application.LoadLevel(Application.loadedLevelName);
            }
        }

        /// <summary>
        /// Death screen. Unlike GameOver, each call also runs clearMurderNo(2), stopSound2 and
        /// blanks every action text and the message line. The ad and restart choices work the same
        /// way as in GameOver.
        /// </summary>
        void GameOver2()
        {
            playerStatusUpdate();
            main.isSniper = false;
            main.ScopeFrame.enabled = false;
            main.SmartPhoneFrame.enabled = false;
            if (!isCommunicate && main.talkWindow.active)
            {
                main.talkWindow.SetActive(false);
            }

            BaloonUpdate();

            clearMurderNo(2);
            main.stopSound2();
            showActionText(string.Empty);
            showActionText2(string.Empty);
            showActionStatic(string.Empty);
            Main.chcc[2].showMessage(string.Empty);

            if (Advertisement.IsReady("rewardedVideo"))
            {
                if (Main.English)
                {
                    showActionText1("游戏结束\n你死了\n(A)再试一次\n(B)看广告后可继续");
                }
                else
                {
                    showActionText1("ゲームオーバー\nあなたは死んだ\n(A)はじめから\n(B)動画広告を見て続ける");
                }

                if (main.buttonB())
                {
                    PanelImage.enabled = false;
                    main.ads.ShowRewardedAd(0);
                }
            }
            else
            {
                if (Main.English)
                {
                    showActionText1("游戏结束\n你死了\n(A)再试一次");
                }
                else
                {
                    showActionText1("ゲームオーバー\nあなたは死んだ\n(A)はじめから");
                }
            }

            if (main.buttonA())
            {
                if (Main.AdFlag && main.ads != null)
                {
                    main.ads.ShowAd();
                }

                Application.LoadLevel(Application.loadedLevelName);
            }
        }
    }
}
