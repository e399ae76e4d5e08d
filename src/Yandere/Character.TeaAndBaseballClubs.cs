/*
 * Coroutines on the character component that run timed NPC behaviours: eating a held item, a
 * damage-then-kill sequence, swapping in a headless model, walking to a fixed spot, a shrine
 * visit, tea-club seiza, a baseball pitching loop and two club errands. Most movement follows one
 * pattern: set goalPos (or goal) and goalNo, call calcPath, clear isGoal and isGoal2, then yield
 * each frame until one flag is set again. isGoal ends the walk, while isGoal2 usually sends the
 * code back to recompute the path. They share the main and main2 scene objects and the state
 * field, and the errand loops keep running only while state keeps the value they set.
 */
using Game;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// The isDrink test runs twice, before the animation and again after the 6 seconds of
        /// waits, so stats change only if holdItem is still a drink at the end. Each stat is
        /// clamped after the change: hungry 20 becomes -10 and is clamped to 0, power 90 becomes
        /// 110 and is clamped to 100, and hp is capped at hpMax.
        /// </summary>
        public IEnumerator eatItem()
        {
            if (!isDrink(holdItem))
            {
                isStateEat = false;
                itemWindow = false;
                PanelImage.enabled = false;
            }
            else
            {
                isStateEat = true;
                anim.SetTrigger("Eat");
                // The timing is fixed: the Eat trigger fires, the sound plays 2 seconds later, and
                // the effects land 4 seconds after that.
                yield return new WaitForSeconds(2f);

                playSound(main.se23);
                yield return new WaitForSeconds(4f);

                if (!isDrink(holdItem))
                {
                    itemWindow = false;
                    PanelImage.enabled = false;
                    isStateEat = false;
                }
                else
                {
                    hungry -= 30f;
                    if (hungry < 0f) hungry = 0f;
                    pointText("-30hungry", Color.white);

                    power += 20f;
                    if (power > 100f) power = 100f;

                    hp += 20f;
                    if (hp > hpMax) hp = hpMax;

                    if (Main.English) showTalkText("delicious");
                    else showTalkText("うまい");

                    itemDelete();

                    isStateEat = false;
                    itemWindow = false;
                    PanelImage.enabled = false;
                }
            }
        }

        /// <summary>
        /// freeze is set first, so the character stays locked for the whole sequence. The first
        /// wait loop covers the frames before the triggered damage state becomes active, and the
        /// second waits for that state to finish. Only then do splash and kill run, with kill
        /// pushing along the current forward direction.
        /// </summary>
        public IEnumerator roll(string parts)
        {
            freeze = true;
            anim.SetTrigger("damage");
            while (!isAnime("damage")) yield return null;
            while (isAnime("damage")) yield return null;

            splash(parts);
            kill(transform.forward, 10f, 0.5f);
        }

        /// <summary>
        /// The current model object is destroyed and a headless prefab is loaded as a child with
        /// zeroed local position and rotation, then stored in mecanim. setupNPC is called after
        /// that so it sees the new model. A separate head object is spawned 2 units above the
        /// character, facing the same way. The 0.1 second waits put each step in a later frame,
        /// after Unity's deferred Destroy has run.
        /// </summary>
        public IEnumerator deathFly()
        {
            Destroy(mecanim);
            yield return new WaitForSeconds(0.1f);

            GameObject clone = Instantiate(Resources.Load("Yandere/ZomOyaji_nohead"), Vector3.zero,
                Quaternion.identity, transform) as GameObject;

            clone.name = clone.name.Replace("(Clone)", string.Empty);

            clone.transform.localPosition = Vector3.zero;
            clone.transform.localRotation = Quaternion.identity;

            mecanim = clone.gameObject;
            yield return new WaitForSeconds(0.1f);

            setupNPC(no, false);
            yield return new WaitForSeconds(0.1f);

            GameObject clone2 = Instantiate(main.zomHead);
            if (clone2 != null) clone2.name = clone2.name.Replace("(Clone)", string.Empty);

            clone2.transform.position = transform.position + Vector3.up * 2f;
            clone2.transform.rotation = transform.rotation;
        }

        /// <summary>
        /// Each failed attempt (isGoal2) clears the goal fields, recomputes the path and resets the
        /// sit and crouch flags and animator bools. The loop ends only on isGoal, after which the
        /// character is snapped exactly to the target's position and rotation.
        /// </summary>
        public IEnumerator reroadCheck(Transform pos)
        {
            while (true)
            {
                goalNo = -1;
                goal = null;
                goalPos = pos.position;

                calcPath();
                isGoal = isGoal2 = false;
                isSitdown = false;
                isCrouch = false;

                anim.SetBool("SitDown", false);
                anim.SetBool("SitDown2", false);
                anim.SetBool("Crouch", false);

                while (!isGoal && !isGoal2) yield return null;
                if (isGoal) break;
            }

            transform.position = pos.position;
            transform.rotation = pos.rotation;
        }

        /// <summary>
        /// Same retry-until-arrival walk as the Transform overload, with the target given as a
        /// position and rotation.
        /// </summary>
        public IEnumerator reroadCheck(Vector3 pos, Quaternion rot)
        {
            while (true)
            {
                goalNo = -1;
                goal = null;
                goalPos = pos;

                calcPath();
                isGoal = isGoal2 = false;
                isSitdown = false;
                isCrouch = false;

                anim.SetBool("SitDown", false);
                anim.SetBool("SitDown2", false);
                anim.SetBool("Crouch", false);

                while (!isGoal && !isGoal2) yield return null;
                if (isGoal) break;
            }

            transform.position = pos;
            transform.rotation = rot;
        }

        /// <summary>
        /// The destination is waypoint 13 plus a random offset, x in [-3,3] and z in [-3,0], which
        /// spreads visitors out. Waits are divided by Main.speed4; with speed4 = 2 the 10–20 second
        /// pose lasts 5–10 seconds. Setting newGoalTanomu and resetting state to 0 at the end hands
        /// control back to normal goal selection.
        /// </summary>
        public IEnumerator goShrine()
        {
            yield return null;

            speed = Random.Range(2.5f, 4f);

            if (Main.English) showTalkText("I'll go to\n the shrine");
            else showTalkText("神社に行きます");

            Vector3 vec = new Vector3(Random.Range(-3f, 3f), 0f, Random.Range(-3f, 0f));
            yield return move(main2.wayPoints[13].transform.position + vec, Quaternion.identity);

            personalSpace();
            showTalkText(string.Empty);
            transform.rotation = Quaternion.identity;
            anim.SetFloat("speed", 0f);
            anim.CrossFade("idle", 0f);

            yield return new WaitForSeconds(Random.Range(1f, 5f) / Main.speed4);

            anim.CrossFade("Pose7", 0f);
            yield return new WaitForSeconds(Random.Range(10f, 20f) / Main.speed4);

            anim.CrossFade("idle", 0f);

            newGoalTanomu = true;
            state = 0;
        }

        /// <summary>
        /// Character 62 takes a fixed spot offset (-2, 0, 2.2) from waypoint 22, facing 180
        /// degrees. Every other member is placed in a row along x by mySadohNo, so mySadohNo = 3
        /// gives x offset -2.7. The loop never exits. Every 2 seconds, unless isCommunicate is set,
        /// it snaps the character back to its seat and replays Seiza.
        /// </summary>
        public IEnumerator stateSadouClub()
        {
            if (no == 62)
            {
                speed = 5f;
                yield return move(main2.wayPoints[22].transform.position + new Vector3(-2f, 0f, 2.2f), Quaternion.Euler(0f, 180f, 0f));
            }
            else
            {
                speed = Random.Range(2.5f, 3f);
                yield return move(main2.wayPoints[22].transform.position + (float)mySadohNo * new Vector3(-0.9f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
            }

            anim.SetFloat("speed", 0f);

            while (true)
            {
                if (!isCommunicate)
                {
                    showTalkText(string.Empty);
                    if (no == 62)
                    {
                        transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        transform.position = main2.wayPoints[22].transform.position + new Vector3(-2f, 0f, 2.2f);
                    }
                    else
                    {
                        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        transform.position = main2.wayPoints[22].transform.position + (float)mySadohNo * new Vector3(-0.9f, 0f, 0f);
                    }
                    anim.CrossFade("Seiza", 0f);
                    isSitdown = true;
                }

                yield return new WaitForSeconds(2f);
            }
        }

        /// <summary>
        /// Only the character whose no equals main.pitcherNo runs this. It resets the shared ball,
        /// strike, out and home-run counters, walks to waypoint 20 and enters the pitcher pose.
        /// Each pass waits until the batter is in the box and stateBaseBall is 0. It skips while
        /// the character is held by chcc[2] or is rocked, iced, asleep or frozen. The conditions
        /// are checked again after the random wind-up delay because they can change during it.
        /// </summary>
        public IEnumerator stateBaseBallClub()
        {
            if (no != main.pitcherNo) yield break;

            main.unfairBall = 0;
            main.strikeBall = 0;
            main.outCount = 0;
            main.homeRun = 0;

            speed = 2.5f;
            yield return move(main2.wayPoints[20].transform);

            transform.rotation = Quaternion.Euler(0f, 135f, 0f);
            anim.SetBool("Pitcher", true);

            while (true)
            {
                yield return null;
                if (!(main.inBatterBox && main.stateBaseBall == 0)) continue;
                if (Main.chcc[2].isDakko == no || isRocked || isIced || sleep || freeze) continue;

                yield return new WaitForSeconds(Random.Range(4f, 6f) / Main.speed4);

                Main.chcc[2].showMessage(string.Empty);
                if (!(main.inBatterBox && main.stateBaseBall == 0)) continue;

                anim.SetTrigger("PitcherPitch");
                yield return new WaitForSeconds(2.4f);

                main.baseBall.transform.position = Main.chcc[no].playerRightHand.transform.position;
                Vector3 vx;
                float f;
                // The aim offset runs along the (1,0,-1) diagonal, and its range narrows as
                // unfairBall grows: up to 1 gives [-0.40,0.30], 2 gives [-0.30,0.25], and 3 or
                // more gives a symmetric [-0.25,0.25].
                if (main.unfairBall >= 3) vx = new Vector3(1f, 0f, -1f) * Random.Range(-0.25f, 0.25f);
                else if (main.unfairBall >= 2) vx = new Vector3(1f, 0f, -1f) * Random.Range(-0.30f, 0.25f);
                else vx = new Vector3(1f, 0f, -1f) * Random.Range(-0.40f, 0.30f);
                // The multipliers stack. For example, f = 5 with no % 3 == 1 gives 6, and sex == 1
                // then gives 9.6, so pitcherBallSpeed is 96. Character 62 has 62 % 3 == 2, so the
                // ×1.0 branch applies before its ×1.9.
                f = Random.Range(4f, 7f);

                if (no % 3 == 0) f *= 0.9f;
                if (no % 3 == 1) f *= 1.2f;
                if (no % 3 == 2) f *= 1.0f;

                if (sex == 1) f *= 1.6f;
                if (sex == 0 && model == 3) f *= 1.7f;
                if (no == 62) f *= 1.9f;
                main.pitcherBallSpeed = (int)(f * 10f);

                baseBall ball = main.baseBall.GetComponent<baseBall>();
                // The velocity points from the ball's start at the right hand toward waypoint 21
                // plus the aim offset, normalised and scaled by f.
                ball.speed = (main2.wayPoints[21].transform.position + vx -
                    main.baseBall.transform.position).normalized *f;
                // Setting stateBaseBall to 1 blocks the gate above, so no new pitch starts until
                // the value is back at 0. The 5 second wait runs before that check.
                main.stateBaseBall = 1;

                playSound(main.se27);

                yield return new WaitForSeconds(5f);
            }
        }

        /// <summary>
        /// The errand sets state 44 and walks to waypoint 10, recomputing the path on each isGoal2
        /// until isGoal is set. The text says "class" when taikuNo is non-zero and "club"
        /// otherwise.
        /// </summary>
        public IEnumerator tanomu()
        {
			speed = Random.Range(2f, 2.2f);
            stackPoint = 0;
            if (taikuNo != 0)
            {
                if (Main.English) showTalkText("I'll go to\n the soccer class");
                else showTalkText("サッカーの授業へ行きます");
            }
            else
            {
                if (Main.English) showTalkText("I'll go to\n the soccer club");
                else showTalkText("サッカー部へ行きます");
            }

            state = 44;
            goal = null;
            goalPos = main2.wayPoints[10].transform.position;
            goalNo = -1;
			
            calcPath();
            isGoal = isGoal2 = false;

            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);

            while (!isGoal)
            {
                if (isGoal2)
                {
                    calcPath();
                    isGoal = isGoal2 = false;
                }
                yield return null;
            }

            // vx keeps waypoint 10 as a fixed anchor, so each wander target is picked around it
            // instead of around the last target. The radius is 2 when tempInt ≤ 5000 (5001 of
            // 10000 values) and 4 otherwise. The loop stops once state is changed away from 44.
            Vector3 vx = goalPos;
            int tempState = state;
            while (state == tempState)
            {
                int tempInt = Random.Range(0, 10000);
                if (tempInt <= 5000) goalPos = getEscapePos(vx, 2f);
                else goalPos = getEscapePos(vx, 4f);
                calcPath();
                isGoal = isGoal2 = false;

                anim.SetBool("SitDown", false);

                while (!isGoal && !isGoal2) yield return null;

                personalSpace();
                yield return new WaitForSeconds(Random.Range(6f, 10f) / Main.speed4);
            }
        }

        /// <summary>
        /// This errand sets state 43 and walks to waypoint 11, retrying until isGoal. On arrival
        /// any previous tempItem is destroyed and replaced, with even odds, by gameItems[6] in the
        /// right hand or gameItems[5] on the torso. It then wanders near the anchor until state
        /// changes.
        /// </summary>
        public IEnumerator tanomu2()
        {
		    speed = Random.Range(1.4f, 1.6f);
            stackPoint = 0;
            if (taikuNo != 0)
            {
                if (Main.English) showTalkText("I'll go to\n the music class");
                else showTalkText("音楽の授業へ行きます");
            }
            else
            {
                if (Main.English) showTalkText("I'll go to\n the music club");
                else showTalkText("音楽部へ行きます");
            }

            state = 43;
            goal = null;
            goalPos = main2.wayPoints[11].transform.position;
            goalNo = -1;
			
            anim.SetBool("SitDown", false);
            anim.SetBool("SitDown2", false);
            isSitdown = false;
            isCrouch = false;

            while (true)
            {
                calcPath();
                isGoal = isGoal2 = false;
                while (!isGoal && !isGoal2) yield return null;

                if (isGoal) break;
            }

            if (tempItem != null) Destroy(tempItem);

            if(Random.Range(0,10000) < 5000)
            {
                GameObject clone2 = Instantiate(main.gameItems[6], Vector3.zero, Quaternion.identity) as GameObject;
                clone2.name = clone2.name.Replace("(Clone)", string.Empty);
                itemEquipRightHand(clone2);
                tempItem = clone2;
            }
            else
            {
                GameObject clone2 = Instantiate(main.gameItems[5], Vector3.zero, Quaternion.identity) as GameObject;
                clone2.name = clone2.name.Replace("(Clone)", string.Empty);
                itemEquipTorso(clone2);
                tempItem = clone2;
            }

            Vector3 vx = goalPos;
            int tempState = state;
            while (state == tempState)
            {
                goal = null;
                goalNo = -1;

                int temp = Random.Range(0, 10000);
                // Roughly 10% of passes (temp ≤ 1000) head for chair 25, but only while its owner
                // entry is -1. The other passes wander within radius 2 of the anchor.
                if (temp <= 1000 && main2.libChairsOwn[25] == -1) goal = main2.libChairs[25];
                else goalPos = getEscapePos(vx, 2f);

                calcPath();
                isGoal = isGoal2 = false;

                anim.SetBool("SitDown", false);

                while (!isGoal && !isGoal2) yield return null;

                // On arrival at the chair, the character records its own no as owner, snaps to the
                // chair's transform and sits for 6–10 scaled seconds.
                if(goal == main2.libChairs[25])
                {
                    main2.libChairsOwn[25] = no;
                    transform.position = main2.libChairs[25].transform.position;
                    transform.rotation = main2.libChairs[25].transform.rotation;
                    anim.SetBool("SitDown", true);
                    yield return new WaitForSeconds(Random.Range(6f, 10f) / Main.speed4);
                }
                else
                {
                    personalSpace();
                    yield return new WaitForSeconds(Random.Range(6f, 10f) / Main.speed4);
                }
            }
        }
    }
}
