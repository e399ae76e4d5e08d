/*
 * Runs the cafe and clothes-shop routines as coroutines on a character. stateCafeCustomer makes a
 * character take a counter chair, greet guests as they arrive and leave, claim one waiting order
 * at a time, fetch the matching food and hand it over. stateCafe is the guest side: it reserves a
 * free chair, sits, orders, waits until something lands in its hand, then pays and eats or rejects
 * it. The two sides coordinate only through shared fields on Main.chcc entries: cafeState,
 * cafeOrder, cafeTargeted, cafeType and holdItem. stateTanomuClothing queues holders of a clothing
 * ticket through a single changing spot guarded by main.clothes.
 */
using System.Collections;
using UnityEngine;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Staff-side loop that never returns once seated; each pass waits 0.2 s and then scans
        /// every slot of Main.ch, greeting, saying goodbye or serving. seat selects which chair
        /// type and menu this character works with: 0 uses type-0 chairs and main.CafeFood, 1 uses
        /// type-1 chairs and main.CafeFood2.
        /// </summary>
        private IEnumerator stateCafeCustomer()
        {
            yield return new WaitForSeconds(2f);

            int seat = 0;

            // Only these two values of no work the type-1 side; every other character works type
            // 0.
            if (no == 66 || no == 5)
            {
                seat = 1;
            }

            // An empty string clears any speech bubble left over from the previous state.
            showTalkText(string.Empty);

            speed = Random.Range(2.5f, 3.5f);

            while (true)
            {
                // Draws chairs at random until one matches seat, so it keeps drawing for as long
                // as no chair of that type exists.
                while (true)
                {
                    goal = main.CafeChair[Random.Range(0, main.CafeChair.Length)];

                    if (seat == 0 && goal.GetComponent<chair>().type == 0)
                    {
                        break;
                    }

                    if (seat == 1 && goal.GetComponent<chair>().type == 1)
                    {
                        break;
                    }
                }

                goalNo = -1;
                // The bias is the offset from the current position to getEscapePos(1.5f), handed
                // to calcPath along with the chosen chair.
                goalBias = getEscapePos(1.5f) - transform.position;
                calcPath();

                isGoal = isGoal2 = false;

                // The movement code outside this method raises isGoal on arrival or isGoal2
                // otherwise; isGoal2 alone sends the loop back to draw a new chair and try again.
                while (!isGoal && !isGoal2)
                {
                    yield return null;
                }

                if (isGoal)
                {
                    break;
                }

                yield return null;
            }

            dropBag();

            // Takes the chair's facing so the character stands turned the way the chair points.
            transform.rotation = goal.transform.rotation;

            personalSpace();

            while (true)
            {
                yield return new WaitForSeconds(0.2f);

                for (int target = 0; target < Main.ch.Count; target++)
                {
                    // isGoal is set to true before each target is checked.
                    isGoal = true;

                    if (Main.ch[target] == null)
                    {
                        continue;
                    }

                    // Only type-0 staff greet guests on arrival and departure; type-1 staff go
                    // straight to taking orders.
                    if (seat == 0)
                    {
                        // cafeState 1 is set by stateCafe as soon as a guest has reserved a chair
                        // and starts walking to it.
                        if (Main.chcc[target].cafeState == 1)
                        {
                            float dis = Vector3.Distance(Main.ch[target].transform.position, transform.position);

                            if (dis <= 5f)
                            {
                                if (Main.English)
                                {
                                    if (Main.chcc[target].sex == 0)
                                    {
                                        showTalkText("Welcome home, Mistress!");
                                    }
                                    else
                                    {
                                        showTalkText("Welcome home, Master!");
                                    }
                                }
                                else
                                {
                                    if (Main.chcc[target].sex == 0)
                                    {
                                        showTalkText("お帰りなさいませ\nお嬢様");
                                    }
                                    else
                                    {
                                        showTalkText("お帰りなさいませ\nご主人様");
                                    }
                                }

                                LookAtNow(target);
                                anim.SetTrigger("Greet");

                                // cafeState stays 1 here, so a guest still within 5 units on a
                                // later 0.2 s pass meets this same check again.
                                Main.chcc[target].cafeState = 1;

                                // The wait shrinks as Main.speed4 grows: with speed4 at 2 it is 1
                                // + 2/2 = 2 seconds.
                                yield return new WaitForSeconds(1f + 2f / Main.speed4);

                                showTalkText(string.Empty);
                            }
                        }

                        // State 4 is set by stateCafe once a guest has eaten. Moving it to 5
                        // ensures the goodbye is said only once, and the 1-unit lower bound
                        // excludes a guest who is still right beside this character.
                        if (Main.chcc[target].cafeState == 4)
                        {
                            float dis2 = Vector3.Distance(Main.ch[target].transform.position, transform.position);

                            if (dis2 >= 1f && dis2 <= 5f)
                            {
                                if (Main.English)
                                {
                                    showTalkText("Thank you \nfor\n coming today.");
                                }
                                else
                                {
                                    showTalkText("行って\nらっしゃいませ!");
                                }

                                LookAtNow(target);
                                anim.SetTrigger("Greet");

                                Main.chcc[target].cafeState = 5;

                                yield return new WaitForSeconds(1f + 3f / Main.speed4);

                                showTalkText(string.Empty);
                            }
                        }
                    }

                    // A guest is served only by staff whose seat equals the guest's cafeType,
                    // which stateCafe copies from the type of the chair it reserved.
                    if (!((seat == 0 && Main.chcc[target].cafeType == 0) || (seat == 1 && Main.chcc[target].cafeType == 1)))
                    {
                        continue;
                    }

                    // Customer waiting for an order to be taken
                    if (Main.chcc[target].cafeOrder == string.Empty || Main.chcc[target].cafeTargeted != -1 || Main.chcc[target].cafeState != 2)
                    {
                        continue;
                    }

                    // Writing this character's no into cafeTargeted claims the order, so the check
                    // above makes every other staff member skip the guest while the claim stands.
                    Main.chcc[target].cafeTargeted = no;

                    while (true)
                    {
                        goal = null;
                        // Walks to the guest's position with the guest's forward vector as bias;
                        // goal is nulled so calcPath uses goalPos and not a GameObject.
                        goalPos = Main.ch[target].transform.position;
                        goalBias = Main.ch[target].transform.forward;
                        calcPath();

                        isGoal = isGoal2 = false;

                        while (!isGoal && !isGoal2)
                        {
                            // Stops waiting early if the guest leaves state 2, for example by
                            // getting up or being served by another route.
                            if (Main.chcc[target].cafeState != 2)
                            {
                                break;
                            }

                            yield return new WaitForSeconds(0.1f);
                        }

                        // A clean arrival (isGoal without isGoal2) ends the approach; a failed
                        // arrival waits 1 + 1/speed4 seconds and recalculates the path.
                        if (Main.chcc[target].cafeState != 2 || (isGoal && !isGoal2))
                        {
                            break;
                        }

                        yield return new WaitForSeconds(1f + 1f / Main.speed4);
                    }

                    // If the guest changed state, the claim is released only when it still belongs
                    // to this character, so a claim taken over by someone else is left alone.
                    if (Main.chcc[target].cafeState != 2)
                    {
                        if (Main.chcc[target].cafeTargeted == no)
                        {
                            Main.chcc[target].cafeTargeted = -1;
                        }

                        isGoal = true;

                        continue;
                    }

                    personalSpace();

                    if (Main.English)
                    {
                        showTalkText("Are you ready\n to order?");
                    }
                    else
                    {
                        showTalkText("オーダーを\nお聞きします");
                    }

                    LookAtNow(target);

                    // The order is read aloud from cafeOrder, which stateCafe set to the name of a
                    // menu object.
                    yield return new WaitForSeconds(1f + 2f / Main.speed4);

                    if (Main.English)
                    {
                        showTalkText(Main.chcc[target].cafeOrder + "\nSure");
                    }
                    else
                    {
                        showTalkText(Main.chcc[target].cafeOrder + "\nですね");
                    }

                    yield return new WaitForSeconds(1f + 1f / Main.speed4);

                    if (Main.English)
                    {
                        showTalkText("I’ll be \nright back\n with it");
                    }
                    else
                    {
                        showTalkText("少々\nお待ちください");
                    }

                    anim.SetTrigger("Greet");

                    yield return new WaitForSeconds(1f + 1f / Main.speed4);

                    showTalkText(string.Empty);

                    // The loop bound follows the same seat choice as the menu that the body
                    // indexes, so i stays inside the array being read.
                    int cafeFoodLength = main.CafeFood.Length;

                    if (seat == 1)
                    {
                        cafeFoodLength = main.CafeFood2.Length;
                    }

                    // Select A Menu
                    for (int i = 0; i < cafeFoodLength; i++)
                    {
                        // A guest reset to state 0 cancels the whole fetch.
                        if (Main.chcc[target].cafeState == 0)
                        {
                            break;
                        }

                        // Looks for the menu entry whose object name equals the order string. Only
                        // the first match is used, because the handover path ends with the break
                        // after it.
                        if (!((seat == 0 && main.CafeFood[i].name == Main.chcc[target].cafeOrder) || (seat == 1 && main.CafeFood2[i].name == Main.chcc[target].cafeOrder)))
                        {
                            continue;
                        }

                        // Walks to the food counter object, retrying after a failed arrival, and
                        // gives up if the order is cleared or the guest leaves state 2.
                        while (true)
                        {
                            if (seat == 0)
                            {
                                goal = main.CafeFood[i];
                            }
                            else
                            {
                                goal = main.CafeFood2[i];
                            }

                            calcPath();

                            isGoal = isGoal2 = false;

                            while (!isGoal && !isGoal2)
                            {
                                if (Main.chcc[target].cafeOrder == string.Empty)
                                {
                                    break;
                                }
                                else if (Main.chcc[target].cafeState != 2)
                                {
                                    break;
                                }

                                yield return new WaitForSeconds(0.1f);
                            }

                            if (Main.chcc[target].cafeOrder == string.Empty || Main.chcc[target].cafeState != 2 || (isGoal && !isGoal2))
                            {
                                break;
                            }
                        }

                        if (Main.chcc[target].cafeOrder == string.Empty)
                        {
                            break;
                        }
                        else if (Main.chcc[target].cafeState != 2)
                        {
                            break;
                        }

                        // Snaps exactly onto the counter object once the walk ends, because the
                        // path may stop short of it.
                        transform.position = goal.transform.position;

                        LookAtNow(goal);

                        GameObject food;

                        if (seat == 0)
                        {
                            // The prefab is loaded from Resources by the menu name, from "foods/"
                            // for type 0 and "fastFood/" for type 1, so each menu entry needs a
                            // prefab of the same name there.
                            food = Instantiate((GameObject)Resources.Load("foods/" + main.CafeFood[i].name));
                        }
                        else
                        {
                            food = Instantiate((GameObject)Resources.Load("fastFood/" + main.CafeFood2[i].name));
                        }

                        if (food == null)
                        {
                            break;
                        }

                        // Unity names instantiated objects with a "(Clone)" suffix. Removing it
                        // makes the name equal to cafeOrder again, which the guest's check in
                        // stateCafe needs to accept the item.
                        food.name = food.name.Replace("(Clone)", string.Empty);

                        holdItem = food;

                        itemEquipRightHand(holdItem);

                        yield return new WaitForSeconds(1f / Main.speed4);

                        // Carries the food back to the guest and retries after each failed
                        // arrival, with a pause of 1/speed4 seconds between attempts.
                        while (true)
                        {
                            goal = null;
                            goalPos = Main.ch[target].transform.position;
                            goalBias = Main.ch[target].transform.forward;
                            calcPath();

                            isGoal = isGoal2 = false;

                            while (!isGoal && !isGoal2)
                            {
                                if (Main.chcc[target].cafeOrder == string.Empty)
                                {
                                    break;
                                }
                                else if (Main.chcc[target].cafeState != 2)
                                {
                                    break;
                                }

                                yield return new WaitForSeconds(0.1f);
                            }

                            if (Main.chcc[target].cafeOrder == string.Empty || Main.chcc[target].cafeState != 2 || (isGoal && !isGoal2))
                            {
                                break;
                            }

                            yield return new WaitForSeconds(1f / Main.speed4);
                        }

                        // If the order was cancelled during delivery, the food in hand is
                        // destroyed and the serving pass ends.
                        if (Main.chcc[target].cafeOrder == string.Empty || Main.chcc[target].cafeState != 2)
                        {
                            Destroy(holdItem);
                            holdItem = null;
                            isItemHave = -1;

                            break;
                        }

                        if (Main.English)
                        {
                            showTalkText("Here’s \nyour order");
                        }
                        else
                        {
                            showTalkText("お待たせしました");
                        }

                        LookAtNow(target);
                        anim.SetTrigger("Greet");

                        yield return new WaitForSeconds(1f + 1f / Main.speed4);

                        // The food is handed over only if the guest's hands are empty; otherwise
                        // it is destroyed. Handing it over is what releases the guest's wait loop
                        // in stateCafe.
                        if (Main.chcc[target].holdItem == null)
                        {
                            Main.chcc[target].holdItem = holdItem;
                            Main.chcc[target].isItemHave = isItemHave;
                            Main.chcc[target].itemEquipRightHand(Main.chcc[target].holdItem);

                            // For the player, staff take the 150 payment and move them to state 3
                            // here. NPC guests pay for themselves in stateCafe, and staff
                            // earn 30 for them.
                            if (target == playerNo)
                            {
                                if (Main.English)
                                {
                                    Main.chcc[target].pointText("-$1.5", Color.red);
                                }
                                else
                                {
                                    Main.chcc[target].pointText("-150円", Color.red);
                                }

                                Main.chcc[target].money -= 150;
                                Main.chcc[target].cafeOrder = string.Empty;

                                playSound(main.se11);

                                Main.chcc[target].cafeState = 3;

                                if (Main.English)
                                {
                                    Main.chcc[target].showTalkText("Thanks");
                                }
                                else
                                {
                                    Main.chcc[target].showTalkText("ありがとう");
                                }

                                Main.chcc[target].anim.SetTrigger("Greet");
                            }
                            else
                            {
                                // NPC guests pay their 150 themselves in stateCafe; this 30 goes
                                // to the staff member.
                                money += 30;
                            }
                        }
                        else
                        {
                            Destroy(holdItem);
                        }

                        holdItem = null;
                        isItemHave = -1;

                        goal = null;
                        // After serving, walks to getEscapePos(0.6f). This loop waits only for
                        // isGoal and ignores isGoal2, but it stops if the guest drops to state 0.
                        goalPos = getEscapePos(0.6f);
                        calcPath();

                        isGoal = isGoal2 = false;

                        while (!isGoal)
                        {
                            if (Main.chcc[target].cafeState == 0)
                            {
                                break;
                            }

                            yield return null;
                        }

                        // While the guest is still in the cafe, type-0 staff run stateHeartAttack
                        // on them and wait for it to finish before scanning again.
                        if (Main.chcc[target].cafeState != 0)
                        {
                            LookAtNow(target);

                            if (seat == 0)
                            {
                                yield return StartCoroutine(stateHeartAttack(target));
                            }
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Guest-side visit that ends by setting state to 0 and raising newGoalTanomu. Money must
        /// be at least 150 and hungry at least 10, or the character leaves at once without touching
        /// any cafe fields.
        /// </summary>
        private IEnumerator stateCafe()
        {
            if (money < 150)
            {
                if (Main.English)
                {
                    showTalkText("Not enough money");
                }
                else
                {
                    showTalkText("お金がない");
                }

                state = 0;
                newGoalTanomu = true;

                yield break;
            }

            if (hungry < 10)
            {
                state = 0;
                newGoalTanomu = true;

                yield break;
            }

            yield return new WaitForSeconds(2f);

            showTalkText(string.Empty);
            // Resets the shared order fields before anything else, so staff scanning Main.chcc
            // never act on values left from an earlier visit.
            cafeOrder = string.Empty;

            cafeState = 0;
            cafeTargeted = -1;

            speed = Random.Range(2.5f, 3.5f);

            chair chairScript = null;

            int limit = 0;

            // Makes up to 100 random draws for a chair whose reserveNo is -1. If every chair is
            // reserved, all 100 draws fail and the visit is abandoned.
            while (limit < 100)
            {
                goal = (GameObject)main.CafeChair[Random.Range(0, main.CafeChair.Length)];
                chairScript = goal.GetComponent<chair>();

                if (chairScript.reserveNo == -1)
                {
                    break;
                }

                limit++;
            }

            if (limit >= 100)
            {
                state = 0;
                newGoalTanomu = true;

                cafeState = 0;
                cafeOrder = string.Empty;

                cafeTargeted = -1;

                yield break;
            }

            // The reservation keeps other guests off this chair. Every exit path below that still
            // holds it sets it back to -1.
            chairScript.reserveNo = no;

            // State 1 makes type-0 staff greet this guest while it walks in, and cafeType decides
            // which staff and menu will serve it.
            cafeState = 1;
            cafeType = chairScript.type;

            calcPath();

            isGoal = isGoal2 = false;

            while (!isGoal)
            {
                yield return null;

                // A failed arrival (isGoal2) ends the visit and gives the chair back.
                if (isGoal2)
                {
                    state = 0;
                    newGoalTanomu = true;

                    chairScript.reserveNo = -1;

                    cafeState = 0;
                    cafeOrder = string.Empty;

                    cafeTargeted = -1;

                    yield break;
                }
            }

            // If goal has been cleared by the time of arrival, there is no chair to sit on, so the
            // visit ends and the reservation is released.
            if (goal == null)
            {
                anim.SetBool("SitDown", false);

                state = 0;
                newGoalTanomu = true;

                chairScript.reserveNo = -1;

                cafeState = 0;
                cafeOrder = string.Empty;
                cafeType = chairScript.type;

                cafeTargeted = -1;

                yield break;
            }

            if (chairScript != null)
            {
                // Another character now holds the reservation, so this guest leaves without
                // resetting reserveNo, which is no longer its own.
                if (chairScript.reserveNo != no)
                {
                    state = 0;
                    newGoalTanomu = true;

                    cafeState = 0;
                    cafeOrder = string.Empty;

                    cafeTargeted = -1;

                    anim.SetBool("SitDown", false);

                    yield break;
                }
            }

            // Drops anything already in hand, because the wait for food below ends as soon as
            // holdItem is non-null.
            if (holdItem != null)
            {
                ItemDrop();
            }

            transform.position = goal.transform.position;
            transform.rotation = goal.transform.rotation;
            anim.SetBool("SitDown", true);
            anim.SetFloat("speed", 0f);
            anim.SetBool("Crouch", false);
            isCrouch = false;
            isSitdown = true;

            if (sex == 1)
            {
                // When sex is 1, the seat position is moved 0.2 units back against the chair's
                // facing, which the line above has just copied.
                transform.position = goal.transform.position - (transform.forward * 0.2f);
            }

            if (Main.English)
            {
                showTalkText("Excuse me");
            }
            else
            {
                showTalkText("注文お願いします");
            }

            yield return new WaitForSeconds(1f + 2f / Main.speed4);

            // The order is the name of a random entry from the menu that matches the chair type.
            // Staff later look it up by that exact name.
            if (cafeType == 0)
            {
                cafeOrder = main.CafeFood[Random.Range(0, main.CafeFood.Length)].name;
            }
            else
            {
                cafeOrder = main.CafeFood2[Random.Range(0, main.CafeFood2.Length)].name;
            }

            while (true)
            {
                // cafeOrder2 is used only for the Japanese speech bubble; cafeOrder keeps the
                // object name that staff and the name check below compare against.
                string cafeOrder2 = cafeOrder;

                if (Main.English == false)
                {
                    if (cafeOrder == "burger")
                    {
                        cafeOrder2 = "バーガー";
                    }
                    else if (cafeOrder == "cheese_burger")
                    {
                        cafeOrder2 = "チーズバーガー";
                    }
                    else if (cafeOrder == "double_burger")
                    {
                        cafeOrder2 = "ダブルバーガー";
                    }
                    else if (cafeOrder == "double_cheese_burger")
                    {
                        cafeOrder2 = "ダブルチーズ\nバーガー";
                    }
                    else if (cafeOrder == "fish_burger")
                    {
                        cafeOrder2 = "フィッシュ\nバーガー";
                    }
                }

                if (Main.English)
                {
                    showTalkText("I'd like\n the " + cafeOrder);
                }
                else
                {
                    showTalkText(cafeOrder2 + "\nを頂戴");
                }

                // State 2 is what staff look for when deciding to take an order.
                cafeState = 2;

                // Polls every frame until some item is in hand, either handed over by staff or
                // picked up by any other route.
                while (true)
                {
                    yield return null;

                    if (holdItem != null)
                    {
                        break;
                    }
                }

                // If the state left 2 during the wait, as happens when staff serve the player and
                // set it to 3 themselves, no payment is taken here and the visit ends.
                if (cafeState != 2)
                {
                    break;
                }

                // A match depends on the staff side stripping "(Clone)" from the instantiated
                // food's name.
                if (holdItem != null && holdItem.name == cafeOrder)
                {
                    cafeOrder = string.Empty;
                    cafeState = 3;

                    if (Main.English)
                    {
                        pointText("-$1.5", Color.red);
                    }
                    else
                    {
                        pointText("-150円", Color.red);
                    }

                    money -= 150;
                    playSound(main.se11);

                    if (Main.English)
                    {
                        showTalkText("Thanks");
                    }
                    else
                    {
                        showTalkText("ありがとう");
                    }

                    anim.SetTrigger("Greet");

                    yield return new WaitForSeconds(2f);

                    anim.SetTrigger("Eat");

                    yield return new WaitForSeconds(2f);

                    EatOrDrinkSound();

                    yield return new WaitForSeconds(4f);

                    Destroy(holdItem);
                    holdItem = null;
                    isItemHave = -1;

                    yield return new WaitForSeconds(1f);

                    if (Main.English)
                    {
                        showTalkText("Good");
                    }
                    else
                    {
                        showTalkText("おいしかった");
                    }

                    // Eating adds 30 to emotion, takes 50 from hungry (floored at 0) and adds 30
                    // each to power (capped at 100) and hp (capped at hpMax). For example, hungry
                    // 40 becomes 0, not -10.
                    emotion += 30f;

                    hungry -= 50f;

                    if (hungry < 0f)
                    {
                        hungry = 0f;
                    }

                    pointText("-50hungry", Color.white);

                    power += 30f;

                    if (power > 100f)
                    {
                        power = 100f;
                    }

                    hp += 30f;

                    if (hp > hpMax)
                    {
                        hp = hpMax;
                    }

                    yield return new WaitForSeconds(1f + 5f / Main.speed4);

                    // State 4 triggers the goodbye from type-0 staff; the pause after it gives
                    // them time to say it before the chair is released.
                    cafeState = 4;

                    yield return new WaitForSeconds(1f + 2f / Main.speed4);

                    break;
                }

                // Reached only when the item's name does not match the order. The item is renamed,
                // the guest complains and drops it, and the loop then orders the same food again.
                holdItem.name = "tray";

                yield return new WaitForSeconds(1f / Main.speed4);

                if (Main.English)
                {
                    showTalkText("I don't think\n I ordered this.");
                }
                else
                {
                    showTalkText("注文と違う!");
                }

                yield return new WaitForSeconds(1f + 2f / Main.speed4);

                ItemDrop();

                yield return new WaitForSeconds(1f + 2f / Main.speed4);

                // Clearing the claim lets any matching staff member take the repeated order.
                cafeTargeted = -1;
            }

            // Normal exit: the chair is freed only here, after eating or after the state was
            // changed from outside.
            chairScript.reserveNo = -1;
            state = 0;
            newGoalTanomu = true;
        }

        /// <summary>
        /// Clothes-shop visit. When no is 68, the character posts at waypoint 27 and becomes
        /// main.clothes2. Any other character needs a ClothTicket or ClothUndoTicket in hand to
        /// take its turn.
        /// </summary>
        IEnumerator stateTanomuClothing()
        {
            if (Main.English)
            {
                showTalkText("I'll go to\n the clotes store");
            }
            else
            {
                showTalkText("洋服屋に行きます");
            }

            speed = 3f;

            // This character stands at waypoint 27 facing 180 degrees and registers itself in
            // main.clothes2. It returns without resetting state, so it stays there.
            if (no == 68)
            {
                yield return gotoPos(main2.wayPoints[27].transform.position);

                Main.ch[no].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                main.clothes2 = no;

                yield break;
            }

            yield return gotoPos(main2.wayPoints[26].transform.position);

            // The ticket is checked only after the walk to waypoint 26, so an item lost on the way
            // sends the character back to normal behaviour.
            if (holdItem == null || (holdItem.name != "ClothTicket" && holdItem.name != "ClothUndoTicket"))
            {
                state = 0;
                newGoalTanomu = true;

                yield break;
            }

            personalSpace();

            // Checks once a second whether the changing spot is free; main.clothes holds the
            // number of the character using it, or -1 when it is free.
            while (holdItem != null && (holdItem.name == "ClothTicket" || holdItem.name == "ClothUndoTicket"))
            {
                if (main.clothes == -1)
                {
                    main.clothes = no;

                    if (Main.English)
                    {
                        showTalkText("It's my turn");
                    }
                    else
                    {
                        showTalkText("順番だ");
                    }

                    yield return gotoPos(main2.wayPoints[28].transform.position);

                    Ticket ticket = holdItem.GetComponent<Ticket>();

                    int ticketType = 0;

                    // A held item without a Ticket component is treated as ticket type 0, the
                    // random costume.
                    if (ticket != null)
                    {
                        ticketType = ticket.no;
                    }

                    if (ticketType == 0)
                    {
                        if (sex == 0)
                        {
                            // Random.Range with ints excludes the upper bound, so draws of 13 to
                            // 29 are rejected and the result is 0–12 or 30–47, that is 31 possible
                            // costumes. When sex is not 0 the range is 0–10.
                            while (true)
                            {
                                cosNo = Random.Range(0, 48);

                                if (cosNo < 13 || cosNo >= 30)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            cosNo = Random.Range(0, 11);
                        }
                    }
                    else
                    {
                        // Any other ticket type passes the choice to main.getTicket2CosNo together
                        // with this character's model.
                        cosNo = main.getTicket2CosNo(ticketType, model);
                    }

                    if (holdItem != null)
                    {
                        Destroy(holdItem);
                    }

                    // Rebuilds the character with the new cosNo while passing in its current hair,
                    // colour and glasses values.
                    main.setupHair(no, hairNo, rev, hairColor, eyeColor, megane, cosNo);

                    if (Main.English)
                    {
                        showTalkText("好\0\0\0");
                    }
                    else
                    {
                        showTalkText("いい感じ");
                    }

                    // When a character has registered at waypoint 27, it turns to the current
                    // customer, greets them and compliments the new outfit.
                    if (main.clothes2 != -1)
                    {
                        Main.chcc[main.clothes2].LookAtNow(main.clothes);
                        Main.chcc[main.clothes2].anim.SetTrigger("Greet");

                        Main.chcc[main.clothes2].LookAtNow(main.clothes);
                        if (Main.English)
                        {
                            Main.chcc[main.clothes2].showTalkText("Looks good\non you");
                        }
                        else
                        {
                            Main.chcc[main.clothes2].showTalkText("似合います");
                        }
                    }

                    // Frees the changing spot for the next ticket holder before leaving the loop.
                    main.clothes = -1;

                    break;
                }

                yield return new WaitForSeconds(1f);
            }

            state = 0;
            newGoalTanomu = true;
        }
    }
}
