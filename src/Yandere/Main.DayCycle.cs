/*
 * Drives the game's display modes and daily cycle. The methods show or hide the touch controls for
 * each UI mode and switch between a full-screen view and a split-screen stereo view. They place
 * desks and chairs around characters, return everyone to their starting state for a new day, and
 * spawn zombies. getDatetime turns the datetime seconds counter into an "HH:MM" string. On each
 * new hour it also spawns capped batches of zombies and decays reputation, and on every call it
 * updates sun light, skybox and clock hands. The characters live in the parallel lists ch
 * (objects) and chcc (Character data), which share an index. After each spawn call, the character
 * at chIndex - 1 is read as the one just created.
 */
namespace Yandere
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class Main : MonoBehaviour
    {
        /// <summary>
        /// UImode 0 shows the joypad, the buttons and both joysticks. UImode 1 keeps the joypad and
        /// Button10 but hides the other buttons and the joysticks. Any other value hides all of
        /// them. GameObject.Find only returns active objects, so /Canvas/Game and both joystick
        /// roots must be active. transform.Find also reaches inactive children, which is how hidden
        /// controls can be shown again.
        /// </summary>
        private void setUImode()
        {
            if (UImode == 0)
            {
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadA").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadB").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadX").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadY").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadL").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadR").gameObject.SetActive(true);

                GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button7").gameObject.SetActive(true);
                // Even in the full layout, Button8 and Button9 are hidden when the iOS flag is
                // set.
                if(iOS)
                {
                    GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(false);
                    GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(false);
                }
                else
                {
                    GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(true);
                    GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(true);
                }
                GameObject.Find("/Canvas/Game").transform.Find("Button10").gameObject.SetActive(true);

                GameObject.Find("/Canvas/Game/JoystickL").transform.Find("Base").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game/JoystickL").transform.Find("TouchCursor").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game/JoystickR").transform.Find("Base").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game/JoystickR").transform.Find("TouchCursor").gameObject.SetActive(true);
            }
            else if (UImode == 1)
            {
                // The four joystick children are hidden here, but the JoystickL and JoystickR
                // roots stay active, so a later call with UImode 0 can still find them.
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadA").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadB").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadX").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadY").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadL").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadR").gameObject.SetActive(true);

                GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button7").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button10").gameObject.SetActive(true);

                GameObject.Find("/Canvas/Game/JoystickL").transform.Find("Base").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game/JoystickL").transform.Find("TouchCursor").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game/JoystickR").transform.Find("Base").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game/JoystickR").transform.Find("TouchCursor").gameObject.SetActive(false);
            }
            else
            {
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadA").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadB").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadX").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadY").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadL").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Joypad/PadR").gameObject.SetActive(false);

                GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button7").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button10").gameObject.SetActive(false);

                GameObject.Find("/Canvas/Game/JoystickL").transform.Find("Base").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game/JoystickL").transform.Find("TouchCursor").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game/JoystickR").transform.Find("Base").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game/JoystickR").transform.Find("TouchCursor").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// vr 0 gives the main camera the whole screen and turns off the gyro. Any other value
        /// splits the screen between the main camera and subCamera and turns the gyro on. This
        /// shows or hides Button2 to Button9 whatever UImode is, so the UImode layout holds only
        /// after setUImode runs again. Button10 and the joysticks are not touched.
        /// </summary>
        private void setVRmode()
        {
            if (vr == 0)
            {
                subCamera.SetActive(false);
                Camera.main.rect = new Rect(0f, 0f, 1f, 1f);
                Input.gyro.enabled = false;
                // Only the Joypad container is re-enabled here. Each pad inside it keeps the
                // active state setUImode last gave it.
                GameObject.Find("/Canvas/Game").transform.Find("Joypad").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(true);
                GameObject.Find("/Canvas/Game").transform.Find("Button7").gameObject.SetActive(true);
                if (!iOS)
                {
                    GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(true);
                    GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(true);
                }
                else
                {
                    GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(false);
                    GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(false);
                }
            }
            else
            {
                // Viewport rects are normalised (x, y, width, height), so the main camera takes
                // the left half and subCamera the right half.
                Camera.main.rect = new Rect(0f, 0f, 0.5f, 1f);
                subCamera.SetActive(true);
                subCamera.GetComponent<Camera>().rect = new Rect(0.5f, 0f, 0.5f, 1f);
                // The sub-camera sits 0.3 units sideways in its parent's local space, so the two
                // halves are rendered from slightly different points.
                subCamera.transform.localPosition = new Vector3(0.3f , 0f, 0f);
                Input.gyro.enabled = true;
                GameObject.Find("/Canvas/Game").transform.Find("Joypad").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button2").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button4").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button6").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button7").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button8").gameObject.SetActive(false);
                GameObject.Find("/Canvas/Game").transform.Find("Button9").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Waits delay - 19 seconds, so a delay of 25 resumes after 6 seconds. It then copies the
        /// player's costume, hair, colours and glasses into env1, saves them with envSave, and
        /// rebuilds the player's hair and outfit with setupHair.
        /// </summary>
        private IEnumerator ChangeElements(float delay)
        {
            yield return new WaitForSeconds(delay - 10 - 9);
            Character p = chcc[playerNo];
            env1.cosNo = p.cosNo; env1.hairNo = p.hairNo; env1.hairColor = p.hairColor; env1.eyeColor = p.eyeColor; env1.megane = p.megane;
            envSave();
            setupHair(playerNo, p.hairNo, p.rev, p.hairColor, p.eyeColor, p.megane, p.cosNo);
        }

        /// <summary>
        /// Creates the chair and desk as children of pa, so their offsets are measured in pa's
        /// local space: the chair 1.4 units behind, the desk 0.5 behind and 0.02 up. Both are then
        /// detached and keep their world pose. pa is made a child of the chair, so moving the chair
        /// moves the character. The pair is stored on chcc[no2], so no2 must be a valid index into
        /// chcc.
        /// </summary>
        private void SetDeskChair(Transform pa, int no2)
        {
            GameObject Chair = (GameObject)Instantiate(Resources.Load("Chair"), Vector3.zero, Quaternion.identity, pa);
            GameObject Desk2 = (GameObject)Instantiate(Resources.Load("desk02"), Vector3.zero, Quaternion.identity, pa);
            // Instantiate appends "(Clone)" to copied names. Removing it lets the objects carry
            // the resource's own name.
            Chair.name = Chair.name.Replace("(Clone)", string.Empty);
            Desk2.name = Desk2.name.Replace("(Clone)", string.Empty);

            Chair.transform.rotation = pa.rotation;
            Chair.transform.localPosition = new Vector3(0, 0, -1.4f);
            // The scale of 5 is local while the object is still a child of pa, so its world scale
            // is 5 times pa's scale. Detaching keeps that world scale.
            Chair.transform.localScale = new Vector3(5, 5, 5);
            Desk2.transform.rotation = pa.rotation;
            Desk2.transform.localPosition = new Vector3(0, 0.02f, -0.5f);
            Desk2.transform.localScale = new Vector3(5, 5, 5);
            Desk2.transform.parent = null;
            Chair.transform.parent = null;
            pa.transform.SetParent(Chair.transform);

            chcc[no2].myChair = Chair;
            chcc[no2].myDesk = Desk2;
        }

        /// <summary>
        /// Unlike SetDeskChair, the teacher's desk stays a child of pa, 0.32 units to the side and
        /// 2.22 in front. It is not recorded on any Character.
        /// </summary>
        private void SetTeacherDesk(Transform pa)
        {
            GameObject Desk1 = (GameObject)Instantiate(Resources.Load("desk01"), Vector3.zero, Quaternion.Euler(new Vector3(0, 0, 0)), pa);
            Desk1.transform.rotation = pa.rotation;
            Desk1.transform.localPosition = new Vector3(0.32f, 0, 2.22f);
            Desk1.transform.localScale = new Vector3(5, 5, 5);
            Desk1.name = Desk1.name.Replace("(Clone)", string.Empty);
        }

        public void NextDay()
        {
            // state is set to 12 first. The loop below sets it to 7 when it reaches any live
            // non-player character, or the player when Auto is on. If none is reached, it stays
            // 12.
            state = 12;//loadingPhase1

            timeSchedule = 0;//スケジュール遵守リセット
            // 25200 seconds is 7 × 3600, which is 07:00 on the clock getDatetime builds.
            datetime = 25200f;//午前7時に目覚める
            day++;//日付を進める
            for (int i = 0; i < ch.Count; i++)
            {
                Character c = chcc[i];
                if (ch[i] == null) { continue; }
                // Types 40 and above are left alone; the zombie types 50 and 54 fall in this
                // range.
                if (chcc[i].type >= 40) { continue; }
                if (chcc[i].isDead) { continue; }

                //リスポーン
                if (chcc[i].isExit == true)
                {
                    chcc[i].isExit = false;
                    // A ragdoll is restored only when a Rigidbody exists and is non-kinematic,
                    // which is the state the ragdoll leaves it in.
                    if (chcc[i].rb && (chcc[i].rb.isKinematic == false))
                    {
                        chcc[i].restoreRagDoll(i, true, true);  //立ち上がる動作を引き起こさないよにする。立ち上がると次のfixTransformでエラーが出るため。
                    }


                    if (chcc[i].skinRender && !chcc[i].skinRender.enabled) { chcc[i].skinRender.enabled = true; }
                    if (chcc[i].myHair && !chcc[i].myHair.enabled) { chcc[i].myHair.enabled = true; }
                    if (chcc[i].myHair2 && !chcc[i].myHair2.enabled) { chcc[i].myHair2.enabled = true; }
                    if (chcc[i].myHair3 && !chcc[i].myHair3.enabled) { chcc[i].myHair3.enabled = true; }
                    if (chcc[i].myMegane && !chcc[i].myMegane.enabled) { chcc[i].myMegane.enabled = true; }
                    if (chcc[i].Baloon && !chcc[i].Baloon.active) { chcc[i].Baloon.SetActive(true); }
                    if (chcc[i].isArmBand && chcc[i].armBand && !chcc[i].armBand.enabled) { chcc[i].armBand.enabled = true; }
                }
                // The Animator is re-enabled before its parameters are reset, so each character
                // starts the day standing and idle.
                if (chcc[i].anim && !chcc[i].anim.enabled) { chcc[i].anim.enabled = true; }
                chcc[i].shoes = 0;  //靴
                chcc[i].anim.SetFloat("speed", 0);
                chcc[i].anim.SetBool("SitDown", false);
                chcc[i].anim.SetBool("Crouch", false);
                chcc[i].anim.SetBool("APPREHENDED", false);

                //初期位置に帰す
                if (i != 2 && c.type >= 0 && c.type <= 5)
                {
                    chcc[i].isRocked = false;
                    chcc[i].isIced = false;
                    setStartPos(c.type, i);
                    setupHair(i, chcc[i].hairNo, chcc[i].rev, chcc[i].hairColor, chcc[i].eyeColor, chcc[i].megane, chcc[i].cosNo);   //髪型を設定する
                }

                //プレイヤーは開始位置へ移動する
                if (i == 2)
                {
                    // On a first play (playCount of 0 or 1) the player starts at WayPoint/SpawnP.
                    // Later plays start at WayPoint/home. Both face 100 degrees around the Y axis.
                    if (env1.playCount <= 1)
                    {
                        ch[i].transform.position = GameObject.Find("WayPoint/SpawnP").transform.position;
                        ch[i].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    }
                    else
                    {
                        ch[i].transform.position = GameObject.Find("WayPoint/home").transform.position;
                        ch[i].transform.rotation = Quaternion.Euler(new Vector3(0, 100, 0));
                    }
                }
                // The player gets a new goal only when Auto is on. Every other character handled
                // here always gets one.
                if (i != 2 || Auto)
                {
                    state = 7; //フェイドイン
                    chcc[i].newGoal();
                }
            }
        }

        /// <summary>
        /// Spawns num zombies of type 50 at pos, each pushed off pos by getStartPos with a spread
        /// of 2. It returns at once when noZombie is set. The print calls only write to the log.
        /// </summary>
        public void spawnZombies(int num, Vector3 pos)
        {
            print("p = "+pos);
            if (noZombie) { return; }
            print("a1");
            for (int i = 0; i < num; i++)
            {
                print("a2");
                spawn(50);  //ゾンビ
                print("a3");
                ch[chIndex - 1].transform.position = pos;

                // Each zombie gets hunger from 0 to 30, HP from 50 to 100 with hpMax equal to HP
                // so it starts full, and money from 250 to 599, since the integer Random.Range
                // excludes its maximum.
                chcc[chIndex - 1].hungry = Random.Range(0f, 30f);
                chcc[chIndex - 1].urine = 0;
                chcc[chIndex - 1].hp = Random.Range(50f, 100f);
                chcc[chIndex - 1].hpMax = chcc[chIndex - 1].hp;
                chcc[chIndex - 1].money = Random.Range(250, 600);
                ch[chIndex - 1].transform.position += getStartPos(ch[chIndex - 1], 2f);
                print("z = " + ch[chIndex - 1].transform.position);
            }
        }

        private string getDatetime()
        {
            //デイタイムが1日分を超えたら0に戻す
            if (datetime > 86400f)
            {
                // Only one day is removed per call, so datetime 86500 becomes 100 and day goes up
                // by one, saved straight away.
                day++;
                envSave();  //セーブする
                datetime -= 86400f;
            }

            //今何時何分かを計算する
            int ho = (int)(datetime / 3600f);
            // For example, datetime 45296 gives ho = 12 and mi = (45296 - 43200) / 60 = 34, with
            // integer division dropping the leftover seconds.
            int mi = ((int)datetime - (ho * 60 * 60)) / 60;

            if (loadComplete3 == true)
            {
                //1時間おきに処理する
                if (ho != preHour)
                {
                    preHour = ho;
                    if (ZombieSpawn >= 1 && noZombie == false)
                    {
                        int zomCount = 0;
                        for (int i = 0; i < ch.Count; i++)
                        {
                            if (ch[i] == null) { continue; }
                            if (chcc[i].isDead == false)
                            {
                                if (chcc[i].type == 50 || chcc[i].type == 54)
                                {
                                    zomCount++;
                                }
                            }
                        }

                        int spawnNum = ZombieSpawn;
                        // The cap grows by 3 zombies a day from 8 on day 1, up to 20 from day 5.
                        // For example, with ZombieSpawn 4, day 1 and 6 live zombies, only 2 spawn.
                        // If the live count already exceeds the cap, spawnNum goes negative and
                        // the loop runs no times.
                        int limitNum = day * 3 + 5;
                        if (limitNum > 20)
                        {
                            limitNum = 20;
                        }
                        if (spawnNum + zomCount > limitNum)
                        {
                            spawnNum = limitNum - zomCount;
                        }

                        for (int ii = 0; ii < spawnNum; ii++)
                        {
                            if (caniOS())   //iOSなら30%の確率でゾンビちゃんが産まれる
                            {
                                // Values 3001 to 9999 out of 0 to 9999 give about a 70% chance of
                                // a type 50 zombie and about 30% of a type 54.
                                if (Random.Range(0, 10000) > 3000)
                                {
                                    spawn(50);  //ゾンビ
                                }
                                else
                                {
                                    spawn(54);  //ゾンビちゃん
                                }
                            }
                            else
                            {
                                spawn(50);  //ゾンビ
                            }

                            // About 30% of zombies appear at SpawnZ and 70% at SpawnZ2, then get
                            // spread by 1.5 through getStartPos.
                            if (Random.Range(0, 10000) > 7000)
                            {
                                ch[chIndex - 1].transform.position = SpawnZ.transform.position;
                            }
                            else
                            {
                                ch[chIndex - 1].transform.position = SpawnZ2.transform.position;
                            }

                            chcc[chIndex - 1].hungry = Random.Range(0f, 30f);
                            chcc[chIndex - 1].urine = 0;
                            chcc[chIndex - 1].hp = Random.Range(50f, 100f);
                            chcc[chIndex - 1].hpMax = chcc[chIndex - 1].hp;
                            chcc[chIndex - 1].money = Random.Range(250, 600);
                            ch[chIndex - 1].transform.position += getStartPos(ch[chIndex - 1], 1.5f);
                        }
                    }

                    for (int i = 0; i < ch.Count; i++)
                    {
                        if (ch[i] == null) { continue; }
                        if (chcc[i].isDead) { continue; }
                        if (chcc[i].isExit) { continue; }
                        if (chcc[i].type >= 40) { continue; }

                        for (int j = 0; j < ch.Count; j++)
                        {
                            // j is bounded by this character's reputation array, so characters
                            // added later than that array's size are skipped.
                            if (j >= chcc[i].reputation.Length) { continue; }
                            if (ch[j] == null) { continue; }
                            if (chcc[j].isDead) { continue; }
                            if (chcc[j].isExit) { continue; }
                            if (chcc[j].type >= 40) { continue; }

                            /*
                             * 生徒達のプレイヤーへの感情を消す。恋人はだんだん消えるスピードが遅くなる。
                             */
                            if (j == this.playerNo)
                            {
                                if (chcc[i].lover == j)
                                {
                                    // Applied once an hour, this takes 100 down to about 63 after
                                    // 10 hours for a lover, against about 57 with 0.945 for
                                    // others. Feelings toward non-players keep about 90 after 10
                                    // hours at 0.99. The case j == i is included, so a character's
                                    // value for itself also decays.
                                    chcc[i].reputation[j] = chcc[i].reputation[j] * 0.955f;
                                }
                                else
                                {
                                    chcc[i].reputation[j] = chcc[i].reputation[j] * 0.945f;
                                }
                            }
                            else
                            {
                                /*
                                 * 生徒達の他人に対する感情は徐々に消えていく。
                                 */
                                chcc[i].reputation[j] = chcc[i].reputation[j] * 0.99f;
                            }
                        }
                    }
                }
            }

            //光の強さと空を変更するコード
            float nn = Mathf.Abs(43200f - (float)datetime);//0～43200
            // At noon this gives 1.33 - 0.25 = 1.08, clamped to 1. At 07:00 (nn 18000) it gives
            // 1.33 - 0.5625 = 0.7675. At midnight it gives 1.33 - 1.21 = 0.12.
            float value = 1.33f - (1f + nn / 36000f) * (1f + nn / 36000f) / 4f;

            // in the night or early in the morning
            if (value < 0.65f && value >= 0f)
            {
                value = value / 4f;
            }
            if (value < 0)
            {
                value = 0;
            }
            if (value > 1)
            {
                value = 1;
            }
            sun.intensity = value; //強さを変更
            sun.bounceIntensity = value; //強さを変更
            // In clear weather the skybox follows the hour: night 0 to 5, morning 6, day 7 to 16,
            // evening 17 and 18, then night. whether 1 always uses the rain skybox. Any other
            // value leaves the skybox as it was.
            if (whether == 0)
            {
                if (ho >= 0 && ho <= 5)
                {
                    RenderSettings.skybox = skyboxNight;
                }
                else if (ho >= 6 && ho <= 6)
                {
                    RenderSettings.skybox = skyboxMorning;
                }
                else if (ho >= 7 && ho <= 16)
                {
                    RenderSettings.skybox = skyboxDay;
                }
                else if (ho >= 17 && ho <= 18)
                {
                    RenderSettings.skybox = skyboxEvening;
                }
                else
                {
                    RenderSettings.skybox = skyboxNight;
                }
            }
            else if (whether == 1)
            {
                RenderSettings.skybox = rainSkyBox;
            }

            //clock hands
            Quaternion qt1 = Quaternion.Euler(new Vector3(0, 0, ((float)ho + ((float)mi / 60)) * 180 / 6));
            Quaternion qt2 = Quaternion.Euler(new Vector3(0, 0, (float)mi * 180 / 30));
            ClockShort.transform.localRotation = qt1;
            ClockLong.transform.localRotation = qt2;
            // The loop length comes from ClockLong2, so ClockShort2 must have at least as many
            // entries.
            for(int i=0;i<ClockLong2.Length;i++)
            {
                ClockShort2[i].transform.localRotation = qt1;
                ClockLong2[i].transform.localRotation = qt2;
            }

            // The "00" format zero-pads both parts, so 7 hours 5 minutes becomes "07:05".
            return ho.ToString("00") + ":" + mi.ToString("00");
        }

        /// <summary>
        /// Only exactly 1, 2 and 3 get "st", "nd" and "rd". Every other value, including 0,
        /// negatives, 21 and 22, gets "th".
        /// </summary>
        private string numberName(int num)
        {
            if (num == 1)
            {
                return num + "st";
            }
            else if (num == 2)
            {
                return num + "nd";
            }
            else if (num == 3)
            {
                return num + "rd";
            }
            else
            {
                return num + "th";
            }
        }
    }
}
