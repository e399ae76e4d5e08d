/*
 * Collects assorted helpers of Main. They produce a two-character random string, move from the top
 * menu into play after an ad, save a PNG screenshot, paint and clear blood decals on character 2,
 * keep per-player timeline feeds, toggle scene lights, teleport a character and run a
 * rock-paper-scissors exchange. jankenPose picks and animates one hand and returns 0, 1 or 2, and
 * the jankenResult coroutine compares two such values after a delay and moves money between the
 * pair. addTimeline fills the shared timeLine and timeLineIndex arrays, which showTimeline later
 * renders into MobileView. State such as English, LightFlag and paintTimer is shared with Main's
 * other parts.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Rendering;
using iRobi;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Networking;
using System.IO;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Advertisements;

namespace Yandere
{
    public partial class Main:MonoBehaviour
    {
        public string getUniqueStr()
        {
            // Each character is drawn independently from these 62. The int overload of
            // Random.Range excludes its maximum, so indexes run 0 to 61. That gives only 3844
            // possible results, so repeats are likely over many calls.
            string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return chars.Substring(UnityEngine.Random.Range(0, chars.Length), 1) + chars.Substring(UnityEngine.Random.Range(0, chars.Length), 1);
        }

        /// <summary>
        /// Hint text depends on env1.playCount. When English is set, count 1 shows a message plus
        /// talk text, counts 2 and 3 show the message alone, and later counts show nothing. The
        /// other branch shows different talk text for each of counts 1, 2 and 3.
        /// </summary>
        public void afterLookingAd()
        {
            AMenu.mInstance.showRateCenter(5);
            AMenu.mInstance.removeBanner();
            if (English)
            {
                if (env1.playCount == 1)
                {

                    chcc[2].showMessage("当你点击帮助时，会显示如何进行游戏的提示");
                    chcc[2].showTalkText("你好");
                }
                else if (env1.playCount <= 3)
                {
                    chcc[2].showMessage("当你点击帮助时，会显示如何进行游戏的提示");
                }
            }
            else
            {
              if (env1.playCount == 1)
                {
                    chcc[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                    chcc[2].showTalkText("褒めたら\n仲良くなるよ");
                }
                else if (env1.playCount == 2)
                {
                    chcc[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                    chcc[2].showTalkText("プレゼントで\n好感度アップ!");
                }
                else if (env1.playCount == 3)
                {
                    chcc[2].showMessage("HELPを押すと遊び方のヒントが表示されます");
                    chcc[2].showTalkText("私の教室は2階\n席は一番前の右端か");
                }
            }
            // A count of 0 or 1 places character 2 at WayPoint/SpawnP, and later plays use
            // WayPoint/home. Both face yaw 100.
            if (env1.playCount <= 1)
            {
                ch[2].transform.position = GameObject.Find("WayPoint/SpawnP").transform.position;
                ch[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
            }
            else
            {
                ch[2].transform.position = GameObject.Find("WayPoint/home").transform.position;
                ch[2].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
            }
            // Switches the UI from the top menu to the game canvas and unpauses before setVRmode,
            // envSave and the spawn coroutine run.
            canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
            Main.SetActive(canvas, "TopMenu", false);
            Main.SetActive(canvas, "Game", true);
            Main.pause = false;
            Main.isTopMenu = false;
            setVRmode();
            envSave();
            StartCoroutine(StartSpawns());
        }

        public void CaptchaScreen()
        {
            // ReadPixels copies from the currently active render target, so what is captured
            // depends on when in the frame this is called.
            Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
            screenTexture.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0);
            screenTexture.Apply();

            byte[] dataToSave = screenTexture.EncodeToPNG();
            // The texture is destroyed as soon as its PNG bytes exist, since only the byte array
            // is needed from here on.
            UnityEngine.Object.Destroy(screenTexture);

            // The name is a 17-digit timestamp down to milliseconds. It is a relative path, so the
            // file lands in the process working directory.
            string destination = "cap_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png";
            File.WriteAllBytes(destination, dataToSave);
        }

        public void getBloodFlush(Vector3 pos, GameObject man)
        {
            // Both blood settings must be on. paintTimer throttles decals to one per 0.3 seconds,
            // and nothing in this file lowers it again.
            if (!BloodOk) return;
            if (!env1.BloodOK2) return;
            if (paintTimer > 0) return;
            paintTimer = 0.3f;
            float ad = 0.2f;
            float ab = 0.5f;
            float ah = 1.0f;
            // Random jitter of ±0.2 on x and z and ±0.5 on y, so repeated decals do not stack on
            // one spot.
            Vector3 rd = new Vector3(UnityEngine.Random.Range(-ad, ad), UnityEngine.Random.Range(-ab, ab), UnityEngine.Random.Range(-ad, ad));
            // The balloon is switched off while the decal is created and switched back on
            // afterwards.
            chcc[2].Baloon.SetActive(false);
            Vector3 vd = pos;
            vd.y = ch[2].transform.position.y;
            pos = man.transform.position + Vector3.up * 0.4f;
            vd=pos;
            vd.y = ch[2].transform.position.y;
            Quaternion rot = Quaternion.Euler(-ch[2].transform.rotation.eulerAngles);
            // The decal is placed 1.5 units in front of character 2's torso, 0.1 up, plus the
            // jitter. Its rotation is the negated Euler angles of character 2.
            var vec = chcc[2].playerTorso.transform.position+ch[2].transform.forward*1.5f+Vector3.up*0.1f + rd;
            UVPaint.Create(ch[2].gameObject, vec, rot, Decal);
            chcc[2].Baloon.SetActive(true);
            // Counts decals applied to character 2.
            chcc[2].bloody++;
        }

        public void fullRestore()
        {
            // Uses the same two gates as getBloodFlush, so clearing does nothing while blood is
            // disabled.
            if (!BloodOk) return;
            if (!env1.BloodOK2) return;
            UVPaint.FullRestore(ch[2].gameObject);
        }

        private void showTimeline(int no)
        {
            // An out-of-range index returns before the view is cleared, so the previous timeline
            // stays visible.
            if (no < 0 || no >= maxPlayer) return;
            foreach (Transform item in MobileView.transform)
            {
                Destroy(item.gameObject);
            }
            // The own player gets a plain header. Others get a Node2 header whose first three
            // buttons send action codes 6, 7 and 9. no2 is the value each listener captures.
            if (no == playerNo)
            {
                GameObject node = Instantiate<GameObject>((GameObject)Resources.Load("Node"), MobileView.transform);
                Text text = node.GetComponentInChildren<Text>();
                text.text = getName(no) + " timeline";
            }
            else
            {
                GameObject node = Instantiate<GameObject>((GameObject)Resources.Load("Node2"), MobileView.transform);
                Text text = node.GetComponentInChildren<Text>();
                text.text = getName(no) + " timeline";
                Button[] buttons = node.GetComponentsInChildren<Button>();
                int no2 = no;
                buttons[0].onClick.AddListener(delegate () { onButtonClick(6, no2); });
                buttons[1].onClick.AddListener(delegate () { onButtonClick(7, no2); });
                buttons[2].onClick.AddListener(delegate () { onButtonClick(9, no2); });
            }

            // Renders newest first, from slot 19 down to 0. It skips slots above the player's
            // current index as well as empty or null entries.
            for (int i = 19; i >= 0; i--)
            {
                if (i > timeLineIndex[no]) continue;
                if (timeLine[no, i] == string.Empty) continue;
                if (timeLine[no, i] == null) continue;

                GameObject node = Instantiate<GameObject>((GameObject)Resources.Load("Node"), MobileView.transform);
                Text text = node.GetComponentInChildren<Text>();
                text.text = timeLine[no, i];

            }
        }

        public void addTimeline(int no2, int no3, string text)
        {
            // Entries are dropped when either side is out of range or has type 50 or above, and
            // for four fixed greeting texts.
            if (no2 < 0 || no2 >= maxPlayer) return;
            if (no3 < 0 || no3 >= maxPlayer) return;
            if (chcc[no2].type >= 50 ) return;
            if (chcc[no3].type >= 50 ) return;
            if (text == "Can we talk?" ) return;
            if (text == "お話しよう" ) return;
            if (text == "buzz-buzz" ) return;
            if (text == "ひそひそ" ) return;
            // datetime is treated as seconds. For example, 45300 gives 12 hours and (45300 -
            // 43200) / 60 = 35 minutes, shown as "12:35". Hours are not wrapped at 24.
            int hours = (int)datetime / 60 / 60;
            int minutes = ((int)datetime - hours * 60 * 60) / 60;
            // Slots 0 to 18 fill in order, and the index advances after each write. Once the index
            // is 19, each new entry shifts slots 1 to 19 down by one, discarding slot 0, and
            // writes slot 19. The index then stays at 19.
            if (timeLineIndex[no2] == 19)
            {
                for (int i = 1; i <= 19; i++)
                {
                    timeLine[no2, i - 1] = timeLine[no2, i];
                }
                timeLine[no2, timeLineIndex[no2]] = (text + " to:" + getName(no3) + " " + hours.ToString("00") + ":" + minutes.ToString("00"));
            }
            else
            {
                timeLine[no2, timeLineIndex[no2]] = (text + " to:" + getName(no3) + " " + hours.ToString("00") + ":" + minutes.ToString("00"));
                timeLineIndex[no2] += 1;
            }
        }

        private bool isAnime(string name)
        {
            // Checks only animator layer 0 of the Main-level cc, not any particular chcc entry.
            AnimatorStateInfo currentBaseState = cc.anim.GetCurrentAnimatorStateInfo(0);
            return currentBaseState.IsName(name);
        }

        public void LightOn()
        {
            // Lights stay off at quality 0. LightFlag makes repeat calls no-ops until LightOff
            // clears it.
            if (env1.quality == 0) return;
            if (LightFlag) return;
            LightFlag = true;
            for (int i = 0; i < lights.Length; i++)
            {
                Light light = lights[i].GetComponent<Light>();
                light.enabled = true;
                light.intensity = 4.0f;
                light.range = 7f;


            }

        }

        public void LightOff()
        {
            // Unlike LightOn there is no quality check, so lights can always be switched off.
            if (!LightFlag) return;
            LightFlag = false;
            for (int i = 0; i < lights.Length; i++)
            {
                Light light = lights[i].GetComponent<Light>();
                light.intensity = 0.0f;
                light.range = 0.0f;
                light.enabled = false;
            }

        }

        public void warp(Character cc, Vector3 pos)
        {
            // Any running mini game is ended before the mobile-2 early return, so it ends even
            // when no move happens.
            if (MiniGameMode > 0) trumpGame.endGame();
            if (cc.isMobile && cc.mobileNo == 2) return;
            if (cc.isBus && cc.busName == "bus") cc.transform.parent = null;
            if (cc.isJump)
            {
                cc.isJump = false;
            }
            if (cc.anim != null)
            {
                cc.anim.SetInteger("FlyMove", 0);
            }
            // This must run before inPool is cleared below, or the pool costume check would never
            // see true.
            if (cc.inPool && cc.type == 0) costumeEyeChange(cc.no, cc.cosNo, cc.eyeColor, 0);
            cc.freeze = false;
            cc.wait = false;
            // inPrecra and inBatterBox are fields of Main, so they are reset whichever character
            // is warped.
            inPrecra = false;
            inBatterBox = false;
            cc.inPool = false;
            cc.isSwim = false;
            cc.inWater = false;
            cc.inMensToilet = false;
            cc.inWomensToilet = false;
            // A mobile moves with a 0.8 lift, a ski move shifts the whole root hierarchy, and
            // otherwise the character is detached from any parent before moving.
            if (cc.isMobile)
            {
                cc.Mobile.transform.position = pos + Vector3.up * 0.8f;
            }
            else if (cc.isSki)
            {
                cc.transform.root.transform.position = pos;
            }
            else
            {
                cc.transform.parent = null;
                cc.transform.position = pos;
            }
            // Characters being dragged are moved to the same position.
            if (cc.isDrag != -1) chcc[cc.isDrag].transform.position = pos;
            if (cc.isDrag2 != -1) chcc[cc.isDrag2].transform.position = pos;

            cc.personalSpace();
            // In Auto mode character 2's state is reset and it picks a new goal from the new
            // location.
            if (Auto)
            {
                chcc[2].state = 0;
                chcc[2].newGoal();
            }
        }

        private int jankenPose(int no2)
        {
            // Range(0, 900) yields 0 to 899, and dividing by 300 gives 0, 1 or 2 with equal
            // chance. For example, 650 becomes 2, which selects JankenPa.
            int ret = UnityEngine.Random.Range(0, 900);
            ret /= 300;//グー、チョキ、パー
            if (ret == 0)
            {
                if (English)
                {
                    chcc[no2].showTalkText("石头");
                }
                else
                {
                    chcc[no2].showTalkText("グー");
                }
                chcc[no2].anim.CrossFade("JankenGu", 0);
            }
            else if (ret == 1)
            {
                if (English)
                {
                    chcc[no2].showTalkText("剪刀");
                }
                else
                {
                    chcc[no2].showTalkText("チョキ");
                }
                chcc[no2].anim.CrossFade("JankenChoki", 0);
            }
            else
            {
                if (English)
                {
                    chcc[no2].showTalkText("布");
                }
                else
                {
                    chcc[no2].showTalkText("パー");
                }
                chcc[no2].anim.CrossFade("JankenPa", 0);
            }
            return ret;
        }

        private IEnumerator jankenResult(int no1, int jc1, int no2, int jc2)
        {
            int bonus = 0;
            // Results wait three seconds, presumably so both hand animations play before the
            // outcome.
            yield return new WaitForSeconds(3);
            // no1 wins when jc1 is 0 against 1, 1 against 2 or 2 against 0. Combo is incremented
            // before multiplying, so consecutive wins pay 300, 600, 900 and so on. Equal hands, or
            // values outside these pairs, leave bonus at 0 and the combo unchanged.
            if (jc1 == 0 && jc2 == 1)
            {
                bonus = 300 * (++chcc[no1].jankenCombo);
            }
            else if (jc1 == 1 && jc2 == 2)
            {
                bonus = 300 * (++chcc[no1].jankenCombo);
            }
            else if (jc1 == 2 && jc2 == 0)
            {
                bonus = 300 * (++chcc[no1].jankenCombo);
            }
            else if (jc1 == 0 && jc2 == 2)
            {
                // A loss costs 100 plus 100 per combo win and resets the combo. For example, a
                // combo of 2 gives -300.
                bonus = -chcc[no1].jankenCombo * 100 - 100;
                chcc[no1].jankenCombo = 0;
            }
            else if (jc1 == 1 && jc2 == 0)
            {
                bonus = -chcc[no1].jankenCombo * 100 - 100;
                chcc[no1].jankenCombo = 0;
            }
            else if (jc1 == 2 && jc2 == 1)
            {
                bonus = -chcc[no1].jankenCombo * 100 - 100;
                chcc[no1].jankenCombo = 0;
            }

            if (bonus > 0)
            {
                if (English)
                {
                    // Only wins from the second in a row onward show the streak count.
                    if (chcc[no1].jankenCombo >= 2)
                    {
                        chcc[no1].showTalkText("" + chcc[no1].jankenCombo + " 胜利!");
                    }
                    else
                    {
                        chcc[no1].showTalkText("胜利!");
                    }
                    chcc[no2].showTalkText("失败");
                }
                else
                {
                    if (chcc[no1].jankenCombo >= 2)
                    {
                        chcc[no1].showTalkText("" + chcc[no1].jankenCombo + "連勝!");
                    }
                    else
                    {
                        chcc[no1].showTalkText("勝ち!");
                    }
                    chcc[no2].showTalkText("負け");
                }
                chcc[no1].anim.CrossFade("idle", 0);
                chcc[no1].anim.SetTrigger("Joy");
                chcc[no2].anim.CrossFade("idle", 0);
                chcc[no2].anim.SetTrigger("Sad");
            }
            else if (bonus < 0)
            {
                if (English)
                {
                    chcc[no2].showTalkText("赢!");
                    chcc[no1].showTalkText("输");
                }
                else
                {
                    chcc[no2].showTalkText("勝ち!");
                    chcc[no1].showTalkText("負け");
                }
                chcc[no2].anim.CrossFade("idle", 0);
                chcc[no2].anim.SetTrigger("Joy");
                chcc[no1].anim.CrossFade("idle", 0);
                chcc[no1].anim.SetTrigger("Sad");
            }
            else
            {
                if (English)
                {
                    chcc[no2].showTalkText("画");
                    chcc[no1].showTalkText("画");
                }
                else
                {
                    chcc[no2].showTalkText("あいこ");
                    chcc[no1].showTalkText("あいこ");
                }
            }
            // The transfer is zero-sum: no1 gains bonus and no2 loses it. Each side's popup is red
            // when that side loses money and yellow when it gains. Only no1's combo is ever
            // tracked.
            if (bonus > 0 || bonus < 0)
            {
                if (bonus<0)chcc[no1].pointText(("" + bonus), Color.red);
                else chcc[no1].pointText(("" + bonus), Color.yellow);
                chcc[no1].money += bonus;
                if (bonus > 0) chcc[no2].pointText(("" + bonus), Color.red);
                else chcc[no2].pointText(("" + bonus), Color.yellow);
                chcc[no2].money -= bonus;
            }
        }

    }
}
