using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
#if UNITY_ANDROID && UNITY_ADS
using UnityEngine.Advertisements;
#endif
using com.faith.iRobi;

namespace Yandere
{
  public partial class Character : MonoBehaviour
  {
    IEnumerator stateHungryGo ()
    {
        if (this.holdItem != null && this.isFoods (this.holdItem)) {
            yield return this.eatFood ();
            if ( ! this.isDead) {
                if (Main.English) {
                    this.showTalkText ("Gochisosama!");
                } else {
                    this.showTalkText ("ごちそうさま！");
                }
                this.holdItem = null;
                this.state = 0; // 復活
                this.newGoalTanomu = true;
            }
            yield break;
        }
        if (this.money < 120) {
            if (Main.English) {
                this.showTalkText ("金钱不足.");
            } else {
                this.showTalkText ("お金がない");
            }
            this.state = 0; // キャンセル
            this.newGoalTanomu = true;
            yield break;
        }
        if (this.hungry < 15f) {
            if (Main.English) {
                this.showTalkText ("我不饿.");
            } else {
                this.showTalkText ("お腹すいてない");
            }
            this.state = 0; // キャンセル
            this.newGoalTanomu = true;
            yield break;
        }
        yield return new WaitForSeconds (1f + UnityEngine.Random.Range (0f, 8f) / Main.speed4);
        if (UnityEngine.Random.Range (0, 10000) < 4000 && this.money >= 150) {
            this.state = 34;
            yield return this.StartCoroutine (this.stateCafe ());
            this.state = 0;
            this.newGoalTanomu = true;
            yield break;
        }
        this.emotion += 10f;
        this.anim.SetBool ("SitDown", false);
        this.anim.SetBool ("SitDown2", false);
        while (this.isAnime ("SitDown")) {
            yield return null;
        }
        this.isGoal = this.isGoal2 = false;
        if (Main.English) {
            this.showTalkText ("我需要\n快点到商店");
        } else {
            this.showTalkText ("購買に急げ");
        }
        while ( ! this.isGoal) {
            if (this.hungry < 15f) {
                this.state = 0; // キャンセル
                this.newGoalTanomu = true;
                yield break;
            }
            yield return null;
        }
        this.transform.rotation = this.goal.transform.rotation;
        this.personalSpace ();
        if (Main.chcc [Main.shopperNo].isDead) {
            this.state = 0; // キャンセル
            this.newGoalTanomu = true;
            yield break;
        }
        float tmpTimer = 0f;
        while (Vector3.Distance (Main.ch [Main.shopperNo].transform.position, this.shop.transform.position) > 2f) {
            yield return null;
            tmpTimer += Time.deltaTime;
            if (tmpTimer > 120f || Main.chcc [Main.shopperNo].isDead) {
                this.state = 0; // キャンセル
                this.newGoalTanomu = true;
                yield break;
            }
        }
        if (this.holdItem != null) {
            this.ItemDrop ();
        } 
        this.LookAtNow (Main.shopperNo);
        while (Main.chcc [Main.shopperNo].isAnime ("Greet")) {
            yield return null;
        }
        if (Main.English) {
            this.showTalkText ("我要这个.");
        } else {
            this.showTalkText ("これください");
        }
        this.emotion += 10f;
        Main.chcc [Main.shopperNo].emotion += 10f;
        Main.chcc [Main.shopperNo].anim.SetTrigger ("Greet");
        yield return new WaitForSeconds (UnityEngine.Random.Range (1f, 3f) / Main.speed4);
        this.playSound (this.main.se11); // Sound: ka-ch!
        Main.chcc [Main.shopperNo].money += 120;
        this.money -= 120;
        int tmpStyle = 0;
        do {
            tmpStyle = UnityEngine.Random.Range (0, this.foods.Length);
        } while ( ! this.isBuyFood (tmpStyle));
        GameObject tmpHold = (GameObject) Instantiate (Resources.Load ("foods/" + this.foods [tmpStyle]), this.shop.transform.position + Vector3.up * 0.5f, Quaternion.identity);
        tmpHold.name = tmpHold.name.Replace ("(Clone)", string.Empty);
        this.itemEquipRightHand (tmpHold);
        this.holdItem = tmpHold;
        this.getSeat ();
        this.calcPath ();
        this.isGoal = this.isGoal2 = false;
        while ( ! this.isGoal) {
            yield return null;
        }
        this.transform.position = this.goal.transform.position;
        this.transform.rotation = this.goal.transform.rotation;
        this.anim.SetBool ("SitDown", true);
        this.isSitdown = true;
        while (this.isAnime ("SitDown")) {
            yield return null;
        }
        yield return new WaitForSeconds (10f); // 食事する
        if (Main.English) {
            this.showTalkText ("Itadakimasu!");
        } else {
            this.showTalkText ("いただきます！");
        }
        yield return new WaitForSeconds (2f); // イベント割り込み防止
        this.anim.SetTrigger ("Eat");
        yield return new WaitForSeconds (2f);
        this.EatOrDrinkSound (); // Sound: slurp!
        yield return new WaitForSeconds (5f);
        this.emotion += 30f;
        this.hungry -= 50f;
        if (this.hungry < 0f) {
            this.hungry = 0f;
        }
        this.pointText ("-50hungry", Color.white);
        this.power += 30f;
        if (this.power > 100f) {
            this.power = 100f;
        }
        this.hp += 30f;
        if (this.hp > this.hpMax) {
            this.hp = this.hpMax;
        }
        yield return new WaitForSeconds (5f);
        Destroy (tmpHold);
        this.holdItem = null;
        yield return new WaitForSeconds (10f);
        if (Main.English) {
            this.showTalkText ("Gochisosama!");
        } else {
            this.showTalkText ("ごちそうさま！");
        }
        this.state = 0;
        this.newGoalTanomu = true;
    }

