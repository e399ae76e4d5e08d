/*
 * Turns the local player's stick and button input into per-frame movement and animation for a
 * Character, and tests the object it is about to pick up by name. PlayerControl reads both sticks
 * into fields, then runs one of four modes: riding the Mobile object through MobileCC, straddling
 * another character, a command menu plus movement for characters of type 50 or above, or ordinary
 * walking. Each mode writes the shared speed field and animator parameters, then moves through the
 * CharacterController cc, the NavMeshAgent agent or the transform directly. Other characters are
 * reached by index through Main.ch and Main.chcc. noPickup classifies pickupItemObj by its exact
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Rendering;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {

        /// <summary>
        /// Per-frame input step. After the early exits it stores stick values in ax, ay, ax2 and
        /// ay2. It then takes the first matching branch in the order Mobile ride, straddle, type 50
        /// or above, on foot. Each branch ends by moving the character or the ridden object.
        /// </summary>
        void PlayerControl()
        {
            // Only the character whose no matches playerNo is driven by the sticks; every other
            // character returns here.
            if (no != playerNo)
                return;

            // A carried character is pinned to a fixed local offset every frame, before the Auto,
            // wait and game-over exits, so it stays in place even while input is ignored. Models 2
            // and up use a different offset and also a fixed local rotation.
            if (isDakko != -1)
            {
                if (model >= 2)
                {
                    Main.ch[isDakko].transform.localPosition = new Vector3(1.157f, -0.08f, 0.029f);
                    Main.ch[isDakko].transform.localRotation = Quaternion.Euler(5.64f, -2.184f, 77.78f);
                }
                else
                {
                    Main.ch[isDakko].transform.localPosition = new Vector3(0.015f, -0.983f, 0.231f);
                }
            }

            // Auto mode and the busy states below skip all stick reading, so ax, ay, ax2 and ay2
            // keep their values from the last frame that got past here.
            if (Main.Auto)
                return;

            if (wait || sleep || freeze || isCommunicate)
                return;
            if (Main.isGameOver)
                return;

            ax = main.joystickLx();
            ay = main.joystickLy();
            // Main.axis picks the right-stick mapping. With 0, ax2 and ay2 come from Rx and Ry;
            // with 1, from Axis3 and Rx; with any other value, from Axis3 and Ry.
            if (Main.axis == 0)
            {
                ax2 = main.joystickRx();
                ay2 = main.joystickRy();
            }
            else if (Main.axis == 1)
            {
                ax2 = main.joystickAxis3();
                ay2 = main.joystickRx();
            }
            else
            {
                ax2 = main.joystickAxis3();
                ay2 = main.joystickRy();
            }

            // The on-screen right joystick fills each axis separately, and only when the hardware
            // axis reads exactly zero. Any non-zero hardware value wins over it.
            if (ax2 == 0 && main._joystickR)
            {
                ax2 = main._joystickR.Position.x;
            }
            if (ay2 == 0 && main._joystickR)
            {
                ay2 = main._joystickR.Position.y;
            }

            // Skiing returns after the sticks are read, leaving fresh ax and ay values in the
            // fields while skipping every movement branch below.
            if (isSki)
                return;

            //バイク
            if (isMobile)
            {
                // While riding, the rider's own speed, crouch and, for mobileNo below 3, sit
                // animator values are held off; the Mobile object is what turns and moves.
                anim.SetFloat("speed", 0.0f);
                if (mobileNo < 3)
                {
                    anim.SetBool("SitDown", false);
                    anim.SetBool("SitDown2", false);
                    anim.SetBool("SitDown3", false);
                }
                anim.SetBool("Crouch", false);

                // In VR the right stick only yaws Mobile at cameraRotateSpeed degrees per second;
                // only its sign matters, not its size.
                if (Main.vr == 1 && ax2 != 0.0f)
                {
                    if (ax2 > 0.0f) { Mobile.transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                    if (ax2 < 0.0f) { Mobile.transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                }
                if (ax != 0.0f || ay != 0.0f)
                {
                    if (Main.vr == 1)
                    {
                        // VR riding overwrites speed with ay squared times 3 before the shared
                        // gain below is added. The left stick turns Mobile only when its sideways
                        // part is the larger one.
                        speed = ay * ay * 3;
                        if ((ay * ay) < (ax * ax))
                        {
                            if (ax > 0) { Mobile.transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                            if (ax < 0) { Mobile.transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                        }
                    }
                    else if (!main.env1.Fps)
                    {
                        // Outside VR and first person, Mobile eases toward the camera-relative
                        // stick heading. Lerp with 10 times deltaTime closes about a sixth of the
                        // gap per frame at 60 fps. The roll comes from -ay times the sum of both
                        // sticks' x. With ay 1, ax 0.5 and right x 0, bikeRotate is -0.5, so
                        // mobileNo 0 and 1 roll -10 degrees, 6 rolls -15 and the rest stay level.
                        input = cameraTransform.right * ax + cameraTransform.forward * ay;
                        Quaternion noKiridam = Quaternion.LookRotation(input);
                        var axx2 = main.joystickRx();
                        var bikeRotate = -ay * (ax + axx2);
                        if (mobileNo <= 1)
                            Mobile.transform.rotation = Quaternion.Lerp(Mobile.transform.rotation, Quaternion.Euler(0, noKiridam.eulerAngles.y, 20 * bikeRotate), 10.0f * Time.deltaTime);
                        else if (mobileNo == 6)
                            Mobile.transform.rotation = Quaternion.Lerp(Mobile.transform.rotation, Quaternion.Euler(0, noKiridam.eulerAngles.y, 30 * bikeRotate), 10.0f * Time.deltaTime);
                        else
                            Mobile.transform.rotation = Quaternion.Lerp(Mobile.transform.rotation, Quaternion.Euler(0, noKiridam.eulerAngles.y, 0), 10.0f * Time.deltaTime);
                    }
                }
                // Speed gains the squared stick length times 4 per second and loses 2 per second
                // toward zero. A full push on one axis therefore nets +2 per second: from 0,
                // mobileNo 0 reaches its 3.5 cap in about 1.75 seconds. With no input, speed falls
                // by 2 per second, and near zero the fixed step can carry it just past zero either
                // way.
                speed += (ax * ax + ay * ay) * Time.deltaTime * 4;
                if (speed > 0) speed -= Time.deltaTime * 2;
                if (speed < 0) speed += Time.deltaTime * 2;

                // Top speeds by mobileNo: 3.5 for 0, 4 for 4, 5 for 1 and 2, and 6 for 3, 5, 6 and
                // 7. Only the upper end is clamped here.
                if (mobileNo == 0 && speed >= 3.5f) { speed = 3.5f; }
                if (mobileNo == 1 && speed >= 5.0f) { speed = 5.0f; }
                if (mobileNo == 2 && speed >= 5.0f) { speed = 5.0f; }
                if (mobileNo == 3 && speed >= 6.0f) { speed = 6.0f; }
                if (mobileNo == 4 && speed >= 4.0f) { speed = 4.0f; }
                if (mobileNo == 5 && speed >= 6.0f) { speed = 6.0f; }
                if (mobileNo == 6 && speed >= 6.0f) { speed = 6.0f; }
                if (mobileNo == 7 && speed >= 6.0f) { speed = 6.0f; }
                // Pulling back in first person multiplies speed by 0.9 every frame, a brake whose
                // strength depends on frame rate. At 60 fps it alone compounds to about 0.002 of
                // the speed over one second, before the per-frame gain is counted.
                if (main.env1.Fps && ay < 0.0f)
                {
                    speed *= 0.9f;
                }

                // mobileNo 2 is held at z = -210.3 once the rider's z reaches -210, and at a fixed
                // height of -0.514. The tests read the rider's transform, but the correction is
                // written to MobileCC's transform.
                if (mobileNo == 2 && transform.position.z >= -210.0f)
                {
                    MobileCC.transform.position = new Vector3(MobileCC.transform.position.x, MobileCC.transform.position.y, -210.3f);
                }
                if (mobileNo == 2)
                {
                    if (transform.position.y > -0.514f || transform.position.y < -0.514f)
                        MobileCC.transform.position = new Vector3(MobileCC.transform.position.x, -0.514f, MobileCC.transform.position.z);
                }
                // The checks form an else-if chain, so at most one forward step is taken per
                // frame. Vehicles 2 and 4 take a forward step here only when z is below -210;
                // vehicle 4 also has its own move further down.
                if (mobileNo <= 1 || transform.position.z < -210.0f)
                    MobileCC.Move(transform.forward * 2 * speed * Time.deltaTime);
                else if (mobileNo == 3 || transform.position.z < -210.0f)
                    MobileCC.Move(transform.forward * 2 * speed * Time.deltaTime);
                else if (mobileNo == 5 || transform.position.z < -210.0f)
                    MobileCC.Move(transform.forward * 2 * speed * Time.deltaTime);
                else if (mobileNo == 6 || transform.position.z < -210.0f)
                    MobileCC.Move(transform.forward * 2 * speed * Time.deltaTime);
                else if (mobileNo == 7 || transform.position.z < -210.0f)
                    MobileCC.Move(transform.forward * 2 * speed * Time.deltaTime);

                // A constant downward move of 1 unit per second keeps the controller pressed down
                // for every mobileNo except 2, whose height is pinned above, and 4, which handles
                // its own vertical motion.
                if (mobileNo != 4 && mobileNo != 2)
                    MobileCC.Move(-Vector3.up * Time.deltaTime * 1.0f);
                // mobileNo 4 always moves forward at 2 times speed in this block, on top of any
                // move from the chain above. While buttonLdown reports true it adds a 3.5 units
                // per second drop, and buttonRdown adds a 5 units per second climb.
                if (mobileNo == 4)//即走行
                {
                    if (main.buttonLdown()) MobileCC.Move(-Vector3.up * Time.deltaTime * 3.5f);
                    // bikeAngle grows 3 per second and wraps at 360. Rotate adds bikeAngle degrees
                    // every frame, so the per-frame turn of BikeZenrin and BikeKourin rises with
                    // it and drops back after each wrap.
                    bikeAngle += Time.deltaTime * 3;
                    if (bikeAngle >= 360) bikeAngle -= 360;

                    // Rを押してる時ジャンプ
                    if (main.buttonRdown())
                    {
                        MobileCC.Move((transform.forward * 2 * speed + Vector3.up * 5) * Time.deltaTime);
                    }
                    else
                    {
                        MobileCC.Move(transform.forward * 2 * speed * Time.deltaTime);
                    }
                    BikeZenrin.transform.Rotate(new Vector3(0, 0, 1), bikeAngle);
                    BikeKourin.transform.Rotate(new Vector3(1, 0, 0), bikeAngle);
                    // Pitch is reset to 0 each frame. While the stick is moved it becomes 10
                    // degrees when the squared stick length exceeds 0.5, or 8 degrees otherwise,
                    // with a lift of 1.1 units per second. For example, ax 0.6 and ay 0.5 give
                    // 0.61, so the pitch is 10.
                    Mobile.transform.rotation = Quaternion.Euler(-0, Mobile.transform.rotation.eulerAngles.y, Mobile.transform.rotation.eulerAngles.z);
                    if (ay != 0.0f || ax != 0.0f)
                    {
                        MobileCC.Move(1.1f * Vector3.up * Time.deltaTime);
                        if (ax * ax + ay * ay > 0.5f) { Mobile.transform.rotation = Quaternion.Euler(10, Mobile.transform.rotation.eulerAngles.y, Mobile.transform.rotation.eulerAngles.z); }
                        else { Mobile.transform.rotation = Quaternion.Euler(8, Mobile.transform.rotation.eulerAngles.y, Mobile.transform.rotation.eulerAngles.z); }
                    }
                }
                // For mobileNo 0 and 1, BikeZenrin and BikeKourin spin about local z by 600 times
                // speed degrees per second, so at the 3.5 cap they turn 2100 degrees per second.
                // BikePedal turns only for mobileNo 0 and only while the stick is moved.
                if (mobileNo <= 1)
                {
                    bikeAngle += Time.deltaTime * speed;
                    if (bikeAngle >= 360) bikeAngle -= 360;

                    BikeZenrin.transform.Rotate(new Vector3(0, 0, 600 * speed * Time.deltaTime)); //(x軸回転, y軸回転, z軸回転)
                    BikeKourin.transform.Rotate(new Vector3(0, 0, 600 * speed * Time.deltaTime));
                    if (mobileNo == 0 && (ax != 0.0f || ay != 0.0f))
                        BikePedal.transform.Rotate(new Vector3(0, 0, cameraRotateSpeed * speed * Time.deltaTime));
                }
                // mobileNo 6 spins the same two objects about local x instead of z.
                if (mobileNo == 6)
                {
                    bikeAngle += Time.deltaTime * speed;
                    if (bikeAngle >= 360) bikeAngle -= 360;

                    BikeZenrin.transform.Rotate(new Vector3(600 * speed * Time.deltaTime, 0, 0));
                    BikeKourin.transform.Rotate(new Vector3(600 * speed * Time.deltaTime, 0, 0));
                }
                // mobileNo 3, 5 and 7 spin four separate objects, all about local x at 600 times
                // speed degrees per second.
                if (mobileNo == 3 || mobileNo == 5 || mobileNo == 7)
                {
                    bikeAngle += Time.deltaTime * speed;
                    if (bikeAngle >= 360) bikeAngle -= 360;

                    CarZenrinL.transform.Rotate(new Vector3(600 * speed * Time.deltaTime, 0, 0));
                    CarZenrinR.transform.Rotate(new Vector3(600 * speed * Time.deltaTime, 0, 0));
                    CarKourinL.transform.Rotate(new Vector3(600 * speed * Time.deltaTime, 0, 0));
                    CarKourinR.transform.Rotate(new Vector3(600 * speed * Time.deltaTime, 0, 0));
                }
            }
            else if (isStraddle != -1)
            {
                // While straddling, speed is the squared stick length times 3: a half push (0.5,
                // 0) gives 0.75 and a full push gives 3. Both characters turn to the
                // camera-relative heading. The mount's animator is driven from this speed, and the
                // rider is cut into Seiza with no blend.
                speed = (ax * ax + ay * ay) * 3;
                if (ax != 0.0f || ay != 0.0f)
                {
                    input = cameraTransform.right * ax + cameraTransform.forward * ay;
                    Quaternion noKiridam = Quaternion.LookRotation(input);

                    transform.rotation = Quaternion.Euler(0, noKiridam.eulerAngles.y, 0);
                    Main.ch[isStraddle].transform.rotation = Quaternion.Euler(0, noKiridam.eulerAngles.y, 0);
                    Main.chcc[isStraddle].anim.SetBool("Crouch", true);
                    Main.chcc[isStraddle].anim.SetFloat("speed", speed);
                    Main.chcc[isStraddle].anim.SetFloat("AnimSpeed", 1.0f);
                    anim.CrossFade("Seiza", 0.0f);
                    // The Vector3.down added to the controller move is not scaled by deltaTime. It
                    // pushes a full unit down each frame, and the controller's collision stops it
                    // on whatever is below.
                    if (cc.enabled)
                        cc.Move(transform.forward * speed * Time.deltaTime + Vector3.down);
                    else
                        transform.position += transform.forward * speed * Time.deltaTime;
                }
                else
                {
                    // With no input, the mount's AnimSpeed is set to 0 until the stick moves
                    // again.
                    Main.chcc[isStraddle].anim.SetFloat("AnimSpeed", 0.0f);
                }
            }
            else if (type >= 50)
            {
                // For type 50 or above, Y opens a command menu and returns at once, so nothing
                // else in this frame runs, movement included.
                if (!messageWindow && main.buttonY())
                {
                    messageWindow = true;
                    PanelImage.enabled = true;
                    return;
                }
                // While the menu is open its prompt is redrawn every frame. Y closes it, and X, B
                // and L each run a command, close the menu and end the frame. With no button
                // pressed the code falls through to movement, so the player can walk with the menu
                // open.
                if (messageWindow)
                {
                    if (Main.English) showActionText1("(Y)取消 (X)跟我来 \n(B)再见 (L)跳舞");
                    else showActionText1("(Y)キャンセル (X)ついてきて \n(B)ByeBye (L)踊る");
                    if (main.buttonY())
                    {
                        messageWindow = false;
                        PanelImage.enabled = false;
                        return;
                    }

                    if (main.buttonX())
                    {
                        messageWindow = false;
                        PanelImage.enabled = false;
                        anim.SetTrigger("ZomAttack");
                        if (Main.English) showTalkText("呜嘎");
                        else showTalkText("がおー");
                        // X makes every other present character of type 50 or above within 6 units
                        // follow the player by setting its zomMaster to playerNo. A character
                        // already following someone else is taken over.
                        for (int i = 0; i < Main.ch.Count; i++)
                        {
                            if (i != playerNo && !Main.chcc[i].isExit && Main.chcc[i].type >= 50 && getDistance(i) <= 6.0f)
                            {
                                Main.chcc[i].zomMaster = playerNo;
                            }
                        }
                        return;
                    }

                    if (main.buttonB())
                    {
                        messageWindow = false;
                        PanelImage.enabled = false;
                        anim.SetTrigger("ZomAttack");
                        if (Main.English) showTalkText("呜嘎");
                        else showTalkText("がおー");
                        // B sets zomMaster to -1 for nearby characters of type 50 or above,
                        // whatever master they had. This test has no isExit condition, so it also
                        // reaches characters that X skips.
                        for (int i = 0; i < Main.ch.Count; i++)
                        {
                            if (i != playerNo && getDistance(i) <= 6.0f && Main.chcc[i].type >= 50)
                            {
                                Main.chcc[i].zomMaster = -1;
                            }
                        }
                        return;
                    }

                    if (main.buttonL())
                    {
                        messageWindow = false;
                        PanelImage.enabled = false;
                        // L starts a dance for the player and for every follower within 6 units
                        // that is present, alive and has this player as zomMaster. The distance
                        // test is strict, so a follower at exactly 6 units is left out, while X
                        // and B include it. Here no equals playerNo, so either index excludes the
                        // player.
                        main.dance(no);
                        for (int i = 0; i < Main.ch.Count; i++)
                        {
                            if (i != no && !Main.chcc[i].isExit && !Main.chcc[i].isDead && Main.chcc[i].type >= 50 && Main.chcc[i].zomMaster == playerNo && getDistance(i) < 6.0f)
                            {
                                main.dance(i);
                            }
                        }
                        return;
                    }
                }

                // Every frame of this branch clears the sit and crouch animator values and sets
                // Zombie. ZomWalk is reset and set true again below only while moving and not
                // crouched; ZomCrawl mirrors isCrouch.
                isSitdown = false;
                anim.SetFloat("speed", 0.0f);
                anim.SetBool("SitDown", false);
                anim.SetBool("SitDown2", false);
                anim.SetBool("SitDown3", false);
                anim.SetBool("Crouch", false);
                anim.SetBool("Zombie", true);
                anim.SetBool("ZomWalk", false);
                // Moving the stick cuts Dance, Dance2 to Dance5 and Hug straight to idle.
                if (ax != 0.0f || ay != 0.0f)
                {
                    if (isAnime("Dance")) { anim.CrossFade("idle", 0.0f); }
                    if (isAnime("Dance2")) { anim.CrossFade("idle", 0.0f); }
                    if (isAnime("Dance3")) { anim.CrossFade("idle", 0.0f); }
                    if (isAnime("Dance4")) { anim.CrossFade("idle", 0.0f); }
                    if (isAnime("Dance5")) { anim.CrossFade("idle", 0.0f); }
                    if (isAnime("Hug")) { anim.CrossFade("idle", 0.0f); }
                }
                if (isCrouch)
                {
                    anim.SetBool("ZomCrawl", true);
                }
                else
                {
                    anim.SetBool("ZomCrawl", false);
                }

                if (Main.vr == 1 && ax2 != 0.0f)
                {
                    if (ax2 > 0.0f) { transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                    if (ax2 < 0.0f) { transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                }

                // Speed is the squared stick length times 3 by default, ay squared times 3 in VR,
                // and times 3.5 otherwise: a full forward push outside VR gives 3.5.
                speed = (ax * ax + ay * ay) * 3;
                if (ax != 0.0f || ay != 0.0f)
                {
                    if (!isCrouch) anim.SetBool("ZomWalk", true);
                    if (Main.vr == 1)
                    {
                        speed = ay * ay * 3;
                        if ((ay * ay) < (ax * ax))
                        {
                            if (ax > 0) { transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                            if (ax < 0) { transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                        }
                    }
                    else
                    {
                        speed = (ax * ax + ay * ay) * 3.5f;
                        // Outside first person the character faces the camera-relative stick
                        // direction. In first person the right stick turns it at cameraRotateSpeed
                        // degrees per second, and the left stick only drives it forward and back.
                        if (!main.env1.Fps)
                        {
                            input = cameraTransform.right * ax + cameraTransform.forward * ay;
                            Quaternion noKiridam = Quaternion.LookRotation(input);
                            if (noKiridam.eulerAngles.y != 0.0f) transform.rotation = Quaternion.Euler(0, noKiridam.eulerAngles.y, 0);
                        }
                        else
                        {
                            if (ax2 > 0.0f) { transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                            if (ax2 < 0.0f) { transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                        }
                    }
                    // In first person a backward push moves along -forward without turning round.
                    // Speed is built from squares and is never negative here, so the direction
                    // comes from this branch alone.
                    if (main.env1.Fps && ay < 0.0f)
                    {
                        if (cc.enabled)
                            cc.Move(transform.forward * -speed * Time.deltaTime + Vector3.down);
                        else
                            transform.position += transform.forward * -speed * Time.deltaTime;
                    }
                    else
                    {
                        if (cc.enabled)
                            cc.Move(transform.forward * speed * Time.deltaTime + Vector3.down);
                        else
                            transform.position += transform.forward * speed * Time.deltaTime;
                    }
                }
            }
            else
            {
                // On foot, control is withheld during the Greet, Greet2, Surprised and damage
                // states and the listed sit transitions. The else below then zeroes speed, but the
                // VR and first-person move at the end reads ay directly and does not check
                // control.
                bool control = true;
                if (isAnime("Greet") || isAnime("Greet2") || isAnime("Surprised") || isAnime("damage") ||
                   isAnimeTransit("SitDown -> idle") || isAnimeTransit("SitDown2 -> idle") || isAnimeTransit("SitDown3 -> idle") ||
                   isAnimeTransit("idle -> SitDown2") || isAnimeTransit("idle -> SitDown"))
                    control = false;

                // Sanity turns on from idle when the held item is named deckbrush and the
                // character is not sitting, sleeping, crouching or skiing. Once in Sanity, with
                // type below 50, it turns off when the character sits, sleeps or skis, or no
                // longer holds the deckbrush.
                if (!isSitdown && !isSleep && !isCrouch && !isSki && isAnime("idle") && holdItem && holdItem.name == "deckbrush")
                {
                    anim.SetBool("Sanity", true);
                }
                else if (type < 50 && isAnime("Sanity"))
                {
                    if (isSitdown || isSleep || isSki || holdItem == null || holdItem.name != "deckbrush")
                        anim.SetBool("Sanity", false);
                }
                // In the batter box with the Bat held, Main.ch[2] gets a fixed -45 degree yaw and
                // the player slides along the two diagonals, then returns before any jump, upspeed
                // or animation update. For example, ay 1 alone moves by (-2, 0, -2) per second.
                if (control && main.inBatterBox && holdItem && holdItem.name == "Bat")
                {
                    Main.ch[2].transform.rotation = Quaternion.Euler(0, -45, 0);
                    cc.Move((-ay * new Vector3(1, 0, 1) - ax * new Vector3(1, 0, -1)) * 2 * Time.deltaTime);
                    return;
                }
                else
                {
                    // VR yaw from the right stick, gated by control like the rest of this branch.
                    if (control && Main.vr == 1 && ax2 != 0.0f)
                    {
                        if (ax2 > 0.0f) { transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                        if (ax2 < 0.0f) { transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                    }

                    // Stick input with control first ends any attached or seated state. It leaves
                    // a swing, unparenting the character and restoring its scale from height,
                    // frees seats, resets the cafe fields and releases a chair reservation, and
                    // sets playMusic to -1.
                    if (control && (ax != 0.0f || ay != 0.0f))
                    {
                        if (main.onSwing)
                        {
                            main.onSwing = false;
                            transform.parent = null;
                            main.swing_axis = 0.0f;
                            main.swing.transform.localRotation = Quaternion.EulerAngles(0.0f, 0.0f, 0.0f);
                            transform.localScale = new Vector3(height, height, height) * 1.0f;
                        }
                        if (main.onSwing2)
                        {
                            main.onSwing2 = false;
                            transform.parent = null;
                            main.swing_axis2 = 0.0f;
                            main.swing2.transform.localRotation = Quaternion.EulerAngles(0.0f, 0.0f, 0.0f);
                            transform.localScale = new Vector3(height, height, height) * 1.0f;
                        }
                        // ridingLover is cleared only when that character is waiting; otherwise
                        // the index is kept.
                        if (ridingLover >= 0)
                        {
                            if (Main.chcc[ridingLover].wait)
                            {
                                Main.chcc[ridingLover].wait = false;
                                ridingLover = -1;
                            }
                        }
                        main.playMusic = -1;
                        // Every slot holding this character's number is freed in both FreeSeats
                        // and sittingSeat, so duplicate entries are cleared too.
                        for (int i = 0; i < Main.FreeSeats.Length; i++)
                        {
                            if (Main.FreeSeats[i] == no)
                                Main.FreeSeats[i] = Main.sittingSeat[i] = -1;
                        }
                        cafeState = 0;
                        cafeOrder = string.Empty;
                        cafeTargeted = -1;

                        // 予約廃止
                        if (lastSittingChair != null)
                            lastSittingChair.reserveNo = -1;

                        isSitdown = false;
                        if (isAnime("Seiza"))
                        {
                            sitType = 0;
                            anim.CrossFade("idle", 0.0f);
                        }
                        if (isAnime("Sleep2")) { anim.CrossFade("idle", 0.0f); }
                        if (Main.vr == 1)
                        {
                            // Hunger above 90 cuts speed to 70 percent: a full forward push in VR
                            // gives 3, then 2.1.
                            speed = ay * ay * 3;
                            if (hungry > 90.0f)
                            {
                                speed *= 0.7f;
                            }
                            if ((ay * ay) < (ax * ax))
                            {
                                if (ax > 0) { transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                                if (ax < 0) { transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                            }
                        }
                        else
                        {
                            speed = (ax * ax + ay * ay) * 3;
                            if (hungry > 90.0f)
                            {
                                speed *= 0.7f;
                            }
                            if (!main.env1.Fps)
                            {
                                // While aiming, a backward push keeps the current facing. The
                                // controller branch at the end then moves along the raw input
                                // direction, so the character backs away while still facing
                                // forward.
                                if (!isAimWeapon() || ay >= 0.0f)
                                {
                                    input = cameraTransform.right * ax + cameraTransform.forward * ay;
                                    Quaternion noKiridam = Quaternion.LookRotation(input);
                                    transform.rotation = Quaternion.Euler(0, noKiridam.eulerAngles.y, 0);
                                }
                            }
                            else
                            {
                                // In first person the left stick turns the character only when its
                                // sideways part dominates; forward and back are applied at the end
                                // from ay.
                                if ((ay * ay) < (ax * ax))
                                {
                                    if (ax > 0) { transform.Rotate(Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                                    if (ax < 0) { transform.Rotate(-Vector3.up * cameraRotateSpeed * Time.deltaTime); }
                                }
                            }
                        }

                        // Leaving sleep or the bath calls setupHair again with the character's
                        // stored appearance fields.
                        if (isSleep)
                        {
                            isSleep = false;
                            main.setupHair(no, hairNo, rev, hairColor, eyeColor, megane, cosNo);
                        }
                        if (isBath)
                        {
                            isBath = false;
                            isCrouch = false;
                            main.setupHair(no, hairNo, rev, hairColor, eyeColor, megane, cosNo);
                        }
                        // The flags and animator booleans for every resting, typing, sleeping,
                        // APPREHENDED, Hitter and Sanity state are cleared together, so each of
                        // these states ends as soon as the player moves.
                        isSleep = isBath = false;
                        isSitdown = false;
                        sitType = 0;
                        anim.SetFloat("AnimSpeed", 1.0f);
                        anim.SetBool("Bath", false);
                        anim.SetBool("typing", false);
                        anim.SetBool("SitDown", false);
                        anim.SetBool("SitDown2", false);
                        anim.SetBool("SitDown3", false);
                        anim.SetBool("Sleep", false);
                        anim.SetBool("APPREHENDED", false);
                        anim.SetBool("Hitter", false);
                        anim.SetBool("Sanity", false);

                        // Pose, Janken, Dance and Hug states cut straight to idle with no blend.
                        if (isAnime("Peace")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("UsaPeace")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Pose2")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Pose3")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Pose4")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Pose5")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Pose6")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Pose7")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("JankenGu")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("JankenPa")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("JankenChoki")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Dance")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Dance2")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Dance3")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Dance4")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Dance5")) { anim.CrossFade("idle", 0.0f); }
                        if (isAnime("Hug")) { anim.CrossFade("idle", 0.0f); }

                        // While jumping, FlyMove is set to 3 and the ground animator values are
                        // cleared. Speed is tripled with a Broom in either hand and raised by half
                        // otherwise, so 3 becomes 9 or 4.5. upspeed is zeroed, so the moves at the
                        // end add no vertical motion this frame.
                        if (isJump)
                        {
                            anim.SetBool("Aim", false);
                            anim.SetBool("AimP", false);
                            anim.SetInteger("FlyMove", 3);
                            anim.SetFloat("speed", 0f);
                            anim.SetBool("Crouch", false);
                            anim.SetBool("Swim", false);
                            isCrouch = false;

                            if ((holdItem != null && holdItem.name == "Broom") ||
                               (holdItem2 != null && holdItem2.name == "Broom"))
                                speed *= 3f;
                            else
                                speed *= 1.5f;

                            upspeed = 0f;
                        }

                        else if (holdItem != null && holdItem.name == "bow")
                        {
                            anim.SetBool("Aim", false);
                            anim.SetBool("AimP", false);
                        }
                        else if (holdItem != null && isAimWeapon())
                        {
                            if (holdItem.name == "Pistol" || holdItem.name == "UZI" || holdItem.name == "Revolver")
                            {
                                anim.SetBool("Aim", false);
                                anim.SetBool("AimP", true);
                            }
                            else
                            {
                                anim.SetBool("AimP", false);
                                anim.SetBool("Aim", true);
                            }
                        }
                        else
                        {
                            anim.SetBool("Aim", false);
                            anim.SetBool("AimP", false);
                        }
                        // Crouching halves speed before it reaches the animator, so a full push
                        // gives 1.5 when crouched and not hungry.
                        if (!isJump)
                        {
                            if (isCrouch)
                            {
                                speed *= 0.5f;
                            }
                            anim.SetFloat("speed", speed);

                            anim.SetBool("Swim", false);
                        }
                    }
                    else
                    {
                        // Without input or control, speed is zeroed and both AnimSpeed and the
                        // animator speed are set to 0.
                        speed = 0.0f;
                        anim.SetFloat("AnimSpeed", 0.0f);
                        anim.SetFloat("speed", 0.0f);
                    }
                }
                // isJump2 sets the animator speed to 0 and cuts the movement speed to a tenth for
                // the moves below.
                if (isJump2)
                {
                    anim.SetFloat("speed", 0f);
                    speed *= 0.1f;
                }
                // VR and first person move by the raw ay value, only when forward or back
                // dominates. That is 3 units per second at full push, backward for a negative ay,
                // and speed is not used. upspeed is applied only through the controller.
                if (Main.vr == 1 || main.env1.Fps)
                {
                    if ((ay * ay) > (ax * ax))
                    {
                        if (agent && agent.enabled)
                            transform.position += transform.forward * ay * 3f * Time.deltaTime;
                        else if (cc.enabled)
                            cc.Move(transform.forward * ay * 3f * Time.deltaTime);
                    }
                    if (cc.enabled)
                        cc.Move(Vector3.up * upspeed * Time.deltaTime);
                }
                else
                {
                    // Otherwise movement is 1.5 times speed along forward: with speed 3 that is
                    // 4.5 units per second. With an enabled agent the transform is moved directly
                    // and upspeed is ignored; the controller path adds upspeed on the y axis.
                    if (agent && agent.enabled)
                    {
                        if (main.env1.Fps && ay < 0.0f)
                        {
                            transform.position += 1.5f * (transform.forward * -speed) * Time.deltaTime;
                        }
                        else
                        {
                            transform.position += 1.5f * (transform.forward * speed) * Time.deltaTime;
                        }

                    }
                    else if (cc.enabled)
                    {
                        // When aiming and pulling back, the controller moves along the normalized
                        // camera-relative input, so the character can retreat or strafe while
                        // keeping the facing left unchanged above.
                        if (isAimWeapon() && ay < 0.0f)
                        {
                            input = cameraTransform.right * ax + cameraTransform.forward * ay;
                            cc.Move((input.normalized * 1.5f * speed + Vector3.up * upspeed) * Time.deltaTime);
                        }
                        else if (main.env1.Fps && ay < 0.0f)
                        {
                            cc.Move((transform.forward * 1.5f * -speed + Vector3.up * upspeed) * Time.deltaTime);
                        }
                        else
                        {
                            cc.Move((transform.forward * 1.5f * speed + Vector3.up * upspeed) * Time.deltaTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when pickupItemObj's name is in a fixed list or it is tagged CafeFood, and
        /// true for anything else, including no object at all. Names are compared exactly and
        /// case-sensitively, so a new object that should return false needs its exact name added
        /// here.
        /// </summary>
        bool noPickup()
        {
            if (pickupItemObj == null)
                return true;

            if (pickupItemObj.name == "chair01" || pickupItemObj.name == "pianoChair" || pickupItemObj.name == "chair01_2"
                || pickupItemObj.name == "typingChair" || pickupItemObj.name == "loungeChair"
                || pickupItemObj.name == "bench01_red" || pickupItemObj.name == "arbor_bench")
                return false;
            if (pickupItemObj.name == "wct" || pickupItemObj.name == "toilet02")
                return false;
            if (pickupItemObj.name == "item" || pickupItemObj.tag == "CafeFood")
                return false;
            if (pickupItemObj.name == "Chair" || pickupItemObj.name == "Ski" || pickupItemObj.name == "Bench" ||
                pickupItemObj.name == "schoolDesk")
                return false;
            if (pickupItemObj.name == "0door" || pickupItemObj.name == "0bed" || pickupItemObj.name == "0sofa")
                return false;
            if (pickupItemObj.name == "swing" || pickupItemObj.name == "swing2")
                return false;
            if (pickupItemObj.name == "precra")
                return false;
            if (pickupItemObj.name == "toycraw" || pickupItemObj.name == "toycraw2" || pickupItemObj.name == "toycraw3")
                return false;
            if (pickupItemObj.name == "trashbox2")
                return false;
            if (pickupItemObj.name == "tail")
                return false;
            if (pickupItemObj.name == "BarberChair")
                return false;
            if (pickupItemObj.name == "wait3")
                return false;

            return true;
        }
    }
}
