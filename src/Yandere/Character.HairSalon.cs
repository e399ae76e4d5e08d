/*
 * Coroutines that run a hair-salon visit, with behaviour chosen by character type. A character of
 * type 44 acts as the barber in an endless loop, and any other character acts as a customer. The
 * two sides share two fields. main.barber holds the seated customer's index, or -1 when the chair
 * is free. main.barber2 holds the barber's own index. A customer claims the chair and waits, and
 * the barber cuts the hair and then sets the slot back to -1, which ends the customer's wait.
 * doVote moves to state 40 after one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        IEnumerator doHairSalon()
        {
            if (Main.English) showTalkText("I'll go to\n the hair saloon");
            else showTalkText("美容院に行きます");
            speed = 3;
            if (type == 44)
            {
                while (true)
                {
                    // When no customer is seated, the barber returns to its post at waypoint 25
                    // and stores its own index so that customers can face it when they thank it.
                    if (main.barber == -1)
                    {
                        yield return gotoPos(main2.wayPoints[25].transform.position);
                        transform.rotation = main2.wayPoints[25].transform.rotation;
                        personalSpace();
                        main.barber2 = no;
                    }
                    // Checks every 2 seconds until a customer writes its index into main.barber.
                    while (main.barber == -1)
                    {
                        yield return new WaitForSeconds(2);
                    }
                    // Stands half a unit left of the waypoint 24 seat and 0.2 units behind it.
                    yield return gotoPos(main2.wayPoints[24].transform.position - Vector3.right * 0.5f - Vector3.forward * 0.2f);
                    // If the slot was set back to -1 during the walk, the loop starts over so that
                    // Main.chcc is never indexed with -1.
                    if (main.barber == -1) continue;
                    personalSpace();
                    LookAtNow(main.barber);
                    if (Main.chcc[main.barber].holdItem != null && (Main.chcc[main.barber].holdItem.name == "HairTicket" || Main.chcc[main.barber].holdItem.name == "HairUndoTicket"))
                    {
                        if (Main.English) showTalkText("I'll cut hair");
                        else showTalkText("髪を切ります");
                        yield return new WaitForSeconds(6);
                        // The ticket is checked again after the 6-second wait. If it is gone by
                        // then, hairNo stays as it was, but the hair is still rebuilt below.
                        if (Main.chcc[main.barber].holdItem != null && Main.chcc[main.barber].holdItem.name == "HairTicket")
                        {
                            if (Main.chcc[main.barber].sex == 0)
                            {
                                // Random.Range with int arguments excludes the upper bound, so sex
                                // 0 gets a style from 1 to 39 and any other sex gets one from 0 to
                                // 3.
                                Main.chcc[main.barber].hairNo = UnityEngine.Random.Range(1, 40);
                            }
                            else
                            {
                                Main.chcc[main.barber].hairNo = UnityEngine.Random.Range(0, 4);
                            }
                            Destroy(Main.chcc[main.barber].holdItem);
                        }
                        else if (Main.chcc[main.barber].holdItem != null && Main.chcc[main.barber].holdItem.name == "HairUndoTicket")
                        {
                            Main.chcc[main.barber].hairNo = Main.chcc[main.barber].hairUndoNo;
                            Destroy(Main.chcc[main.barber].holdItem);
                        }
                        // Rebuilds the customer's look from the new hairNo together with its other
                        // stored appearance fields.
                        main.setupHair(main.barber, Main.chcc[main.barber].hairNo, Main.chcc[main.barber].rev, Main.chcc[main.barber].hairColor,
                            Main.chcc[main.barber].eyeColor, Main.chcc[main.barber].megane, Main.chcc[main.barber].cosNo);
                        if (Main.English) showTalkText("complete!");
                        else showTalkText("終わりました");
                        anim.SetTrigger("Greet");
                        Main.chcc[main.barber].anim.SetBool("SitDown", false);
                        Main.chcc[main.barber].isSitdown = false;
                        Main.chcc[main.barber].anim.SetTrigger("Greet");
                        Main.chcc[main.barber].LookAtNow(main.barber2);
                        if (Main.English) Main.chcc[main.barber].showTalkText("Thanks");
                        else Main.chcc[main.barber].showTalkText("ありがとう");
                        // Freeing the slot here is the signal that ends the customer's waiting
                        // loop at the chair.
                        main.barber = -1;
                        yield return new WaitForSeconds(3);
                    }
                    else
                    {
                        if (Main.English) showTalkText("Bought \na ticket first");
                        else showTalkText("先に\nチケット買って");
                        yield return new WaitForSeconds(3);
                        // A customer without a valid ticket is sent away and the chair is freed
                        // for the next one.
                        main.barber = -1;
                    }
                }
            }
            else
            {
                yield return gotoPos(main2.wayPoints[23].transform.position);
                // A customer who reaches waypoint 23 without a ticket gives up at once, returning
                // to state 0 and setting newGoalTanomu.
                if (holdItem == null || (holdItem.name != "HairTicket" && holdItem.name != "HairUndoTicket"))
                {
                    state = 0;
                    newGoalTanomu = true;
                    yield break;
                }
                personalSpace();
                while (holdItem != null && (holdItem.name == "HairTicket" || holdItem.name == "HairUndoTicket"))
                {
                    // There is no yield between this check and the claim, so two customer
                    // coroutines cannot both take a free chair.
                    if (main.barber == -1)
                    {
                        main.barber = no;
                        if (Main.English) showTalkText("It's my turn");
                        else showTalkText("順番だ");
                        yield return gotoPos(main2.wayPoints[24].transform.position);
                        transform.rotation = main2.wayPoints[24].transform.rotation;
                        if (Main.English) showTalkText("Please");
                        else showTalkText("お願いします");
                        anim.SetBool("SitDown", true);
                        isSitdown = true;
                        // The customer stays seated and checks every frame until the barber sets
                        // main.barber back to -1.
                        while (main.barber != -1)
                        {
                            yield return null;
                        }
                        yield return new WaitForSeconds(0.5f);
                        break;
                    }
                    else
                    {
                        // The chair is taken, so the customer tries again in 3 seconds for as long
                        // as it still holds a ticket.
                        yield return new WaitForSeconds(3);
                    }
                }
                state = 0;
                newGoalTanomu = true;
            }
        }

        IEnumerator doVote()
        {
            // Waits one frame before switching to state 40.
            yield return null;
            state = 40;
            newGoalTanomu = true;
        }
    }
}