    // 生徒下校用の空腹関連
    IEnumerator stateGotoShop2 ()
    {
        if (this.holdItem != null && this.isFoods (this.holdItem)) {
            yield return this.eatFood ();
            if ( ! this.isDead) {
                if (Main.English) {
                    this.showTalkText ("Gochisosama!");
                } else {
                    this.showTalkText ("ごちそうさま！");
                }
                this.holdItem = null;
                this.state = 24; // 生徒ならそのまま復活
                this.newGoalTanomu = true;
            }
            yield break;
        }
        if (this.hungry < 15f) {
            if (Main.English) {
                this.showTalkText ("我不饿.");
            } else {
                this.showTalkText ("お腹すいてない");
            }
            this.state = 24; // キャンセル
            this.newGoalTanomu = true;
            yield break;
        }
        if (this.money < 120) {
            if (Main.English) {
                this.showTalkText ("金钱不足.");
            } else {
                this.showTalkText ("お金がない");
            }
            this.state = 24; // キャンセル
            this.newGoalTanomu = true;
            yield break;
        }
        this.emotion += 10f;
        this.anim.SetBool ("SitDown", false);
        this.anim.SetBool ("SitDown2", false);
        while (this.isAnime ("SitDown")) {
            yield return null;
        }
        this.isGoal = this.isGoal2 = false;
        if (Main.English) {
            this.showTalkText ("快点去商店");
        } else {
            this.showTalkText ("お店に急げ");
        }
        while ( ! this.isGoal) {
            if (this.hungry < 15f) {
                this.state = 24; // キャンセル
                this.newGoalTanomu = true;
                yield break;
            }
            yield return null;
        }
        this.transform.rotation = this.goal.transform.rotation;
        this.personalSpace ();
        if (this.holdItem != null) {
            this.ItemDrop ();
        } 
        if (Main.English) {
            this.showTalkText ("我要这个.");
        } else {
            this.showTalkText ("これください");
        }
        this.emotion += 10f;
        yield return new WaitForSeconds (UnityEngine.Random.Range (1f, 3f) / Main.speed4);
        this.playSound (this.main.se11); // Sound: ka-ch!
        this.money -= 120;
        if (Main.English) {
            this.pointText ("-$1.2", Color.red);
        } else {
            this.pointText ("-120円", Color.red);
        }
        int tmpStyle = 0;
        do {
            tmpStyle = UnityEngine.Random.Range (0, this.foods.Length);
        } while ( ! this.isBuyFood (tmpStyle));
        GameObject tmpHold = (GameObject) Instantiate (Resources.Load ("foods/" + this.foods [tmpStyle]), this.shop.transform.position + Vector3.up * 0.5f, Quaternion.identity);
        tmpHold.name = tmpHold.name.Replace ("(Clone)", string.Empty);
        this.itemEquipRightHand (tmpHold);
        this.holdItem = tmpHold;
        if (this.type == 45 || this.no >= 4) {
            if (Main.English) {
                this.showTalkText ("Itadakimasu!");
            } else {
                this.showTalkText ("いただきます！");
            }
            yield return new WaitForSeconds (2f); // イベント割り込み防止
            this.anim.SetTrigger ("Eat");
            yield return new WaitForSeconds (2f);
            this.EatOrDrinkSound (); // Sound: slurp!
            yield return new WaitForSeconds (5f);
            this.emotion += 30f;
            this.hungry -= 50f;
            if (this.hungry < 0f) {
                this.hungry = 0f;
            }
            this.pointText ("-50hungry", Color.white);
            this.power += 30f;
            if (this.power > 100f) {
                this.power = 100f;
            }
            this.hp += 30f;
            if (this.hp > this.hpMax) {
                this.hp = this.hpMax;
            }
            yield return new WaitForSeconds (5f);
            Destroy (tmpHold);
            this.holdItem = null;
            yield return new WaitForSeconds (10f);
            if (Main.English) {
                this.showTalkText ("Gochisosama!");
            } else {
                this.showTalkText ("ごちそうさま！");
            }
            if (this.type == 45) {
                this.state = 0;
            } else {
                this.state = 24;
            }
            this.newGoalTanomu = true;
        } else {
            // ベンチへ
            if (this.no == 0) {
                this.goal = this.main.points [7];
            } else if (this.no == 1) {
                this.goal = this.main.points [12];
            } else if (this.no == 2) {
                this.goal = this.main.points [2];
            } else {
                this.goal = this.main.points [15];
            }
            this.calcPath ();
            this.isGoal = this.isGoal2 = false;
            while ( ! this.isGoal) {
                yield return null;
            }
            if (this.goal && this.goal.name.IndexOf ("sofa") >= 0) {
                this.transform.position = this.goal.transform.position;
                this.transform.rotation = this.goal.transform.rotation;
                this.anim.SetBool ("SitDown", true);
                this.isSitdown = true;
                yield return new WaitForSeconds (2f / Main.speed4); // 食事する
                if (Main.English) {
                    this.showTalkText ("Itadakimasu!");
                } else {
                    this.showTalkText ("いただきます！");
                }
                yield return new WaitForSeconds (2f); // イベント割り込み防止
                this.anim.SetTrigger ("Eat");
                yield return new WaitForSeconds (2f);
                this.EatOrDrinkSound (); // Sound: slurp!
                yield return new WaitForSeconds (5f);
                this.emotion += 30f;
                this.hungry -= 50f;
                if (this.hungry < 0f) {
                    this.hungry = 0f;
                }
                this.pointText ("-50hungry", Color.white);
                this.power += 30f;
                if (this.power > 100f) {
                    this.power = 100f;
                }
                this.hp += 30f;
                if (this.hp > this.hpMax) {
                    this.hp = this.hpMax;
                }
                yield return new WaitForSeconds (5f);
                Destroy (tmpHold);
                this.holdItem = null;
                yield return new WaitForSeconds (10f);
                if (Main.English) {
                    this.showTalkText ("Gochisosama!");
                } else {
                    this.showTalkText ("ごちそうさま！");
                }
            }
            this.state = 24;
            this.newGoalTanomu = true;
        }
    }

