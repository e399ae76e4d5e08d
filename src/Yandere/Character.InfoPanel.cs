/*
 * Builds the text for a character information panel and decides whether and how two characters
 * start a conversation. information0 reads the shared Main.chcc entry for one index and builds a
 * multi-line report in one of three language branches, and information writes that report into
 * Text. talkNearest takes the cached nearest visible character and asks that character's Talkable
 * whether this one may talk to it. It then either runs the player-only dialogue choices, or moves
 * beside the partner and calls startTalk followed by the partner's startTalk2. Talkable answers
 * silently, while Talkable2 explains most refusals through showTalkText. startTalk sets
 * lastCommunicateNo, timer2 and state 19, and later Talkable calls check all three before allowing
 * another conversation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Returns an empty string for a negative index and otherwise a report on Main.chcc[no].
        /// The Spanish and English branches return from inside themselves, and the Japanese branch
        /// falls through to the final return.
        /// </summary>
        private string information0(int no)
        {
            if (no < 0) return string.Empty;
            // LoveMaxNo, LovedMaxNo, HateMaxNo and HatedMaxNo are indices into the character's own
            // reputation array. A negative index leaves the matching value at 0, which the later
            // thresholds always report as nobody, because 0 <= 10 and 0 >= -5.
            int LoveMaxNo, LovedMaxNo;
            LoveMaxNo = Main.chcc[no].LoveMaxNo;
            LovedMaxNo = Main.chcc[no].LovedMaxNo;
            float LoveMax, LoveDMax;
            LoveMax = 0f; LoveDMax = 0f;
            if (LoveMaxNo >= 0) {
                LoveMax = Main.chcc[no].reputation[LoveMaxNo];
            }
            if (LovedMaxNo >= 0) {
                LoveDMax = Main.chcc[no].reputation[LovedMaxNo];
            }
            int HateMaxNo, HatedMaxNo;
            HateMaxNo = Main.chcc[no].HateMaxNo;
            HatedMaxNo = Main.chcc[no].HatedMaxNo;
            float HateMax, HateDMax;
            HateMax = 0f; HateDMax = 0f;
            if (HateMaxNo >= 0) {
                HateMax = Main.chcc[no].reputation[HateMaxNo];
            }
            if (HatedMaxNo >= 0) {
                HateDMax = Main.chcc[no].reputation[HatedMaxNo];
            }
            int lover = Main.chcc[no].lover;
            // stx collects the whole report one fragment at a time. Each branch first overwrites
            // it with the name heading followed by a blank line.
            string stx = string.Empty;
            if (Main.Spanish) {
                stx = getName(no) + "的信息" + "\n\n";
                // The role line depends on type, and only the listed type values add text, so any
                // other type adds nothing here. The type 0 line ends without a newline, so the
                // club text below continues on the same line.
                if (Main.chcc[no].type == 0)
                {
                    stx += "#" + (no + 1) + " Class " + getMyClassNo(no) + string.Empty;
                }
                if (Main.chcc[no].type == 1)
                {
                    stx += "Maestro class" + getMyClassNo(no) + "\n" ;
                }
                if (Main.chcc[no].type == 2)
                {
                    stx += "Clerk" + "\n";
                }
                if (Main.chcc[no].type == 3)
                {
                    stx += "Principal" + "\n";
                }
                if (Main.chcc[no].type == 4)
                {
                    stx += "Nurse" + "\n";
                }
                if (Main.chcc[no].type == 5)
                {
                    stx += "Lecture" + "\n";
                }
                if (Main.chcc[no].type == 44)
                {
                    stx += "Hairdresser" + "\n";
                }
                // A clubNo that matches none of the listed values adds nothing. Indices 1 to 9 of
                // main.leaders are each compared separately, so a character stored at two of them
                // gets the leader tag twice. The final newline closes the line that began with the
                // class number.
                if (Main.chcc[no].type == 0)
                {
                    if (Main.chcc[no].clubNo == 0) stx += " Club:none";
                    if (Main.chcc[no].clubNo == 1) stx += " Club:Tennis";
                    if (Main.chcc[no].clubNo == 2) stx += " Club:Swimming";
                    if (Main.chcc[no].clubNo == 3) stx += " Club:Game";
                    if (Main.chcc[no].clubNo == 4) stx += " Club:Karate";
                    if (Main.chcc[no].clubNo == 5) stx += " Club:Baske";
                    if (Main.chcc[no].clubNo == 100) stx += " Presidente";
                    if (Main.chcc[no].clubNo == 101) stx += " Secretaria";
                    if (Main.chcc[no].clubNo == 102) stx += " Tesorero";
                    if (Main.chcc[no].clubNo == 110) stx += " comite de seguridad";
                    if (main.leaders[1] == no) stx += "(Leader)";
                    if (main.leaders[2] == no) stx += "(Leader)";
                    if (main.leaders[3] == no) stx += "(Leader)";
                    if (main.leaders[4] == no) stx += "(Leader)";
                    if (main.leaders[5] == no) stx += "(Leader)";
                    if (main.leaders[6] == no) stx += "(Leader)";
                    if (main.leaders[7] == no) stx += "(Leader)";
                    if (main.leaders[8] == no) stx += "(Leader)";
                    if (main.leaders[9] == no) stx += "(Leader)";
                    stx += "\n";
                }
                // Intelligence, power, hunger, urine, O2 and emotion are shown with one decimal
                // place, and HP is shown with none, as current over maximum.
                stx += "Inteligencia:" + Main.chcc[no].inteli.ToString("0.0") + " ";
                stx += "Poder:" + Main.chcc[no].power.ToString("0.0") + " ";
                stx += "H.P:" + Main.chcc[no].hp.ToString("0") + "/" + Main.chcc[no].hpMax.ToString("0") + "\n";
                stx += "Hambre:" + Main.chcc[no].hungry.ToString("0.0") + " ";
                stx += "Pipí:" + Main.chcc[no].urine.ToString("0.0") + " ";
                stx += "O2:" + Main.chcc[no].o2.ToString("0.0") + "\n ";
                // Money is divided by 100 before formatting, so a stored 1234 becomes 12.34 and is
                // printed as "12.3".
                stx += "$" + (Main.chcc[no].money / 100f).ToString("0.0") + " ";
                // GP from main.mis1 is shown only when the inspected character is the player.
                if (no == playerNo)
                {
                    stx += string.Empty + main.mis1.GP + "GP ";
                }
                stx += "Emotion:" + Main.chcc[no].emotion.ToString("0.0") + "\n";
                if (lover >= 0) stx += "Lover:" + getName(lover) + "(#" + (lover + 1) + ")\n";
                // A favourite is named only when the rating is above 10. For example, 10.0 prints
                // none, while 10.5 prints the name, the 1-based number and "Eval:10.5".
                if (LoveMax <= 10f)
                {
                    stx+= "el que mas gusta:none\n";
                }
                else
                {
                    stx += "el que mas gusta:" + getName(LoveMaxNo) + "(#" + (LoveMaxNo + 1) + ")" + "Eval:" + LoveMax.ToString("0.0") + "\n";
                }
                // A disliked character is named only when the rating is below -5. For example,
                // -5.0 prints none, while -7.2 prints the name and "Eval:-7.2".
                if (HateMax >= -5f)
                {
                    stx+= "el mas odia:none\n";
                }
                else
                {
                    stx += "el mas odia:" + getName(HateMaxNo) + "(#" + (HateMaxNo + 1) + ")" + "Eval:" + HateMax.ToString("0.0") + "\n";
                }
                // The received-affection and received-dislike lines use the same 10 and -5
                // thresholds, applied to LoveDMax and HateDMax.
                if (LoveDMax <= 10f)
                {
                    stx += "el que más gustado:none\n";
                }
                else
                {
                    stx += "el que más gustado:" + getName(LovedMaxNo) + "(#" + (LovedMaxNo + 1) + ")" + "Eval:" + LoveDMax.ToString("0.0") + "\n";
                }

                if (HateDMax >= -5f)
                {
                    stx += "el que más odiado:none\n";
                }
                else
                {
                    stx += "el que más odiado:" + getName(HatedMaxNo) + "(#" + (HatedMaxNo + 1) + ")" + "Eval:" + HateDMax.ToString("0.0") + "\n";
                }
                stx += "Total Eval:" + Main.chcc[no].TotalEval.ToString("0.0") + " Avg Eval" + Main.chcc[no].AVGEval.ToString("0.0") + "\n";
                // For anyone other than the player, this shows the inspected character's rating at
                // this component's own index, this.no, and the distance returned by getDistance.
                if (no != playerNo)
                {
                    stx += "eval for you:" + Main.chcc[no].reputation[this.no].ToString("0.0") + " ";
                    stx += "Distancia:" + getDistance(no).ToString("0.0") + "\n";
                }
                // A rumor index of -1 means there is no rumor. The power is appended with default
                // number formatting.
                if (Main.chcc[no].goodRumorNo!=-1)
                {
                    stx+= "good rumor:" + getName(Main.chcc[no].goodRumorNo) + "("+Main.chcc[no].goodRumorPower+") ";
                }
                if (Main.chcc[no].badRumorNo != -1)
                {
                    stx+= "bad rumor:" + getName(Main.chcc[no].badRumorNo) + "("+Main.chcc[no].badRumorPower+")";
                }
                // The state is cast to st before printing. It is shown for non-player characters,
                // and for the player only while Main.Auto is on.
                if (no != playerNo || Main.Auto) stx += "state:" + (st)Main.chcc[no].state;
                // Only the player's panel gets the zombie and assassination counters.
                if (no == playerNo) stx += "\nzombie killer count:" + main.env1.zombieKillerCount;
                if (no == playerNo) stx += "\nassassinations:" + Main.humanKillerCount;
                return stx;
            }
            else if (Main.English)
            {
                // This branch has the same structure and thresholds as the Spanish one. It also
                // recognises club values 6 to 9 and 103.
                stx = getName(no) + "的信息" + "\n\n";
                if (Main.chcc[no].type == 0)
                {
                    stx += "#" + (no + 1) + " 班级 "  + getMyClassNo(no) + string.Empty;
                }
                if (Main.chcc[no].type == 1)
                {
                    stx += "教师班" + getMyClassNo(no) + "\n";
                }
                if (Main.chcc[no].type == 2)
                {
                    stx += "职员" + "\n";
                }
                if (Main.chcc[no].type == 3)
                {
                    stx += "校长" + "\n";
                }
                if (Main.chcc[no].type == 4)
                {
                    stx += "护士" + "\n";
                }
                if (Main.chcc[no].type == 5)
                {
                    stx += "讲座" + "\n";
                }
                if (Main.chcc[no].type == 44)
                {
                    stx += "理发师" + "\n";
                }
                if (Main.chcc[no].type == 0)
                {
                    if (Main.chcc[no].clubNo == 0) stx += " 俱乐部:无";
                    if (Main.chcc[no].clubNo == 1) stx += " 俱乐部:网球";
                    if (Main.chcc[no].clubNo == 2) stx += " 俱乐部:游泳";
                    if (Main.chcc[no].clubNo == 3) stx += " 俱乐部:游戏";
                    if (Main.chcc[no].clubNo == 4) stx += " 俱乐部:空手道";
                    if (Main.chcc[no].clubNo == 5) stx += " 俱乐部:篮球";
                    if (Main.chcc[no].clubNo == 6) stx += " 俱乐部:园艺";
                    if (Main.chcc[no].clubNo == 7) stx += " 俱乐部:音乐";
                    if (Main.chcc[no].clubNo == 8) stx += " 俱乐部:烹饪";
                    if (Main.chcc[no].clubNo == 9) stx += " 俱乐部:足球";
                    if (Main.chcc[no].clubNo == 100) stx += " 总统";
                    if (Main.chcc[no].clubNo == 101) stx += " 秘书";
                    if (Main.chcc[no].clubNo == 102) stx += " 财务主管";
                    if (Main.chcc[no].clubNo == 103) stx += " 图书管理员";
                    if (Main.chcc[no].clubNo == 110) stx += "安全委员会";
                    if (main.leaders[1] == no) stx += "(Leader)";
                    if (main.leaders[2] == no) stx += "(Leader)";
                    if (main.leaders[3] == no) stx += "(Leader)";
                    if (main.leaders[4] == no) stx += "(Leader)";
                    if (main.leaders[5] == no) stx += "(Leader)";
                    if (main.leaders[6] == no) stx += "(Leader)";
                    if (main.leaders[7] == no) stx += "(Leader)";
                    if (main.leaders[8] == no) stx += "(Leader)";
                    if (main.leaders[9] == no) stx += "(Leader)";
                    stx += "\n";
                }
                stx += "智慧:" + Main.chcc[no].inteli.ToString("0.0") + " ";
                stx += "权力:" + Main.chcc[no].power.ToString("0.0") + " ";
                stx += "H.P:" + Main.chcc[no].hp.ToString("0") + "/" + Main.chcc[no].hpMax.ToString("0") + "\n";
                stx += "饥饿:" + Main.chcc[no].hungry.ToString("0.0") + " ";
                stx += "尿:" + Main.chcc[no].urine.ToString("0.0") + " ";
                stx += "O2:" + Main.chcc[no].o2.ToString("0.0") + "\n";
                stx += "$" + (Main.chcc[no].money / 100f).ToString("0.0") + " ";
                if (no == playerNo)
                {
                    stx += string.Empty + main.mis1.GP + "GP ";
                }
                stx += "情感:" + Main.chcc[no].emotion.ToString("0.0") + "\n";
                if (lover >= 0) stx += "情人:" + getName(lover) + "(#" + (lover + 1) + ")\n";
                if (LoveMax <= 10f)
                {
                    stx += "最喜欢的:没有\n";
                }
                else
                {
                    stx += "最喜欢的:" + getName(LoveMaxNo) + "(#" + (LoveMaxNo + 1) + ")" + "评价:" + LoveMax.ToString("0.0") + "\n";
                }
                if (HateMax >= -5f)
                {
                    stx += "最讨厌的:无\n";
                }
                else
                {
                    stx += "最讨厌的:" + getName(HateMaxNo) + "(#" + (HateMaxNo + 1) + ")" + "评价:" + HateMax.ToString("0.0") + "\n";
                }
                if (LoveDMax <= 10f)
                {
                    stx += "最被喜欢:无\n";
                }
                else
                {
                   stx += "最被喜欢的:" + getName(LovedMaxNo) + "(#" + (LovedMaxNo + 1) + ")" + "评价:" + LoveDMax.ToString("0.0") + "\n";
                }

                if (HateDMax >= -5f)
                {
                    stx += "最被讨厌:无\n";
                }
                else
                {
                    stx += "最被讨厌:" + getName(HatedMaxNo) + "(#" + (HatedMaxNo + 1) + ")" + "评价:" + HateDMax.ToString("0.0") + "\n";
                }
                stx += "总评:" + Main.chcc[no].TotalEval.ToString("0.0") + " 平均评价" + Main.chcc[no].AVGEval.ToString("0.0") + "\n";
                if (no != playerNo)
                {
                    stx += "你的评价:" + Main.chcc[no].reputation[this.no].ToString("0.0") + " ";
                    stx += "距离:" + getDistance(no).ToString("0.0") + "\n";
                }
                if (Main.chcc[no].goodRumorNo != -1)
                {
                    stx +=  "好传闻:" + getName(Main.chcc[no].goodRumorNo) + "(" + Main.chcc[no].goodRumorPower + ") ";
                }
                if (Main.chcc[no].badRumorNo != -1)
                {
                    stx +=  "坏谣言:" + getName(Main.chcc[no].badRumorNo) + "(" + Main.chcc[no].badRumorPower + ")";
                }
                if (no != playerNo || Main.Auto) stx +=  "状态:" + (st)Main.chcc[no].state;
                // In this branch, the player's two counters are sent to Debug.LogError, and only a
                // newline and a space are appended to the panel text.
                if (no == playerNo) {
                    stx += "\n ";
                    Debug.LogError("\n僵尸杀手计数:" + main.env1.zombieKillerCount);
                }
                if (no == playerNo) { 
                    stx += "\n ";
                    Debug.LogError("\n暗杀:" + Main.humanKillerCount);
                }
                return stx;
            }
            else
            {
            //日本語
            stx = getName(no) + "の情報" + "\n\n";
                // The Japanese branch appends a class suffix to both the student line and the
                // teacher line. The teacher line also ends with a newline.
                if (Main.chcc[no].type == 0)
                {
                    stx += "学籍番号#" + (no + 1) + " クラス:" + getMyClassNo(no) + "組";
                }
                if (Main.chcc[no].type == 1)
                {
                    stx += "教師 担任:" + getMyClassNo(no) + "組\n";
                }
                if (Main.chcc[no].type == 2)
                {
                    stx += "事務員" + "\n";
                }
                if (Main.chcc[no].type == 3)
                {
                    stx += "校長" + "\n";
                }
                if (Main.chcc[no].type == 4)
                {
                    stx += "養護教諭" + "\n";
                }
                if (Main.chcc[no].type == 5)
                {
                    stx += "講師" + "\n";
                }
                if (Main.chcc[no].type == 44)
                {
                    stx += "美容師" + "\n";
                }
                if (Main.chcc[no].type == 0)
                {
                    if (Main.chcc[no].clubNo == 0) stx += " 部活：なし"; 
                    if (Main.chcc[no].clubNo == 1) stx += " 部活：テニス部"; 
                    if (Main.chcc[no].clubNo == 2) stx += " 部活：水泳部"; 
                    if (Main.chcc[no].clubNo == 3) stx += " 部活：ゲーム部"; 
                    if (Main.chcc[no].clubNo == 4) stx += " 部活：空手部"; 
                    if (Main.chcc[no].clubNo == 5) stx += " 部活：バスケ部"; 
                    if (Main.chcc[no].clubNo == 6) stx += " 部活：園芸部"; 
                    if (Main.chcc[no].clubNo == 7) stx += " 部活：音楽部"; 
                    if (Main.chcc[no].clubNo == 8) stx += " 部活：調理部"; 
                    if (Main.chcc[no].clubNo == 9) stx += " 部活：サッカー部"; 
                    if (Main.chcc[no].clubNo == 100) stx += " 生徒会長"; 
                    if (Main.chcc[no].clubNo == 101) stx += " 生徒会書記"; 
                    if (Main.chcc[no].clubNo == 102) stx += " 生徒会会計"; 
                    if (Main.chcc[no].clubNo == 103) stx += " 図書委員"; 
                    if (Main.chcc[no].clubNo == 110) stx += " 安全風紀委員"; 
                    if (main.leaders[1] == no) stx += "(部長)";
                    if (main.leaders[2] == no) stx += "(部長)";
                    if (main.leaders[3] == no) stx += "(部長)";
                    if (main.leaders[4] == no) stx += "(部長)";
                    if (main.leaders[5] == no) stx += "(部長)";
                    if (main.leaders[6] == no) stx += "(部長)";
                    if (main.leaders[7] == no) stx += "(部長)";
                    if (main.leaders[8] == no) stx += "(部長)";
                    if (main.leaders[9] == no) stx += "(部長)";
                    stx += "\n";
                }
                stx += "知性:" + Main.chcc[no].inteli.ToString("0.0") + " ";
                stx += "体力:" + Main.chcc[no].power.ToString("0.0") + " ";
                stx += "H.P:" + Main.chcc[no].hp.ToString("0") + "/" + Main.chcc[no].hpMax.ToString("0") + "\n";
                stx += "空腹:" + Main.chcc[no].hungry.ToString("0.0") + " ";
                stx += "トイレ:" + Main.chcc[no].urine.ToString("0.0") + " ";
                stx += "O2:" + Main.chcc[no].o2.ToString("0.0") +"\n" ;
                // Here money is printed whole, without the division by 100, so a stored 1234 shows
                // as "1234円".
                stx += string.Empty + Main.chcc[no].money.ToString("0") + "円 ";
                if (no == playerNo)
                {
                    stx += string.Empty + main.mis1.GP + "GP ";
                }
                stx += "感情:" + Main.chcc[no].emotion.ToString("0.0") + "\n";
                if (lover >= 0) stx += "恋人:" + getName(lover) + "(#" + (lover + 1) + ")\n";
                if (LoveMax <= 10f)
                {
                    stx += "好きな相手:特になし\n";
                }
                else
                {
                    stx += "好きな相手:" + getName(LoveMaxNo) + "(#" + (LoveMaxNo + 1) + ")" + "評価:" + LoveMax.ToString("0.0") + "\n";
                }
                if (HateMax >= -5f)
                {
                    stx += "嫌いな相手:特になし\n";
                }
                else
                {
                    stx += "嫌いな相手:" + getName(HateMaxNo) + "(#" + (HateMaxNo + 1) + ")" + "評価:" + HateMax.ToString("0.0") + "\n";
                }
                if (LoveDMax <= 10f)
                {
                    stx += "好かれている人:特になし\n";
                }
                else
                {
                    stx += "好かれている人:" + getName(LovedMaxNo) + "(#" + (LovedMaxNo + 1) + ")" + "評価:" + LoveDMax.ToString("0.0") + "\n";
                }

                if (HateDMax >= -5f)
                {
                    stx += "嫌われている人:特になし\n";
                }
                else
                {
                    stx += "一番嫌われている人:" + getName(HatedMaxNo) +"(#" + (HatedMaxNo + 1) + ")" + "評価:" + HateDMax.ToString("0.0") + "\n";
                }
                stx += "総合評価:" + Main.chcc[no].TotalEval.ToString("0.0") + " 平均評価" + Main.chcc[no].AVGEval.ToString("0.0") + "\n";
                if (no != playerNo)
                {
                    stx += "あなたへの評価:" + Main.chcc[no].reputation[this.no].ToString("0.0") + " ";
                    stx += "距離:" + getDistance(no).ToString("0.0") + "\n";
                    }
                if (Main.chcc[no].goodRumorNo!=-1)
                {
                    stx += "良い噂:" + getName(Main.chcc[no].goodRumorNo) + "("+Main.chcc[no].goodRumorPower+") ";
                }
                if (Main.chcc[no].badRumorNo != -1)
                {
                    stx += "悪い噂:" + getName(Main.chcc[no].badRumorNo) + "("+Main.chcc[no].badRumorPower+")";
                }
                // In this branch the state is placed on its own line.
                if (no != playerNo || Main.Auto) stx += "\nstate:" + (st)Main.chcc[no].state;
                if (no == playerNo) stx += "\n累計ゾンビ撃退数:" + main.env1.zombieKillerCount;
                if (no == playerNo) stx += "\n暗殺成功数:" + Main.humanKillerCount;
            }
            // Only the Japanese branch reaches this line, because the other two branches have
            // already returned.
            return stx;
        }
        /// <summary>
        /// Replaces the panel text with the report. Passing a negative index writes an empty
        /// string.
        /// </summary>
        private void information(int no)
        {
            Text.text = information0(no);
        }
        /// <summary>
        /// Runs only when this character is not in isKuji or isCommunicate, its timer2 has run out,
        /// main.isZombie is off, and its type is neither 45 nor 47.
        /// </summary>
        private void talkNearest()//近くにいるときにトクガワる
        {
            if (!isKuji&&!isCommunicate)
            {
                if (timer2 <= 0f && !main.isZombie && type != 45 && type != 47)
                {
                        // The cached lookableNearestNo is used first. If the object at that index
                        // has gone, meaning its Main.ch entry is null, GetNearest recomputes the
                        // nearest character and the cache is updated.
                        int no = lookableNearestNo;
                    if (lookableNearestNo >= 0 && Main.ch[lookableNearestNo] == null) {
                        no = lookableNearestNo = GetNearest();
                    }
                        // -1 means no nearby character was found, so nothing happens.
                        if (no != -1)
                    {
                        // An iced or rocked partner produces a remark and ends the attempt. The
                        // English branch returns before the Japanese line is reached.
                        if(Main.chcc[no].isIced == true)
                        {
                            if (Main.English) { 
                            showTalkText("你冻僵了吗?!");
                            return;
                            }
                            showTalkText("凍ってる！？");
                            return;
                        }
                        if (Main.chcc[no].isRocked == true)
                        {
                            if (Main.English)
                            {
                                showTalkText("你吓呆了吗?");
                                return;
                            }
                            showTalkText("石化してる！？");
                            return;
                        }

                        // Characters do not open a conversation with the player unless
                        // main.env1.autoTalk is on.
                        if (no == playerNo && !main.env1.autoTalk){
                            return;
                        }
                        // The check runs on the partner with this.no as its argument, so the
                        // partner's own flags, timer and state decide whether talking is allowed.
                        if (Main.chcc[no].Talkable(this.no))
                        {
                            // This player path is used only while Main.Auto is off. A type 2
                            // character never opens a conversation with the player.
                            if (no == playerNo && !Main.Auto)//sleep排除しないから留意
                            {
                                if (type == 2) return;
                                // isConfess is cleared first, so only the confession branch below
                                // can leave it true.
                                Main.chcc[no].isConfess = false;//主人公と話すときはまだ分からない
                                // Random.Range with int arguments returns 0 to 9999, so values
                                // below 1000 give a 10% chance. That chance applies only when this
                                // character wants nothing yet. The loop redraws food indices until
                                // isBuyFood accepts one.
                                if (!isWantAny && wantAny == -1 && UnityEngine.Random.Range(0, 10000) < 1000)
                                {
                                    int foodNo;
                                    do
                                    {
                                        foodNo = UnityEngine.Random.Range(0, foods.Length);
                                    }
                                    while (!isBuyFood(foodNo));
                                    isWantAny = true;
                                    wantAny = foodNo;
                                    if (Main.English)
                                    {
                                        startTalk2(no, "我想 " + UnityEngine.UI.Text.replace_str(foods[foodNo]));
                                    }
                                    else
                                    {
                                        // In this branch no equals playerNo, so passing playerNo
                                        // addresses the same partner as the English call above.
                                        startTalk2(playerNo, UnityEngine.UI.Text.replace_str(foods[foodNo]) + "が欲しい");
                                    }
                                }
                                else if (lover != no && Main.chcc[no].lover != this.no && Main.chcc[this.no].reputation[no]/ 4f >= 80f && Main.chcc[this.no].type==0)
                                {
                                    // This branch is reached when neither character is the other's
                                    // lover, this character is type 0, and its reputation toward
                                    // the partner divided by 4 is at least 80. For example, 320
                                    // gives 80 and passes, while 319 gives 79.75 and falls through
                                    // to ordinary talk.
                                    Main.chcc[no].isConfess = true;
                                    if (Main.English)
                                    {
                                        startTalk2(no, "我爱你");
                                    }
                                    else
                                    {
                                        startTalk2(no, "好きです");
                                    }
                                }
                                else//just talk
                                {
                                    if (Main.English)
                                    {
                                        startTalk2(no, "我们可以谈谈吗?");
                                    }
                                    else
                                    {
                                        startTalk2(no, "お話しよう");
                                    }//playerが強いられる形で話す
                                }
                                // The return skips the repositioning below, so conversations with
                                // the player begin wherever the two characters already stand.
                                Main.chcc[no].startTalk2(this.no, string.Empty);//相手ではAutoは無条件でfalseなので　この時点でtrueのときはplayerとの会話
                                return;
                            }
                            // The non-player path clears the sleep and sitting flags and turns the
                            // two characters to face each other before moving.
                            anim.SetBool("Sleep", false);
                            anim.SetBool("SitDown", false);
                            anim.SetBool("SitDown2", false);
                            anim.SetBool("SitDown3", false);
                            LookAtMe(no);
                            LookAtNow(no);
                            // The agent is switched back on, with position and rotation updates,
                            // so that it is enabled when the placement code below disables it
                            // again.
                            if (agent && !agent.enabled)//寝てたら面倒な処理するので移動
                            {
                                agent.enabled = true;
                                agent.updatePosition = true;
                                agent.updateRotation = true;
                            }
                            // Unless this character is sitting, it tries points in front of the
                            // partner at 0.7, then 0.6, and so on, stepping down by 0.1 while the
                            // distance stays above 0.1. Each point is searched with a radius equal
                            // to its distance. The first point that hits the NavMesh becomes this
                            // character's position. If none hits, the position is unchanged.
                            // Either way the agent is then disabled, so it does not move the
                            // character during the conversation.
                            if (!isAnime("SitDown"))
                            {
                                float ii;
                                NavMeshHit roadhit;
                                for (ii = 0.7f; ii > 0.1; ii -= 0.1f)
                                {
                                    if (NavMesh.SamplePosition((Main.ch[no].transform.position + Main.ch[no].transform.forward * ii), out roadhit, ii, NavMesh.AllAreas))
                                    {
                                        transform.position = roadhit.position;
                                        break;
                                    }
                                }
                                agent.enabled = false;
                            }
                            // This character opens with startTalk, and then the partner joins
                            // through startTalk2 with empty text.
                            if (Main.English)
                            {
                                startTalk(no, "我们可以谈谈吗?");
                            }
                            else
                            {
                                startTalk(no, "お話しよう");
                            }
                            Main.chcc[no].startTalk2(this.no, string.Empty);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Silent check that returns true only when every test passes. It checks this character's
        /// own flags first, then the partner's, and then conditions about the pair.
        /// </summary>
        public bool Talkable(int no)//おしゃべり可能か if（talkable(selectNo)）{}で使用可能
        {
            if (main.SmartPhoneFrame.enabled) return false;
            if (main.isSniper) return false;
            if (isDead) return false;
            if (isCommunicate) return false;
            if (isKuji) return false;
            if (freeze) return false;
            if (sleep) return false;
            if (type >= 50) return false;//singo
            if (!isNoRagDoll) return false;
            if (isIced) return false;
            if (isRocked) return false;


            // Type 50 and above can never talk, whether it is this character or the partner.
            if (Main.chcc[no].type >= 50) return false;
            if (Main.chcc[no].isDead) return false;
            if (Main.chcc[no].isCommunicate) return false;
            if (Main.chcc[no].isMobile) return false;
            if (Main.chcc[no].freeze) return false;
            // Characters whose heights differ by more than 0.25 are refused. For example, heights
            // of 0.0 and 0.3 fail.
            if (Mathf.Abs(transform.position.y - Main.ch[no].transform.position.y) > 0.25f) return false;
            if (state == -1) return false;
            // The last partner is refused in either direction. This lasts until another startTalk
            // replaces lastCommunicateNo.
            if (lastCommunicateNo == no) return false;
            // 前会话的人无法进入对话
            if (Main.chcc[no].lastCommunicateNo == this.no) return false;
            // startTalk sets timer2 to a value from 40 to 99, which blocks new conversations while
            // it stays above zero.
            if (timer2 > 0f) return false;
            if (state == 48) return false;
            if (Main.chcc[no].type == 44) return false;
            if (type == 44) return false;
            if (no == main.barber) return false;
            // State 19 is in this list, and startTalk sets state 19, so a character that is
            // already talking is refused here.
            if (state == 1 || state == 2 || state == 3 || state == 4 || state == 11 ||
                   state == 14 || state == 15 || state == 16 || state == 17 || state == 18 || state == 37 || state == 19
                   || state == 30 || state == 31)
            {
                    return false;
            }

            if (isAnime("Sleep")) return false;//起きてください
            // The distance must lie between 0.2 and 1 inclusive. For example, 0.15 is too close,
            // 1.0 is accepted, and 1.01 is refused.
            float d = Vector3.Distance(transform.position, Main.ch[no].transform.position);
            if (d < 0.2f || d > 1f)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Like Talkable, but it checks fewer things about the partner and reports most refusals
        /// through showTalkText. Here the last partner can talk again if the reputation toward them
        /// is at least 60, or while main.env1.greenTimer is positive.
        /// </summary>
        public bool Talkable2(int no)
        {
            if (main.SmartPhoneFrame.enabled) return false;
            if (main.isSniper) return false;
            if (isDead) return false;
            if (isCommunicate) return false;
            if (isKuji) return false;
            if (state == -1) return false;
            if (freeze) return false;
            if (sleep) return false;
            if (!isNoRagDoll) return false;
            if (isIced) return false;
            if (isRocked) return false;
            if (no == main.barber) return false;
            // A type 44 partner is refused only while main.barber is not -1.
            if (Main.chcc[no].type == 44 && main.barber != -1) return false; //理容師が入ったら入ったばっかは無視する
            if (type >= 50) return false;
            
            if (Main.English)
            {
                // The seconds shown are timer2 cast to int, which truncates, so 12.7 shows as 12.
                if (lastCommunicateNo == no && reputation[no] < 60f && main.env1.greenTimer <= 0f)
                {
                    showTalkText("对不起\n我们已经谈过了\n(" + (int)timer2 + "秒)");
                    return false;
                }
                if (timer2 > 0f)
                {
                    // Inside the English branch, the Main.Spanish flag chooses the wording of the
                    // wait message.
                    if (Main.Spanish == true)
                    {
                        showTalkText("sólo un momento\n(" + (int)timer2 + "秒)");
                    }
                    else
                    {
                        showTalkText("等一会儿\n(" + (int)timer2 + "秒)");
                    }
                    return false;
                }
                // The busy states checked here are a smaller set than those in Talkable.
                if (state == 11 || state == 1 || state == 2 || state == 4 || state == 3)
                {
                    showTalkText("我很忙");
                    return false;
                }
                if (Mathf.Abs(transform.position.y - Main.ch[no].transform.position.y) > 0.25f)
                {
                    showTalkText("这让其他人不安");
                    return false;
                }
                // The tiredness refusal for a type 0 character with power below 30 exists only in
                // this branch.
                if (type == 0 && power < 30f)
                {
                    showTalkText("抱歉\n我累了");
                    return false;
                }
                if (isAnime("Sleep"))
                {
                    showTalkText("我困了 " );
                    return false;
                }
            }
            else
            {
                // The Japanese branch runs the same checks without the power test, and chooses its
                // wording by whether sex is 0.
                if (lastCommunicateNo == no && reputation[no] < 60f && main.env1.greenTimer <= 0f)
                {
                    if (sex == 0)
                    {
                        showTalkText("さっき話したでしょ\n(" + (int)timer2 + "秒)");
                    }
                    else
                    {
                        showTalkText("さっき話したじゃん\n(" + (int)timer2 + "秒)");
                    }
                    return false;
                }
                if (timer2 > 0f)
                {
                    if (sex == 0)
                    {
                        showTalkText("ちょっと待って\n(" + (int)timer2 + "秒)");
                    }
                    else
                    {
                        showTalkText("ちょっと\n待っててよ\n(" + (int)timer2 + "秒)");
                    }
                    return false;
                }
                if (state == 11 || state == 1 || state == 2 || state == 4 || state == 3)
                {
                    if (sex == 0)
                    {
                        showTalkText("今忙しいの");
                    }
                    else
                    {
                        showTalkText("今忙しいんだ");
                    }
                    return false;
                }
                if (Mathf.Abs(transform.position.y - Main.ch[no].transform.position.y) > 0.25f)
                {
                    showTalkText("ここでは邪魔になるよ");
                    return false;
                }
                if (isAnime("Sleep"))
                {
                    showTalkText("眠い");
                    return false;
                }
            }
            // The distance range is the same as in Talkable, but a refusal here shows no message.
            float d = Vector3.Distance(transform.position, Main.ch[no].transform.position);
            if (d < 0.2f || d > 1f)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns false without changing anything when either index is negative or not below
        /// reputation.Length. Otherwise it sets up the conversation and returns true.
        /// </summary>
        public bool startTalk(int no, string text)
        {
            if (this.no < 0 || no < 0) return false;
            if (this.no >= reputation.Length) return false;
            if (no >= reputation.Length) return false;
            pushTalk();
            // State 19 makes Talkable refuse this character. Setting speed to 0 and, for the
            // player, zeroing ax and ay comes before turning to face the partner.
            state = 19;
            anim.SetFloat("speed", 0f);
            if (this.no == playerNo)
            {
                ax = ay = 0f;
            }
            LookAtNow(no);
            lookTarget = no;
            LookAtTarget(no);
            // lastCommunicateNo feeds the repeat-partner rules in Talkable and Talkable2.
            // isCommunicate makes talkNearest, Talkable and Talkable2 skip or refuse this
            // character.
            lastCommunicateNo = no;
            isCommunicate = true;
            talkingNo = no;
            // Random.Range with int arguments excludes the maximum, so timer2 is an integer from
            // 40 to 99.
            timer2 = UnityEngine.Random.Range(40, 100);//会話間隔
            // The increment applies to the entry at this character's own index in its own
            // reputation array, not to the partner's entry.
            reputation[this.no]++;
            // Empty text is replaced by a default murmur line in the current language.
            if (text == string.Empty)
            {
                if (Main.English)
                {
                    text = "嗡嗡嗡...";
                }
                else
                {
                    text = "ひそひそ";
                }
            }
            showTalkText(text);
            // personalSpace runs only when this character is not sitting. The stateTalk coroutine
            // starts afterward, and then talkTimer is set to 20.
            if (!isAnime("SitDown"))
            {
                personalSpace();
            }
            StartCoroutine(stateTalk(no));
            talkTimer = 20f;
            return true;
        }
    }
}
