/*
 * Applies hits from an attacking character, given as no2, an index into Main.chcc, to this
 * character through four entry points (getDamage2, getDamage2b, getDamage3, getDamage) that differ
 * in cooldown, damage scaling, body-part multipliers, loot and reactions. Each hit passes the
 * timer3 cooldown, then lowers hp, and either finishes the character through kill or picks a
 * reaction by writing state, murderNo and routine before calling newGoal. The attacker's record in
 * Main.chcc is changed in the same call, through its money, emotion, nowMurder and nowSwing.
 * clearMurderNo and updateMurderNo reset pursuit targets across the whole Main.chcc roster.
 * setNowMurder and setNowSwing raise flags that Invoke clears one second later, and dropBag
 * releases any held bag items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Main hit handler. After the review, exit and cooldown gates it scales damage by 1.3 and
        /// splits three ways. A target that is already down (dead, ragdolled or hp &lt;= 0) only
        /// gets pushed and updates the attacker's flags. A live target with type &gt;= 50 goes to
        /// its own branch. Any other live target splits again on whether the attacker is playerNo
        /// holding the item named "TeddyBear". Several steps check no2 &gt;= 0 before they read or
        /// write the attacker's record.
        /// </summary>
        public void getDamage2(int no2, string parts, Vector3 pos, Vector3 forward, float attackpower, float damage)
        {
            if (AMenu.is_review())
            {
                return;
            }
            if (isExit)
            {
                return;
            }
            // While timer3 is still positive, a later hit is dropped completely, with no sound,
            // effect or damage. Each accepted hit sets timer3 to 0.4 here, so a second hit
            // arriving soon after the first is ignored.
            if (timer3 > 0f)
            {
                return;
            }
            timer3 = 0.4f;
            // When main.caniOS() is false, targets with type below 5 take zero damage. The 1.3
            // scaling below keeps it at zero. In the last branch, the pointText at the non-lethal
            // step is then skipped because damage is not above zero.
            if (!main.caniOS() && type < 5)
            {
                damage = 0f;
            }
            // Example: a raw damage of 10 becomes 13 here, before any body-part multiplier is
            // applied.
            damage = 1.3F * damage;
            // The blood effect needs both the global Main.BloodOk and main.caniOS(). The spawned
            // ps instance is destroyed after 3 seconds, so repeated hits don't leave effects
            // behind.
            if (Main.BloodOk && main.caniOS())
            {
                playSound(main.se6);
                UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(ps, pos, Quaternion.identity), 3f);
            }
            // Hits on a body that is already down change no hp. They only push the ragdoll, adjust
            // the attacker's flags and can still knock off a head.
            if (isDead || isRagDoll || hp <= 0f)
            {
                if (no2 == 2)
                {
                    Main.chcc[no2].emotion += 1f;
                }
                // Each rigidbody gets the impulse forward * attackpower + up * attackpower. For
                // example, forward (0,0,1) with attackpower 5 gives (0,5,5). Each bone is
                // null-checked separately, so a missing bone is skipped without stopping the
                // other.
                if (!isNoRagDoll)
                {
                    if (playerHipmaster != null && playerHipmaster.GetComponent<Rigidbody>())
                    {
                        playerHipmaster.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
                    }
                    if (playerTorso != null && playerTorso.GetComponent<Rigidbody>())
                    {
                        playerTorso.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
                    }
                }
                // For attacker 2, hitting a downed type >= 50 clears its murder and swing flags
                // and runs clearMurderNo across the roster. Hitting any other downed type sets
                // nowMurder instead, which clearMurderNo undoes at once when main.isZombie is set.
                if (no2 == 2)
                {
                    if (type >= 50)
                    {
                        clearMurderNo(no2);
                        Main.chcc[no2].nowMurder = false;
                        Main.chcc[no2].nowSwing = false;
                    }
                    else
                    {
                        Main.chcc[no2].nowMurder = true;
                        if (main.isZombie)
                        {
                            clearMurderNo(no2);
                        }
                    }
                }
                // parts is matched by substring, so any bone name containing "Head" or "Neck"
                // counts. Setting existHead to false first makes the head come off only once per
                // character. After that, makeHeadAndNoHead runs as a coroutine.
                if (type == 50 && existHead && (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0))
                {
                    existHead = false;
                    StartCoroutine(makeHeadAndNoHead());
                }
            }
            else
            {
                // Live targets with type >= 50 get no body-part multiplier here. The 1.3-scaled
                // damage is applied as it is.
                if (type >= 50)
                {
                    playSound(main.se5);
                    // A head or neck hit on a live type 50 that still has its head spawns
                    // main.zomHead 2 units above this character, with the same rotation and with
                    // "(Clone)" removed from the name. Clearing existHead makes the check below
                    // treat the hit as a kill whatever hp is left.
                    if (type == 50 && existHead && (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0))
                    {
                        existHead = false;
                        GameObject original = UnityEngine.Object.Instantiate(main.zomHead);
                        if (original != null)
                        {
                           original.name = original.name.Replace("(Clone)", string.Empty);
                        }
                        original.transform.position = base.transform.position + Vector3.up * 2f;
                        original.transform.rotation = base.transform.rotation;
                    }
                    // When attacker 2 hits this type, its pursuit and freeze are cleared, its
                    // flags are reset and main.isZombie is switched on.
                    if (no2 == 2)
                    {
                        clearMurderNo(no2);
                        if (Main.chcc[no2].freeze)
                        {
                            Main.chcc[no2].freeze = false;
                        }
                        Main.chcc[no2].nowMurder = false;
                        Main.chcc[no2].nowSwing = false;
                        main.isZombie = true;
                    }
                    hp -= damage;
                    emotion -= 30f;
                    // Only attackers whose type is 5 or lower gain reputation, by damage/60. For
                    // example, damage 13 gives about 0.217.
                    if (no2 >= 0 && Main.chcc[no2].type <= 5)
                    {
                        main.setAllReputation(no2, damage / 60f);
                    }
                    // Either running out of hp or losing the head ends the character. hp is
                    // clamped to 0 so a large hit leaves no negative value.
                    if (hp <= 0f || !existHead)
                    {
                        hp = 0f;
                        // A kill by playerNo counts on both the attacker and main.env1. Missions
                        // 7, 8 and 9 are set once the count reaches 10, 100 and 200, and mission 6
                        // is set on every such kill. Because the tests use >=, they fire again on
                        // later kills: the 150th kill calls 7, 8 and 6.
                        if (no2 == playerNo)
                        {
                            Main.chcc[no2].zombieKillCount++;
                            main.env1.zombieKillerCount++;
                            if (main.env1.zombieKillerCount >= 10)
                            {
                                main.SetMissionComplete(7);
                            }
                            if (main.env1.zombieKillerCount >= 100)
                            {
                                main.SetMissionComplete(8);
                            }
                            if (main.env1.zombieKillerCount >= 200)
                            {
                                main.SetMissionComplete(9);
                            }
                            main.SetMissionComplete(6);
                            // A goalNo other than -1 or 2 has ThankYou started as a coroutine on
                            // that character's own component, not on this one.
                            if (goalNo != -1 && goalNo != 2)
                            {
                                Main.chcc[goalNo].StartCoroutine(ThankYou(goalNo));
                            }
                        }
                        if (no2 != playerNo && type == 0)
                        {
                            main.SetMissionComplete(10);
                        }
                        // Loot is 20–40% of money, tripled for type 54. Example: money 100 and a
                        // roll of 0.3 give 30, or 90 for type 54. Attacker 2 receives 30% of that
                        // amount and coins worth the full amount are dropped, and this character's
                        // money is left unchanged. Any other non-negative attacker takes the full
                        // amount, and it is subtracted here.
                        float num = (float)money * UnityEngine.Random.Range(0.2f, 0.4f);
                        if (type == 54)
                        {
                            num *= 3f;
                        }
                        if (no2 == 2)
                        {
                            Main.chcc[no2].money += (int)(num * 0.3f);
                            main.dropCoin(num, base.transform.position);
                        }
                        else if (no2 >= 0)
                        {
                            money = (int)((float)money - num);
                            Main.chcc[no2].money += (int)num;
                        }
                        pointText("干掉", Color.red);
                        // kill runs before the game-over check, so the ragdoll push happens even
                        // when this character is the one equal to playerNo.
                        kill(forward, attackpower, 0f);
                        // Only a real attacker index gains emotion from the kill.
                        if (no2 >= 0)
                        {
                            Main.chcc[no2].emotion += 10f;
                        }
                        if (no == playerNo)
                        {
                            Main.isGameOver = true;
                            GameOver0();
                        }
                        // Attacker 2 plays Joy only when it is not playerNo, and each such kill
                        // adds 1 to the "AllZomKilled" web counter.
                        if (no2 == 2)
                        {
                            if (no2 != playerNo)
                            {
                                Main.chcc[no2].anim.SetTrigger("Joy");
                            }
                            main.webApiInc("AllZomKilled", 1);
                        }
                    }
                    else
                    {
                        // On a non-lethal hit the damage trigger fires only while isCrouch is
                        // false. Setting isCrouch right after means later hits only keep the crawl
                        // pose and don't replay the damage animation.
                        pointText("-" + damage + "血量", Color.red);
                        if (!isCrouch && anim)
                        {
                            anim.SetTrigger("damage");
                        }
                        if (no2 >= 0)
                        {
                            Main.chcc[no2].emotion += 3f;
                        }
                        isCrouch = true;
                        if (anim)
                        {
                            anim.SetBool("ZomCrawl", true);
                        }
                        if (anim)
                        {
                            anim.SetBool("ZomWalk", false);
                        }
                    }
                }
                else if (no2 == playerNo && Main.chcc[no2].holdItem && Main.chcc[no2].holdItem.name == "TeddyBear")
                {
                    // This branch applies no body-part multiplier and changes no reputation. The
                    // lethal test uses hp after the subtraction.
                    killedVoice(no);
                    hp -= damage;
                    if (hp <= 0f)
                    {
                        hp = 0f;
                        pointText("干掉", Color.red);
                        kill(forward, attackpower, 0f);
                        Main.chcc[no2].nowMurder = true;
                        if (main.isZombie)
                        {
                            clearMurderNo(no2);
                        }
                    }
                    else
                    {
                        // A sleeping target is first brought back out of the ragdoll with
                        // restoreRagDoll. Only then is sleep cleared, so restoreRagDoll still runs
                        // while sleep is set.
                        if (sleep)
                        {
                            restoreRagDoll(no, true, true);
                            sleep = false;
                        }
                        if (Main.English)
                        {
                            showTalkText("啊疼!");
                        }
                        else
                        {
                            showTalkText("痛い");
                        }
                        // Leaving state 2 alone avoids calling newGoal again on every hit once the
                        // character has already switched.
                        if (state != 2)
                        {
                            state = 2;
                            newGoal();
                        }
                    }
                }
                else
                {
                    // The checks run in order, so a name containing both "Head" and "Torso" gets
                    // only the ×2. Example: raw 10 → 13 → 26 on the head. Torso-group hits also
                    // double attackpower, which makes the push at kill stronger.
                    if (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0)
                    {
                        damage *= 2f;
                    }
                    else if (parts.IndexOf("Torso") >= 0 || parts.IndexOf("Hips") >= 0 || parts.IndexOf("Spine") >= 0 || parts.IndexOf("HipMaster") >= 0)
                    {
                        damage *= 1.5f;
                        attackpower *= 2f;
                    }
                    killedVoice(no);
                    if (no2 == playerNo)
                    {
                        Main.chcc[no2].nowMurder = true;
                        if (main.isZombie)
                        {
                            clearMurderNo(no2);
                        }
                    }
                    emotion -= 30f;
                    // The reputation loss is damage/4 with a floor of 2. Damage 4 gives 1, which
                    // is raised to 2, and damage 26 gives 6.5. Only attackers of type 5 or lower
                    // cause it.
                    float num2 = damage / 4f;
                    if (num2 < 2f)
                    {
                        num2 = 2f;
                    }
                    if (no2 >= 0 && Main.chcc[no2].type <= 5)
                    {
                        setReputation2(no, no2, -num2);
                    }
                    // The kill test compares before subtracting, so equal values count as a kill:
                    // hp 20 with damage 20 ends the character. hp > 0 always holds here, because
                    // hp <= 0 was sent to the downed branch above.
                    if (hp > 0f && hp <= damage)
                    {
                        hp = 0f;
                        pointText("干掉", Color.red);
                        // 5–10% of this character's money moves to the attacker. Example: money
                        // 200 and a roll of 0.08 give 16. The casts truncate, so fractions are
                        // dropped on both sides.
                        float num3 = (float)money * UnityEngine.Random.Range(0.05f, 0.1f);
                        money = (int)((float)money - num3);
                        if (no2 >= 0)
                        {
                            Main.chcc[no2].money += (int)num3;
                        }
                        kill(forward, attackpower, 0f);
                        if (no2 >= 0)
                        {
                           Main.chcc[no2].emotion += 10f;
                        }
                        if (no == playerNo)
                        {
                            this.Player();
                            Main.isGameOver = true;
                            GameOver0();
                        }
                        // Types 1 through 5 add to Main.teacherKillCount. Main.humanKillerCount
                        // rises only when main.isZombie is off and the attacker is playerNo.
                        if (type >= 1 && type <= 5)
                        {
                            Main.teacherKillCount++;
                        }
                        if (!main.isZombie && no2 == playerNo)
                        {
                            Main.humanKillerCount++;
                        }
                    }
                    else
                    {
                        hp -= damage;
                        if (sleep)
                        {
                            restoreRagDoll(no, true, true);
                            sleep = false;
                        }
                        // When damage is zero (see the caniOS gate above), no damage text appears,
                        // but the damage animation, the emotion gain and the reaction still run.
                        if (damage > 0f)
                        {
                            pointText("-" + damage + "血量", Color.red);
                        }
                        if ((bool)anim)
                        {
                            anim.SetTrigger("damage");
                        }
                        if (no2 >= 0)
                        {
                            Main.chcc[no2].emotion += 3f;
                        }
                        if (Main.English)
                        {
                            showTalkText("啊疼!");
                        }
                        else
                        {
                            showTalkText("痛い");
                        }
                        // The reaction depends on this character's type. The first group (types
                        // 1–5, 46, 48, type 0 with sex 1, clubNo 100 or 110) pursues the attacker
                        // in state 4. Types 40–44 and 47 switch to state 2. Type 45 pursues and
                        // calls others of its type. All remaining characters go to state 1 against
                        // a non-negative attacker, or to state 2 otherwise.
                        if ((type >= 1 && type <= 5) || type == 46 || type == 48 || (type == 0 && sex == 1) || (clubNo == 100 || clubNo == 110))
                        {
                            // The running routine is stopped and newGoal called only when this is
                            // a new attacker or state 4 was left. Repeated hits from the same
                            // attacker don't restart the behaviour.
                            if (murderNo != no2 || state != 4)
                            {
                                if (routine != null)
                                {
                                    StopCoroutine(routine);
                                }
                                routine = null;
                                state = 4;
                                murderNo = no2;
                                newGoal();
                            }
                        }
                        else if ((type >= 40 && type < 45) || type == 47)
                        {
                            if (state != 2)
                            {
                                state = 2;
                                newGoal();
                            }
                        }
                        else if (type == 45)
                        {
                            // For a negative no2 only the state test counts, and murderNo is then
                            // set to that negative value.
                            if ((no2 >= 0 && murderNo != no2) || state != 4)
                            {
                                if (routine != null)
                                {
                                    StopCoroutine(routine);
                                }
                                routine = null;
                                state = 4;
                                murderNo = no2;
                                newGoal();
                            }
                            if (no2 >= 0)
                            {
                                if (Main.English)
                                {
                                    showTalkText("派遣增援部队");
                                    Main.chcc[2].showMessage("樱(#" + no + "):派遣增援部队");
                                }
                                else
                                {
                                    showTalkText("応援要請");
                                    Main.chcc[2].showMessage("樱(#" + no + ")より応援要請");
                                }
                                // Every other living, present type 45 character that is not
                                // already in state 4 against this attacker is switched over. Its
                                // routine is stopped, reportNo points to this character, murderNo
                                // and goalNo point to the attacker, captureReason is reset and
                                // goal is cleared before newGoal. The loop runs to Main.ch.Count
                                // and skips null entries in Main.chcc.
                                for (int i = 0; i < Main.ch.Count; i++)
                                {
                                    if (i != no && !(Main.chcc[i] == null) && !Main.chcc[i].isDead && !Main.chcc[i].isExit && Main.chcc[i].type == 45 && (Main.chcc[i].murderNo != no2 || Main.chcc[i].state != 4))
                                    {
                                        if (Main.chcc[i].routine != null)
                                        {
                                            Main.chcc[i].StopCoroutine(Main.chcc[i].routine);
                                        }
                                        Main.chcc[i].routine = null;
                                        Main.chcc[i].reportNo = no;
                                        Main.chcc[i].murderNo = no2;
                                        Main.chcc[i].captureReason = 0;
                                        Main.chcc[i].state = 4;
                                        Main.chcc[i].goal = null;
                                        Main.chcc[i].goalNo = no2;
                                        Main.chcc[i].newGoal();
                                        if (Main.English)
                                        {
                                            Main.chcc[i].showTalkText("了解");
                                        }
                                        else
                                        {
                                            Main.chcc[i].showTalkText("了解");
                                        }
                                    }
                                }
                            }
                        }
                        else if (no2 >= 0 && state != 1)
                        {
                            if (routine != null)
                            {
                                StopCoroutine(routine);
                            }
                            routine = null;
                            murderNo = no2;
                            state = 1;
                            newGoal();
                        }
                        else if (state != 1 && state != 2)
                        {
                            state = 2;
                            newGoal();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variant of getDamage2 without the review-mode and caniOS gates. The downed test ignores
        /// hp, and body-part multipliers are applied before the type split, so type &gt;= 50
        /// targets get them too. No reputation changes. On kills, money moves only through
        /// dropCoin. The attacker's emotion is updated without checking no2 &gt;= 0.
        /// </summary>
        public void getDamage2b(int no2, string parts, Vector3 pos, Vector3 forward, float attackpower, float damage)
        {
            if (isExit)
            {
                return;
            }
            if (timer3 <= 0f)
            {
                timer3 = 0.4f;
                damage = 1.3f * damage;
                if (Main.BloodOk)
                {
                    playSound(main.se6);
                    UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(ps, pos, Quaternion.identity), 3f);
                }
                if (isDead || isRagDoll)
                {
                    if (no2 == 2)
                    {
                        Main.chcc[no2].emotion += 1f;
                    }
                    if (playerHipmaster.GetComponent<Rigidbody>())
                    {
                        playerHipmaster.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
                    }
                    if (playerTorso.GetComponent<Rigidbody>())
                    {
                        playerTorso.GetComponent<Rigidbody>().AddForce(forward * attackpower + Vector3.up * attackpower, ForceMode.Impulse);
                    }
                }
                else
                {
                    if (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0)
                    {
                        damage *= 2f;
                    }
                    else if (parts.IndexOf("Torso") >= 0 || parts.IndexOf("Hips") >= 0 || parts.IndexOf("Spine") >= 0 || parts.IndexOf("HipMaster") >= 0)
                    {
                        damage *= 1.5f;
                        attackpower *= 2f;
                    }
                    // With the multiplier already applied, a head hit on a type >= 50 takes 2 ×
                    // 1.3 × damage. Example: raw 10 becomes 26 here.
                    if (type >= 50)
                    {
                        playSound(main.se5);
                        hp -= damage;
                        emotion -= 30f;
                        // The head spawns 1 unit above this character here, not 2 as in
                        // getDamage2. hp has already been reduced, but losing the head still ends
                        // the character at the check below.
                        if (type == 50 && existHead && (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0))
                        {
                            existHead = false;
                            GameObject original = UnityEngine.Object.Instantiate(main.zomHead);
                            if (original != null)
                            {
                               original.name = original.name.Replace("(Clone)", string.Empty);
                            }
                            original.transform.position = base.transform.position + Vector3.up;
                            original.transform.rotation = base.transform.rotation;
                        }
                        if (hp <= 0f || !existHead)
                        {
                            hp = 0f;
                            if (no2 == playerNo)
                            {
                                Main.chcc[no2].zombieKillCount++;
                                main.env1.zombieKillerCount++;
                                if (main.env1.zombieKillerCount >= 10)
                                {
                                    main.SetMissionComplete(7);
                                }
                                if (main.env1.zombieKillerCount >= 100)
                                {
                                    main.SetMissionComplete(8);
                                }
                                if (main.env1.zombieKillerCount >= 200)
                                {
                                    main.SetMissionComplete(9);
                                }
                                main.SetMissionComplete(6);
                            }
                            if (no2 != playerNo && type == 0)
                            {
                                main.SetMissionComplete(10);
                            }
                            // Coins are dropped only for types 50 and 54, worth 10–20% of money,
                            // doubled for 54, and only when the attacker is 2. Example: money 100
                            // and a roll of 0.15 give 15, or 30 for type 54. This character's
                            // money is not reduced.
                            if (type == 50 || type == 54)
                            {
                                float num = (float)money * UnityEngine.Random.Range(0.1f, 0.2f);
                                if (type == 54)
                                {
                                    num *= 2f;
                                }
                                if (no2 == 2)
                                {
                                    main.dropCoin(num, base.transform.position);
                                }
                            }
                            pointText("干掉", Color.red);
                            kill(forward, attackpower, 0f);
                            Main.chcc[no2].emotion += 10f;
                            if (no == playerNo)
                            {
                                Main.isGameOver = true;
                                GameOver0();
                            }
                        }
                        else
                        {
                            pointText("-" + damage + "血量", Color.red);
                            // The damage trigger plays only while isCrouch is false. After that
                            // the character stays crawling.
                            if (!isCrouch)
                            {
                                anim.SetTrigger("damage");
                            }
                            Main.chcc[no2].emotion += 3f;
                            isCrouch = true;
                            anim.SetBool("ZomCrawl", true);
                            anim.SetBool("ZomWalk", false);
                        }
                    }
                    else
                    {
                        // Other types take the multiplied damage with no reputation change. The
                        // kill test uses hp after the subtraction, so a hit leaving exactly 0 is a
                        // kill.
                        killedVoice(no);
                        hp -= damage;
                        emotion -= 30f;
                        if (hp <= 0f)
                        {
                            hp = 0f;
                            pointText("干掉", Color.red);
                            kill(forward, attackpower, 0f);
                            Main.chcc[no2].emotion += 10f;
                            if (no == playerNo)
                            {
                                Main.isGameOver = true;
                                GameOver0();
                            }
                            if (type >= 1 && type <= 5)
                            {
                                Main.teacherKillCount++;
                            }
                            if (!main.isZombie && no2 == playerNo)
                            {
                                Main.humanKillerCount++;
                            }
                        }
                        else
                        {
                            if (sleep)
                            {
                                restoreRagDoll(no, true, true);
                                sleep = false;
                            }
                            pointText("-" + damage + "血量", Color.red);
                            anim.SetTrigger("damage");
                            Main.chcc[no2].emotion += 3f;
                            if (Main.English)
                            {
                                showTalkText("啊疼!");
                            }
                            else
                            {
                                showTalkText("痛い");
                            }
                            // Every surviving non-type-50 target in this variant moves to state 2,
                            // whatever its type.
                            if (state != 2)
                            {
                                state = 2;
                                newGoal();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variant with an int attackpower and a 0.5 cooldown. Reputation is changed as in
        /// getDamage2. A type &gt;= 50 kill passes 90% of money to the attacker. Other kills pass
        /// 10% when no2 &lt;= 70, and this character keeps 90% either way. The reaction groups are
        /// narrower: types 1–5 and the clubNo values don't pursue here.
        /// </summary>
        public void getDamage3(int no2, string parts, Vector3 pos, Vector3 forward, int attackpower, float damage)
        {
            if (isExit)
            {
                return;
            }
            if (timer3 <= 0f)
            {
                timer3 = 0.5f;
                damage = 1.3f * damage;
                if (Main.BloodOk)
                {
                    playSound(main.se6);
                    UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(ps, pos, Quaternion.identity), 3f);
                }
                if (isDead || isRagDoll)
                {
                    if (no2 == 2)
                    {
                        Main.chcc[no2].emotion += 1f;
                    }
                    if (playerHipmaster.GetComponent<Rigidbody>())
                    {
                        playerHipmaster.GetComponent<Rigidbody>().AddForce(forward * (float)attackpower + Vector3.up * (float)attackpower, ForceMode.Impulse);
                    }
                    if (playerTorso.GetComponent<Rigidbody>())
                    {
                        playerTorso.GetComponent<Rigidbody>().AddForce(forward * (float)attackpower + Vector3.up * (float)attackpower, ForceMode.Impulse);
                    }
                }
                else
                {
                    if (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0)
                    {
                        damage *= 2f;
                    }
                    else if (parts.IndexOf("Torso") >= 0 || parts.IndexOf("Hips") >= 0 || parts.IndexOf("Spine") >= 0 || parts.IndexOf("HipMaster") >= 0)
                    {
                        damage *= 1.5f;
                        // attackpower is an int here, so doubling stays exact before it is
                        // converted to float for the impulse.
                        attackpower *= 2;
                    }
                    if (type >= 50)
                    {
                        playSound(main.se5);
                        if (type == 50 && existHead && (parts.IndexOf("Head") >= 0 || parts.IndexOf("Neck") >= 0))
                        {
                            existHead = false;
                            GameObject original = UnityEngine.Object.Instantiate(main.zomHead);
                            if (original != null)
                            {
                                original.name = original.name.Replace("(Clone)", string.Empty);
                            }
                            original.transform.position = base.transform.position + Vector3.up;
                            original.transform.rotation = base.transform.rotation;
                        }
                        hp -= damage;
                        emotion -= 30f;
                        // Survival needs both hp above 0 and the head still attached. Losing the
                        // head ends the character even with hp left.
                        if (hp > 0f && existHead)
                        {
                            pointText("-" + damage + "血量", Color.red);
                            if (!isCrouch)
                            {
                                anim.SetTrigger("damage");
                            }
                            Main.chcc[no2].emotion += 3f;
                            isCrouch = true;
                            anim.SetBool("ZomCrawl", true);
                            anim.SetBool("ZomWalk", false);
                        }
                        else
                        {
                            hp = 0f;
                            // Example: money 100 gives the attacker 90 and leaves 10 here. With
                            // money 15, 13.5 and 1.5 are both truncated, so the attacker gets 13,
                            // this keeps 1, and 1 is lost.
                            Main.chcc[no2].money += (int)((float)money * 0.9f);
                            money = (int)(0.1f * (float)money);
                            pointText("干掉", Color.red);
                            kill(forward, attackpower, 0f);
                            Main.chcc[no2].emotion += 10f;
                            if (no == playerNo)
                            {
                                Main.isGameOver = true;
                                GameOver0();
                            }
                            if (no2 != playerNo)
                            {
                                Main.chcc[no2].anim.SetTrigger("Joy");
                            }
                        }
                    }
                    else
                    {
                        killedVoice(no);
                        hp -= damage;
                        emotion -= 30f;
                        float num = damage / 4f;
                        if (num < 2f)
                        {
                            num = 2f;
                        }
                        if (no2 >= 0 && Main.chcc[no2].type <= 5)
                        {
                            setReputation2(no, no2, -num);
                        }
                        if (hp <= 0f)
                        {
                            hp = 0f;
                            pointText("干掉", Color.red);
                            // This character keeps 90% whether or not the attacker receives its
                            // 10%. Example: money 55 gives the attacker 5 and leaves 49.
                            if (no2 <= 70)
                            {
                                Main.chcc[no2].money += (int)((float)money * 0.1f);
                            }
                            money = (int)(0.9f * (float)money);
                            kill(forward, attackpower, 0f);
                            Main.chcc[no2].emotion += 10f;
                            if (no == playerNo)
                            {
                                Main.isGameOver = true;
                                GameOver0();
                            }
                        }
                        else
                        {
                            // restoreRagDoll runs on every non-lethal hit in this variant, not
                            // only when sleep is set. sleep is cleared afterwards.
                            restoreRagDoll(no, true, true);
                            if (sleep)
                            {
                                sleep = false;
                            }
                            pointText("-" + damage + "血量", Color.red);
                            anim.SetTrigger("damage");
                            Main.chcc[no2].emotion += 3f;
                            if (Main.English)
                            {
                                showTalkText("啊疼!");
                            }
                            else
                            {
                                showTalkText("痛い");
                            }
                            if (type == 48 || type == 46 || (type == 0 && sex == 1))
                            {
                                // These types switch to state 4 only when the attacker differs
                                // from murderNo. The running routine is left as it is, and
                                // repeated hits from the same attacker do nothing more.
                                if (murderNo != no2)
                                {
                                    state = 4;
                                    murderNo = no2;
                                    newGoal();
                                }
                            }
                            else if ((type >= 40 && type < 45) || type == 47)
                            {
                                if (state != 2)
                                {
                                    state = 2;
                                    newGoal();
                                }
                            }
                            else if (type == 45)
                            {
                                // Type 45 restarts its own pursuit only for a new attacker, but it
                                // calls the others on every hit. The same-type loop below sets no
                                // captureReason.
                                if (murderNo != no2)
                                {
                                    if (routine != null)
                                    {
                                        StopCoroutine(routine);
                                    }
                                    routine = null;
                                    state = 4;
                                    murderNo = no2;
                                    newGoal();
                                }
                                if (Main.English)
                                {
                                    showTalkText("派遣增援部队");
                                    Main.chcc[2].showMessage("樱子(#" + no + "):派遣增援部队");
                                }
                                else
                                {
                                    showTalkText("応援要請");
                                    Main.chcc[2].showMessage("Sakura(#" + no + ")より応援要請");
                                }
                                for (int i = 0; i < Main.ch.Count; i++)
                                {
                                    if (i != no && !(Main.chcc[i] == null) && !Main.chcc[i].isDead && !Main.chcc[i].isExit && Main.chcc[i].type == 45 && (Main.chcc[i].murderNo != no2 || Main.chcc[i].state != 4))
                                    {
                                        if (Main.chcc[i].routine != null)
                                        {
                                            Main.chcc[i].StopCoroutine(Main.chcc[i].routine);
                                        }
                                        Main.chcc[i].routine = null;
                                        Main.chcc[i].reportNo = no;
                                        Main.chcc[i].murderNo = no2;
                                        Main.chcc[i].state = 4;
                                        Main.chcc[i].goal = null;
                                        Main.chcc[i].goalNo = no2;
                                        Main.chcc[i].newGoal();
                                        if (Main.English)
                                        {
                                            Main.chcc[i].showTalkText("了解");
                                        }
                                        else
                                        {
                                            Main.chcc[i].showTalkText("了解");
                                        }
                                    }
                                }
                            }
                            else if (state != 1)
                            {
                                if (routine != null)
                                {
                                    StopCoroutine(routine);
                                }
                                routine = null;
                                murderNo = no2;
                                state = 1;
                                newGoal();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Minimal variant: a 0.2 cooldown, raw damage with no 1.3 scaling or body-part multiplier,
        /// and no effects. Downed targets are ignored outright, and nothing visible happens unless
        /// the hit is lethal.
        /// </summary>
        public void getDamage(int no2, string parts, Vector3 pos, Vector3 forward, int attackpower, float damage)
        {
            if (isExit)
            {
                return;
            }
            if (isDead || isRagDoll)
            {
                return;
            }
            if (timer3 <= 0f)
            {
                timer3 = 0.2f;
                hp -= damage;
                if (hp <= 0f)
                {
                    // Coins are dropped as in getDamage2b: 10–20% of money for types 50 and 54,
                    // doubled for 54, and only when the attacker is 2.
                    if (type == 50 || type == 54)
                    {
                        float num = (float)money * UnityEngine.Random.Range(0.1f, 0.2f);
                        if (type == 54)
                        {
                            num *= 2f;
                        }
                        if (no2 == 2)
                        {
                            main.dropCoin(num, base.transform.position);
                        }
                    }
                    killedVoice(no);
                    hp = 0f;
                    kill(forward, attackpower, 0f);
                    if (no == playerNo)
                    {
                        Main.isGameOver = true;
                        GameOver0();
                    }
                    if (type >= 1 && type <= 5)
                    {
                        Main.teacherKillCount++;
                    }
                }
            }
        }

        /// <summary>
        /// For each living, present character, clears murderNo to -1 when that target has type
        /// &gt;= 50 or is dead. The bounds check on murderNo keeps -1 and indices past
        /// Main.ch.Count from being used to index Main.chcc.
        /// </summary>
        private void updateMurderNo()
        {
            for (int i = 0; i < Main.ch.Count; i++)
            {
                if (!(Main.chcc[i] == null) && !Main.chcc[i].isDead && !Main.chcc[i].isExit && Main.chcc[i].murderNo >= 0 && Main.chcc[i].murderNo < Main.ch.Count && (Main.chcc[Main.chcc[i].murderNo].type >= 50 || Main.chcc[Main.chcc[i].murderNo].isDead))
                {
                    Main.chcc[i].murderNo = -1;
                }
            }
        }

        /// <summary>
        /// Clears no2's own murder and swing flags, then walks every living, present character. Any
        /// that target no2 lose that target. Every character in state 4 or state 1 is reset to
        /// state 0 with a new goal, whoever it was pursuing. The null test reads Main.ch[i], while
        /// the other fields come from Main.chcc[i].
        /// </summary>
        public void clearMurderNo(int no2)
        {
            Main.chcc[no2].nowMurder = false;
            Main.chcc[no2].nowSwing = false;
            for (int i = 0; i < Main.ch.Count; i++)
            {
                if (!(Main.ch[i] == null) && !Main.chcc[i].isDead && !Main.chcc[i].isExit)
                {
                    if (Main.chcc[i].murderNo == no2)
                    {
                        Main.chcc[i].murderNo = -1;
                    }
                    // The state 4 reset also unfreezes the character and clears goalNo and goal.
                    // It sets state to 0 before the state 1 test, so one character is never reset
                    // twice in the same pass.
                    if (Main.chcc[i].state == 4)
                    {
                        Main.chcc[i].freeze = false;
                        Main.chcc[i].state = 0;
                        Main.chcc[i].murderNo = -1;
                        Main.chcc[i].goalNo = -1;
                        Main.chcc[i].goal = null;
                        Main.chcc[i].newGoal();
                    }
                    if (Main.chcc[i].state == 1)
                    {
                        Main.chcc[i].state = 0;
                        Main.chcc[i].murderNo = -1;
                        Main.chcc[i].newGoal();
                    }
                }
            }
        }

        /// <summary>
        /// Spawns ps at the descendant named parts, found by FindDeep, using this character's
        /// rotation, and destroys it after 3 seconds. Nothing happens when blood is off or the part
        /// is not found.
        /// </summary>
        private void splash(string parts)
        {
            if (Main.BloodOk)
            {
                GameObject gameObject = FindDeep(base.gameObject, parts);
                if (gameObject!=null)
                {
                    Vector3 position = gameObject.transform.position;
                    GameObject obj = UnityEngine.Object.Instantiate(ps, position, base.transform.rotation);
                    UnityEngine.Object.Destroy(obj, 3f);
                }
            }
        }

        /// <summary>
        /// With main.isZombie set, both flags are forced false and no reset is scheduled. Otherwise
        /// nowMurder is raised and resetMurderSwingFlag is invoked by name one second later. Each
        /// call schedules its own invocation.
        /// </summary>
        public void setNowMurder()
        {
            if (main.isZombie)
            {
                nowMurder = (nowSwing = false);
                return;
            }
            nowMurder = true;
            Invoke("resetMurderSwingFlag", 1f);
        }

        /// <summary>
        /// Works like setNowMurder but raises nowSwing. Both schedule the same resetMurderSwingFlag
        /// method.
        /// </summary>
        public void setNowSwing()
        {
            if (main.isZombie)
            {
                nowMurder = (nowSwing = false);
                return;
            }
            nowSwing = true;
            Invoke("resetMurderSwingFlag", 1f);
        }

        /// <summary>
        /// Checks both hand slots against the names "bag", "bag2" and "bag3". A matching item is
        /// detached from its parent and made non-kinematic so physics drops it, then the slot is
        /// emptied and its isItemHave value set to -1. Once a slot is emptied, the later checks on
        /// it fail their null test, so each slot is released at most once per call. Each released
        /// item needs a Rigidbody.
        /// </summary>
        private void dropBag()
        {
            if (holdItem != null && holdItem.name == "bag")
            {
                holdItem.transform.parent = null;
                holdItem.GetComponent<Rigidbody>().isKinematic = false;
                holdItem = null;
                isItemHave = -1;
            }
            if (holdItem2 != null && holdItem2.name == "bag")
            {
                holdItem2.transform.parent = null;
                holdItem2.GetComponent<Rigidbody>().isKinematic = false;
                holdItem2 = null;
                isItemHave2 = -1;
            }
            if (holdItem != null && holdItem.name == "bag2")
            {
                holdItem.transform.parent = null;
                holdItem.GetComponent<Rigidbody>().isKinematic = false;
                holdItem = null;
                isItemHave = -1;
            }
            if (holdItem2 != null && holdItem2.name == "bag2")
            {
                holdItem2.transform.parent = null;
                holdItem2.GetComponent<Rigidbody>().isKinematic = false;
                holdItem2 = null;
                isItemHave2 = -1;
            }
            if (holdItem != null && holdItem.name == "bag3")
            {
                holdItem.transform.parent = null;
                holdItem.GetComponent<Rigidbody>().isKinematic = false;
                holdItem = null;
                isItemHave = -1;
            }
            if (holdItem2 != null && holdItem2.name == "bag3")
            {
                holdItem2.transform.parent = null;
                holdItem2.GetComponent<Rigidbody>().isKinematic = false;
                holdItem2 = null;
                isItemHave2 = -1;
            }
        }
    }
}