    IEnumerator escape20 ()
    {
        this.isCrouch = false;
        this.stackPoint = 0;
        if (this.murderNo < 0 && this.deadNo < 0) {
            UnityEngine.Debug.Log ("stateEscape error");
        }
        this.isGoal = true; // キャンセル
        this.anim.SetBool ("SitDown", false);
        this.anim.SetBool ("SitDown2", false);
        this.anim.SetFloat ("speed", 0f);
        this.personalSpace ();
        // リアクション
        if (this.murderNo >= 0) {
            this.StartCoroutine (this.EmotionMarkMoving ("Warn", this.murderNo));
        } else if (this.deadNo >= 0) {
            this.StartCoroutine (this.EmotionMarkMoving ("Warn", this.deadNo));
        }
       this.anim.SetTrigger ("Surprised");
        if (this.murderNo >= 0) {
            while (this.isAnime ("Surprised")) {
                this.LookAtNow (this.murderNo);
                yield return null;
            }
        }
        if (this.murderNo < 0 && this.deadNo >= 0) {
            while (this.isAnime ("Surprised")) {
                this.LookAtNow (this.deadNo);
                yield return null;
            }
        }
        int tmpRand = UnityEngine.Random.Range (20, 80);
        if (this.murderNo >= 0) {
            for (int i = 0; i < tmpRand; i++) {
                this.LookAtNow (this.murderNo);
                yield return null;
            }
        }
        if (this.murderNo < 0 && this.deadNo >= 0) {
            for (int i = 0; i < tmpRand; i++) {
                this.LookAtNow (this.deadNo);
                yield return null;
            }
        }
        if (Main.English) {
            this.showTalkText ("哦，我的天啊");
        } else {
            if (this.sex == 0) {
                this.showTalkText ("いやあああ");
            } else {
                this.showTalkText ("うわああああ");
            }
        }
        // 逃げる
        this.goal = null;
        if (this.type != 0) {
            this.getEscapePos (4f); // 全生徒と下校用
        } else {
            this.getEscapeGoalPos (); // 先生用
        }
        this.calcPath ();
        this.isGoal = this.isGoal2 = false;
        while ( ! this.isGoal && ! this.isGoal2) {
            if (this.murderNo >= 0 || this.deadNo >= 0) { // 適当なキャラや先生に告げる
                int tmpNo = this.GetNearest ();
                if (tmpNo != -1 && this.murderNo >= 0 && tmpNo != this.murderNo && Main.chcc [tmpNo].murderNo < 0) {
                    this.goal = Main.ch [tmpNo];
                    this.calcPath ();
                    this.isGoal = this.isGoal2 = false;
                    while (this.murderNo >= 0 && ! this.isGoal && ! this.isGoal2) {
                        yield return null;
                    }
                    // 適当な生徒
                    if (this.murderNo >= 0) {
                        this.personalSpace ();
                        this.LookAtNow (tmpNo);
                        this.anim.SetTrigger ("Surprised");                
                        if (this.murderNo >= 0 && Main.chcc [tmpNo].type == 0 && Main.chcc [tmpNo].murderNo < 0) {
                            if (Main.English) {
                                this.showTalkText ("逃离 " + this.getName (this.murderNo));
                                Main.chcc [2].showMessage (this.getName (this.no) + " 告诉 " + this.getName (tmpNo) + " 快逃.");
                            } else {
                                this.showTalkText (this.getName (this.murderNo) + "から逃げて");
                                Main.chcc [2].showMessage (this.getName (this.no) + "が" + this.getName (tmpNo) + "に逃げるように伝えた");
                            }
                            Main.chcc [tmpNo].murderNo = this.murderNo;
                            Main.chcc [tmpNo].deadNo = this.deadNo;
                            Main.chcc [tmpNo].newGoal0 (1, null);
                        } else if (this.murderNo >= 0 && Main.chcc [tmpNo].type >= 1 && Main.chcc [tmpNo].type <= 5 && Main.chcc [tmpNo].murderNo < 0) {
                            Main.chcc [tmpNo].report (this.murderNo, this.deadNo, this.no);
                            if (Main.English) {
                                this.showTalkText (this.getFname (tmpNo) + "老师！发生大事了!");
                            } else {
                                this.showTalkText (this.getFname (tmpNo) + "先生！たいへんです！");
                            }
                            yield return new WaitForSeconds (4f / Main.speed4);
                            if (this.murderNo >= 0) {
                                if (Main.English) {
                                    this.showTalkText (this.getName (this.murderNo) + " 杀了.");
                                } else {
                                    this.showTalkText (this.getName (this.murderNo) + "が殺しました！");
                                }
                            }
                        } else if (this.murderNo >= 0 && Main.chcc [tmpNo].type == 45 && Main.chcc [tmpNo].murderNo < 0) {
                            Main.chcc [tmpNo].report (this.murderNo, this.deadNo, this.no);
                            if (this.murderNo >= 0) {
                                if (Main.English) {
                                    this.showTalkText (this.getName (this.murderNo) + " 杀了.");
                                } else {
                                    this.showTalkText (this.getName (this.murderNo) + "が殺しました！");
                                }
                            }
                        }
                    }
                }
                if (tmpNo != -1 && this.deadNo >= 0 && this.murderNo == -1 && this.isTeacher (Main.chcc [tmpNo].type) && Main.chcc [tmpNo].murderNo < 0 && Main.chcc [tmpNo].deadNo < 0) {
                    this.goal = Main.ch [tmpNo];
                    this.calcPath ();
                    this.isGoal = this.isGoal2 = false;
                    while ( ! this.isGoal && ! this.isGoal2) {
                        yield return null;
                    }
                    this.personalSpace ();
                    this.LookAtNow (tmpNo);
                    this.anim.SetTrigger ("Surprised");
                    Main.chcc [tmpNo].report (this.murderNo, this.deadNo, this.no);
                    if (Main.chcc [tmpNo].type == 45) {
                        if (Main.English) {
                            if (this.deadNo >= 0) {
                                this.showTalkText (this.getName (this.deadNo) + " 被杀了!");
                            }
                        } else {
                            if (this.deadNo >= 0) {
                                this.showTalkText (this.getName (this.deadNo) + "さんが\n殺されました！");
                            }
                        }
                    } else {
                        if (Main.English) {
                            if (tmpNo >= 0) {
                                this.showTalkText (this.getFname (tmpNo) + "老师！出大事了!");
                            }
                        } else {
                            if (tmpNo >= 0) {
                                this.showTalkText (this.getFname (tmpNo) + "先生！たいへんです！");
                            }
                        }
                        yield return new WaitForSeconds (2f / Main.speed4);
                        if (this.deadNo >= 0) {
                            if (Main.English) {
                                this.showTalkText (this.getName (this.deadNo) + " was killed");
                            } else {
                                this.showTalkText (this.getName (this.deadNo) + "さんが\n殺されました！");
                            }
                        }
                    }
                }
                yield return new WaitForSeconds (0.5f);
            } else {
                break;
            }
        }
        if (this.murderNo >= 0) {
            this.LookAtNow (this.murderNo);
        }
        this.state = 0; // 復活
        this.newGoalTanomu = true;
    }

  }
}
