/*
 * Nested enumerator classes run multi-step behaviours for one Character as hand-written coroutine
 * state machines: buying and eating food, queueing for two shared toilet stalls, following another
 * character, facing a reporting character, and using the men's restroom. Each MoveNext reads the
 * stored resume state, sets it to -1, and switches on the saved value. The helpers then either
 * Suspend, which stores the yielded value plus the next state and returns true, or finish, which
 * resets the owner's state, sets newGoalTanomu and returns false. When run as a Unity coroutine, a
 * yielded null resumes on the next frame and a WaitForSeconds resumes after the delay. Arrival is
 * detected by calling calcPath, clearing isGoal and isGoal2, and then polling those flags once per
 * frame until one turns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Yandere {
    public partial class Character : MonoBehaviour {
        private sealed partial class dd : IEnumerator<object>, IEnumerator, IDisposable {
            /// <summary>
            /// Food routine. A fresh instance starts at state 0, whose checks run in order: food
            /// already in hand is eaten through eatFood; hunger below 15 or money below 120 makes
            /// the character refuse and finish; otherwise the character stands up, walks to the
            /// shop, pays, and eats either on the spot or after walking to a seat.
            /// </summary>
            public bool MoveNext() {
                int resume = amk;
                // Resetting amk before dispatch means any path that returns without Suspend leaves
                // -1, so a later MoveNext falls to default and returns false; Suspend writes the
                // real next state.
                amk = -1;
                switch (resume) {
                case 0:
                    if (amh.holdItem != null && amh.isFoods(amh.holdItem)) {
                        // The value returned by eatFood is yielded as Current, and the routine
                        // resumes at case 1 when the scheduler calls MoveNext again.
                        return Suspend(amh.eatFood(), 1);
                    }
                    // The threshold is strict, so hungry 14.9 refuses and 15.0 goes on to the
                    // money check.
                    if (amh.hungry < 15f) {
                        if (Main.English) {
                            amh.showTalkText("I'm not hungry.");
                        } else {
                            amh.showTalkText("お腹すいてない");
                        }
                        return Finish();
                    }
                    // The 120 here is the same amount deducted at case 4; the English pointText
                    // shows it as "-$1.2", that is, in hundredths.
                    if (amh.money < 120) {
                        if (Main.English) {
                            amh.showTalkText("no enough money.");
                        } else {
                            amh.showTalkText("お金がない");
                        }
                        return Finish();
                    }
                    amh.emotion += 10f;
                    // Clearing both sit flags starts the stand-up animation, and WaitForStandUp
                    // then polls until the animator has left "SitDown".
                    amh.anim.SetBool("SitDown", false);
                    amh.anim.SetBool("SitDown2", false);
                    return WaitForStandUp();
                case 1:
                    // This is the resume point after eatFood. When the character is dead, it
                    // returns false without Finish, so state and newGoalTanomu are left untouched.
                    if (!amh.isDead) {
                        if (Main.English) {
                            amh.showTalkText("Gochisosama!");
                        } else {
                            amh.showTalkText("ごちそうさま！");
                        }
                        amh.holdItem = null;
                        amh.state = 24;
                        amh.newGoalTanomu = true;
                    }
                    return false;
                case 2:
                    // State 2 re-polls the stand-up once per frame.
                    return WaitForStandUp();
                case 3:
                    // State 3 re-polls arrival at the shop once per frame.
                    return WalkToShop();
                case 4:
                    amh.playSound(amh.main.se11);
                    // Money is deducted here, at the counter, after the wait set in WalkToShop.
                    amh.money -= 120;
                    if (Main.English) {
                        amh.pointText("-$1.2", Color.red);
                    } else {
                        amh.pointText("-120円", Color.red);
                    }
                    amf = 0;
                    while (true) {
                        // Random.Range with ints excludes the upper bound, so indices run from 0
                        // to foods.Length-1. The loop ends only when isBuyFood accepts an index,
                        // so at least one food must be buyable.
                        amf = UnityEngine.Random.Range(0, amh.foods.Length);
                        if (amh.isBuyFood(amf)) {
                            break;
                        }
                    }
                    // The prefab is loaded from the Resources path "foods/" plus the chosen name
                    // and spawned half a unit above the shop.
                    amg = UnityEngine.Object.Instantiate((GameObject)Resources.Load("foods/" + amh.foods[amf]), amh.shop.transform.position + Vector3.up * 0.5f, Quaternion.identity);
                    // Unity appends "(Clone)" to instantiated names; stripping it leaves the bare
                    // prefab name on the held object.
                    amg.name = amg.name.Replace("(Clone)", string.Empty);
                    amh.itemEquipRightHand(amg);
                    amh.holdItem = amg;
                    // Only characters with no 0–3 whose type is not 45 walk to a fixed seat: no 0
                    // goes to points[7], 1 to points[12], 2 to points[2] and 3 to points[15].
                    // Everyone else eats where they stand through cases 5–9.
                    if (amh.type != 45 && amh.no < 4) {
                        if (amh.no == 0) {
                            amh.goal = amh.main.points[7];
                        } else if (amh.no == 1) {
                            amh.goal = amh.main.points[12];
                        } else if (amh.no == 2) {
                            amh.goal = amh.main.points[2];
                        } else {
                            amh.goal = amh.main.points[15];
                        }
                        amh.calcPath();
                        amh.isGoal = amh.isGoal2 = false;
                        return WalkToSeat();
                    }
                    if (Main.English) {
                        amh.showTalkText("Itadakimasu!");
                    } else {
                        amh.showTalkText("いただきます！");
                    }
                    // The on-the-spot meal waits 2 s, triggers "Eat", waits 2 s, plays the sound,
                    // waits 5 s, applies the meal, waits 5 s, removes the food and waits 10 s.
                    // That is 24 s in all, not divided by Main.speed4.
                    return Suspend(new WaitForSeconds(2f), 5);
                case 5:
                    amh.anim.SetTrigger("Eat");
                    return Suspend(new WaitForSeconds(2f), 6);
                case 6:
                    amh.EatOrDrinkSound();
                    return Suspend(new WaitForSeconds(5f), 7);
                case 7:
                    ApplyMeal();
                    return Suspend(new WaitForSeconds(5f), 8);
                case 8:
                    UnityEngine.Object.Destroy(amg);
                    amh.holdItem = null;
                    return Suspend(new WaitForSeconds(10f), 9);
                case 9:
                    if (Main.English) {
                        amh.showTalkText("Gochisosama!");
                    } else {
                        amh.showTalkText("ごちそうさま！");
                    }
                    // Type 45 returns to state 0 while everyone else gets 24. This branch returns
                    // false directly, which is valid because amk is already -1.
                    if (amh.type == 45) {
                        amh.state = 0;
                    } else {
                        amh.state = 24;
                    }
                    amh.newGoalTanomu = true;
                    return false;
                case 10:
                    // State 10 re-polls arrival at the seat once per frame.
                    return WalkToSeat();
                case 11:
                    // The seated meal (cases 11–16) uses the same timings as cases 5–9 but ends
                    // through Finish, so the state is always 24.
                    if (Main.English) {
                        amh.showTalkText("Itadakimasu!");
                    } else {
                        amh.showTalkText("いただきます！");
                    }
                    return Suspend(new WaitForSeconds(2f), 12);
                case 12:
                    amh.anim.SetTrigger("Eat");
                    return Suspend(new WaitForSeconds(2f), 13);
                case 13:
                    amh.EatOrDrinkSound();
                    return Suspend(new WaitForSeconds(5f), 14);
                case 14:
                    ApplyMeal();
                    return Suspend(new WaitForSeconds(5f), 15);
                case 15:
                    UnityEngine.Object.Destroy(amg);
                    amh.holdItem = null;
                    return Suspend(new WaitForSeconds(10f), 16);
                case 16:
                    if (Main.English) {
                        amh.showTalkText("Gochisosama!");
                    } else {
                        amh.showTalkText("ごちそうさま！");
                    }
                    return Finish();
                default:
                    return false;
                }
            }

            /// <summary>
            /// While the animator still reports "SitDown", this resumes at state 2 next frame. Once
            /// standing, it clears the goal flags and continues straight into WalkToShop within the
            /// same MoveNext call.
            /// </summary>
            private bool WaitForStandUp() {
                if (amh.isAnime("SitDown")) {
                    return Suspend(null, 2);
                }
                amh.isGoal = amh.isGoal2 = false;
                if (Main.English) {
                    amh.showTalkText("Hurry to the store");
                } else {
                    amh.showTalkText("お店に急げ");
                }
                return WalkToShop();
            }

            /// <summary>
            /// Until isGoal is true, this resumes at state 3 each frame. If hunger drops below 15
            /// on the way, it abandons with state 24.
            /// </summary>
            private bool WalkToShop() {
                if (!amh.isGoal) {
                    if (amh.hungry < 15f) {
                        amh.state = 24;
                        amh.newGoalTanomu = true;
                        return false;
                    }
                    return Suspend(null, 3);
                }
                // On arrival, the character copies the goal's rotation to face the counter.
                amh.transform.rotation = amh.goal.transform.rotation;
                amh.personalSpace();
                if (amh.holdItem != null) {
                    // Any item already held is dropped here, before the bought food is equipped at
                    // case 4.
                    amh.ItemDrop();
                }
                if (Main.English) {
                    amh.showTalkText("I’ll take this.");
                } else {
                    amh.showTalkText("これください");
                }
                amh.emotion += 10f;
                // The counter wait is 1–3 s divided by Main.speed4; with speed4 2 it lasts 0.5–1.5
                // s.
                return Suspend(new WaitForSeconds(UnityEngine.Random.Range(1f, 3f) / Main.speed4), 4);
            }

            /// <summary>
            /// Polls at state 10 until arrival. If the goal is gone or its name lacks "sofa", the
            /// routine finishes without eating, and holdItem still references the bought food.
            /// </summary>
            private bool WalkToSeat() {
                if (!amh.isGoal) {
                    return Suspend(null, 10);
                }
                // The Unity object-to-bool conversion is false for a null or destroyed goal, so
                // this also covers a seat removed during the walk.
                if (!amh.goal || amh.goal.name.IndexOf("sofa") < 0) {
                    return Finish();
                }
                // The character snaps onto the sofa's position and rotation before the sit flag is
                // set, then waits 2 / speed4 seconds.
                amh.transform.position = amh.goal.transform.position;
                amh.transform.rotation = amh.goal.transform.rotation;
                amh.anim.SetBool("SitDown", true);
                amh.isSitdown = true;
                return Suspend(new WaitForSeconds(2f / Main.speed4), 11);
            }

            /// <summary>
            /// Emotion rises by 30 with no cap. Hunger falls by 50 and is floored at 0, so 35
            /// becomes 0. Power rises by 30 and is capped at 100, so 85 becomes 100. HP rises by 30
            /// and is capped at hpMax.
            /// </summary>
            private void ApplyMeal() {
                amh.emotion += 30f;
                amh.hungry -= 50f;
                if (amh.hungry < 0f) {
                    amh.hungry = 0f;
                }
                amh.pointText("-50hungry", Color.white);
                amh.power += 30f;
                if (amh.power > 100f) {
                    amh.power = 100f;
                }
                amh.hp += 30f;
                if (amh.hp > amh.hpMax) {
                    amh.hp = amh.hpMax;
                }
            }

            /// <summary>
            /// This is the normal end of the food routine: state 24, a new-goal request, and no
            /// further steps.
            /// </summary>
            private bool Finish() {
                amh.state = 24;
                amh.newGoalTanomu = true;
                amk = -1;
                return false;
            }

            /// <summary>
            /// Stores the value to yield and records the resume state unless Dispose already ran.
            /// It always returns true, so one more yield happens after disposal, and then amk stays
            /// -1.
            /// </summary>
            private bool Suspend(object value, int next) {
                ami = value;
                if (!amj) {
                    amk = next;
                }
                return true;
            }

            object IEnumerator<object>.Current {
                get {
                    return ami;
                }
            }

            object IEnumerator.Current {
                get {
                    return ami;
                }
            }

            /// <summary>
            /// Setting amj stops any later Suspend from restoring a resume state, so the next
            /// MoveNext returns false.
            /// </summary>
            public void Dispose() {
                amj = true;
                amk = -1;
            }

            public void Reset() {
                // These state machines cannot be rewound; a fresh instance is needed to run a
                // routine again.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Toilet-stall routine. It runs only while urine is at least 80 and shares two stall
        /// slots, Main.Toilet01 and Main.Toilet02, across characters; -1 marks a slot as free, and
        /// a claiming character writes its own no.
        /// </summary>
        private sealed class de : IEnumerator<object>, IEnumerator, IDisposable {
            internal Character owner;
            internal object current;
            internal bool disposed;
            /// <summary>
            /// 0 means not started, -1 means finished or disposed, and other values are the case to
            /// resume at.
            /// </summary>
            internal int resumeState;

            public de() {
            }

            /// <summary>
            /// The steps are: wait 2–3 s, stand up, walk to the current goal, claim a stall, walk
            /// to it, sit for 6–12 s, relieve, walk to toilet03, pause, and finish. Each of these
            /// times is divided by Main.speed4.
            /// </summary>
            public bool MoveNext() {
                int resume = resumeState;
                resumeState = -1;
                switch (resume) {
                case 0:
                    // Every bail-out in this class goes through Finish, which returns the
                    // character to state 0.
                    if (owner.urine < 80f) {
                        return Finish();
                    }
                    return Suspend(new WaitForSeconds(UnityEngine.Random.Range(2f, 3f) / Main.speed4), 1);
                case 1:
                    owner.anim.SetBool("SitDown", false);
                    owner.anim.SetBool("SitDown2", false);
                    // No calcPath runs here; the character walks toward whatever goal is already
                    // set, and WaitInQueue polls for arrival.
                    owner.isGoal = owner.isGoal2 = false;
                    return WaitInQueue();
                case 2:
                    // Urine is re-checked every frame while the character walks to the queue, so
                    // dropping below 80 on the way cancels the routine.
                    if (owner.urine < 80f) {
                        return Finish();
                    }
                    return WaitInQueue();
                case 3:
                    return TakeStall();
                case 4:
                    return WalkToStall();
                case 5:
                    // ToString("0") rounds to a whole number, so urine 87.6 shows "-88".
                    owner.pointText("-" + owner.urine.ToString("0"), Color.white);
                    owner.urine = 0f;
                    owner.playSound(owner.main.se12);
                    owner.anim.SetBool("SitDown", false);
                    owner.anim.SetBool("SitDown2", false);
                    if (Main.English) {
                        owner.showTalkText("I feel so much better");
                    } else {
                        owner.showTalkText("すっきり");
                    }
                    owner.emotion += 10f;
                    // After relieving, the character paths to toilet03, and WalkAway polls at
                    // state 6.
                    owner.goal = owner.toilet03;
                    owner.calcPath();
                    owner.isGoal = owner.isGoal2 = false;
                    return WalkAway();
                case 6:
                    return WalkAway();
                case 7:
                    return Finish();
                default:
                    return false;
                }
            }

            /// <summary>
            /// Once the character arrives at the queue spot, it complains aloud only when both
            /// stalls are taken, then tries to claim one.
            /// </summary>
            private bool WaitInQueue() {
                if (!owner.isGoal) {
                    return Suspend(null, 2);
                }
                owner.personalSpace();
                if (Main.Toilet01 != -1 && Main.Toilet02 != -1) {
                    if (Main.English) {
                        owner.showTalkText("hurry up");
                    } else {
                        owner.showTalkText("早く出ろー");
                    }
                }
                return TakeStall();
            }

            /// <summary>
            /// Claims Toilet01 first, then Toilet02, and sets the goal to that stall's position.
            /// With both taken, it finishes if urine has dropped, quits without Finish if state is
            /// no longer 18, or otherwise re-checks next frame at state 3. A dead owner skips
            /// claiming and paths to its existing goal.
            /// </summary>
            private bool TakeStall() {
                if (!owner.isDead) {
                    if (Main.Toilet01 == -1) {
                        Main.Toilet01 = owner.no;
                        owner.goal = Main.Toilet01Pos;
                    } else if (Main.Toilet02 == -1) {
                        Main.Toilet02 = owner.no;
                        owner.goal = Main.Toilet02Pos;
                    } else {
                        if (owner.urine < 80f) {
                            return Finish();
                        }
                        if (owner.state != 18) {
                            return false;
                        }
                        return Suspend(null, 3);
                    }
                }
                // Clearing goalBias sends the path to the exact stall position.
                owner.goalBias = Vector3.zero;
                owner.calcPath();
                owner.isGoal = owner.isGoal2 = false;
                return WalkToStall();
            }

            /// <summary>
            /// Polls at state 4 until arrival, cancelling if urine fell below 80. It then clears
            /// the speech bubble, stops the walk animation, snaps onto the stall and sits for 6–12
            /// / speed4 seconds.
            /// </summary>
            private bool WalkToStall() {
                if (!owner.isGoal) {
                    return Suspend(null, 4);
                }
                if (owner.urine < 80f) {
                    return Finish();
                }
                owner.showTalkText(string.Empty);
                owner.anim.SetFloat("speed", 0f);
                owner.transform.rotation = owner.goal.transform.rotation;
                owner.transform.position = owner.goal.transform.position;
                owner.anim.SetBool("SitDown", true);
                owner.isSitdown = true;
                return Suspend(new WaitForSeconds(UnityEngine.Random.Range(6f, 12f) / Main.speed4), 5);
            }

            /// <summary>
            /// On reaching toilet03, the character faces the goal's direction, shifts sideways by
            /// up to 0.1 along its right vector, applies personalSpace, and waits 3–4 / speed4
            /// seconds before case 7 finishes.
            /// </summary>
            private bool WalkAway() {
                if (!owner.isGoal) {
                    return Suspend(null, 6);
                }
                owner.transform.rotation = owner.goal.transform.rotation;
                owner.transform.position += UnityEngine.Random.Range(-0.1f, 0.1f) * owner.transform.right;
                owner.personalSpace();
                return Suspend(new WaitForSeconds(UnityEngine.Random.Range(3f, 4f) / Main.speed4), 7);
            }

            /// <summary>
            /// Unlike the food routine, this routine ends in state 0.
            /// </summary>
            private bool Finish() {
                owner.state = 0;
                owner.newGoalTanomu = true;
                resumeState = -1;
                return false;
            }

            private bool Suspend(object value, int next) {
                current = value;
                if (!disposed) {
                    resumeState = next;
                }
                return true;
            }

            object IEnumerator<object>.Current {
                get {
                    return current;
                }
            }

            object IEnumerator.Current {
                get {
                    return current;
                }
            }

            public void Dispose() {
                disposed = true;
                resumeState = -1;
            }

            public void Reset() {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Follow routine. The character chases the character at goalNo, scaling speed to distance;
        /// while within 2 units it mirrors that character's crouch; if the target pulls away, it
        /// re-paths. It stops when a time budget runs out, the target index is negative, or state
        /// leaves 20.
        /// </summary>
        private sealed class df : IEnumerator<object>, IEnumerator, IDisposable {
            /// <summary>
            /// Time budget of 30–60 s. Each check subtracts only one frame's Time.deltaTime, so at
            /// 60 fps with 0.2 s waits, a 30 s budget needs about 1800 checks, or roughly six
            /// minutes.
            /// </summary>
            internal float remaining;
            /// <summary>
            /// Distance to the target, sampled at each chase check to pick a speed tier.
            /// </summary>
            internal float chaseDistance;
            /// <summary>
            /// Distance to the target when regrouping; above 8 the character calls out.
            /// </summary>
            internal float gapDistance;
            internal Character owner;
            internal object current;
            internal bool disposed;
            internal int resumeState;

            public df() {
            }

            /// <summary>
            /// State 0 sets the budget, stands the character up, looks at the target and starts the
            /// path. Later states loop: Chase (2), Arrive (3), StayClose (4), Regroup (5 and 6),
            /// and back to CheckAlive.
            /// </summary>
            public bool MoveNext() {
                int resume = resumeState;
                resumeState = -1;
                switch (resume) {
                case 0:
                    remaining = UnityEngine.Random.Range(30f, 60f);
                    owner.showTalkText("OK");
                    // Unity's bool conversion skips the sit flags when no animator is assigned.
                    if (owner.anim) {
                        owner.anim.SetBool("SitDown", false);
                    }
                    if (owner.anim) {
                        owner.anim.SetBool("SitDown2", false);
                    }
                    owner.LookAtTarget(owner.goalNo);
                    owner.goal = null;
                    owner.calcPath();
                    owner.isGoal = owner.isGoal2 = false;
                    return CheckAlive();
                case 1:
                    return WaitUntilFree();
                case 2:
                    // If state changed from 20 while the character was chasing, Arrive finishes
                    // the routine unless the character is communicating.
                    if (owner.state != 20) {
                        return Arrive();
                    }
                    chaseDistance = owner.getDistance(owner.goalNo);
                    // Speed tiers by distance: above 20 gives 4, above 10 gives 3, above 5 gives
                    // 2, otherwise 1.5. isMobile doubles the result, so a mobile character 12
                    // units away moves at 6.
                    if (chaseDistance > 20f) {
                        owner.speed = 4f;
                    } else if (chaseDistance > 10f) {
                        owner.speed = 3f;
                    } else if (chaseDistance > 5f) {
                        owner.speed = 2f;
                    } else {
                        owner.speed = 1.5f;
                    }
                    if (owner.isMobile) {
                        owner.speed *= 2f;
                    }
                    return Chase();
                case 3:
                    return Arrive();
                case 4:
                    // After each 0.3 s stay-close wait, the distance is checked again while state
                    // is still 20.
                    if (owner.state == 20) {
                        return StayClose();
                    }
                    return Regroup();
                case 5:
                    return Regroup();
                case 6:
                    // The regroup step re-paths toward the target. lookWeight 0 is set after
                    // LookAtTarget, then the routine returns to the dead check and the chase.
                    owner.goal = null;
                    owner.calcPath();
                    owner.isGoal = owner.isGoal2 = false;
                    owner.LookAtTarget(owner.goalNo);
                    owner.lookWeight = 0f;
                    gapDistance = owner.getDistance(owner.goalNo);
                    if (gapDistance > 8f) {
                        if (Main.English) {
                            owner.showTalkText("please\nwait");
                        } else {
                            owner.showTalkText("待ってよ");
                        }
                    }
                    return CheckAlive();
                default:
                    return false;
                }
            }

            /// <summary>
            /// A dead owner ends the routine through Finish; otherwise it moves on to the wait
            /// check.
            /// </summary>
            private bool CheckAlive() {
                if (owner.isDead) {
                    return Finish();
                }
                return WaitUntilFree();
            }

            /// <summary>
            /// While owner.wait is set, this re-checks every frame at state 1 before chasing.
            /// </summary>
            private bool WaitUntilFree() {
                if (owner.wait) {
                    return Suspend(null, 1);
                }
                return Chase();
            }

            /// <summary>
            /// While neither goal flag is set and goalNo is valid, the character copies the
            /// target's crouch and spends budget, then re-checks after 0.2 s at state 2. Reaching
            /// the target or running out of budget moves on to Arrive.
            /// </summary>
            private bool Chase() {
                if (!owner.isGoal && !owner.isGoal2 && owner.goalNo >= 0) {
                    // Main.chcc is indexed by goalNo only after the condition above has ensured
                    // goalNo is at least 0.
                    if (Main.chcc[owner.goalNo].isCrouch) {
                        owner.isCrouch = true;
                    } else {
                        owner.isCrouch = false;
                    }
                    remaining -= Time.deltaTime;
                    if (!(remaining <= 0f)) {
                        return Suspend(new WaitForSeconds(0.2f), 2);
                    }
                }
                return Arrive();
            }

            /// <summary>
            /// While the owner is communicating, this polls at state 3. It ends if the target index
            /// is negative or state is not 20; otherwise it stops walking and turns to the target.
            /// </summary>
            private bool Arrive() {
                if (owner.isCommunicate) {
                    return Suspend(null, 3);
                }
                if (owner.goalNo < 0 || owner.state != 20) {
                    return Finish();
                }
                owner.showTalkText(string.Empty);
                owner.anim.SetFloat("speed", 0f);
                owner.LookAtNow(owner.goalNo);
                return StayClose();
            }

            /// <summary>
            /// Within 2 units, the character copies the target's crouch and spends budget,
            /// re-checking every 0.3 s. Being farther away, or an exhausted budget, leads to
            /// Regroup.
            /// </summary>
            private bool StayClose() {
                if (owner.getDistance(owner.goalNo) < 2f) {
                    if (Main.chcc[owner.goalNo].isCrouch) {
                        owner.isCrouch = true;
                    } else {
                        owner.isCrouch = false;
                    }
                    remaining -= Time.deltaTime;
                    if (!(remaining <= 0f)) {
                        return Suspend(new WaitForSeconds(0.3f), 4);
                    }
                }
                return Regroup();
            }

            /// <summary>
            /// Waits out any conversation at state 5. It finishes when the target is invalid, the
            /// budget is spent, or state left 20; otherwise it faces the target and re-paths next
            /// frame through case 6.
            /// </summary>
            private bool Regroup() {
                if (owner.isCommunicate) {
                    return Suspend(null, 5);
                }
                if (owner.goalNo < 0 || remaining <= 0f || owner.state != 20) {
                    return Finish();
                }
                owner.LookAtNow(owner.goalNo);
                return Suspend(null, 6);
            }

            /// <summary>
            /// Ends the follow routine in state 0 with a new-goal request.
            /// </summary>
            private bool Finish() {
                owner.state = 0;
                owner.newGoalTanomu = true;
                resumeState = -1;
                return false;
            }

            private bool Suspend(object value, int next) {
                current = value;
                if (!disposed) {
                    resumeState = next;
                }
                return true;
            }

            object IEnumerator<object>.Current {
                get {
                    return current;
                }
            }

            object IEnumerator.Current {
                get {
                    return current;
                }
            }

            public void Dispose() {
                disposed = true;
                resumeState = -1;
            }

            public void Reset() {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Waits until either goal flag is set, then keeps facing the character at reportNo for
        /// 10–30 s before returning to state 0. If Main.isGameOver is true on arrival, it stays in
        /// case 2 for good, turning toward reportNo every frame.
        /// </summary>
        private sealed class dg : IEnumerator<object>, IEnumerator, IDisposable {
            /// <summary>
            /// Seconds left to keep facing the reporting character; drawn in case 0 and reduced
            /// once per frame by Time.deltaTime.
            /// </summary>
            internal float remaining;
            internal Character owner;
            internal object current;
            internal bool disposed;
            internal int resumeState;

            public dg() {
            }

            public bool MoveNext() {
                int resume = resumeState;
                resumeState = -1;
                switch (resume) {
                case 0:
                    // The countdown is polled every frame, so unlike df's budget it tracks roughly
                    // real time: 10 s is about 600 frames at 60 fps.
                    remaining = UnityEngine.Random.Range(10f, 30f);
                    owner.LookAtNow(owner.reportNo);
                    owner.anim.SetBool("SitDown", false);
                    owner.anim.SetBool("SitDown2", false);
                    owner.isGoal = owner.isGoal2 = false;
                    return Approach();
                case 1:
                    return Approach();
                case 2:
                    owner.LookAtNow(owner.reportNo);
                    // Case 2 always suspends back to itself, so the routine never ends on its own
                    // once the game is over.
                    return Suspend(null, 2);
                case 3:
                    owner.LookAtNow(owner.reportNo);
                    return CountDown();
                default:
                    return false;
                }
            }

            private bool Approach() {
                if (!owner.isGoal && !owner.isGoal2) {
                    // Checks for arrival every 0.2 s at state 1.
                    return Suspend(new WaitForSeconds(0.2f), 1);
                }
                owner.LookAtNow(owner.reportNo);
                if (Main.isGameOver) {
                    return Suspend(null, 2);
                }
                return CountDown();
            }

            /// <summary>
            /// Reaching zero sets state 0 and returns false directly; this class has no separate
            /// Finish.
            /// </summary>
            private bool CountDown() {
                remaining -= Time.deltaTime;
                if (!(remaining <= 0f)) {
                    return Suspend(null, 3);
                }
                owner.state = 0;
                owner.newGoalTanomu = true;
                resumeState = -1;
                return false;
            }

            private bool Suspend(object value, int next) {
                current = value;
                if (!disposed) {
                    resumeState = next;
                }
                return true;
            }

            object IEnumerator<object>.Current {
                get {
                    return current;
                }
            }

            object IEnumerator.Current {
                get {
                    return current;
                }
            }

            public void Dispose() {
                disposed = true;
                resumeState = -1;
            }

            public void Reset() {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Men's-restroom routine for characters with urine of at least 20. It checks for
        /// embarrassing company, walks to wayPoints[1], then scans main2.mensToilets for a seat or
        /// urinal matching a 30% seat preference, claims it in mensToiletsOwn, relieves, and
        /// finishes. If no fixture works, it complains and restarts the loop.
        /// </summary>
        private sealed class dh : IEnumerator<object>, IEnumerator, IDisposable {
            /// <summary>
            /// Chosen once per run: Random.Range(0, 10000) &lt; 3000 gives a 30% chance of wanting
            /// a "wct" seat instead of a "toilet02" urinal.
            /// </summary>
            internal bool preferSeat;
            /// <summary>
            /// Loop position in CheckOthers; it is reset to 0 each time state 1 runs.
            /// </summary>
            internal int otherIndex;
            /// <summary>
            /// Distance to wayPoints[1]; above 2 the character first walks there.
            /// </summary>
            internal float entranceDistance;
            /// <summary>
            /// Index into main2.mensToilets and mensToiletsOwn of the fixture being tried; it only
            /// increases during one search.
            /// </summary>
            internal int toiletIndex;
            internal Character owner;
            internal object current;
            internal bool disposed;
            internal int resumeState;

            public dh() {
            }

            public bool MoveNext() {
                int resume = resumeState;
                resumeState = -1;
                switch (resume) {
                case 0:
                    // Below 20 the routine ends at once.
                    if (owner.urine < 20f) {
                        return Finish();
                    }
                    if (Main.English) {
                        owner.showTalkText("I'll go to\n the boys restroom.");
                    } else {
                        owner.showTalkText("男子トイレに行きます");
                    }
                    preferSeat = false;
                    if (UnityEngine.Random.Range(0, 10000) < 3000) {
                        preferSeat = true;
                    }
                    // The character speaks, then waits one frame before the company check at state
                    // 1.
                    return Suspend(null, 1);
                case 1:
                    otherIndex = 0;
                    return CheckOthers();
                case 2:
                    // After the embarrassed pause, the character is released and heads to the
                    // entrance; the remaining characters are not re-scanned.
                    owner.wait = false;
                    return GoToEntrance();
                case 3:
                    return WalkToEntrance();
                case 4:
                    // When the entrance was reached through isGoal2, the character waits and then
                    // returns to state 1, repeating the company check and the approach.
                    return Suspend(null, 1);
                case 5:
                    GameObject toilet = owner.main2.mensToilets[toiletIndex];
                    // A seat qualifies only when it is unowned (-1) and a seat is wanted. A urinal
                    // qualifies on name alone when no seat is wanted, and its ownership is checked
                    // later while walking.
                    bool takeSeat = owner.main2.mensToiletsOwn[toiletIndex] == -1 && preferSeat && toilet.name == "wct";
                    bool takeUrinal = !preferSeat && toilet.name == "toilet02";
                    if (!takeSeat && !takeUrinal) {
                        // A non-matching fixture advances the index, and NextToilet yields one
                        // frame per candidate, so scanning n fixtures takes n frames.
                        toiletIndex++;
                        return NextToilet();
                    }
                    owner.showTalkText(string.Empty);
                    owner.goal = null;
                    // goalNo -1 with goalPos set makes the path target a fixed position rather
                    // than a character.
                    owner.goalNo = -1;
                    owner.goalPos = toilet.transform.position;
                    owner.calcPath();
                    owner.isGoal = owner.isGoal2 = false;
                    return WalkToToilet();
                case 6:
                    return WalkToToilet();
                case 7:
                    // ToString("0") rounds the shown amount, so urine 21.4 shows "-21".
                    owner.pointText("-" + owner.urine.ToString("0"), Color.white);
                    owner.urine = 0f;
                    owner.playSound(owner.main.se12);
                    if (Main.English) {
                        owner.showTalkText("好\0\0\0");
                    } else {
                        owner.showTalkText("すっきり");
                    }
                    owner.emotion += 10f;
                    // After 3 s, case 8 clears wait and CheckDone finishes, since urine is now 0.
                    return Suspend(new WaitForSeconds(3f), 8);
                case 8:
                    owner.wait = false;
                    return CheckDone();
                default:
                    return false;
                }
            }

            /// <summary>
            /// Skips others that are null, dead or not sex 0. A sex-1 owner who is in the men's
            /// toilet with such a character, and for whom lookable(otherIndex, 5f) is true, freezes
            /// and looks at them. The pause lasts (3–6) / speed4 + 1 seconds, so with speed4 1 it
            /// is 4–7 s.
            /// </summary>
            private bool CheckOthers() {
                for (; otherIndex < Main.ch.Count; otherIndex++) {
                    Character other = Main.chcc[otherIndex];
                    if (other == null || other.isDead || other.sex != 0) {
                        continue;
                    }
                    if (owner.sex == 1 && other.sex == 0 && owner.inMensToilet && other.inMensToilet && owner.lookable(otherIndex, 5f)) {
                        owner.wait = true;
                        owner.anim.SetTrigger("Embar");
                        if (Main.English) {
                            owner.showTalkText("Why？");
                        } else {
                            owner.showTalkText("なんで\nいるの？");
                        }
                        owner.LookAtNow(otherIndex);
                        return Suspend(new WaitForSeconds(UnityEngine.Random.Range(3f, 6f) / Main.speed4 + 1f), 2);
                    }
                }
                return GoToEntrance();
            }

            private bool GoToEntrance() {
                // wayPoints[1] is the entrance point every search starts from.
                entranceDistance = Vector3.Distance(owner.transform.position, owner.main2.wayPoints[1].transform.position);
                if (entranceDistance > 2f) {
                    owner.goal = null;
                    owner.goalNo = -1;
                    owner.goalPos = owner.main2.wayPoints[1].transform.position;
                    owner.calcPath();
                    owner.isGoal = owner.isGoal2 = false;
                    return WalkToEntrance();
                }
                return StartToiletSearch();
            }

            /// <summary>
            /// Polls at state 3 until either flag is set. isGoal2 leads to a short pause and a
            /// restart from state 1; isGoal applies personalSpace and starts the fixture search.
            /// </summary>
            private bool WalkToEntrance() {
                if (!owner.isGoal && !owner.isGoal2) {
                    return Suspend(null, 3);
                }
                if (owner.isGoal2) {
                    return Suspend(new WaitForSeconds(UnityEngine.Random.Range(1f, 3f) / Main.speed4), 4);
                }
                owner.personalSpace();
                return StartToiletSearch();
            }

            private bool StartToiletSearch() {
                toiletIndex = 0;
                return NextToilet();
            }

            /// <summary>
            /// Once the index passes the end of mensToilets, CheckDone decides between finishing
            /// and another full attempt.
            /// </summary>
            private bool NextToilet() {
                if (toiletIndex < owner.main2.mensToilets.Length) {
                    return Suspend(null, 5);
                }
                return CheckDone();
            }

            /// <summary>
            /// Keeps walking at state 6 while the fixture is unowned and neither flag is set. A
            /// fixture claimed by someone else on the way ends the walk early.
            /// </summary>
            private bool WalkToToilet() {
                if (!owner.isGoal && !owner.isGoal2 && owner.main2.mensToiletsOwn[toiletIndex] == -1) {
                    return Suspend(null, 6);
                }
                return TryOccupy();
            }

            /// <summary>
            /// Without isGoal (arrived only by isGoal2, or the fixture was taken), the character
            /// tries the next fixture. Otherwise it writes its no into mensToiletsOwn, sets wait,
            /// snaps onto the fixture and turns 180° to face away from it.
            /// </summary>
            private bool TryOccupy() {
                if (!owner.isGoal) {
                    toiletIndex++;
                    return NextToilet();
                }
                GameObject toilet = owner.main2.mensToilets[toiletIndex];
                owner.main2.mensToiletsOwn[toiletIndex] = owner.no;
                owner.wait = true;
                owner.transform.position = toilet.transform.position;
                owner.transform.rotation = toilet.transform.rotation;
                owner.transform.Rotate(new Vector3(0f, 180f, 0f));
                if (toilet.name == "toilet02") {
                    // At a urinal the character stands 0.2 forward at height 0.24; at a seat it
                    // sits 0.2 back at height 0.16.
                    owner.transform.position += toilet.transform.forward * 0.2f;
                    owner.transform.position = owner.getPosWithY(owner.transform.position, 0.24f);
                }
                if (toilet.name == "wct") {
                    owner.transform.position -= toilet.transform.forward * 0.2f;
                    owner.transform.position = owner.getPosWithY(owner.transform.position, 0.16f);
                    owner.anim.SetBool("SitDown", true);
                    owner.isSitdown = true;
                }
                // Relief happens only above 20; otherwise CheckDone decides.
                if (owner.urine > 20f) {
                    return Suspend(new WaitForSeconds(3f), 7);
                }
                return CheckDone();
            }

            /// <summary>
            /// Below 20 the routine finishes. Otherwise the character picks a random speed from 1
            /// to 2, complains, and restarts from state 1 on the next frame.
            /// </summary>
            private bool CheckDone() {
                if (owner.urine < 20f) {
                    return Finish();
                }
                owner.speed = UnityEngine.Random.Range(1f, 2f);
                if (Main.English) {
                    owner.showTalkText("hurry up");
                } else {
                    owner.showTalkText("早く出ろー");
                }
                return Suspend(null, 1);
            }

            /// <summary>
            /// Ends the restroom routine in state 0 with a new-goal request.
            /// </summary>
            private bool Finish() {
                owner.state = 0;
                owner.newGoalTanomu = true;
                resumeState = -1;
                return false;
            }

            /// <summary>
            /// Same contract as the other Suspend helpers: it always returns true, and the resume
            /// state is recorded only while not disposed.
            /// </summary>
            private bool Suspend(object value, int next) {
                current = value;
                if (!disposed) {
                    resumeState = next;
                }
                return true;
            }

            object IEnumerator<object>.Current {
                get {
                    return current;
                }
            }

            object IEnumerator.Current {
                get {
                    return current;
                }
            }

            /// <summary>
            /// After Dispose, the pending yield is the last one; the next MoveNext returns false.
            /// </summary>
            public void Dispose() {
                disposed = true;
                resumeState = -1;
            }

            public void Reset() {
                throw new NotSupportedException();
            }
        }

        private sealed partial class di : IEnumerator<object>, IEnumerator, IDisposable {
            internal int ank;
            internal Character anl;
            internal object anm;
            internal bool ann;
            internal int ano;

            public di() {
            }
        }
    }
}
