/*
 * Runs the per-frame update for the character this component drives. Player() is the entry point:
 * it refreshes visuals, stops at GameOver when the game has ended, and otherwise runs a throttled
 * block, keyed on timerFast, that toggles helpers, rebuilds the status line through
 * playerStatusUpdate and attaches or detaches the character on main.krutil. Riding there goes
 * through rideNearHuman and getoffNearHuman, which parent or unparent qualifying entries of
 * Main.ch and set or clear their wait flags. After that, every call recomputes isGround from the
 * controller and a downward raycast, and the same hit can attach the character to named moving
 * objects through isBus. Outside Auto it calls Player2, then clears the joypad click flags, then
 * charges movement costs and drives the swim animation and the looping footstep sound tracked in
 * the shared Main.footStep.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using iRobi;
using System.Linq;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {

        /// <summary>
        /// Rebuilds StatusText2 as one line of numbers: the emotion-style layout when type is 50 or
        /// more, and otherwise a layout picked by the held item, with height, speed and baseball
        /// suffixes appended. The text is cleared at the end of either branch whenever Main.vr is 1
        /// or main.UImode is above 0, so the work done before that point is discarded in those
        /// modes.
        /// </summary>
        void playerStatusUpdate()
        {
            // The status line is built only for the character whose no equals playerNo, which is 2
            // here. Every other character returns at once and leaves StatusText2 untouched.
            bool flag = this.no != this.playerNo;
            if (!flag)
            {
                bool flag2 = this.StatusText2 == null;
                if (!flag2)
                {
                    // Characters with type 50 and up get hunger, hp over hpMax and emotion instead
                    // of money and reputation.
                    bool flag3 = this.type >= 50;
                    if (flag3)
                    {
                        bool flag4 = Main.English;
                        if (flag4)
                        {
                            // The argument array is ordered hungry, hp, emotion, hpMax, but the
                            // format indices show emotion first. For example, hungry 12.6, hp 80,
                            // emotion 0.7 and hpMax 100 print as 0.7, then 80/100, then 13,
                            // because f0 rounds hunger to a whole number.
                            this.StatusText2.text = string.Format("情绪{2:f1} 生命{1:f0}/{3:f0} 饥饿{0:f0} ", new object[]
                            {
                                this.hungry,
                                this.hp,
                                this.emotion,
                                this.hpMax
                            });
                        }
                        else
                        {
                            this.StatusText2.text = string.Format("感情{2:f1} 生命{1:f0}/{3:f0} 空腹{0:f0} ", new object[]
                            {
                                this.hungry,
                                this.hp,
                                this.emotion,
                                this.hpMax
                            });
                        }
                        // This test runs after the text is built, so in VR or any non-zero UI mode
                        // the line ends up empty rather than never being written.
                        bool flag5 = Main.vr == 1 || this.main.UImode > 0;
                        if (flag5)
                        {
                            this.StatusText2.text = string.Empty;
                        }
                    }
                    else
                    {
                        // Collects optional suffixes (height, vehicle speed, ski speed) that are
                        // appended after whichever main layout is chosen below; it stays empty
                        // when none apply.
                        string text = string.Empty;
                        bool flag6 = this.isJump;
                        if (flag6)
                        {
                            bool english = Main.English;
                            if (english)
                            {
                                // Height is the raw world y of this transform with one decimal, so
                                // y 3.46 shows as 3.5. A position below zero prints a negative
                                // height.
                                text=" 高度" + (1f * this.transform.position.y).ToString("0.0") + "m";
                            }
                            else
                            {
                                text=" 高度" + (1f * this.transform.position.y).ToString("0.0") + "m";
                            }
                        }
                        bool flag7 = this.isMobile;
                        if (flag7)
                        {
                            // For mobileNo 4 the height is read from MobileCC instead and assigned
                            // with =, which discards any jump height set above. For other vehicle
                            // numbers the jump text is kept and only the speed is appended.
                            bool flag8 = this.mobileNo == 4;
                            if (flag8)
                            {
                                bool english2 = Main.English;
                                if (english2)
                                {
                                    text=" Alt." + (1f * this.MobileCC.transform.position.y).ToString("0.0") + "m";
                                }
                                else
                                {
                                    text=" 高度" + (1f * this.MobileCC.transform.position.y).ToString("0.0") + "m";
                                }
                            }
                            // Displayed speed is speed times 10 with one decimal, so a speed of
                            // 3.25 reads 32.5.
                            text=text + " 速度" + (10f * this.speed).ToString("0.0") + "km/h";
                        }
                        bool flag9 = this.isSki;
                        if (flag9)
                        {
                            // Ski speed comes from the rigidbody velocity rather than the speed
                            // field: 10 times 0.3 is a factor of 3, so a magnitude of 5 reads
                            // 15.0. It is appended, so a character that is both on a vehicle and
                            // skiing gets two speed entries.
                            text=text + " 速度" + (10f * this.skiRb.velocity.magnitude * 0.3f).ToString("0.0") + "km/h";
                        }
                        // Three language branches each test the held item by exact, case-sensitive
                        // name in the same order: ThrowingKnife, Wand, bow, then isAimWeapon, then
                        // a default. The first match wins.
                        bool flag10 = Main.Spanish;
                        if (flag10)
                        {
                            // holdItem is null-checked before its name is read, so an empty hand
                            // falls through to the aim-weapon test and then to the default layout.
                            bool flag11 = this.holdItem != null && this.holdItem.name == "ThrowingKnife";
                            if (flag11)
                            {
                                // This branch and the English one show money divided by 100 with
                                // one decimal, so a money value of 12340 prints as 123.4.
                                this.StatusText2.text = string.Format("刀{1} 生命{3:f1} ${2:f1} 评价{0:f1}", new object[]
                                {
                                    this.AVGEval,
                                    this.main.zanKnife,
                                    (float)this.money / 100f,
                                    this.hp
                                }) + text;
                            }
                            else
                            {
                                bool flag12 = this.holdItem != null && this.holdItem.name == "Wand";
                                if (flag12)
                                {
                                    // The wand layout swaps the counter for mp, formatted with one
                                    // decimal.
                                    this.StatusText2.text = string.Format("魔力{1:f1} 血量{3:f1} ${2:f1} 评价{0:f1}", new object[]
                                    {
                                        this.AVGEval,
                                        this.mp,
                                        (float)this.money / 100f,
                                        this.hp
                                    }) + text;
                                }
                                else
                                {
                                    bool flag13 = this.holdItem != null && this.holdItem.name == "bow";
                                    if (flag13)
                                    {
                                        // The bow layout reads the same main.zanKnife counter as
                                        // the throwing-knife layout, so both items show one shared
                                        // count.
                                        this.StatusText2.text = string.Format("箭头{1} 血量{3:f1} ${2:f1} 评价{0:f1}", new object[]
                                        {
                                            this.AVGEval,
                                            this.main.zanKnife,
                                            (float)this.money / 100f,
                                            this.hp
                                        }) + text;
                                    }
                                    else
                                    {
                                        bool flag14 = this.isAimWeapon();
                                        if (flag14)
                                        {
                                            // For aimed weapons the pair reload/magazine is
                                            // printed, for example 7/30. The argument order is
                                            // AVGEval, reload, magazine, money, hp, so {4} is hp
                                            // and {3} is money.
                                            this.StatusText2.text = string.Format("枪{1}/{2} 血量{4:f1} ${3:f1} ", new object[]
                                            {
                                                this.AVGEval,
                                                this.reload,
                                                this.magazine,
                                                (float)this.money / 100f,
                                                this.hp
                                            }) + text;
                                        }
                                        else
                                        {
                                            // Default layout: the arguments are AVGEval,
                                            // money/100, hp, hungry, but the indices display hp
                                            // ({2}) and hunger ({3}) before money and rating.
                                            this.StatusText2.text = string.Format("血量{2:f1} 饥饿{3:f1} ${1:f1} 评价{0:f1}", new object[]
                                            {
                                                this.AVGEval,
                                                (float)this.money / 100f,
                                                this.hp,
                                                this.hungry
                                            }) + text;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same five-way item selection as the branch above, with the same
                            // argument arrays. Only the fixed label text differs.
                            bool flag15 = Main.English;
                            if (flag15)
                            {
                                bool flag16 = this.holdItem != null && this.holdItem.name == "ThrowingKnife";
                                if (flag16)
                                {
                                    this.StatusText2.text = string.Format("刀{1} 生命{3:f1} ${2:f1} 评价{0:f1}", new object[]
                                    {
                                        this.AVGEval,
                                        this.main.zanKnife,
                                        (float)this.money / 100f,
                                        this.hp
                                    }) + text;
                                }
                                else
                                {
                                    bool flag17 = this.holdItem != null && this.holdItem.name == "Wand";
                                    if (flag17)
                                    {
                                        this.StatusText2.text = string.Format("魔力{1:f1} 血量{3:f1} ${2:f1} 评价{0:f1}", new object[]
                                        {
                                            this.AVGEval,
                                            this.mp,
                                            (float)this.money / 100f,
                                            this.hp
                                        }) + text;
                                    }
                                    else
                                    {
                                        bool flag18 = this.holdItem != null && this.holdItem.name == "bow";
                                        if (flag18)
                                        {
                                            this.StatusText2.text = string.Format("箭{1} 血量{3:f1} ${2:f1} 评价{0:f1}", new object[]
                                            {
                                                this.AVGEval,
                                                this.main.zanKnife,
                                                (float)this.money / 100f,
                                                this.hp
                                            }) + text;
                                        }
                                        else
                                        {
                                            bool flag19 = this.isAimWeapon();
                                            if (flag19)
                                            {
                                                this.StatusText2.text = string.Format("枪{1}/{2} 血量{4:f1} ${3:f1} 评价{0:f1}", new object[]
                                                {
                                                    this.AVGEval,
                                                    this.reload,
                                                    this.magazine,
                                                    (float)this.money / 100f,
                                                    this.hp
                                                }) + text;
                                            }
                                            else
                                            {
                                                this.StatusText2.text = string.Format("血量{2:f1} 饥饿{3:f1} ${1:f1} 评价{0:f1}", new object[]
                                                {
                                                    this.AVGEval,
                                                    (float)this.money / 100f,
                                                    this.hp,
                                                    this.hungry
                                                }) + text;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // This last branch passes money unscaled and formats it with plain
                                // {n}, so 12340 prints as 12340 rather than 123.4.
                                bool flag20 = this.holdItem != null && this.holdItem.name == "ThrowingKnife";
                                if (flag20)
                                {
                                    this.StatusText2.text = string.Format("残ナイフ{1} 血量{3:f1} {2}円 評判{0:f1}", new object[]
                                    {
                                        this.AVGEval,
                                        this.main.zanKnife,
                                        this.money,
                                        this.hp
                                    }) + text;
                                }
                                else
                                {
                                    bool flag21 = this.holdItem != null && this.holdItem.name == "Wand";
                                    if (flag21)
                                    {
                                        this.StatusText2.text = string.Format("MP{1:f1} 血量{3:f1} {2}円 評判{0:f1}", new object[]
                                        {
                                            this.AVGEval,
                                            this.mp,
                                            this.money,
                                            this.hp
                                        }) + text;
                                    }
                                    else
                                    {
                                        bool flag22 = this.holdItem != null && this.holdItem.name == "bow";
                                        if (flag22)
                                        {
                                            this.StatusText2.text = string.Format("残矢{1} HP{3:f1} {2}円 評判{0:f1}", new object[]
                                            {
                                                this.AVGEval,
                                                this.main.zanKnife,
                                                this.money,
                                                this.hp
                                            }) + text;
                                        }
                                        else
                                        {
                                            bool flag23 = this.isAimWeapon();
                                            if (flag23)
                                            {
                                                // As in the other aim layouts, {1}/{2} are reload
                                                // and magazine, and {4} is hp.
                                                this.StatusText2.text = string.Format("残弾{1}/{2} HP{4:f1} {3}円 評判{0:f1}", new object[]
                                                {
                                                    this.AVGEval,
                                                    this.reload,
                                                    this.magazine,
                                                    this.money,
                                                    this.hp
                                                }) + text;
                                            }
                                            else
                                            {
                                                // Default layout for this branch: hp and hunger use
                                                // one decimal, money is the raw integer, and the
                                                // rating goes last.
                                                this.StatusText2.text = string.Format("HP{2:f1} 空腹{3:f1} {1}円 評判{0:f1}", new object[]
                                                {
                                                    this.AVGEval,
                                                    this.money,
                                                    this.hp,
                                                    this.hungry
                                                }) + text;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The baseball counts are added only while main.inBatterBox is set and a
                        // pitcher index (0 or more) exists. For example, with 2 balls, 1 strike, 0
                        // outs and 3 home runs the suffix is " B2S1O0 HR3".
                        bool flag24 = this.main.inBatterBox && this.main.pitcherNo >= 0;
                        if (flag24)
                        {
                            Text statusText = this.StatusText2;
                            string text2 = statusText.text;
                            // string.Concat over objects calls ToString on each counter, so they
                            // print with their default formatting and no padding.
                            statusText.text = string.Concat(new object[]
                            {
                                text2,
                                " B",
                                this.main.unfairBall,
                                "S",
                                this.main.strikeBall,
                                "O",
                                this.main.outCount,
                                " HR",
                                this.main.homeRun
                            });
                        }
                        // Placed after every append so that VR or a non-zero UI mode always wins
                        // and leaves the line empty.
                        bool flag25 = Main.vr == 1 || this.main.UImode > 0;
                        if (flag25)
                        {
                            this.StatusText2.text = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parents every qualifying entry of Main.ch within 5 units of Main.ch[2] to parent, marks
        /// it wait, scatters it randomly on the parent and calls personalSpace. Index 2 itself and
        /// the index held in Main.chcc[2].isDakko are never moved.
        /// </summary>
        void rideNearHuman(GameObject parent)
        {
            for (int i = 0; i < Main.chcc.Count; i++)
            {
                // Skips missing, dead, exited or sleeping entries, any entry whose isNoRagDoll is
                // false, and index 2. The loop bound is Main.chcc.Count, and Main.ch is indexed
                // with the same i.
                bool flag = Main.ch[i] == null || i == 2 || Main.chcc[i].isDead || Main.chcc[i].isExit || Main.chcc[i].isSleep || !Main.chcc[i].isNoRagDoll;
                if (!flag)
                {
                    // The entry whose index equals Main.chcc[2].isDakko is left alone, so it keeps
                    // its current parent.
                    bool flag2 = Main.chcc[2].isDakko == i;
                    if (!flag2)
                    {
                        // The radius is strict: an entry exactly 5 units away is not picked up.
                        float d = Vector3.Distance(Main.ch[2].transform.position, Main.ch[i].transform.position);
                        bool flag3 = d < 5f;
                        if (flag3)
                        {
                            Main.chcc[i].wait = true;
                            Main.ch[i].transform.SetParent(parent.transform);
                            // x and z are drawn independently from -1 to 1, so riders land
                            // anywhere inside a 2 by 2 square around the parent origin. y copies
                            // Main.chcc[2]'s local height, so riders share its height on the
                            // parent.
                            Vector3 b = new Vector3(UnityEngine.Random.Range(-1f, 1f), Main.chcc[2].transform.localPosition.y, UnityEngine.Random.Range(-1f, 1f));
                            // Vector3.zero plus the offset is just the offset, so the rider's
                            // local position on the parent is exactly b.
                            Main.ch[i].transform.localPosition = Vector3.zero + b;
                            // personalSpace runs after the rider is placed, so it works on the new
                            // position.
                            Main.chcc[i].personalSpace();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes rideNearHuman for entries still within 5 units of Main.ch[2]: those that are
        /// waiting and parented to parent are released to the scene root and have wait cleared.
        /// </summary>
        void getoffNearHuman(GameObject parent)
        {
            for (int i = 0; i < Main.chcc.Count; i++)
            {
                bool flag = Main.ch[i] == null || i == 2 || Main.chcc[i].isDead || Main.chcc[i].isExit || Main.chcc[i].isSleep || !Main.chcc[i].isNoRagDoll;
                if (!flag)
                {
                    bool flag2 = Main.chcc[2].isDakko == i;
                    if (!flag2)
                    {
                        // Both conditions are required, so a waiting entry parented elsewhere, or
                        // an entry not waiting, stays as it is.
                        bool flag3 = Main.chcc[i].wait && Main.ch[i].transform.parent.gameObject == parent.gameObject;
                        if (flag3)
                        {
                            float d = Vector3.Distance(Main.ch[2].transform.position, Main.ch[i].transform.position);
                            bool flag4 = d < 5f;
                            // An entry that drifted 5 units or more away is not released here and
                            // keeps wait set and its parent.
                            if (flag4)
                            {
                                Main.chcc[i].wait = false;
                                // Setting parent to null keeps the world position, so the entry
                                // stays where it stood when released.
                                Main.ch[i].transform.parent = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame driver for the controlled character. Each numbered step below depends on the
        /// state left by the previous ones, as the comments on those steps note.
        /// </summary>
        private void Player()
        {
            // The implicit Unity Object bool is false for null or destroyed components, so a
            // missing myHair is skipped rather than dereferenced. Each of the three hair
            // components is re-enabled each call if something disabled it.
            bool flag = this.myHair && !this.myHair.enabled;
            if (flag)
            {
                this.myHair.enabled = true;
            }
            bool flag2 = this.myHair2 && !this.myHair2.enabled;
            if (flag2)
            {
                this.myHair2.enabled = true;
            }
            bool flag3 = this.myHair3 && !this.myHair3.enabled;
            if (flag3)
            {
                this.myHair3.enabled = true;
            }
            // Passing zero for both ends collapses the gun line to a single point at the origin
            // whenever no aim weapon is held.
            bool flag4 = !this.isAimWeapon();
            if (flag4)
            {
                this.gunLine(Vector3.zero, Vector3.zero);
            }
            this.BaloonUpdate();
            // Once Main.isGameOver is set, only GameOver runs. Text clearing, grounding, movement
            // and sounds are all skipped.
            bool isGameOver = Main.isGameOver;
            if (isGameOver)
            {
                this.GameOver();
            }
            else
            {
                // The four action text slots are emptied at the start of every call, so a prompt
                // stays visible only if code later in the call writes it again.
                this.showActionText(string.Empty);
                this.showActionText1(string.Empty);
                this.showActionText2(string.Empty);
                this.showActionStatic(string.Empty);
                // The throttled block runs only when timerFast has reached zero or below. Outside
                // Auto it refills timerFast to 0.3. In Auto this line leaves timerFast unchanged,
                // so the block is not re-armed by this assignment.
                bool flag5 = this.timerFast <= 0f;
                if (flag5)
                {
                    bool flag6 = !Main.Auto;
                    if (flag6)
                    {
                        this.timerFast = 0.3f;
                    }
                    // The same object cannot occupy both hands: when holdItem and holdItem2 match,
                    // the second slot is emptied and isItemHave2 becomes -1.
                    bool flag7 = this.holdItem != null && this.holdItem == this.holdItem2;
                    if (flag7)
                    {
                        this.holdItem2 = null;
                        this.isItemHave2 = -1;
                    }
                    // A held cart has its local height forced every throttled pass: -1.79 when
                    // both inPool and inWater are set, otherwise -0.019. Its x and z are kept.
                    bool flag8 = this.holdItem != null && this.holdItem.name == "cart";
                    if (flag8)
                    {
                        bool flag9 = this.inPool && this.inWater;
                        if (flag9)
                        {
                            this.holdItem.transform.localPosition = new Vector3(this.holdItem.transform.localPosition.x, -1.79f, this.holdItem.transform.localPosition.z);
                        }
                        else
                        {
                            this.holdItem.transform.localPosition = new Vector3(this.holdItem.transform.localPosition.x, -0.019f, this.holdItem.transform.localPosition.z);
                        }
                    }
                    this.UpdateStatusName();
                    // These two checks keep mirrorCamera active exactly while inWomensToilet is
                    // set, and call SetActive only when the state actually differs.
                    bool flag10 = !this.inWomensToilet && this.mirrorCamera.active;
                    if (flag10)
                    {
                        this.mirrorCamera.SetActive(false);
                    }
                    bool flag11 = this.inWomensToilet && !this.mirrorCamera.active;
                    if (flag11)
                    {
                        this.mirrorCamera.SetActive(true);
                    }
                    this.updateKasa();
                    this.informationUpdate();
                    // Type 0 gets the nearest-target scan, the zombie check and the full status
                    // rebuild. Type 51 gets a simpler status written here. Any other type gets
                    // neither.
                    bool flag12 = this.type == 0;
                    if (flag12)
                    {
                        this.lookableNearestNo = this.GetNearestAll();
                        this.ZombieModeCheck();
                        this.playerStatusUpdate();
                    }
                    else
                    {
                        bool flag13 = this.type == 51;
                        if (flag13)
                        {
                            // For type 51 the speech bubble text is emptied and the bubble object
                            // deactivated whenever it is found active.
                            bool active = this.Fukidasi.active;
                            if (active)
                            {
                                this.fukidasi.text = string.Empty;
                                this.Fukidasi.SetActive(false);
                            }
                            bool spanish = Main.Spanish;
                            if (spanish)
                            {
                                // Same field order as in playerStatusUpdate (hungry, hp, emotion,
                                // hpMax), with emotion first on screen. StatusText2 is written
                                // here with no null check.
                                this.StatusText2.text = string.Format("Emotion{2:f1} HP{1:f0}/{3:f0} Hambre{0:f0} ", new object[]
                                {
                                    this.hungry,
                                    this.hp,
                                    this.emotion,
                                    this.hpMax
                                });
                            }
                            else
                            {
                                bool english = Main.English;
                                if (english)
                                {
                                    this.StatusText2.text = string.Format("情绪{2:f1} 血量{1:f0}/{3:f0} 饥饿{0:f0} ", new object[]
                                    {
                                        this.hungry,
                                        this.hp,
                                        this.emotion,
                                        this.hpMax
                                    });
                                }
                                else
                                {
                                    this.StatusText2.text = string.Format("感情{2:f1} HP{1:f0}/{3:f0} 空腹{0:f0} ", new object[]
                                    {
                                        this.hungry,
                                        this.hp,
                                        this.emotion,
                                        this.hpMax
                                    });
                                }
                            }
                        }
                    }
                    // Distance from Main.ch[2] to main.krutil decides riding. Closer than 2 while
                    // not jumping attaches; farther than 2 while riding detaches. At exactly 2
                    // neither branch fires, so the current state is kept.
                    float d = Vector3.Distance(Main.ch[2].transform.position, this.main.krutil.transform.position);
                    bool flag14 = d < 2f && !this.main.inKrutil && !this.isJump;
                    if (flag14)
                    {
                        // The character is parented first. SetParent keeps the world position, so
                        // its localPosition becomes relative to krutil, and rideNearHuman reads
                        // Main.chcc[2]'s local y to seat the others.
                        base.transform.SetParent(this.main.krutil.transform);
                        this.rideNearHuman(this.main.krutil);
                        this.main.inKrutil = true;
                    }
                    else
                    {
                        // On leaving, the character is unparented and inKrutil cleared before
                        // nearby riders are released.
                        bool flag15 = d > 2f && this.main.inKrutil;
                        if (flag15)
                        {
                            base.transform.parent = null;
                            this.main.inKrutil = false;
                            this.getoffNearHuman(this.main.krutil);
                        }
                    }
                }
                // Runs on every non-game-over call, not only throttled ones. While riding, sound
                // channel 2 is stopped and krutil spins about its own z axis at 70 degrees per
                // second, so about 1.17 degrees per frame at 60 frames per second.
                bool inKrutil = this.main.inKrutil;
                if (inKrutil)
                {
                    this.main.stopSound2();
                    this.main.krutil.transform.Rotate(new Vector3(0f, 0f, 1f), Time.deltaTime * 70f);
                }
                // isGround is cleared every call and only set again below. On a vehicle or skis it
                // therefore stays false for the rest of this call.
                this.isGround = false;
                bool flag16 = !this.isMobile && !this.isSki;
                if (flag16)
                {
                    // Unity's implicit bool makes a missing or destroyed cc count as not grounded
                    // instead of throwing.
                    bool flag17 = this.cc && this.cc.enabled && this.cc.isGrounded;
                    if (flag17)
                    {
                        this.isGround = true;
                    }
                    // Casts 10 units straight down against layer mask 1, which selects layer 0
                    // only. A miss leaves the shadow where it was and skips all the attach and
                    // detach checks below.
                    bool flag18 = Physics.Raycast(base.transform.position, Vector3.down, out this.hit, 10f, 1);
                    if (flag18)
                    {
                        // The shadow sits 0.01 above the hit point, which keeps it just above the
                        // surface it marks.
                        this.main.shadow.transform.position = this.hit.point + Vector3.up * 0.01f;
                        // A surface closer than 0.1 also counts as ground, so a character with a
                        // non-grounded or disabled cc still counts as standing.
                        bool flag19 = this.hit.distance < 0.1f;
                        if (flag19)
                        {
                            this.isGround = true;
                        }
                        // Standing on an object named bus attaches the character to it, but only
                        // when it has no parent yet, so an existing parent such as krutil is not
                        // overridden. busName records the collider name.
                        bool flag20 = this.hit.collider.name == "bus";
                        if (flag20)
                        {
                            bool flag21 = this.transform.parent == null;
                            if (flag21)
                            {
                                this.isBus = true;
                                this.busName = this.hit.collider.name;
                                base.transform.SetParent(this.hit.collider.transform);
                            }
                        }
                        else
                        {
                            // The goat does the same as the bus and also snaps the animator to the
                            // Seiza state with a zero-length cross-fade.
                            bool flag22 = this.hit.collider.name == "goat";
                            if (flag22)
                            {
                                bool flag23 = this.transform.parent == null;
                                if (flag23)
                                {
                                    this.isBus = true;
                                    this.busName = this.hit.collider.name;
                                    base.transform.SetParent(this.hit.collider.transform);
                                    this.anim.CrossFade("Seiza", 0f);
                                }
                            }
                            else
                            {
                                bool flag24 = this.hit.collider.name == "Shark";
                                if (flag24)
                                {
                                    // Sea animals are ridden only if the character is unparented
                                    // and the animal is not the object held in either hand.
                                    // Carrying one of them does not attach the character to it.
                                    bool flag25 = this.transform.parent == null && this.holdItem != this.hit.transform.gameObject && this.holdItem2 != this.hit.transform.gameObject;
                                    if (flag25)
                                    {
                                        this.isBus = true;
                                        this.busName = this.hit.collider.name;
                                        base.transform.SetParent(this.hit.collider.transform);
                                        this.anim.CrossFade("Seiza", 0f);
                                    }
                                }
                                else
                                {
                                    bool flag26 = this.hit.collider.name == "Orca";
                                    if (flag26)
                                    {
                                        bool flag27 = this.transform.parent == null && this.holdItem != this.hit.transform.gameObject && this.holdItem2 != this.hit.transform.gameObject;
                                        if (flag27)
                                        {
                                            this.isBus = true;
                                            this.busName = this.hit.collider.name;
                                            base.transform.SetParent(this.hit.collider.transform);
                                            this.anim.CrossFade("Seiza", 0f);
                                        }
                                    }
                                    else
                                    {
                                        bool flag28 = this.hit.collider.name == "Dolphin";
                                        if (flag28)
                                        {
                                            bool flag29 = this.transform.parent == null && this.holdItem != this.hit.transform.gameObject && this.holdItem2 != this.hit.transform.gameObject;
                                            if (flag29)
                                            {
                                                this.isBus = true;
                                                this.busName = this.hit.collider.name;
                                                base.transform.SetParent(this.hit.collider.transform);
                                                this.anim.CrossFade("Seiza", 0f);
                                            }
                                        }
                                        else
                                        {
                                            bool flag30 = this.hit.collider.name == "Turtle";
                                            if (flag30)
                                            {
                                                bool flag31 = this.transform.parent == null && this.holdItem != this.hit.transform.gameObject && this.holdItem2 != this.hit.transform.gameObject;
                                                if (flag31)
                                                {
                                                    this.isBus = true;
                                                    this.busName = this.hit.collider.name;
                                                    base.transform.SetParent(this.hit.collider.transform);
                                                    this.anim.CrossFade("Seiza", 0f);
                                                }
                                            }
                                            else
                                            {
                                                // Any other hit surface ends a ride: when isBus is
                                                // set it is cleared and the character is unparented.
                                                // A missed raycast does not reach this branch.
                                                bool flag32 = this.isBus;
                                                if (flag32)
                                                {
                                                    this.isBus = false;
                                                    base.transform.parent = null;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // In Auto mode, an open information window with informationNo 0 or above is
                // redrawn through information on every call.
                bool flag33 = Main.Auto && this.informationWindow && this.informationNo >= 0;
                if (flag33)
                {
                    this.information(this.informationNo);
                }
                // Everything below is manual control only. freeze and wait stop sound channel 2,
                // and so does communicating; neither freeze nor communicating touches the anim
                // speed.
                bool flag34 = !Main.Auto;
                if (flag34)
                {
                    bool flag35 = this.freeze;
                    if (flag35)
                    {
                        this.main.stopSound2();
                    }
                    else
                    {
                        // state is reset to 0 before Player2 runs. The joypad flags are cleared
                        // after it returns, so each click is consumed by exactly one Player2 call.
                        this.state = 0;
                        this.Player2();
                        this.main._joypadA.onClicked = false;
                        this.main._joypadB.onClicked = false;
                        this.main._joypadX.onClicked = false;
                        this.main._joypadY.onClicked = false;
                        this.main._joypadL.onClicked = false;
                        this.main._joypadR.onClicked = false;
                        bool flag36 = this.wait;
                        if (flag36)
                        {
                            // While waiting, the animator speed parameter is forced to 0 and the
                            // footstep channel stopped, and no costs or animations below are
                            // applied.
                            this.anim.SetFloat("speed", 0f);
                            this.main.stopSound2();
                        }
                        else
                        {
                            bool isCommunicate = this.isCommunicate;
                            if (isCommunicate)
                            {
                                this.main.stopSound2();
                            }
                            else
                            {
                                // Movement costs scale with speed and frame time. At speed 2 over
                                // 0.02 s, power drops by 0.012 and hungry rises by 0.002.
                                this.power -= this.speed * Time.deltaTime * 0.3f;
                                this.hungry += this.speed * Time.deltaTime * 0.05f;
                                // Within either datetime range, 39600 to 43200 or 64800 to 68400
                                // inclusive, a hunger of 40 or more adds a second increment. The
                                // ranges do not overlap, so the rate at most doubles. In the
                                // earlier example hunger then rises by 0.004 per frame.
                                bool flag37 = this.hungry >= 40f && this.main.datetime >= 39600f && this.main.datetime <= 43200f;
                                if (flag37)
                                {
                                    this.hungry += this.speed * Time.deltaTime * 0.05f;
                                }
                                bool flag38 = this.hungry >= 40f && this.main.datetime >= 64800f && this.main.datetime <= 68400f;
                                if (flag38)
                                {
                                    this.hungry += this.speed * Time.deltaTime * 0.05f;
                                }
                                // Swimming, footsteps and the upspeed override apply only on foot
                                // and unparented, so riding a bus, krutil, animal or vehicle skips
                                // them.
                                bool flag39 = !this.isMobile && !this.isSki && this.transform.parent == null;
                                if (flag39)
                                {
                                    bool swimming = false;
                                    // Water counts either from isSwim or from the region z < -210
                                    // and y <= -1.2. Only a speed of 2 or more switches to the
                                    // swim animation.
                                    bool flag40 = this.isSwim || (this.transform.position.z < -210f && this.transform.position.y <= -1.2f);
                                    if (flag40)
                                    {
                                        bool flag41 = this.speed >= 2f;
                                        if (flag41)
                                        {
                                            this.anim.SetInteger("FlyMove", 0);
                                            this.anim.SetBool("Swim", true);
                                            // Swimming scales speed to 40 percent for this call,
                                            // so speed 5 becomes 2. The reduced value is what the
                                            // footstep checks below compare.
                                            this.speed *= 0.4f;
                                            swimming = true;
                                        }
                                    }
                                    if (!swimming)
                                    {
                                        // In the water region below speed 2, FlyMove is set to 1
                                        // instead of swimming. Everywhere else Swim is simply
                                        // turned off.
                                        bool flag42 = this.transform.position.z < -210f && this.transform.position.y <= -1.2f && this.speed < 2f;
                                        if (flag42)
                                        {
                                            this.anim.SetBool("Swim", false);
                                            this.anim.SetInteger("FlyMove", 1);
                                        }
                                        else
                                        {
                                            this.anim.SetBool("Swim", false);
                                        }
                                    }
                                    // Main.footStep holds 0 for silence, 1 for the se31 walk loop
                                    // and 2 for the se14 run loop. A loop is restarted only when
                                    // the band changes, so it is not re-triggered every frame.
                                    bool flag43 = this.speed > 0f && this.speed <= 2.5f && Main.footStep != 1;
                                    if (flag43)
                                    {
                                        Main.footStep = 1;
                                        this.main.stopSound2();
                                        // Pitch grows with speed: speed 1 gives 1.0 on the walk
                                        // loop. On the run loop, speed 4 gives 0.8.
                                        this.main.audioSource2.pitch = 0.9f + this.speed / 10f;
                                        this.main.playSoundLoop2(this.main.se31);
                                    }
                                    bool flag44 = this.speed > 2.5f && Main.footStep != 2;
                                    if (flag44)
                                    {
                                        Main.footStep = 2;
                                        this.main.stopSound2();
                                        this.main.audioSource2.pitch = 0.4f + this.speed / 10f;
                                        this.main.playSoundLoop2(this.main.se14);
                                    }
                                    // Checked after the start tests, so standing still, jumping,
                                    // being off the ground or swimming silences the channel and
                                    // resets footStep to 0 in the same call.
                                    bool flag45 = this.speed <= 0f || this.isJump || !this.isGround || this.isSwim;
                                    if (flag45)
                                    {
                                        bool flag46 = Main.footStep > 0;
                                        if (flag46)
                                        {
                                            this.main.stopSound2();
                                            Main.footStep = 0;
                                        }
                                    }
                                    // In the region z < -200 with y below -1.5, upspeed is set to
                                    // 1 on every call while the character stays there.
                                    bool flag47 = this.transform.position.z < -200f && this.transform.position.y < -1.5f;
                                    if (flag47)
                                    {
                                        this.upspeed = 1f;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
