/*
 * Brings the game's on-screen buttons in line with the current settings. For each of five canvas
 * panels that is active, it writes a label chosen from a setting held in env1 or in a field of
 * Main, and the English flag picks one of two label sets. The setup panel does more than label: at
 * quality 0 it turns shadows and outlines off and may shrink the screen resolution, and it applies
 * the shadow setting to the light and a mesh renderer. When AMenu.is_review() is true, several
 * setup buttons are hidden and the settings behind them are forced to their off values. All of
 * this happens in one method, which can be called again after any setting changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        /// <summary>
        /// Runs top to bottom with no early return, and each panel block is skipped when
        /// GameObject.Find cannot see that panel, which in Unity means it is missing or inactive.
        /// Inside a block, lookups by absolute path with GameObject.Find also see only active
        /// objects, so those buttons must be active or the lookup yields null and the following
        /// GetComponent call throws. Lookups through canvas.transform.Find also reach inactive
        /// children. A setting whose value is not one of those tested leaves the button's previous
        /// text in place.
        /// </summary>
        private void setButton()
        {
            // The buttons that review mode hides are reached through the canvas's transform,
            // which also finds inactive children, so that a second call can still label them.
            var ca = GameObject.Find("/Canvas/Game");

            if (ca)
            {
                GameObject BB = null;
                // Button8 is shown only when chat is on and UImode is 0, so chat on with UImode 1
                // hides it. Both branches look the child up the same way, so a later call can show
                // the button again after an earlier call hid it.
                if (env1.chatOnOff == true && UImode == 0)
                {
                    BB = ca.transform.Find("Button8").gameObject;
                    BB.SetActive(true);
                }
                else
                {
                    BB = ca.transform.Find("Button8").gameObject;
                    BB.SetActive(false);
                }
            }

            var ca2 = GameObject.Find("/Canvas/SetupMenu");

            if (ca2)
            {
                // B is reused for each setup button that review mode hides, and its value is not
                // needed after each use.
                GameObject B;
                // Only the counts 0, 3, 5, 7, 10 and 15 rewrite the label. Any other value of
                // env1.cars, such as 4, leaves the previous text.
                if (env1.cars == 0)
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button56/Text");
                    C.GetComponent<Text>().text = "汽车 0";
                }
                else if (env1.cars == 3)
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button56/Text");
                    C.GetComponent<Text>().text = "汽车 3";
                }
                else if (env1.cars == 5)
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button56/Text");
                    C.GetComponent<Text>().text = "汽车 5";
                }
                else if (env1.cars == 7)
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button56/Text");
                    C.GetComponent<Text>().text = "汽车 7";
                }
                else if (env1.cars == 10)
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button56/Text");
                    C.GetComponent<Text>().text = "汽车 10";
                }
                else if (env1.cars == 15) { var C = GameObject.Find("/Canvas/SetupMenu/Button56/Text");
                    C.GetComponent<Text>().text = "汽车 15";
                }
                // The volumes are compared with exact float equality, so only 0, 1, 0.7 and 0.3
                // produce a label. A volume such as 0.5, or one that differs from 0.7f by
                // rounding, leaves the text unchanged. env1.vol2 below goes through the same four
                // checks.
                if (env1.vol1 == 0.0f) {
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "音效:静音";
                } else if (env1.vol1 == 1.0f) {
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "音效:100%";
                } else if (env1.vol1 == 0.7f) {
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "音效:70%";
                } else if (env1.vol1 == 0.3f) {
                    GameObject.Find("/Canvas/SetupMenu/Button17/Text").GetComponent<Text>().text = "音效:30%";
                }
                if (env1.vol2 == 0.0f) {
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "声音:静音";
                } else if (env1.vol2 == 1.0f) {
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "声音:100%";
                } else if (env1.vol2 == 0.7f) {
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "声音:70%";
                } else if (env1.vol2 == 0.3f) {
                    GameObject.Find("/Canvas/SetupMenu/Button52/Text").GetComponent<Text>().text = "声音:30%";
                }
                // Any fpsMode other than 0 counts as on.
                if (env1.fpsMode == 0) {
                    GameObject.Find("/Canvas/SetupMenu/Button61/Text").GetComponent<Text>().text = "帧率 关闭";
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button61/Text").GetComponent<Text>().text = "帧率 打开";
                }
                // The flag picks between two label sets for the flight button. Both sets show the
                // same text for a nonzero flyMode and differ only for flyMode 0.
                if (English) {
                    if (env1.flyMode == 0) {
                        GameObject.Find("/Canvas/SetupMenu/Button60/Text").GetComponent<Text>().text = "飞行";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button60/Text").GetComponent<Text>().text = "跳跃";
                    }
                } else {
                    if (env1.flyMode == 0) {
                        GameObject.Find("/Canvas/SetupMenu/Button60/Text").GetComponent<Text>().text = "飛行";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button60/Text").GetComponent<Text>().text = "跳跃";
                    }
                }
                // UImode values 0, 1 and 2 each have a label, and other values leave the text as
                // it was.
                if (UImode == 0) {
                    GameObject.Find("/Canvas/SetupMenu/Button59/Text").GetComponent<Text>().text = "界面 开";
                } else if (UImode == 1) {
                    GameObject.Find("/Canvas/SetupMenu/Button59/Text").GetComponent<Text>().text = "界面:1";
                } else if (UImode == 2) {
                    GameObject.Find("/Canvas/SetupMenu/Button59/Text").GetComponent<Text>().text = "界面:2";
                }
                // There are two label sets again, chosen by English, and each has one text for off
                // and one for on.
                if (English) {
                    if (env1.hairPsysics == false) {
                        GameObject.Find("/Canvas/SetupMenu/Button58/Text").GetComponent<Text>().text = "头发物理效果\n关闭";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button58/Text").GetComponent<Text>().text = "头发物理效果\n打开";
                    }
                } else {
                    if (env1.hairPsysics == false) {
                        GameObject.Find("/Canvas/SetupMenu/Button58/Text").GetComponent<Text>().text = "髪物理\nOff";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button58/Text").GetComponent<Text>().text = "髪物理\n开";
                    }
                }
                // axis 0 gets the first panel label and every other value gets the second. vr
                // below is handled the same way, with 0 as off.
                if (axis == 0) {
                    GameObject.Find("/Canvas/SetupMenu/Button25/Text").GetComponent<Text>().text = "面板1";
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button25/Text").GetComponent<Text>().text = "面板2";
                }
                if (vr == 0) {
                    GameObject.Find("/Canvas/SetupMenu/Button26/Text").GetComponent<Text>().text = "VR 关闭";
                } else {
                    GameObject.Find("/Canvas/SetupMenu/Button26/Text").GetComponent<Text>().text = "VR 打开";
                }
                // The blood button and the blood-clothes button below follow one pattern: the
                // label is set from the flag through TL, and then the whole button is hidden in
                // review mode. The flag is reset to false only when it was true, so after this
                // step it is false whenever review mode is on. The label written just before the
                // reset still reflects the earlier value.
                if (BloodOk == true)
                {
                    var C = canvas.transform.Find("SetupMenu/Button13/Text").gameObject
                    .GetComponent<Text>().text = TL("血液正常");

                    if (AMenu.is_review())
                    {
                        canvas.transform.Find("SetupMenu/Button13").gameObject.SetActive(false);
                        // Because the flag is cleared after the label is written, a later call in
                        // review mode takes the else branch and the flag stays false.
                        BloodOk = false;
                    }
                }
                else
                {
                    var C = canvas.transform.Find("SetupMenu/Button13/Text").gameObject
                    .GetComponent<Text>().text = TL("血液不正常");

                    // The button is hidden here too in review mode, and the flag is already false,
                    // so nothing needs to be reset.
                    if (AMenu.is_review())
                    {
                        canvas.transform.Find("SetupMenu/Button13").gameObject.SetActive(false);
                    }
                }

                if (env1.BloodOK2 == true)
                {
                    var C = canvas.transform.Find("SetupMenu/Button37/Text").gameObject
                    .GetComponent<Text>().text = TL("血衣\n正常");
                    if (AMenu.is_review())
                    {
                        canvas.transform.Find("SetupMenu/Button37").gameObject.SetActive(false);
                        env1.BloodOK2 = false;
                    }
                }
                else
                {
                    var C = canvas.transform.Find("SetupMenu/Button37/Text").gameObject
                    .GetComponent<Text>().text = TL("血衣\n不正常");

                    if (AMenu.is_review())
                    {
                        canvas.transform.Find("SetupMenu/Button37").gameObject.SetActive(false);
                    }
                }

                // Only the label changes here. Whether Button8 on the game panel is visible was
                // already decided from the same flag above.
                if (env1.chatOnOff == true)
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button51/Text")
                    .GetComponent<Text>().text = TL("谈话 打开");
                }
                else
                {
                    var C = GameObject.Find("/Canvas/SetupMenu/Button51/Text")
                    .GetComponent<Text>().text = TL("谈话 关闭");
                }

                // Only ZombieSpawn values 0 to 4 set a label, each written as a count per hour. In
                // review mode each branch hides only the Text child and zeroes the count. The
                // whole button is hidden by the step after this chain.
                if (ZombieSpawn == 1)
                {
                    var C = canvas.transform.Find("SetupMenu/Button21/Text").gameObject;
                    C.GetComponent<Text>().text = "僵尸 1/h";
                    
                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        ZombieSpawn = 0;
                    }
                }
                else if (ZombieSpawn == 2)
                {
                    var C = canvas.transform.Find("SetupMenu/Button21/Text").gameObject;
                    C.GetComponent<Text>().text = "僵尸 2/h";
                    
                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        ZombieSpawn = 0;
                    }
                }
                else if (ZombieSpawn == 3)
                {
                    var C = canvas.transform.Find("SetupMenu/Button21/Text").gameObject;
                    C.GetComponent<Text>().text = "僵尸 3/h";
                    
                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        ZombieSpawn = 0;
                    }
                }
                else if (ZombieSpawn == 4)
                {
                    var C = canvas.transform.Find("SetupMenu/Button21/Text").gameObject;
                    C.GetComponent<Text>().text = "僵尸 4/h";
                    
                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        ZombieSpawn = 0;
                    }
                }
                else if (ZombieSpawn == 0)
                {
                    var C = canvas.transform.Find("SetupMenu/Button21/Text").gameObject;
                    C.GetComponent<Text>().text = "僵尸 0/h";
                    
                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        ZombieSpawn = 0;
                    }
                }

                // This runs for every ZombieSpawn value, including values outside 0 to 4 that
                // matched no branch. So in review mode the button is always hidden and the count
                // is always 0 from this point on.
                B = canvas.transform.Find("SetupMenu/Button21").gameObject;
                if (AMenu.is_review())
                {
                    B.SetActive(false);
                    ZombieSpawn = 0;
                }

                // cameraSpeed is formatted with one decimal place, so 2 shows as 2.0 and 1.5 as
                // 1.5. The decimal separator follows the current culture.
                if (English)
                {
                    GameObject.Find("/Canvas/SetupMenu/Button36/Text")
                    .GetComponent<Text>().text = "镜头旋转\n速度 = " + env1.cameraSpeed.ToString("0.0");
                }
                else
                {
                    GameObject.Find("/Canvas/SetupMenu/Button36/Text")
                    .GetComponent<Text>().text = "カメラ回転\n速度 = " + env1.cameraSpeed.ToString("0.0");
                }

                // env1.Fps drives the first-person label. It is separate from fpsMode, which set
                // the frame-rate label above.
                if (env1.Fps == true)
                {
                    GameObject.Find("/Canvas/SetupMenu/Button38/Text")
                    .GetComponent<Text>().text = "第一人称\n视角 打开";
                }
                else
                {
                    GameObject.Find("/Canvas/SetupMenu/Button38/Text")
                    .GetComponent<Text>().text = "第一人称\n视角 关闭";
                }

                // The talk, camera and quality buttons that follow each have two label sets chosen
                // by English. Within a set, the text depends only on the setting's value.
                if (English)
                {
                    if (env1.autoTalk == true)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text")
                        .GetComponent<Text>().text = "自动交谈 打开";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text")
                        .GetComponent<Text>().text = "自动交谈 关闭";
                    }
                }
                else
                {
                    if (env1.autoTalk == true)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text")
                        .GetComponent<Text>().text = "話してくる";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button42/Text")
                        .GetComponent<Text>().text = "話してこない";
                    }
                }

                if (English)
                {
                    if (env1.autoCam == true)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text")
                        .GetComponent<Text>().text = "自动镜头 开";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text")
                        .GetComponent<Text>().text = "自动镜头 关";
                    }
                }
                else
                {
                    if (env1.autoCam == true)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text")
                        .GetComponent<Text>().text = "自動カメラOn";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button45/Text")
                        .GetComponent<Text>().text = "自動カメラOff";
                    }
                }

                // The label uses thresholds: quality 2 or more reads as high, 1 as medium, and 0
                // or any negative value as low. The quality block further down compares exact
                // values instead, so quality 3, for example, is labelled high but takes the path
                // meant for values other than 0 and 2.
                if (English)
                {
                    if (env1.quality >= 2) {
                        GameObject.Find("/Canvas/SetupMenu/Button43/Text")
                        .GetComponent<Text>().text = "高\n品质";
                    } else if (env1.quality >= 1) {
                        GameObject.Find("/Canvas/SetupMenu/Button43/Text")
                        .GetComponent<Text>().text = "中等\n品质";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button43/Text")
                        .GetComponent<Text>().text = "低\n品质";
                    }
                }
                else
                {
                    if (env1.quality >= 2) {
                        GameObject.Find("/Canvas/SetupMenu/Button43/Text")
                        .GetComponent<Text>().text = "高画質";
                    } else if (env1.quality >= 1) {
                        GameObject.Find("/Canvas/SetupMenu/Button43/Text")
                        .GetComponent<Text>().text = "中画質";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button43/Text")
                        .GetComponent<Text>().text = "低画質";
                    }
                }

                // The two flag branches handle review mode differently. With English set, review
                // mode hides the whole Button49 and writes no label. Without English, the label is
                // written first and only its Text child is hidden, leaving the button itself
                // active. Both branches zero env1.polMax, and env1.ghostMax with Button50 follows
                // the same pattern below.
                if (English)
                {
                    if (AMenu.is_review())
                    {
                        B = canvas.transform.Find("SetupMenu/Button49").gameObject;
                        B.SetActive(false);
                        env1.polMax = 0;
                    }
                    else
                    {
                        // In this branch the count is appended with no suffix, so a polMax of 2
                        // ends the text with a space and 2.
                        canvas.transform.Find("SetupMenu/Button49/Text").gameObject
                        .GetComponent<Text>().text = "保安 " + env1.polMax;
                    }
                }
                else
                {
                    var C = canvas.transform.Find("SetupMenu/Button49/Text").gameObject;
                    C.GetComponent<Text>().text = "保安 " + env1.polMax + "人";

                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        env1.polMax = 0;
                    }
                }

                if (English)
                {
                    if (AMenu.is_review())
                    {
                        B = canvas.transform.Find("SetupMenu/Button50").gameObject;
                        B.SetActive(false);
                        env1.ghostMax = 0;
                    }
                    else
                    {
                        canvas.transform.Find("SetupMenu/Button50/Text").gameObject
                        .GetComponent<Text>().text = "幽灵 " + env1.ghostMax;
                    }
                }
                else
                {
                    var C = canvas.transform.Find("SetupMenu/Button50/Text").gameObject;
                    C.GetComponent<Text>().text = "幽霊 " + env1.ghostMax + "人";

                    if (AMenu.is_review())
                    {
                        C.SetActive(false);
                        env1.ghostMax = 0;
                    }
                }

                // env1.uniform values 0 to 10 each have a label in both sets. The checks are
                // separate ifs rather than an else chain, but each tests a different value, so at
                // most one matches. Values outside that range leave the text unchanged.
                if (English)
                {
                    if (env1.uniform == 0)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩夏季\n制服";
                    }
                    if (env1.uniform == 1)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩冬季\n制服";
                    }
                    if (env1.uniform == 2)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n运动服1";
                    }
                    if (env1.uniform == 3)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n运动服2";
                    }
                    if (env1.uniform == 4)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n冬夏混合制服";
                    }
                    if (env1.uniform == 5)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n运动服3";
                    }
                    if (env1.uniform == 6)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n运动服4";
                    }
                    if (env1.uniform == 7)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n运动服5";
                    }
                    if (env1.uniform == 8)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n粉色制服";
                    }
                    if (env1.uniform == 9)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n白色制服";
                    }
                    if (env1.uniform == 10)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女孩\n白色制服2";
                    }
                }
                else
                {
                    if (env1.uniform == 0)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\n夏制服";
                    }
                    if (env1.uniform == 1)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\n冬制服";
                    }
                    if (env1.uniform == 2)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\nブレザー1";
                    }
                    if (env1.uniform == 3)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\nブレザー2";
                    }
                    if (env1.uniform == 4)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\n夏冬mix";
                    }
                    if (env1.uniform == 5)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\nブレザー3";
                    }
                    if (env1.uniform == 6)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\nブレザー4";
                    }
                    if (env1.uniform == 7)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\nブレザー5";
                    }
                    if (env1.uniform == 8)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\n夏ピンク";
                    }
                    if (env1.uniform == 9)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\n冬白";
                    }
                    if (env1.uniform == 10)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button54/Text")
                        .GetComponent<Text>().text = "女子\n冬白２";
                    }
                }
                // The boys' set covers env1.uniform2 values 0 to 7 only. A value of 8 or more, or
                // a negative value, leaves the label as it was.
                if (English)
                {
                    if (env1.uniform2 == 0)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n夏季制服";
                    }
                    if (env1.uniform2 == 1)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n冬季制服";
                    }
                    if (env1.uniform2 == 2)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n运动服1";
                    }
                    if (env1.uniform2 == 3)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n运动服2";
                    }
                    if (env1.uniform2 == 4)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n冬夏混搭制服";
                    }
                    if (env1.uniform2 == 5)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n运动服3";
                    }
                    if (env1.uniform2 == 6)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n运动服4";
                    }
                    if (env1.uniform2 == 7)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男孩\n运动服5";
                    }
                }
                else
                {
                    if (env1.uniform2 == 0)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\n夏制服";
                    }
                    if (env1.uniform2 == 1)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\n冬制服";
                    }
                    if (env1.uniform2 == 2)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\nブレザー1";
                    }
                    if (env1.uniform2 == 3)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\nブレザー2";
                    }
                    if (env1.uniform2 == 4)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\n夏冬mix";
                    }
                    if (env1.uniform2 == 5)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\nブレザー3";
                    }
                    if (env1.uniform2 == 6)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\nブレザー4";
                    }
                    if (env1.uniform2 == 7)
                    {
                        GameObject.Find("/Canvas/SetupMenu/Button55/Text")
                        .GetComponent<Text>().text = "男子\nブレザー5";
                    }
                }

                // This block applies quality rather than labelling it. It must stay ahead of the
                // outline and shadow steps below, which read env1.outline and env1.shadow after
                // quality 0 may have cleared them.
                if (env1.quality == 2) {
                    Screen.SetResolution(Screen.width, Screen.height, true);
                } else if (env1.quality == 0) {
                    // The text written here is overwritten by the shadow step below, which sees
                    // env1.shadow as false and writes the off label for the active language.
                    shadow.GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "阴影 关闭";
                    GameObject.Find("/Directional light").GetComponent<Light>().shadows = UnityEngine.LightShadows.None;
                    env1.shadow = false;
                    env1.outline = false;
                    // setOutline runs after both flags are cleared, so anything it reads from env1
                    // already holds the off values.
                    setOutline();
                    // The scale brings the width down to at most 1024 pixels while keeping the
                    // aspect ratio: for a 2048 by 1152 screen sreso is 0.5, which gives 1024 by
                    // 576. On a screen 1024 or fewer pixels wide the ratio is at least 1 and is
                    // capped to 1 next, so the size stays the same.
                    float sreso = 1024.0f/Screen.width;
                    if (sreso > 1.0f) {
                        sreso = 1.0f;
                    }
                    int sx = (int)(Screen.width * sreso);
                    int sy = (int)(Screen.height * sreso);
                    // The comparison holds only when sreso is below 1, that is when the screen is
                    // wider than 1024 pixels, so narrower screens skip the resolution call. The
                    // integer casts drop fractions, so a scaled height of 575.9 becomes 575.
                    if (Screen.width * sreso < Screen.width) {
                        Screen.SetResolution(sx, sy, true);
                    }
                } else {
                    // Quality 1, and any other value besides 0 and 2, ends up here and requests
                    // fullscreen at the current size, just as quality 2 does.
                    Screen.SetResolution(Screen.width, Screen.height, true);
                }

                // The outline label comes from env1.outline, which quality 0 has just forced to
                // false, so at that quality the off text is always shown.
                if (env1.outline == true) {
                    if (English) {
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "轮廓线 打开";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "キャラ枠線 On";
                    }
                } else {
                    if (English) {
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "轮廓线 关闭";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button53/Text").GetComponent<Text>().text = "キャラ枠線 Off";
                    }
                }
                // Besides setting the label, this applies the shadow setting on every call. With
                // shadows on, the shadow mesh renderer is turned off and the directional light
                // casts hard shadows. With them off, the renderer is turned on and the light casts
                // none. The Directional light object must be active at the root of the scene, or
                // GameObject.Find returns null.
                if (env1.shadow == true) {
                    shadow.GetComponent<MeshRenderer>().enabled = false;
                    GameObject.Find("/Directional light").GetComponent<Light>().shadows = UnityEngine.LightShadows.Hard;
                    if (English) {
                        GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "阴影 打开";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "影あり";
                    }
                } else {
                    shadow.GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("/Directional light").GetComponent<Light>().shadows = UnityEngine.LightShadows.None;
                    if (English) {
                        GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "阴影 关闭";
                    } else {
                        GameObject.Find("/Canvas/SetupMenu/Button46/Text").GetComponent<Text>().text = "影なし";
                    }
                }

                // With English set, review mode hides Button57 and sets noZombie to true without
                // writing a label, and otherwise the label follows noZombie. Without English, the
                // label follows noZombie, and review mode neither hides the button nor changes the
                // flag.
                if (English) {
                    if (AMenu.is_review()) {
                        B = canvas.transform.Find("SetupMenu/Button57").gameObject;
                        B.SetActive(false);
                        noZombie = true;
                    } else if (noZombie) {
                        canvas.transform.Find("SetupMenu/Button57/Text").gameObject.GetComponent<Text>().text = "僵尸 关闭";
                    } else {
                        canvas.transform.Find("SetupMenu/Button57/Text").gameObject.GetComponent<Text>().text = "僵尸 打开";
                    }
                } else {
                    if (noZombie == true) {
                        canvas.transform.Find("SetupMenu/Button57/Text").gameObject.GetComponent<Text>().text = "ゾンビなし";
                    } else {
                        canvas.transform.Find("SetupMenu/Button57/Text").gameObject.GetComponent<Text>().text = "ゾンビあり";
                    }
                }

            }

            // The chat and ghost panels both show a room label from env1.chatRoomNo. Rooms 1 to 4
            // each have their own text, and every other value, 0 included, gets the catch-all
            // label.
            var ca3 = GameObject.Find("/Canvas/Chat");

            if (ca3)
            {
                if (English)
                {
                    // With English set, room 1 becomes room 0 before labelling, so the room-1
                    // check just below can never be true in this branch and the catch-all label is
                    // shown. The change is stored in env1, so it also affects the ghost panel and
                    // anything else that reads chatRoomNo later.
                    if (env1.chatRoomNo == 1)
                    {
                        env1.chatRoomNo = 0;
                    }

                    if (env1.chatRoomNo == 1)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "日本";
                    }
                    else if (env1.chatRoomNo == 2)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "房间.1";
                    }
                    else if (env1.chatRoomNo == 3)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "房间.2";
                    }
                    else if (env1.chatRoomNo == 4)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "房间.3";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "世界";
                    }
                }
                else
                {
                    if (env1.chatRoomNo == 1)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "日本";
                    }
                    else if (env1.chatRoomNo == 2)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "ルーム1";
                    }
                    else if (env1.chatRoomNo == 3)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "ルーム2";
                    }
                    else if (env1.chatRoomNo == 4)
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "ルーム3";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/Chat/Button (2)/Text").GetComponent<Text>().text = "全世界";
                    }
                }
            }

            // The ghost panel repeats the room labels but has no room-1 reset of its own. Room 1
            // shows its own label here unless the chat block above was active with English set and
            // had already changed it to 0.
            var ca4 = GameObject.Find("/Canvas/Ghost");

            if (ca4)
            {
                // Both branches write the same text.
                if (English)
                {
                    GameObject.Find("/Canvas/Ghost/Button/Text").GetComponent<Text>().text = "位置更新";
                }
                else
                {
                    GameObject.Find("/Canvas/Ghost/Button/Text").GetComponent<Text>().text = "位置更新";
                }

                if (English)
                {
                    if (env1.chatRoomNo == 1)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "日本";
                    }
                    else if (env1.chatRoomNo == 2)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "房间.1";
                    }
                    else if (env1.chatRoomNo == 3)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "房间.2";
                    }
                    else if (env1.chatRoomNo == 4)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "房间.3";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "世界";
                    }
                }
                else
                {
                    if (env1.chatRoomNo == 1)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "日本";
                    }
                    else if (env1.chatRoomNo == 2)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "ルーム1";
                    }
                    else if (env1.chatRoomNo == 3)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "ルーム2";
                    }
                    else if (env1.chatRoomNo == 4)
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "ルーム3";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/Ghost/Button (1)/Text").GetComponent<Text>().text = "全世界";
                    }
                }
            }

            var ca5 = GameObject.Find("/Canvas/TopMenu");

            if (ca5)
            {
                if (English)
                {
                    // A value of -1 gives the all-students label. Any other value is shown plus 4,
                    // so studentMax 6 reads 10 and 0 reads 4.
                    if (env1.studentMax == -1)
                    {
                        GameObject.Find("/Canvas/TopMenu/Button20/Text")
                        .GetComponent<Text>().text = "所有\n学生";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/TopMenu/Button20/Text")
                        .GetComponent<Text>().text = "学生\n" + (env1.studentMax + 4).ToString();
                    }
                }
                else
                {
                    if (env1.studentMax == -1)
                    {
                        GameObject.Find("/Canvas/TopMenu/Button20/Text")
                        .GetComponent<Text>().text = "生徒数\n全員";
                    }
                    else
                    {
                        GameObject.Find("/Canvas/TopMenu/Button20/Text")
                        .GetComponent<Text>().text = "生徒数\n" + (env1.studentMax + 4).ToString();
                    }
                }

                // Only sex 0 with model 0 to 3 gets one of the four specific labels. Any other
                // pair, such as sex 1 or model 4, falls through to the last branch.
                if (env1.sex == 0 && env1.model == 0)
                {
                    canvas.transform.Find("TopMenu/Button18/Text").gameObject
                    .GetComponent<Text>().text = "女孩1";
                }
                else if (env1.sex == 0 && env1.model == 1)
                {
                    canvas.transform.Find("TopMenu/Button18/Text").gameObject
                    .GetComponent<Text>().text = "女孩2";
                }
                else if (env1.sex == 0 && env1.model == 2)
                {
                    canvas.transform.Find("TopMenu/Button18/Text").gameObject
                    .GetComponent<Text>().text = "奈绪子";
                }
                else if (env1.sex == 0 && env1.model == 3)
                {
                    canvas.transform.Find("TopMenu/Button18/Text").gameObject
                    .GetComponent<Text>().text = "樱子";
                }
                else
                {
                    var C = canvas.transform.Find("TopMenu/Button18/Text").gameObject
                    .GetComponent<Text>().text = "男孩";
                    // Only this last branch hides Button18, and only in review mode. The four
                    // specific branches leave its active state alone, so this method never shows
                    // the button again once it has been hidden.
                    var Menu = canvas.transform.Find("TopMenu/Button18").gameObject;
                    if (AMenu.is_review())
                    {
                        Menu.SetActive(false);
                    }
                }
            }
        }
    }
}
