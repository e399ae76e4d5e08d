/*
 * Runs once when the scene starts: it sets up the shared state of the partial Main class, and the
 * rest of the game then reads that state. In order, it applies the saved unlock flags from env1 to
 * the lock icons and hides UI that depends on the iOS field and on caniOS(). It then starts
 * background music, seeds Unity's random generator, and creates and saves a three-character id if
 * none exists. It draws a random weather timer, hides marker meshes and numbers the houses. Next
 * it opens the canvas panels, routes every button click to onButtonClick(group, index), and closes
 * every panel except TopMenu. Last, it dresses character slot 2 and raises the load-complete
 * flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using iRobi;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            //Main2
            if (main2 == null)
            {
                // The lookup runs only while main2 is still unassigned, so a reference set earlier
                // is kept. If no root object named Main2 exists, main2 stays null, and later code
                // must allow for that.
                if (GameObject.Find("/Main2"))
                    main2 = GameObject.Find("/Main2").GetComponent<Main2>();
            }
            //Main2

            //lockitem check
            unLockCount = 0;
            // unLockCount is reset just above, so it counts only the slots unlocked in this pass.
            // Example: env1.lockItem = {1, 0, 1} with three icons gives unlock, lock, unlock and a
            // count of 2.
            for (int n = 0; n < LockItems.Length; n++)
            {
                // Only indices 0 to 60 are checked, so at most 61 icons are updated however long
                // LockItems is.
                if (n > 60) continue;
                if (LockItems[n] == null) continue;
                // The saved array can be shorter than LockItems. Icons past its end are skipped
                // instead of indexing out of range, and they keep whatever sprite they already
                // had.
                if (n >= env1.lockItem.Length) continue;
                // Only the values 0 and 1 are handled. Any other saved value leaves the icon's
                // sprite unchanged and does not add to the count.
                if (env1.lockItem[n] == 0 && LockItems[n] != null)
                    LockItems[n].sprite = LockSprite;
                if (env1.lockItem[n] == 1 && LockItems[n] != null)
                {
                    LockItems[n].sprite = UnLockSprite;
                    unLockCount++;
                }
            }
            // Logs how many of the checked slots hold the value 1.
            Debug.Log("UnLock=" + unLockCount);
            //lockitem check

            SetActive(canvas, "SetupMenu", true);
            // These panels are switched on before the lookups below because GameObject.Find does
            // not return inactive objects. The same panels are switched off again after the button
            // wiring.
            SetActive(canvas, "Game", true);
            SetActive(canvas, "Chat", true);
            SetActive(canvas, "Ghost", true);
            // Button20 in the setup menu is hidden on every platform, unlike the buttons in the
            // platform branches below.
            GameObject.Find("/Canvas/SetupMenu/Button20").SetActive(false);//hidden
            //ios?
            if (iOS == true)
            {
                // With the iOS flag set, chat is turned off in the saved settings and four buttons
                // are hidden. The chat fields and the three routine enumerators are assigned only
                // in the else branch.
                env1.chatOnOff = false;
                GameObject.Find("/Canvas/Game/Button8").SetActive(false);//beta
                GameObject.Find("/Canvas/Game/Button9").SetActive(false);//beta
                GameObject.Find("/Canvas/SetupMenu/Button51").SetActive(false);//bloodcontrol
                GameObject.Find("/Canvas/SetupMenu/Button50").SetActive(false);//review
            }
            else
            {
                // Off iOS, the two Game buttons hidden in the other branch are shown again. The
                // chat and ghost input components are also cached here for the routines created
                // below.
                GameObject.Find("/Canvas/Game/Button8").SetActive(true);//beta
                GameObject.Find("/Canvas/Game/Button9").SetActive(true);//beta
                // Each of these lookups needs its object to exist under an active panel, or the
                // GetComponent call throws and Start stops here.
                ChatNameField = GameObject.Find("/Canvas/Chat/NameField").GetComponent<InputField>();
                ChatTextField = GameObject.Find("/Canvas/Chat/TextField").GetComponent<InputField>();
                ChatText = GameObject.Find("/Canvas/Chat/Text").GetComponent<Text>();
                // The cached previous chat text starts empty for the chat routine.
                preChatText = string.Empty;
                GhostNameField = GameObject.Find("/Canvas/Ghost/NameField").GetComponent<InputField>();
                // Calling an iterator method only builds its enumerator and runs none of its body.
                // These routines do nothing until something passes them to StartCoroutine.
                chatRoutine = ChatUpdate();
                ghostRoutine = UserUpdate();
                cmdRoutine = CmdUpdate();

            }
            //android?
            if (caniOS() == false)
            {
                // This check calls caniOS() and is separate from the iOS flag above, so both
                // branches can apply in the same start. It turns blood off both in this class and
                // in env1. It also deactivates the Items and ShopItems roots and hides three setup
                // buttons.
                BloodOk = false;
                env1.BloodOK2 = false;
                GameObject.Find("/Items").SetActive(false);
                GameObject.Find("/ShopItems").SetActive(false);
                GameObject.Find("/Canvas/SetupMenu/Button13").SetActive(false);
                GameObject.Find("/Canvas/SetupMenu/Button37").SetActive(false);
                GameObject.Find("/Canvas/SetupMenu/Button49").SetActive(false);
                // Three missionJ entries are overwritten with new string values only in this
                // branch. Other entries keep their earlier values.
                missionJ[36] = "1";
                missionJ[39] = "5";
                missionJ[42] = "30";
            }

            // The app timer is reset to zero on every start.
            appTime = 0;

            //BGM1
            BGMmode = 0;
            // BGMmode is set to 0 just before this call, so music starts in mode 0 with the se19
            // clip.
            playBGM(se19);

            // The seed is only the millisecond part of the current time, so it takes one of 1000
            // values, from 0 to 999.
            System.DateTime dd = System.DateTime.Now;
            // Everything random below uses this seeded generator, including the id characters and
            // the weather timer.
            UnityEngine.Random.InitState(dd.Millisecond);

            //uniqueStr make
            string ss = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            // A new id is made only when the saved one has two or fewer characters, so an existing
            // id of three or more is kept.
            if (env1.uniqueStr.Length <= 2)
            {
                // Each Random.Range(0, 62) call returns an index from 0 to 61, one of the 62
                // characters. Example: indices 0, 26 and 52 give "aA0".
                env1.uniqueStr = ss.Substring(UnityEngine.Random.Range(0, ss.Length), 1) + ss.Substring(UnityEngine.Random.Range(0, ss.Length), 1) + ss.Substring(UnityEngine.Random.Range(0, ss.Length), 1);
                // The new id is saved at once, so later starts find a three-character id and do
                // not replace it.
                envSave();
            }
            //weatherchange
            if (UnityEngine.Random.RandomRange(0, 10000) < 2000)
                weatherTimer = UnityEngine.Random.RandomRange(120.0f, 300.0f);
            else
                weatherTimer = UnityEngine.Random.RandomRange(1200.0f, 3600.0f);

            //set volume
            audioSource.volume = env1.vol1;

            //Respawn posit
            {
                // Objects tagged Respawn keep their transforms in the scene, but their
                // MeshRenderer is switched off so they are not drawn. Objects without a
                // MeshRenderer are skipped.
                GameObject[] gg;
                gg = GameObject.FindGameObjectsWithTag("Respawn");
                foreach (GameObject g0 in gg)
                {
                    if (g0.GetComponent<MeshRenderer>())
                    {
                        g0.GetComponent<MeshRenderer>().enabled = false;
                    }
                }
                // Each House object is stored in myHome in the order FindGameObjectsWithTag
                // returns them, and its renderer is hidden. myHome must have room for every tagged
                // object.
                gg = GameObject.FindGameObjectsWithTag("House");
                int cnt = 0;
                foreach (GameObject obj in gg)
                {
                    // cnt grows only for objects that have a house component. Example: A (with the
                    // component), B (without), then C (with) gives myHome[0] = A with no 0. B goes
                    // to myHome[1], then C replaces it there with no 1.
                    myHome[cnt] = obj.transform;
                    if (obj.GetComponent<MeshRenderer>())
                    {
                        obj.GetComponent<MeshRenderer>().enabled = false;
                    }
                    house mh = obj.GetComponent<house>();
                    if (mh != null)
                    {
                        mh.no = cnt;
                        cnt++;
                    }
                }
            }

            // Confirmation mode is reset and the morning skybox is set. The pool's navigation mesh
            // is hidden but stays in the scene.
            KakuninMode = 0;
            RenderSettings.skybox = skyboxMorning;
            GameObject.Find("/SCHOOL_ALL/pool/poolNavMesh").GetComponent<MeshRenderer>().enabled = false;

            // The status and message Text components are cached here. These lookups succeed only
            // because the Game panel was activated earlier.
            StatusText = GameObject.Find("/Canvas/Game/StatusText").GetComponent<Text>();//テキストを取得
            text = GameObject.Find("/Canvas/Game/Text").GetComponent<Text>();//テキストを取得
            // The busStop waypoint is looked up once and kept in a field.
            busStop = GameObject.Find("/WayPoint/busStop");
            // Every panel that gets buttons below is switched on first, so the Find calls in the
            // wiring can reach buttons inside them.
            SetActive(canvas, "TopMenu", true);
            SetActive(canvas, "SetupMenu", true);
            SetActive(canvas, "Move", true);
            SetActive(canvas, "Game", true);
            SetActive(canvas, "Kakunin", true);
            SetActive(canvas, "Mission", true);
            SetActive(canvas, "SmartPhone", true);
            SetActive(canvas, "Chat", true);
            SetActive(canvas, "Ghost", true);
            SetActive(canvas, "Kuji", true);

            //setup hidden button
            setButton();

            //setup item Outline
            setOutline();

            //Snow setting
            setSnow(0.0f);

            //Button event push
            {
                // Each group of buttons calls onButtonClick with a group number and the button's
                // index. In the looped groups, missing buttons named Button plus a number are
                // skipped.
                int mm1;
                // TopMenu buttons 1 to 20 are group 1.
                for (mm1 = 1; mm1 <= 20; mm1++)
                {
                    if (GameObject.Find("/Canvas/TopMenu/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/TopMenu/Button" + mm1).GetComponent<Button>();
                    // mm1 is declared outside the loops, so every lambda that captured it would
                    // share one variable. Without the copy, every TopMenu button would report 21,
                    // the value mm1 holds after the loop.
                    int mm2 = mm1;
                    if (button != null)
                    {
                        button.onClick.AddListener(() => onButtonClick(1, mm2));
                    }
                }
                // SetupMenu buttons are group 2. Their range runs from 1 to maxPlayer, so buttons
                // with higher numbers get no listener.
                for (mm1 = 1; mm1 <= maxPlayer; mm1++)
                {
                    if (GameObject.Find("/Canvas/SetupMenu/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/SetupMenu/Button" + mm1).GetComponent<Button>();
                    int mm2 = mm1;
                    if (button != null)
                    {
                        button.onClick.AddListener(() => onButtonClick(2, mm2));
                    }
                }
                // Game buttons 1 to 10 are group 0.
                for (mm1 = 1; mm1 <= 10; mm1++)
                {
                    if (GameObject.Find("/Canvas/Game/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/Game/Button" + mm1).GetComponent<Button>();
                    int mm2 = mm1;
                    if (button != null)
                    {
                        button.onClick.AddListener(() => onButtonClick(0, mm2));
                    }
                }
                // Kakunin buttons 1 to 10 are group 3.
                for (mm1 = 1; mm1 <= 10; mm1++)
                {
                    if (GameObject.Find("/Canvas/Kakunin/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/Kakunin/Button" + mm1).GetComponent<Button>();
                    int mm2 = mm1;
                    if (button != null)
                    {
                        button.onClick.AddListener(() => onButtonClick(3, mm2));
                    }
                }
                {
                    // The single Mission button is group 4, index 1. It has no null check, so it
                    // must exist, or Start throws here.
                    Button button = GameObject.Find("/Canvas/Mission/Button1").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(4, 1));
                }
                // SmartPhone buttons 1 to 10 are group 5.
                for (mm1 = 1; mm1 <= 10; mm1++)
                {
                    if (GameObject.Find("/Canvas/SmartPhone/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/SmartPhone/Button" + mm1).GetComponent<Button>();
                    int mm2 = mm1;
                    if (button != null)
                    {
                        button.onClick.AddListener(() => onButtonClick(5, mm2));
                    }
                }
                {
                    // Each item in the TopMenu scroll list gets a fixed index in group 8. The
                    // indices run from 2 to 10, then 15 to 62, so 11 to 14 are not used here. None
                    // of these paths is checked for null.
                    Button button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NekoMimi01/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 2));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NekoMimi02/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 3));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SatomiHair01/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 4));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BlackBlue/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 5));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Black/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 6));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BlackPink/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 7));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BlackWhite/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 8));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/PinkBlue/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 9));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Pink/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 10));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SkyBlue/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 15));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 16));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (1)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 17));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (2)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 18));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (3)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 19));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (4)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 20));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Headphone (5)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 21));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/KohakuHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 22));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/helmet/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 23));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/HairBand/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 24));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/SakuraHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 25));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NaokoHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 26));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/LongSkirt/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 27));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/zHair1/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 28));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/zHair2/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 29));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/PoliceCap/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 30));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 31));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon (1)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 32));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon (2)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 33));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon (3)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 34));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon (4)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 35));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon (5)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 36));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ribbon (6)/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 37));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NekoMimi03/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 38));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/AiHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 39));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/RikoHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 40));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/HoshiHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 41));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Scarf/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 42));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/LongPonny/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 43));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Ponny/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 44));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/XmasHat/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 45));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Mask/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 46));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Mask2/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 47));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/Mask3/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 48));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/LongTwin/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 49));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/NurseCap/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 50));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/BigRibbon/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 51));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/VeryLong/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 52));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/KazukoHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 53));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/FayeHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 54));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/HairBand2/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 55));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/FoxEar/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 56));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/WitchCap/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 57));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/AkiHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 58));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/AkiLong/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 59));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/MerylHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 60));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/TsuyuHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 61));
                    button = GameObject.Find("/Canvas/TopMenu/ScrollView/Content/KaoruHair/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(8, 62));
                }
                // Chat buttons are group 10 and Ghost buttons are group 11. They are wired only
                // when the iOS flag is off, which matches the branch that caches the chat fields.
                if (iOS == false)
                {
                    Button button = GameObject.Find("/Canvas/Chat/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(10, 1));
                    button = GameObject.Find("/Canvas/Chat/Button (1)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(10, 2));
                    button = GameObject.Find("/Canvas/Chat/Button (2)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(10, 3));
                    button = GameObject.Find("/Canvas/Ghost/Button").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(11, 1));
                    button = GameObject.Find("/Canvas/Ghost/Button (1)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(11, 2));
                    button = GameObject.Find("/Canvas/Ghost/Button (2)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(11, 3));
                }
                // Move buttons are group 12, with indices up to maxPlayer. Missing objects are
                // skipped, but a found object must carry a Button component, because there is no
                // null check after GetComponent.
                for (mm1 = 1; mm1 <= maxPlayer; mm1++)
                {
                    if (GameObject.Find("/Canvas/Move/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/Move/Button" + mm1).GetComponent<Button>();
                    int mm2 = mm1;
                    button.onClick.AddListener(() => onButtonClick(12, mm2));
                }
                {
                    // The Kuji buttons are group 13. Button (1) to Button (8) map to 1 to 8, and
                    // Button2 and Button3 map to 9 and 10.
                    Button button = GameObject.Find("/Canvas/Kuji/Button (1)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 1));
                    button = GameObject.Find("/Canvas/Kuji/Button (2)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 2));
                    button = GameObject.Find("/Canvas/Kuji/Button (3)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 3));
                    button = GameObject.Find("/Canvas/Kuji/Button (4)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 4));
                    button = GameObject.Find("/Canvas/Kuji/Button (5)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 5));
                    button = GameObject.Find("/Canvas/Kuji/Button (6)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 6));
                    button = GameObject.Find("/Canvas/Kuji/Button (7)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 7));
                    button = GameObject.Find("/Canvas/Kuji/Button (8)").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 8));
                    button = GameObject.Find("/Canvas/Kuji/Button2").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 9));
                    button = GameObject.Find("/Canvas/Kuji/Button3").GetComponent<Button>();
                    button.onClick.AddListener(() => onButtonClick(13, 10));
                }
                //talk 朝の挨拶
                SetActive(canvas, "Talk", true);
                // The Talk panel is switched on only around this loop and switched off right after
                // it. It never needs to be visible during startup, only reachable by Find. Its
                // buttons 1 to 12 are group 14.
                for (mm1 = 1; mm1 <= 12; mm1++)
                {
                    if (GameObject.Find("/Canvas/Talk/Button" + mm1) == null)
                        continue;
                    Button button = GameObject.Find("/Canvas/Talk/Button" + mm1).GetComponent<Button>();
                    int mm2 = mm1;
                    if (button != null)
                    {
                        button.onClick.AddListener(() => onButtonClick(14, mm2));
                    }
                }
                //talk 朝の挨拶
                SetActive(canvas, "Talk", false);
            }//ボタン登録おしまい

            //close setup menu
            SetActive(canvas, "SetupMenu", false);
            //close move menu
            SetActive(canvas, "Move", false);
            //close mission menu
            SetActive(canvas, "Mission", false);
            //close game menu
            SetActive(canvas, "Game", false);
            //close kakuninmenu
            SetActive(canvas, "Kakunin", false);
            //close smart phone
            SetActive(canvas, "SmartPhone", false);
            //close chat
            SetActive(canvas, "Chat", false);
            //close ghost
            SetActive(canvas, "Ghost", false);
            //close Kuji
            SetActive(canvas, "Kuji", false);


            //キャラクターにブラシエフェクトを設定,武器,パーツ位置記録
            setCharaStatus(0);


            // Character slot 2 is turned to a yaw of -100 degrees before its accessories and hair
            // are applied below.
            ch[2].transform.rotation = Quaternion.Euler(0, -100, 0);
            //hat
            if (chcc[2].hatNo >= 1)
            {
                // hatNo counts from 1, and 0 means no hat, so hatNo 3 loads the resource named by
                // hats[2] under the hats folder.
                GameObject gMitem = Instantiate(Resources.Load("hats/" + hats[chcc[2].hatNo - 1]) as GameObject);
                if (gMitem != null)
                {
                    // Unity adds "(Clone)" to the names of instantiated objects. Removing it
                    // leaves the equipped item with its prefab's name.
                    gMitem.name = gMitem.name.Replace("(Clone)", string.Empty);
                    chcc[2].AcceEquip(gMitem);
                }
            }
            //nekomimi
            if (chcc[2].nekoMimi >= 1)
            {
                GameObject gMitem;
                // nekoMimi 1 uses gameItems[8] and 2 uses gameItems[9]. Any value of 3 or more
                // falls through to gameItems[10].
                if (chcc[2].nekoMimi == 1) gMitem = Instantiate(gameItems[8]);
                else if (chcc[2].nekoMimi == 2) gMitem = Instantiate(gameItems[9]);
                else gMitem = Instantiate(gameItems[10]);
                if (gMitem != null)
                {
                    gMitem.name = gMitem.name.Replace("(Clone)", string.Empty);
                    chcc[2].AcceEquip(gMitem);
                }
            }
            // Hair, its reversal flag, hair and eye colours, glasses and costume for slot 2 are
            // applied last, after the hat and ear items have been equipped.
            setupHair(2, chcc[2].hairNo, chcc[2].rev, chcc[2].hairColor, chcc[2].eyeColor, chcc[2].megane, chcc[2].cosNo);

            //ロードを完了
            loadComplete = true;
            // Both flags are raised only after every step above has run. If any earlier lookup
            // throws, Start stops and both flags stay unset.
            loadComplete2 = true; //余計なSEを鳴らさないフラグ
            // The log line marks that Start ran to its end.
            Debug.Log("main start finished");
        }
    }
}//namespace
