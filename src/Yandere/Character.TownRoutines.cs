/*
 * Runs a character's town routines as Unity coroutines: a bike outing that ends in a seat, cafe
 * staff work, a clothes shop visit, and a barber shop visit from either the barber's or a
 * customer's side. Movement goes either through gotoPos, or by setting goal, goalPos or goalBias,
 * calling calcPath and polling isGoal and isGoal2 until one turns true. Characters coordinate
 * through shared slots on main (mobiles, clothes, clothes2, barber, barber2) and through fields of
 * other characters in Main.chcc, such as cafeState and cafeTargeted. Because of this, a routine on
 * one character can end or redirect a routine on another. Several exits in the clothes and barber
 * routines hand control back by setting state to 0 and newGoalTanomu to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Yandere
{
    //world character

    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// After a 2 second pause, characters of type 48 and the one whose no is 63 first fetch and
        /// ride a particular bike from Main.chcc[2].mobiles, unless Main.chcc[2] is already riding
        /// it. Every caller then walks to a seat waypoint chosen by type and model and sits there.
        /// Speed is first drawn from 1 to 2, and the bike branches overwrite it.
        /// </summary>
        IEnumerator stateBad()
        {
            yield return new WaitForSeconds(2f);
            showTalkText("");
            speed = Random.Range(1f, 2f);
            if (type == 48)
            {
                // The bike is the GameObject at index 6 of Main.chcc[2]'s mobiles list.
                GameObject bike = Main.chcc[2].mobiles[6];
                speed = 3f;
                // A character that is already riding first makes five legs, each to a point from
                // getEscapePos(20f) followed by a pause of 0 to 3 seconds divided by Main.speed4,
                // before heading for the bike.
                if (isMobile)
                {
                    speed = 4f;
                    anim.SetBool("SitDown", true);
                    bike.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    for (int i = 0; i < 5; i++)
                    {
                        yield return gotoPos(getEscapePos(20f));
                        yield return new WaitForSeconds(Random.Range(0f, 3f) / Main.speed4);
                    }
                }
                // Paths to the bike repeatedly until this character ends within 1 unit of it.
                // Either arrival flag ends the wait, but only the distance test accepts the
                // result, and a miss waits one second before pathing again.
                while (true)
                {
                    goal = bike;
                    calcPath();
                    isGoal = isGoal2 = false;
                    while (!isGoal && !isGoal2) yield return null;
                    if (Vector3.Distance(bike.transform.position, transform.position) < 1f) break;
                    yield return new WaitForSeconds(1f);
                }
                // Mounts only when Main.chcc[2] is not riding mobile 6 at this moment; otherwise
                // the else branch confronts character 2 instead.
                if (!Main.chcc[2].isMobile || Main.chcc[2].mobileNo != 6)
                {
                    speed = 4f;
                    // The bike's CharacterController is turned off and the bike becomes a child of
                    // this character, with its local rotation zeroed so it faces the rider's
                    // direction.
                    bike.GetComponent<CharacterController>().enabled = false;
                    bike.transform.SetParent(this.transform);
                    anim.SetBool("SitDown", true);
                    bike.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    isMobile = true;
                    mobileNo = 6;
                    // Claims the bike by writing no into main.mobiles[6]; the slot goes back to -1
                    // on dismount.
                    main.mobiles[6] = no;
                    // Wheel children are looked up by name and stored in BikeZenrin and
                    // BikeKourin; the names differ per bike, "FrontWheel" and "BackWheel" here,
                    // "TireFront" and "TireBack" for the other.
                    BikeZenrin = FindDeep(Main.chcc[2].mobiles[6], "FrontWheel");
                    BikeKourin = FindDeep(Main.chcc[2].mobiles[6], "BackWheel");
                    // Rides to a point offset by (-2, 0, -2) from wayPoints[7]. Random.Range(0,
                    // 10000) < 5000 gives a 50% chance of five extra legs before returning to that
                    // same point.
                    yield return gotoPos(main2.wayPoints[7].transform.position + new Vector3(-2f, 0f, -2f));
                    if (Random.Range(0, 10000) < 5000)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            yield return gotoPos(getEscapePos(20f));
                            yield return new WaitForSeconds(Random.Range(0f, 3f) / Main.speed4);
                        }
                        yield return gotoPos(main2.wayPoints[7].transform.position + new Vector3(-2f, 0f, -2f));
                    }
                    // Dismount order matters: main.mobiles[mobileNo] is cleared while mobileNo
                    // still holds 6, and only then is mobileNo reset; swapping these lines would
                    // index with -1.
                    bike.transform.parent = null;
                    isMobile = false;
                    main.mobiles[mobileNo] = -1;
                    mobileNo = -1;
                }
                else
                {
                    // When Main.chcc[2] rides the bike, this character drops its own riding flags
                    // and calls LookAtNow(2) before and after a line of speech. It then waits 4
                    // seconds divided by Main.speed4, which is 2 seconds at speed4 = 2.
                    isMobile = false;
                    mobileNo = -1;
                    personalSpace();
                    LookAtNow(2);
                    if (Main.English)
                        showTalkText("下车!");
                    else showTalkText("降りろ!");
                    yield return new WaitForSeconds(4f / Main.speed4);
                    LookAtNow(2);
                }
            }
            // Same sequence as the type 48 branch, but for the character whose no is 63, using
            // mobiles[1] and wayPoints[17]. A character matching both conditions runs both
            // branches in order.
            if (no == 63)
            {
                GameObject bike = Main.chcc[2].mobiles[1];
                speed = 3f;
                if (isMobile)
                {
                    speed = 4f;
                    anim.SetBool("SitDown", true);
                    bike.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    for (int i = 0; i < 5; i++)
                    {
                        yield return gotoPos(getEscapePos(20f));
                        yield return new WaitForSeconds(Random.Range(0f, 3f) / Main.speed4);
                    }
                }
                while (true)
                {
                    goal = bike;
                    calcPath();
                    isGoal = isGoal2 = false;
                    while (!isGoal && !isGoal2) yield return null;
                    if (Vector3.Distance(bike.transform.position, transform.position) < 1f) break;
                    yield return new WaitForSeconds(1f);
                }
                if (!Main.chcc[2].isMobile || Main.chcc[2].mobileNo != 1)
                {
                    speed = 4f;
                    bike.GetComponent<CharacterController>().enabled = false;
                    bike.transform.SetParent(transform);
                    anim.SetBool("SitDown", true);
                    // Unlike the type 48 branch, this bike also gets an explicit local position
                    // under the rider.
                    bike.transform.localPosition = new Vector3(0f, 0.246f, -0.058f);
                    bike.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    isMobile = true;
                    mobileNo = 1;
                    main.mobiles[1] = no;
                    BikeZenrin = FindDeep(Main.chcc[2].mobiles[1], "TireFront");
                    BikeKourin = FindDeep(Main.chcc[2].mobiles[1], "TireBack");
                    yield return gotoPos(main2.wayPoints[17].transform.position + new Vector3(-2f, 0f, -2f));
                    if (Random.Range(0, 10000) < 5000)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            yield return gotoPos(getEscapePos(20f));
                            yield return new WaitForSeconds(Random.Range(0f, 3f) / Main.speed4);
                        }
                        yield return gotoPos(main2.wayPoints[17].transform.position + new Vector3(-2f, 0f, -2f));
                    }
                    bike.transform.parent = null;
                    isMobile = false;
                    main.mobiles[mobileNo] = -1;
                    mobileNo = -1;
                }
                else
                {
                    isMobile = false;
                    mobileNo = -1;
                    personalSpace();
                    LookAtNow(2);
                    if (Main.English)
                        showTalkText("下车!");
                    else showTalkText("降りろ!");
                    yield return new WaitForSeconds(4f / Main.speed4);
                    LookAtNow(2);
                }
            }
            // Picks the seat waypoint: wayPoints[7] by default, 17 for type 46 with model 0, and
            // 18 for type 46 with model 1. Any other model of type 46 keeps 7.
            GameObject goal0 = main2.wayPoints[7];
            if (type == 46 && model == 0) goal0 = main2.wayPoints[17];
            if (type == 46 && model == 1) goal0 = main2.wayPoints[18];
            yield return gotoPos(goal0.transform.position);
            // Rotation and position are snapped to the waypoint, so the sitting pose starts
            // exactly there rather than wherever gotoPos ended.
            transform.rotation = goal0.transform.rotation;
            transform.position = goal0.transform.position;
            anim.SetBool("SitDown3", true);
            isSitdown = true;
        }

        /// <summary>
        /// Runs cafe staff work forever: picks a chair matching the staff kind and stands there,
        /// then every 0.2 seconds scans all characters to greet arrivals, see off leavers and serve
        /// pending orders one at a time. maidType 1 (no 66 or 5) serves customers with cafeType 1
        /// from CafeFood2 and skips greetings. maidType 0 greets, serves cafeType 0 from CafeFood
        /// and afterwards runs stateHeartAttack on the customer.
        /// </summary>
        IEnumerator stateCafeMaid()
        {
            yield return new WaitForSeconds(2f);
            int maidType = 0;
            if (no == 66) maidType = 1;
            if (no == 5) maidType = 1;
            showTalkText("");
            speed = Random.Range(2.5f, 3.5f);
            while (true)
            {
                // Draws random chairs until one's chair.type equals maidType; the empty-bodied ifs
                // act as accept cases and continue rejects the draw.
                int a = Random.Range(0, main.CafeChair.Length);
                goal = main.CafeChair[a];
                if (maidType == 0 && goal.GetComponent<chair>().type == 0) { }
                else
                if (maidType == 1 && goal.GetComponent<chair>().type == 1) { }
                else continue;
                // goalNo is set to -1 and a small goalBias is taken from getEscapePos(1.5f) before
                // calcPath. Only isGoal counts as reaching the chair; otherwise another random
                // chair is tried on the next frame.
                goalNo = -1;
                goalBias = getEscapePos(1.5f) - transform.position;
                calcPath();
                isGoal = isGoal2 = false;
                while (!isGoal && !isGoal2) yield return null;
                if (isGoal) break;
                yield return null;
            }
            dropBag();
            transform.rotation = goal.transform.rotation;
            personalSpace();
            while (true)
            {
                // Polls every 0.2 seconds, but the inner for loop can itself yield for many
                // seconds while serving, so one pass may span a whole order.
                yield return new WaitForSeconds(0.2f);
                for (int i = 0; i < Main.ch.Count; i++)
                {
                    isGoal = true;
                    if (Main.ch[i] == null) continue;

                    //customer
                    if (maidType == 0)
                    {
                        // A customer in cafeState 1 within 5 units gets a greeting chosen by their
                        // sex, followed by a wait of 1 + 2/Main.speed4 seconds (3 seconds at
                        // speed4 = 1).
                        if (Main.chcc[i].cafeState == 1 && Vector3.Distance(Main.ch[i].transform.position, transform.position) <= 5f)
                        {
                            if (Main.English)
                            {
                                if (Main.chcc[i].sex == 0)
                                    showTalkText("欢迎回家，女主人!");
                                else
                                    showTalkText("欢迎回家，主人!");
                            }
                            else
                            {
                                if (Main.chcc[i].sex == 0)
                                    showTalkText("お帰りなさいませ\nお嬢様");
                                else
                                    showTalkText("お帰りなさいませ\nご主人様");
                            }
                            LookAtNow(i);
                            anim.SetTrigger("Greet");
                            Main.chcc[i].cafeState = 1;
                            yield return new WaitForSeconds(1f + 2f / Main.speed4);
                            showTalkText("");
                        }

                        // Leaving customers in cafeState 4 who are between 1 and 5 units away get
                        // a farewell and move to cafeState 5, so each is seen off once.
                        if (Main.chcc[i].cafeState == 4 &&
                            Vector3.Distance(Main.ch[i].transform.position, transform.position) >= 1f &&
                            Vector3.Distance(Main.ch[i].transform.position, transform.position) <= 5f)
                        {
                            if (Main.English)
                                showTalkText("谢谢你\n今天能来.");
                            else
                                showTalkText("行って\nらっしゃいませ!");
                            LookAtNow(i);
                            anim.SetTrigger("Greet");
                            Main.chcc[i].cafeState = 5;
                            yield return new WaitForSeconds(1f + 3f / Main.speed4);
                            showTalkText("");
                        }
                    }

                    // Orders are served only for customers whose cafeType equals this maid's
                    // maidType.
                    if ((maidType == 0 && Main.chcc[i].cafeType == 0) ||
                        (maidType == 1 && Main.chcc[i].cafeType == 1))
                    {
                        // A customer qualifies with a non-empty cafeOrder, no staff claim
                        // (cafeTargeted == -1) and cafeState 2. Writing no into cafeTargeted
                        // claims the customer, so other staff running this check skip them.
                        if (Main.chcc[i].cafeOrder != "" && Main.chcc[i].cafeTargeted == -1 &&
                            Main.chcc[i].cafeState == 2)
                        {
                            Main.chcc[i].cafeTargeted = no;
                            // Walks to the customer's position with goalBias along their forward,
                            // checking every 0.1 seconds whether they left cafeState 2. isGoal
                            // without isGoal2 counts as reached; any other outcome waits 1 +
                            // 1/Main.speed4 seconds and paths again.
                            while (true)
                            {
                                goal = null;
                                goalPos = Main.ch[i].transform.position;
                                goalBias = Main.ch[i].transform.forward;
                                calcPath();
                                isGoal = isGoal2 = false;
                                while (!isGoal && !isGoal2)
                                {
                                    if (Main.chcc[i].cafeState != 2)
                                        break;
                                    yield return new WaitForSeconds(.1f);
                                }
                                if (Main.chcc[i].cafeState != 2 || isGoal && !isGoal2)
                                    break;
                                yield return new WaitForSeconds(1f + 1f / Main.speed4);
                            }
                            // If the customer left state 2, the claim is released only when it
                            // still holds this character's no, and the scan moves on to the next
                            // character.
                            if (Main.chcc[i].cafeState != 2)
                            {
                                if (Main.chcc[i].cafeTargeted == no)
                                    Main.chcc[i].cafeTargeted = -1;
                                isGoal = true;
                                continue;
                            }
                            // Takes the order in three timed lines, echoing cafeOrder back, each
                            // held for 1 + 2/speed4 or 1 + 1/speed4 seconds.
                            personalSpace();
                            if (Main.English)
                                showTalkText("你准备好\n点菜了吗?");
                            else
                                showTalkText("オーダーを\nお聞きします");
                            LookAtNow(i);
                            yield return new WaitForSeconds(1f + 2f / Main.speed4);
                            if (Main.English)
                                showTalkText(Main.chcc[i].cafeOrder + "\n当然");
                            else
                                showTalkText(Main.chcc[i].cafeOrder + "\nですね");
                            yield return new WaitForSeconds(1f + 1f / Main.speed4);
                            if (Main.English)
                                showTalkText("我马上\n就回来");
                            else
                                showTalkText("少々\nお待ちください");
                            anim.SetTrigger("Greet");
                            yield return new WaitForSeconds(1f + 1f / Main.speed4);
                            showTalkText("");
                            // Bounds the search by the menu matching maidType. Short-circuit &&
                            // keeps a type 1 maid from indexing CafeFood with an index meant for
                            // CafeFood2; the menu entry is found by its name equalling cafeOrder.
                            int FoodCount = main.CafeFood.Length;
                            if (maidType == 1)
                                FoodCount = main.CafeFood2.Length;
                            for (int f = 0; f < FoodCount; f++)
                            {
                                if (Main.chcc[i].cafeState == 0) break;
                                if ((maidType == 0 && main.CafeFood[f].name == Main.chcc[i].cafeOrder) ||
                                   (maidType == 1 && main.CafeFood2[f].name == Main.chcc[i].cafeOrder))
                                {
                                    // Walks to the food object, giving up if the order is cleared
                                    // or the customer leaves state 2. Unlike the walk to the
                                    // customer, a failed attempt retries at once without a pause.
                                    while (true)
                                    {
                                        if (maidType == 0)
                                            goal = main.CafeFood[f];
                                        else
                                            goal = main.CafeFood2[f];
                                        calcPath();
                                        isGoal = isGoal2 = false;
                                        while (!isGoal && !isGoal2)
                                        {
                                            if (Main.chcc[i].cafeOrder == "" || Main.chcc[i].cafeState != 2)
                                                break;
                                            yield return new WaitForSeconds(.1f);
                                        }
                                        if (Main.chcc[i].cafeOrder == "" || Main.chcc[i].cafeState != 2)
                                            break;
                                        if (isGoal && !isGoal2)
                                            break;
                                    }
                                    if (Main.chcc[i].cafeOrder == "" || Main.chcc[i].cafeState != 2)
                                        break;
                                    // Snaps onto the food's position, faces it, and spawns a copy
                                    // of a prefab loaded from Resources under "foods/" or
                                    // "fastFood/" followed by the menu item's name.
                                    transform.position = goal.transform.position;
                                    LookAtNow(goal);
                                    GameObject fi;
                                    if (maidType == 0)
                                        fi = Instantiate((GameObject)Resources.Load("foods/" + main.CafeFood[f].name)) as GameObject;
                                    else
                                        fi = Instantiate((GameObject)Resources.Load("fastFood/" + main.CafeFood2[f].name)) as GameObject;

                                    if (fi == null) break;
                                    // Strips Unity's "(Clone)" suffix so the held item's name
                                    // equals the menu name again.
                                    fi.name = fi.name.Replace("(Clone)", "");
                                    holdItem = fi;
                                    itemEquipRightHand(holdItem);
                                    yield return new WaitForSeconds(1f / Main.speed4);
                                    // Carries the item back with the same arrival rule, pausing
                                    // 1/speed4 seconds between failed attempts. If the order is
                                    // cancelled on the way, the carried item is destroyed and
                                    // isItemHave reset to -1.
                                    while (true)
                                    {
                                        goal = null;
                                        goalPos = Main.ch[i].transform.position;
                                        goalBias = Main.ch[i].transform.forward;
                                        calcPath();
                                        isGoal = isGoal2 = false;
                                        while (!isGoal && !isGoal2)
                                        {
                                            if (Main.chcc[i].cafeOrder == "" || Main.chcc[i].cafeState != 2)
                                                break;
                                            yield return new WaitForSeconds(.1f);
                                        }
                                        if (Main.chcc[i].cafeOrder == "" || Main.chcc[i].cafeState != 2)
                                            break;
                                        if (isGoal && !isGoal2)
                                            break;
                                        yield return new WaitForSeconds(1f / Main.speed4);
                                    }
                                    if (Main.chcc[i].cafeOrder == "" || Main.chcc[i].cafeState != 2)
                                    {
                                        Destroy(holdItem);
                                        holdItem = null;
                                        isItemHave = -1;
                                        break;
                                    }
                                    if (Main.English)
                                        showTalkText("这是你\n的菜单");
                                    else
                                        showTalkText("お待たせしました");
                                    LookAtNow(i);
                                    anim.SetTrigger("Greet");
                                    yield return new WaitForSeconds(1f + 1f / Main.speed4);
                                    // The customer receives the item only if their hands are
                                    // empty; otherwise it is destroyed. For the player (i ==
                                    // playerNo), 150 is taken from money, the order is cleared and
                                    // cafeState becomes 3. For any other customer, only this
                                    // maid's money rises by 30.
                                    if (Main.chcc[i].holdItem == null)
                                    {
                                        Main.chcc[i].holdItem = holdItem;
                                        Main.chcc[i].isItemHave = isItemHave;
                                        Main.chcc[i].itemEquipRightHand(Main.chcc[i].holdItem);
                                        if (i == playerNo)
                                        {
                                            if (Main.English)
                                                Main.chcc[i].pointText("-$1.5", Color.red);
                                            else
                                                Main.chcc[i].pointText("-150円", Color.red);
                                            Main.chcc[i].money -= 150;
                                            Main.chcc[i].cafeOrder = "";
                                            playSound(main.se11);
                                            Main.chcc[i].cafeState = 3;
                                            if (Main.English)
                                                Main.chcc[i].showTalkText("谢谢");
                                            else
                                                Main.chcc[i].showTalkText("ありがとう");
                                            Main.chcc[i].anim.SetTrigger("Greet");
                                        }
                                        else
                                        {
                                            money += 30;
                                        }
                                    }
                                    else
                                    {
                                        Destroy(holdItem);
                                    }
                                    // The item was either handed over or destroyed, so the maid's
                                    // hand references are cleared in both cases.
                                    holdItem = null;
                                    isItemHave = -1;
                                    goal = null;
                                    // Steps 0.6 units aside via getEscapePos, stopping early if
                                    // the customer's cafeState drops to 0.
                                    goalPos = getEscapePos(.6f);
                                    calcPath();
                                    isGoal = isGoal2 = false;
                                    while (!isGoal && !isGoal2)
                                    {
                                        if (Main.chcc[i].cafeState == 0)
                                            break;
                                        yield return null;
                                    }
                                    if (Main.chcc[i].cafeState == 0)
                                        break;
                                    LookAtNow(i);
                                    // Type 1 staff are done after stepping aside. Type 0 staff
                                    // wait for stateHeartAttack(i) to finish before the order loop
                                    // ends, and the scan then continues with the next character.
                                    if (maidType != 0)
                                        break;
                                    yield return StartCoroutine(stateHeartAttack(i));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the character to the clothes shop. The character whose no is 68 only takes up the
        /// post at wayPoints[27], facing 180 degrees, and records itself in main.clothes2. Everyone
        /// else needs a held ClothTicket or ClothUndoTicket, waits for the single fitting slot
        /// main.clothes, gets a new costume and frees the slot.
        /// </summary>
        IEnumerator stateClothes()
        {
            if (Main.English)
                showTalkText("我要去\n服装店");
            else
                showTalkText("洋服屋に行きます");
            speed = 3f;
            if (no == 68)
            {
                yield return gotoPos(main2.wayPoints[27].transform.position);
                Main.ch[no].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                main.clothes2 = no;
                yield break;
            }
            yield return gotoPos(main2.wayPoints[26].transform.position);
            // Without a ticket in hand the visit is abandoned: state 0 and newGoalTanomu true hand
            // the character back.
            if (holdItem == null || (holdItem.name != "ClothTicket" && holdItem.name != "ClothUndoTicket"))
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            personalSpace();
            // Retries every second while a ticket is held. If the ticket leaves the hand while
            // waiting, the loop exits and the coroutine ends without resetting state.
            while (holdItem != null && (holdItem.name == "ClothTicket" || holdItem.name == "ClothUndoTicket"))
            {
                // main.clothes holds -1 when free. Writing no into it keeps other customers
                // waiting until it is set back to -1 below.
                if (main.clothes == -1)
                {
                    main.clothes = no;
                    if (Main.English)
                        showTalkText("轮到我了");
                    else
                        showTalkText("順番だ");
                    yield return gotoPos(main2.wayPoints[28].transform.position);
                    {
                        // tn is 0 when the item has no Ticket component, and tn 0 picks a random
                        // costume. For sex 0, draws from 0 to 47 are kept only if below 13 or at
                        // least 30, which gives 0 to 12 or 30 to 47 (31 of 48 values); a draw of
                        // 20, for example, is redrawn. Other sexes get 0 to 10, and a nonzero tn
                        // is mapped by main.getTicket2CosNo with the model.
                        Ticket t = holdItem.GetComponent<Ticket>();
                        int tn = 0;
                        if (t != null) tn = t.no;
                        if (tn == 0)
                        {
                            if (sex == 0)
                            {
                                while (true)
                                {
                                    cosNo = Random.Range(0, 48);
                                    if (cosNo < 13) break;
                                    if (cosNo >= 30) break;
                                }
                            }
                            else
                            {
                                cosNo = Random.Range(0, 11);
                            }
                        }
                        else
                        {
                            cosNo = main.getTicket2CosNo(tn, model);
                        }
                        if (holdItem != null)
                            Destroy(holdItem);
                    }
                    // Rebuilds the appearance via setupHair with the current hair settings and the
                    // new cosNo.
                    main.setupHair(no, hairNo, rev, hairColor, eyeColor, megane, cosNo);
                    if (Main.English)
                        showTalkText("很好");
                    else
                        showTalkText("いい感じ");
                    // If a clerk has registered in clothes2, that character greets and compliments
                    // the one in main.clothes, which is still this character, before the slot is
                    // released.
                    if (main.clothes2 != -1)
                    {
                        Main.chcc[main.clothes2].LookAtNow(main.clothes);
                        Main.chcc[main.clothes2].anim.SetTrigger("Greet");
                        Main.chcc[main.clothes2].LookAtNow(main.clothes);
                        if (Main.English)
                            Main.chcc[main.clothes2].showTalkText("你穿上\n很好看");
                        else
                            Main.chcc[main.clothes2].showTalkText("似合います");
                    }
                    main.clothes = -1;
                    state = 0;
                    newGoalTanomu = true;
                    yield break;
                }
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Runs either side of the barber shop. A type 44 character stays in an endless barber loop
        /// and never reaches the customer code below it. Other characters need a held HairTicket or
        /// HairUndoTicket, claim the single chair slot main.barber and sit until the barber frees
        /// it. The barber changes the customer's hairNo, rebuilds their look and writes -1 to
        /// main.barber, which both releases the slot and ends the customer's wait.
        /// </summary>
        IEnumerator stateBarber()
        {
            if (Main.English)
                showTalkText("我要去\n美发沙龙");
            else
                showTalkText("美容院に行きます");
            speed = 3f;
            if (type == 44)
            {
                while (true)
                {
                    // While the chair is empty, the barber waits at wayPoints[25], facing its
                    // rotation, and registers itself in main.barber2, which customers later look
                    // at when finished.
                    if (main.barber == -1)
                    {
                        yield return gotoPos(main2.wayPoints[25].transform.position);
                        transform.rotation = main2.wayPoints[25].transform.rotation;
                        personalSpace();
                        main.barber2 = no;
                    }
                    // Polls every 2 seconds for a customer to claim main.barber.
                    while (main.barber == -1)
                        yield return new WaitForSeconds(2f);
                    // Stands beside the chair, 0.5 units toward -x and 0.2 units toward -z from
                    // wayPoints[24].
                    yield return gotoPos(main2.wayPoints[24].transform.position -
                        Vector3.right * .5f - Vector3.forward * .2f);
                    // Skips serving if main.barber has gone back to -1 during the walk.
                    if (main.barber != -1)
                    {
                        personalSpace();
                        LookAtNow(main.barber);
                        // A customer without a hair ticket is told to buy one, and the slot is
                        // released after 3 seconds; their sitting pose is not reset here.
                        if (Main.chcc[main.barber].holdItem == null ||
                            (Main.chcc[main.barber].holdItem.name != "HairTicket" &&
                             Main.chcc[main.barber].holdItem.name != "HairUndoTicket"))
                        {
                            if (Main.English)
                                showTalkText("先买了\n票");
                            else
                                showTalkText("先に\nチケット買って");
                            yield return new WaitForSeconds(3f);
                            main.barber = -1;
                        }
                        else
                        {
                            if (Main.English)
                                showTalkText("我要剪头发");
                            else
                                showTalkText("髪を切ります");
                            yield return new WaitForSeconds(6f);
                            // After 6 seconds the ticket is checked again. HairTicket gives a
                            // random hairNo, 1 to 39 for sex 0 and 0 to 3 otherwise, and
                            // HairUndoTicket restores hairUndoNo; in both cases the ticket is
                            // destroyed. setupHair runs even if neither ticket remains, reapplying
                            // the unchanged hairNo.
                            if (Main.chcc[main.barber].holdItem != null &&
                                Main.chcc[main.barber].holdItem.name == "HairTicket")
                            {
                                if (Main.chcc[main.barber].sex == 0)
                                    Main.chcc[main.barber].hairNo = Random.Range(1, 40);
                                else
                                    Main.chcc[main.barber].hairNo = Random.Range(0, 4);
                                Destroy(Main.chcc[main.barber].holdItem);
                            }
                            else if (Main.chcc[main.barber].holdItem != null &&
                                     Main.chcc[main.barber].holdItem.name == "HairUndoTicket")
                            {
                                Main.chcc[main.barber].hairNo =
                                    Main.chcc[main.barber].hairUndoNo;
                                Destroy(Main.chcc[main.barber].holdItem);
                            }
                            main.setupHair(
                                main.barber,
                                Main.chcc[main.barber].hairNo,
                                Main.chcc[main.barber].rev,
                                Main.chcc[main.barber].hairColor,
                                Main.chcc[main.barber].eyeColor,
                                Main.chcc[main.barber].megane,
                                Main.chcc[main.barber].cosNo
                            );

                            if (Main.English)
                                showTalkText("完成!");
                            else
                                showTalkText("終わりました");
                            anim.SetTrigger("Greet");
                            // The barber clears the customer's SitDown and isSitdown, because the
                            // customer's own coroutine only sets them and then waits on
                            // main.barber.
                            Main.chcc[main.barber].anim.SetBool("SitDown", false);
                            Main.chcc[main.barber].isSitdown = false;
                            Main.chcc[main.barber].anim.SetTrigger("Greet");
                            Main.chcc[main.barber].LookAtNow(main.barber2);
                            if (Main.English)
                                Main.chcc[main.barber].showTalkText("谢谢");
                            else
                                Main.chcc[main.barber].showTalkText("ありがとう");
                            // Writing -1 frees the chair and ends the waiting customer's loop; the
                            // 3 second pause keeps the barber in place before the loop starts
                            // over.
                            main.barber = -1;
                            yield return new WaitForSeconds(3f);
                        }
                    }
                }
            }
            // Customers queue at wayPoints[23]; without a hair ticket the visit is abandoned and
            // control is handed back.
            yield return gotoPos(main2.wayPoints[23].transform.position);
            if (holdItem == null || (holdItem.name != "HairTicket" &&
                                     holdItem.name != "HairUndoTicket"))
            {
                state = 0;
                newGoalTanomu = true;
                yield break;
            }
            personalSpace();
            // Checks every 3 seconds, while still holding a ticket, whether the chair slot is
            // free.
            while (holdItem != null && (holdItem.name == "HairTicket" || holdItem.name == "HairUndoTicket"))
            {
                if (main.barber == -1)
                {
                    main.barber = no;
                    if (Main.English)
                        showTalkText("轮到我了");
                    else
                        showTalkText("順番だ");
                    // Sits at wayPoints[24] with its rotation, then waits frame by frame until the
                    // barber writes -1 back into main.barber. After half a second the character
                    // hands control back with state 0.
                    yield return gotoPos(main2.wayPoints[24].transform.position);
                    transform.rotation = main2.wayPoints[24].transform.rotation;
                    if (Main.English)
                        showTalkText("求求你");
                    else
                        showTalkText("お願いします");
                    anim.SetBool("SitDown", true);
                    isSitdown = true;
                    while (main.barber != -1) yield return null;
                    yield return new WaitForSeconds(.5f);
                    state = 0;
                    newGoalTanomu = true;
                    yield break;
                }
                yield return new WaitForSeconds(3f);
            }
        }
    }
}
