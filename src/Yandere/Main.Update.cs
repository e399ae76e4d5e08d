/*
 * Runs the per-frame loop of the school simulation. Update checks load flags and pause, ticks
 * weather and timers, and about once per real second rebuilds the status line and re-picks
 * background music through updateStatusText. It advances the in-game clock datetime and steps
 * timeSchedule through a fixed chain, calling handlers such as GotoClassRoom, FreeTime or
 * AfterSchool as each threshold is crossed; the last two days of each seven-day week use a
 * separate chain. StartSpawns is a coroutine that fills the parallel ch and chcc lists and then
 * sets loadComplete3, which Update needs before the clock runs.
 */
using System.Collections;
using System.Collections.Generic;
using iRobi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        /// <summary>
        /// Builds StatusText from the day, the weekday and a schedule label, then counts living
        /// characters by type and switches background music when the chosen mode changes. Update
        /// calls it about once per real second and on each schedule step, so the counting loop runs
        /// far less often than every frame.
        /// </summary>
        private void updateStatusText()
        {
            // The label comes from a chain of independent ifs, so a later match overwrites an
            // earlier one. The lunch and after-school time checks come last and win over any state
            // label.
            var value = string.Empty;
            if (state == -1)
                value = string.Empty;

            if (Spanish)
            {
                // A day % 7 of 5 or 6 marks the weekend. Day 12 gives 12 % 7 = 5, so the label is
                // the holiday word and no state or time rule is checked.
                if (day % 7 == 5 || day % 7 == 6)
                {
                    value = "Holiday";
                }
                else
                {
                    if (state == 12)
                        value = "mañana";
                    if (state == 7)
                        value = "mañana";
                    // timeSchedule is a float and the number shown is one less than it, so
                    // timeSchedule 3 shows "#2".
                    if (state == 11)
                        value = "Study #" + (timeSchedule - 1);
                    if (state == 14)
                        value = "tiempo libre";
                    if (state == 0)
                        value = "tiempo libre";
                    if (state == 15)
                        value = "hora de ir al club";
                    // Lunch overrides the state label only while timeSchedule is still 5. Update
                    // moves it to 6 at the next threshold, which ends the lunch label.
                    if (datetime >= 41400f && timeSchedule == 5.0)
                        value = "hora del almuerzo";
                    // The morning fallback applies only when no state matched, so a state label
                    // set above is kept early in the day.
                    if (datetime < 25200.0 && value == string.Empty)
                        value = "mañana";
                    // This check comes last, so from this threshold on the after-school label
                    // replaces anything chosen before it.
                    if (datetime >= 64800.0)
                        value = "despues de clases";
                }
                // This branch and the next format the day through numberName and weeklyE, while
                // the last branch prints the raw number with weekly. Day is zero-based, hence day
                // + 1.
                StatusText.text = numberName(day + 1) + " day(" + weeklyE[day % 7] + ") " + value + " " +
                                  getDatetime();
            }
            else if (English)
            {
                if (day % 7 == 5 || day % 7 == 6)
                {
                    value = "休息日";
                }
                else
                {
                    if (state == 12)
                        value = "早上";
                    if (state == 7)
                        value = "早上";
                    if (state == 11)
                        value = "学习 #" + (timeSchedule - 1);
                    if (state == 14)
                        value = "自由活动";
                    if (state == 0)
                        value = "自由活动";
                    // States 31, 30 and 50 have labels here and in the last branch. In the Spanish
                    // branch these states fall through to the time-based rules only.
                    if (state == 31)
                        value = "物理测量";
                    if (state == 30)
                        value = "全是会议";
                    if (state == 15)
                        value = "社团时间";
                    if (state == 50)
                        value = "醒神时间";
                    if (datetime >= 41400f && timeSchedule == 5.0)
                        value = "午餐时间";
                    if (datetime < 25200.0 && value == string.Empty)
                        value = "早上";
                    if (datetime >= 64800.0)
                        value = "放学后";
                }
                StatusText.text = numberName(day + 1) + " 天(" + weeklyE[day % 7] + ") " + value + " " +
                                  getDatetime();
            }
            else
            {
                if (day % 7 == 5 || day % 7 == 6)
                {
                    value = "休日";
                }
                else
                {
                    if (state == 12)
                        value = "朝";
                    if (state == 7)
                        value = "朝";
                    if (state == 11)
                        value = "授業中 #" + (timeSchedule - 1);
                    if (state == 14)
                        value = "自由時間";
                    if (state == 0)
                        value = "自由時間";
                    if (state == 31)
                        value = "身体測定";
                    if (state == 30)
                        value = "全校集会";
                    if (state == 15)
                        value = "部活時間";
                    if (state == 50)
                        value = "掃除時間";
                    if (datetime >= 41400f && timeSchedule == 5.0)
                        value = "昼休み";
                    if (datetime < 25200.0 && value == string.Empty)
                        value = "朝";
                    if (datetime >= 64800.0)
                        value = "放課後";
                }
                StatusText.text = day + 1 + "day(" + weekly[day % 7] + ") " + value + " " + getDatetime();
            }
            // This clear is not final, because the count line is appended below. The check at the
            // end of the method clears the text again.
            if (vr == 1)
                StatusText.text = string.Empty;
            // num1 becomes the music mode. It starts at 0 and each later check overwrites it, so
            // the last matching condition wins: 5 beats 4, 4 beats 3, and so on down.
            var num1 = 0;
            // These counters are fields reset on every call, so they reflect the characters alive
            // at this moment and do not accumulate.
            stuCount = teaCount = polCount = (zomCount = 0);
            visibleCount = 0;
            renderCount = 0;
            meshAnimatorCount = 0;
            // Only characters that exist, are not dead and have not exited are counted. ch and
            // chcc are read with the same index, so both lists must be kept the same length.
            for (var index = 0; index < ch.Count; ++index)
            {
                if (!(chcc[index] == null) && !chcc[index].isDead && !chcc[index].isExit)
                {
                    // Any counted character in state 4 raises the music mode to 1. setSakuraAttack
                    // puts guards into this state.
                    if (chcc[index].state == 4)
                        num1 = 1;
                    // Types 46 and 48 count as students at any index. Type 0 counts only when
                    // env1.studentMax is -1 or the index is at most studentMax. Types 1 to 5 count
                    // as teachers, 45 as police, and 50 or above as zombies; other types are not
                    // counted.
                    if (chcc[index].type == 46 || chcc[index].type == 48)
                        ++stuCount;
                    else if (chcc[index].type == 0 && (env1.studentMax == -1 || index <= env1.studentMax))
                        ++stuCount;
                    else if (chcc[index].type >= 1 && chcc[index].type <= 5)
                        ++teaCount;
                    else if (chcc[index].type == 45)
                        ++polCount;
                    else if (chcc[index].type >= 50)
                        ++zomCount;
                    if (chcc[index].isRendere)
                        ++visibleCount;
                    // myHair and myHair2 are checked one by one, so one character with an enabled
                    // skin renderer can add up to two across meshAnimatorCount and renderCount. A
                    // hair component that is null adds nothing.
                    if (chcc[index].skinRender && chcc[index].skinRender.enabled && (chcc[index].myHair != null &&
                        !chcc[index].myHair.enabled))
                        ++meshAnimatorCount;
                    if (chcc[index].skinRender && chcc[index].skinRender.enabled && (chcc[index].myHair != null &&
                        chcc[index].myHair.enabled))
                        ++renderCount;
                    if (chcc[index].skinRender && chcc[index].skinRender.enabled && (chcc[index].myHair2 != null &&
                        !chcc[index].myHair2.enabled))
                        ++meshAnimatorCount;
                    if (chcc[index].skinRender && chcc[index].skinRender.enabled && (chcc[index].myHair2 != null &&
                        chcc[index].myHair2.enabled))
                        ++renderCount;
                }
            }
            if (isZombie)
                num1 = 2;
            // Character index 2 is tested directly. Being at or below -182 on z and under 5 on y,
            // or holding mobile number 2, selects mode 3.
            if (ch[2].transform.root.position.z <= -182.0 && ch[2].transform.root.position.y < 5.0 ||
                chcc[2].isMobile && chcc[2].mobileNo == 2)
                num1 = 3;
            if (playMusic == 1)
                num1 = 4;
            if (isGameOver || chcc[2].isDead)
                num1 = 5;
            // playBGM runs only when the mode changes, so the once-per-second refresh does not
            // restart a track that is already playing.
            if (BGMmode != num1)
            {
                BGMmode = num1;
                if (BGMmode == 0)
                    playBGM(se19);
                if (BGMmode == 1)
                    playBGM(se18);
                if (BGMmode == 2)
                    playBGM(se17);
                if (BGMmode == 3)
                    playBGM(se32);
                if (BGMmode == 4)
                    playBGM(se37);
                if (BGMmode == 5)
                    playBGM(se20);
            }
            // The iOS layout has three cases. With police present and no zombies, it falls to the
            // last branch and prints all four counts, with a zombie count of 0; the other layout
            // gives that case its own line.
            if (iOS)
            {
                if (zomCount == 0 && polCount == 0) //ゾンビ0 保安0
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1}", stuCount, teaCount); //生徒 教
                    else StatusText.text += string.Format("\n生徒{0} 教{1}", stuCount, teaCount); //生徒 教
                }
                else if (zomCount != 0 && polCount == 0) //ゾンビあり 保安0
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1} 坏人{2}", stuCount, teaCount, zomCount);
                    //生徒 教 ゾンビ
                    else StatusText.text += string.Format("\n生徒{0} 教{1} ゾンビ{2}", stuCount, teaCount, zomCount);
                    //生徒 教 ゾンビ
                }
                else //生徒 教 警 ゾンビ
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1} 保安{2} 坏人{3}", stuCount, teaCount, polCount,
                            zomCount);
                    else StatusText.text += string.Format("\n生徒{0} 教{1} 警{2} ゾンビ{3}", stuCount, teaCount, polCount, zomCount);
                }
            }
            else
            {
                if (zomCount == 0 && polCount == 0) //ゾンビ0 保安0
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1}", stuCount, teaCount); //生徒 教
                    else StatusText.text += string.Format("\n生徒{0} 教{1}", stuCount, teaCount); //生徒 教
                }
                else if (zomCount == 0 && polCount != 0) //ゾンビ0 保安あり
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1} 保安{2}", stuCount, teaCount, polCount);
                    //生徒 教 警
                    else
                        StatusText.text += string.Format("\n生徒{0} 教{1} 警{2} ", stuCount, teaCount, polCount);
                    //生徒 教 警
                }
                else if (zomCount != 0 && polCount == 0) //ゾンビあり 保安0
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1} 坏人{2}", stuCount, teaCount, zomCount);
                    //生徒 教 ゾンビ
                    else
                        StatusText.text += string.Format("\n生徒{0} 教{1} ゾンビ{2}", stuCount, teaCount, zomCount);
                    //生徒 教 ゾンビ
                }
                else
                {
                    if (English)
                        StatusText.text += string.Format("\n学生{0} 老师{1} 保安{2} 坏人{3}", stuCount, teaCount, polCount,
                            zomCount);
                    else
                        StatusText.text += string.Format("\n生徒{0} 教{1} 警{2} ゾンビ{3}", stuCount, teaCount, polCount,
                            zomCount);
                }
            }
            // Final clear for VR or any UI mode above 0. The counts and the music were still
            // updated; only the text is hidden.
            if (vr == 1 || UImode > 0)
                StatusText.text = string.Empty;
        }

        /// <summary>
        /// Coroutine that builds the cast. Spawn order fixes each character's index in ch and chcc,
        /// and the fixed indices below (9, 64, 18 and others) depend on this exact order, so adding
        /// or moving a spawn call shifts them.
        /// </summary>
        private IEnumerator StartSpawns()
        {
            SetActive(canvas, "LOADING", true);      // 読み込み中画像の表示
            Debug.LogError("Main - StartSpawns - 1");
            // gameInit runs before any spawn. The LOADING image stays shown until the end of this
            // coroutine.
            gameInit();
            // Spawns one regular character per frame, which spreads the instantiation cost. The
            // loop ends only once chIndex reaches TeacherStartNo.
            while (chIndex < (int)TeacherStartNo)
            {
                Debug.LogError("Main - StartSpawns - 2");
                yield return null;
                spawn(0);
            }
            chcc[2].audioSource.volume = env1.vol2;
            // Makes classMax type-1 spawns in all, counting classNo from TeacherStartNo. classNo
            // itself is not passed to spawn.
            for (var classNo = (int)TeacherStartNo; classNo < (int)TeacherStartNo + classMax; ++classNo)
                spawn(1);
            Debug.LogError("Main - StartSpawns - 3");
            yield return null;
            spawn(2);
            spawnNoRandom(3);
            spawnNoRandom(4);
            Debug.LogError("Main - StartSpawns - 3");
            yield return null;
            spawn(40);
            spawn(41);
            spawn(47);
            spawn(47);
            Debug.LogError("Main - StartSpawns - 5");
            yield return null;
            spawn(48);
            spawn(49);
            spawn(46);
            spawn(5);
            spawn(46);
            spawn(47);
            spawn(44);
            spawn(47);
            Debug.LogError("Main - StartSpawns - 6");
            yield return null;
            // The number of police comes from env1.polMax, and they are spawned only when caniOS()
            // returns true.
            if (caniOS())
            {
                for (var index = 0; index < env1.polMax; ++index)
                    spawn(45);
            }
            // setCharaStatus runs before the fixed hair values below, so those values replace
            // whatever it assigned for these indices.
            setCharaStatus(3);
            int num1 = 9;
            chcc[num1].hairNo = 15;
            int num2 = 32;
            chcc[num2].hairNo = 15;
            int num3 = 43;
            chcc[num3].hairNo = 15;
            int num4 = 11;
            chcc[num4].hairNo = 16;
            int num5 = 16;
            chcc[num5].hairNo = 16;
            int num6 = 25;
            chcc[num6].hairColor = 9;
            int num7 = 27;
            chcc[num7].hairColor = 9;
            int num8 = 40;
            chcc[num8].hairColor = 9;
            // Index 64 gets a full hand-set profile. UpdateStatusName is called after fname and
            // lname change, so the shown name follows them.
            chcc[64].sex = 1;
            chcc[64].hairNo = 1;
            chcc[64].hairColor = 2;
            chcc[64].eyeColor = 1;
            chcc[64].cosNo = 11;
            chcc[64].megane = 2;
            chcc[64].isArmBand = false;
            chcc[64].armBand = null;
            chcc[64].clubNo = 0;
            chcc[64].fname = 201;
            chcc[64].lname = 1;
            chcc[64].UpdateStatusName();
            // Walks the per-character tables by index. nameNo holds two entries per character,
            // hairEyeColor two, revMeganeClubNo three (rev flag, glasses, club) and hairNo one.
            // The bound is nameNo.Length / 2, so the other tables must hold at least that many
            // characters' worth of entries. Empty slots in ch are skipped.
            for (int index = 0; index < nameNo.Length / 2; ++index)
            {
                if (!(ch[index] == null))
                {
                    if (2 * index >= nameNo.Length)
                        break;
                    // The listed indices get sex 1. Type 5 characters also get sex 1 just below,
                    // whatever their index.
                    switch (index)
                    {
                        case 7:
                        case 14:
                        case 22:
                        case 30:
                        case 34:
                        case 36:
                        case 38:
                        case 40:
                        case 44:
                        case 45:
                            chcc[index].sex = 1;
                            break;
                    }
                    switch (index)
                    {
                        case 31:
                        case 37:
                        case 41:
                        case 47:
                        case 66:
                            chcc[index].model = 1;
                            break;
                    }
                    if (chcc[index].type == 5)
                        chcc[index].sex = 1;
                    // Non-player characters take appearance, name and club from the tables and
                    // have their arm band cleared. The player keeps its own appearance and club
                    // and only gets a fixed name pair.
                    if (index != (int)playerNo)
                    {
                        chcc[index].hairNo = hairNo[index];
                        chcc[index].hairColor = hairEyeColor[2 * index];
                        chcc[index].eyeColor = hairEyeColor[2 * index + 1];
                        chcc[index].fname = nameNo[2 * index];
                        chcc[index].lname = nameNo[2 * index + 1];
                        chcc[index].megane = revMeganeClubNo[3 * index + 1];
                        // A rev entry of exactly 1 sets rev; any other value clears it.
                        if (revMeganeClubNo[3 * index] == 1)
                            chcc[index].rev = true;
                        else
                            chcc[index].rev = false;
                        chcc[index].clubNo = revMeganeClubNo[3 * index + 2];
                        chcc[index].isArmBand = false;
                        chcc[index].armBand = null;
                        // Clubs 100 to 102 and 110 get an arm band. For example, clubNo 101 sets
                        // isArmBand and clubNo 103 does not.
                        if ((chcc[index].clubNo >= 100 && chcc[index].clubNo <= 102 || chcc[index].clubNo == 110))
                            chcc[index].isArmBand = true;
                    }
                    else
                    {
                        chcc[index].fname = 23;
                        chcc[index].lname = 103;
                        chcc[index].armBand = null;
                        if (chcc[index].clubNo >= 100 && chcc[index].clubNo <= 102 || chcc[index].clubNo == 110)
                            chcc[index].isArmBand = true;
                    }
                    chcc[index].UpdateStatusName();
                    // Desks are looked up for every type except 50 and 45. getMyDesk can return
                    // null, and then no desk is assigned.
                    if (chcc[index].type != 50 && chcc[index].type != 45)
                    {
                        GameObject objA = getMyDesk(index);
                        if (objA != null)
                        {
                            if (chcc[index].type == 1)
                                SetTeacherDesk(objA.transform);
                            if (chcc[index].type == 0)
                                SetDeskChair(objA.transform, index);
                            if (chcc[index].type == 5)
                                SetTeacherDesk(objA.transform);
                        }
                        // Each living, present non-player student gets a bag. A Random.Range(0,
                        // 10000) roll below 8000 picks gameItems[1], so about 80% get that item
                        // and the rest get gameItems[2].
                        if (chcc[index].type == 0 && index != (int)playerNo && !chcc[index].isDead && !chcc[index].isExit)
                        {
                            GameObject gameObject;
                            if (Random.Range(0, 10000) < 8000)
                                gameObject = Instantiate(gameItems[1], Vector3.zero, Quaternion.identity);
                            else
                                gameObject = Instantiate(gameItems[2], Vector3.zero, Quaternion.identity);
                            // Strips the "(Clone)" suffix that Instantiate adds, so the object's
                            // name matches its prefab's name.
                            gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
                            // setupNPC runs first when the torso is missing, because
                            // itemEquipTorso attaches the bag to that torso.
                            if (chcc[index].playerTorso == null)
                                chcc[index].setupNPC(index, true);
                            chcc[index].itemEquipTorso(gameObject);
                            chcc[index].isItemHave2 = 14;
                            chcc[index].holdItem2 = gameObject;
                            chcc[index].myBag = gameObject;
                        }
                    }
                }
            }
            // Runs only after the table loop has set every character's club and appearance.
            setupAllUniformForce();
            // Leaders are assigned after the table loop because that loop sets isArmBand to false
            // for non-players. Doing this earlier would have these arm bands cleared again. Slots
            // not listed here stay -1, including slot 0.
            for (int index = 0; index < leaders.Length; ++index)
                leaders[index] = -1;
            leaders[1] = 18;
            chcc[18].isArmBand = true;
            leaders[2] = 7;
            chcc[7].isArmBand = true;
            leaders[3] = 22;
            chcc[22].isArmBand = true;
            leaders[4] = 21;
            chcc[21].isArmBand = true;
            leaders[5] = 46;
            chcc[46].isArmBand = true;
            leaders[6] = 12;
            chcc[12].isArmBand = true;
            leaders[7] = 35;
            chcc[35].isArmBand = true;
            leaders[8] = 16;
            chcc[16].isArmBand = true;
            leaders[9] = 40;
            chcc[40].isArmBand = true;
            // Characters 15 and 16 start with high urine and hunger values, unlike the rest of the
            // cast.
            chcc[15].urine = 85f;
            chcc[16].hungry = 85f;
            // Sea creatures spawn only at quality 1 or above. Each loop bound is inclusive, giving
            // 6 Tuna, 3 Shark, 2 Orca, 4 Dolphin and 2 Turtle, each at a random x and z within a
            // narrow random y band.
            if (env1.quality >= 1)
            {
                for (int index = 0; index <= 5; ++index)
                {
                    GameObject gameObject = Instantiate((GameObject)Resources.Load("foods/Tuna"), Vector3.zero,
                        Quaternion.identity);
                    gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
                    gameObject.transform.position = new Vector3(Random.Range(-200f, 50f), Random.Range(-1.5f, -1.2f),
                        Random.Range(-267f, -478f));
                }
                for (int index = 0; index <= 2; ++index)
                {
                    GameObject gameObject = Instantiate((GameObject)Resources.Load("foods/Shark"), Vector3.zero,
                        Quaternion.identity);
                    gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
                    gameObject.transform.position = new Vector3(Random.Range(-200f, 50f), Random.Range(-1.3f, -0.9f),
                        Random.Range(-267f, -478f));
                }
                for (int index = 0; index <= 1; ++index)
                {
                    GameObject gameObject = Instantiate((GameObject)Resources.Load("foods/Orca"), Vector3.zero,
                        Quaternion.identity);
                    gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
                    gameObject.transform.position = new Vector3(Random.Range(-200f, 50f), Random.Range(-1.3f, -0.9f),
                        Random.Range(-267f, -478f));
                }
                for (int index = 0; index <= 3; ++index)
                {
                    GameObject gameObject = Instantiate((GameObject)Resources.Load("foods/Dolphin"), Vector3.zero,
                        Quaternion.identity);
                    gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
                    gameObject.transform.position = new Vector3(Random.Range(-200f, 50f), Random.Range(-1f, -0.85f),
                        Random.Range(-267f, -478f));
                }
                for (int index = 0; index <= 1; ++index)
                {
                    GameObject gameObject = Instantiate((GameObject)Resources.Load("foods/Turtle"), Vector3.zero,
                        Quaternion.identity);
                    gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
                    gameObject.transform.position = new Vector3(Random.Range(-200f, 50f), Random.Range(-1.3f, -0.9f),
                        Random.Range(-267f, -478f));
                }
            }
            // playLoad runs after the whole cast and its defaults exist, so loaded data is applied
            // on top of the values set above.
            if (loadGameMode == 2)
                playLoad(1);
            if (loadGameMode == 3)
                playLoad(2);
            // When loadGameMode is 1 or noZombie is set, every type 50 or 54 character is removed.
            // Both list entries become null instead of being removed, which keeps later indices
            // unchanged. Coroutines stop before Destroy so none of them keeps acting on the
            // object.
            if (loadGameMode == 1 || noZombie)
            {
                for (int index = 0; index < ch.Count; ++index)
                {
                    if (ch[index])
                    {
                        if (chcc[index].type == 50 || chcc[index].type == 54)
                        {
                            chcc[index].StopAllCoroutines();
                            Destroy(ch[index]);
                            ch[index] = null;
                            chcc[index] = null;
                        }
                    }
                }
            }
            // Records each character's hair number after all overrides and loads, so hairUndoNo
            // holds the value the scene actually starts with.
            for (int index = 0; index < chcc.Count; ++index)
                if (chcc[index] != null)
                    chcc[index].hairUndoNo = chcc[index].hairNo;
            // Setting loadComplete3 lets Update pass its last gate and start the clock, the status
            // text and the schedule.
            loadComplete3 = true;
            SetActive(canvas, "LOADING", false);    // 読み込み中画像の非表示
            AdFlag = true;
            Debug.LogError("Main - StartSpawns - 7");
        }

        /// <summary>
        /// Runs every frame in stages. Menu creation and weapon disabling always run. Weather and
        /// the attack and paint timers run once loadComplete2 is set, even while paused. The clock
        /// and schedule need no pause and loadComplete3.
        /// </summary>
        private void Update()
        {
            AMenu.CreateInstance();
            disable_weapon();
            if (!loadComplete2)
                return;
            // weatherTimer counts down in seconds. When it runs out, the current whether value
            // picks Rainny or Sunny and a new duration is drawn.
            if (weatherTimer > 0.0)
            {
                weatherTimer -= Time.deltaTime;
            }
            else if (whether == 0)
            {
                Rainny();
                weatherTimer = Random.RandomRange(20f, 60f);
            }
            else if (whether == 1)
            {
                Sunny();
                // After Sunny, a 20% roll gives a short wait of 120 to 300 seconds; otherwise the
                // wait is 2400 to 4800. After Rainny the wait is 20 to 60 seconds.
                if (Random.RandomRange(0, 10000) < 2000)
                    weatherTimer = Random.RandomRange(120f, 300f);
                else
                    weatherTimer = Random.RandomRange(2400f, 4800f);
            }
            if (inAttack)
                attackTimer += Time.deltaTime;
            if (paintTimer >= 0.0)
                paintTimer -= Time.deltaTime;
            if (pause)
                return;
            if (isTopMenu)
            {
                if (buttonA())
                {
                    onButtonClick(1, 1);
                    return;
                }
                if (buttonB())
                {
                    onButtonClick(1, 12);
                    return;
                }
            }
            if (ch == null)
                return;
            if (StatusText == null)
                return;
            if (!loadComplete3)
                return;
            ++frameCount;
            // Fires once per real second. nextTime was the previous tick plus one, so the divisor
            // is the actual time since that tick. For example, 58 frames with the tick arriving
            // 0.05 s late gives 58 / 1.05 ≈ 55.2 fps.
            if (Time.realtimeSinceStartup >= nextTime)
            {
                if (env1.fpsMode == 1)
                {
                    var num = frameCount / (Time.realtimeSinceStartup - nextTime + 1f);
                    fpsText.text = string.Format("{0:f1}fps", num);
                }
                frameCount = 0;
                nextTime = Time.realtimeSinceStartup + 1f;
                updateStatusText();
                if (!pause)
                    checkAfterSchool();
            }
            if (!isTopMenu && !pause)
            {
                if (env1.greenTimer > 0.0)
                    env1.greenTimer -= Time.deltaTime;
                if (env1.greenTimer > 0.0)
                {
                    // The cast applies to env1.greenTimer before the division, giving whole
                    // minutes. For example, 125.7 becomes 125 / 60 = 2 minutes, while 45.3 gives
                    // 0, so the seconds are shown instead.
                    int greenTimer = (int)env1.greenTimer / 60;
                    if (English)
                    {
                        if (greenTimer >= 1)
                            GreenTimerText.text = "增加 " + greenTimer.ToString("0") + "分钟";
                        else
                            GreenTimerText.text = "增加 " + env1.greenTimer.ToString("0");
                    }
                    else
                    {
                        if (greenTimer >= 1)
                            GreenTimerText.text = "増加 " + greenTimer.ToString("0") + "分";
                        else
                            GreenTimerText.text = "増加 " + env1.greenTimer.ToString("0");
                    }
                }
                else
                    GreenTimerText.text = string.Empty;
            }
            // Each frame calls either LightOn outside the daytime range or LightOff inside it.
            if (datetime < 21600.0 || datetime >= 64800.0)
                LightOn();
            else if (datetime >= 21600.0 && datetime < 64800.0)
                LightOff();
            // Weekend days use a shorter schedule chain and return right after advancing the
            // clock. On those days the weekday chain and the debug output never run.
            if (day % 7 == 5 || day % 7 == 6)
            {
                // The else-if chain runs from the latest threshold down, so on any frame only the
                // furthest step not yet passed fires. Each step sets the next timeSchedule, which
                // makes it fire once.
                if (datetime < 25200.0 && timeSchedule == 11f)
                {
                    timeSchedule = 0f;
                    updateStatusText();
                }
                else if (datetime >= 64800.0 && timeSchedule == 8f)
                {
                    timeSchedule = 11f;
                    updateStatusText();
                    AfterSchool2();
                }
                else if (datetime >= 57600.0 && timeSchedule == 7f)
                {
                    timeSchedule = 8f;
                    updateStatusText();
                    holiday();
                }
                else if (datetime >= 54000.0 && timeSchedule == 6f)
                {
                    timeSchedule = 7f;
                    updateStatusText();
                    holiday();
                }
                else if (datetime >= 46800.0 && timeSchedule == 5f)
                {
                    timeSchedule = 6f;
                    updateStatusText();
                    holiday();
                }
                else if (datetime >= 41400f && timeSchedule == 5.0)
                {
                    // This lunch case does not advance timeSchedule, so lunchTime runs on every
                    // frame from this threshold until the next case moves timeSchedule to 6.
                    updateStatusText();
                    lunchTime();
                }
                else if (datetime >= 32400f && timeSchedule == 1f)
                {
                    timeSchedule = 5f;
                    updateStatusText();
                    holiday();
                }
                else if (datetime >= 25200.0 && timeSchedule == 0f)
                {
                    timeSchedule = 1f;
                    updateStatusText();
                    holiday();
                }
                // On weekends the clock advances by deltaTime × 10 × speed3 × speed4. With
                // deltaTime 0.02 and both speeds at 1, that is 0.2 per frame.
                datetime += Time.deltaTime * 10f * speed3 * speed4;
                return;
            }
            else
            {
                // In state 11, deltaTime × 0.6 × speed3 × speed4 is added on top of the regular
                // step below, so the clock runs faster in that state: 0.012 extra at deltaTime
                // 0.02.
                if (state == 11)
                    datetime += Time.deltaTime * 0.6f * speed3 * speed4 * 1f;
                // Steps 0 and 9 run the clock 2.5 times faster: 0.02 × 10 × 2.5 = 0.5 per frame at
                // speed 1, against 0.2 otherwise.
                if (timeSchedule == 9f || timeSchedule == 0f)
                    datetime += Time.deltaTime * 10f * speed3 * speed4 * 2.5f;
                else
                    datetime += Time.deltaTime * 10f * speed3 * speed4;
                // Checked before the ordered chain. Any step from 1 to 10 past this threshold
                // jumps straight to 11 and returns, so a clock that skips ahead still ends the
                // school day.
                if (datetime >= 68400.0 && timeSchedule <= 10f && timeSchedule >= 1f)
                {
                    timeSchedule = 11f;
                    updateStatusText();
                    AfterSchool2();
                    return;
                }
                // Resetting to 0 once datetime is back below the morning threshold lets the chain
                // start again from step 0.
                if (datetime < 25200.0 && timeSchedule == 11f)
                {
                    timeSchedule = 0f;
                    updateStatusText();
                }
                else if (datetime >= 68400.0 && timeSchedule == 10f)
                {
                    timeSchedule = 11f;
                    updateStatusText();
                    AfterSchool2();
                }
                else if (datetime >= 64800.0 && timeSchedule == 9f)
                {
                    timeSchedule = 10f;
                    updateStatusText();
                    AfterSchool();
                }
                else if (datetime >= 53100.0 && timeSchedule == 8f)
                {
                    timeSchedule = 9f;
                    updateStatusText();
                    ClubTime();
                }
                else if (datetime >= 52200.0 && timeSchedule == 7f)
                {
                    timeSchedule = 8f;
                    updateStatusText();
                    CleanSchool();
                }
                else if (datetime >= 50400.0 && timeSchedule == 6f)
                {
                    timeSchedule = 7f;
                    updateStatusText();
                    GotoClassRoom();
                }
                else if (datetime >= 48600.0 && timeSchedule == 6f)
                {
                    // Like lunch, the free-time cases leave timeSchedule unchanged. FreeTime is
                    // called on every frame inside each free window until the following case
                    // advances the step.
                    updateStatusText();
                    FreeTime();
                }
                else if (datetime >= 46800.0 && timeSchedule == 5f)
                {
                    timeSchedule = 6f;
                    updateStatusText();
                    GotoClassRoom();
                }
                else if (datetime >= 41400f && timeSchedule == 5.0)
                {
                    updateStatusText();
                    lunchTime();
                }
                else if (datetime >= 39600.0 && timeSchedule == 4f)
                {
                    timeSchedule = 5f;
                    updateStatusText();
                    GotoClassRoom();
                }
                else if (datetime >= 37800.0 && timeSchedule == 4f)
                {
                    updateStatusText();
                    FreeTime();
                }
                else if (datetime >= 36000.0 && timeSchedule == 3f)
                {
                    timeSchedule = 4f;
                    updateStatusText();
                    GotoClassRoom();
                }
                else if (datetime >= 34200.0 && timeSchedule == 3f)
                {
                    updateStatusText();
                    FreeTime();
                }
                else if (datetime >= 32400f && timeSchedule == 2f)
                {
                    timeSchedule = 3f;
                    updateStatusText();
                    GotoClassRoom();
                }
                else if (datetime >= 30600.0 && timeSchedule == 2f)
                {
                    updateStatusText();
                    FreeTime();
                }
                else if (datetime >= 28800.0 && timeSchedule == 1f)
                {
                    timeSchedule = 2f;
                    updateStatusText();
                    GotoClassRoom();
                }
                else if (datetime >= 25200.0 && timeSchedule == 0f)
                {
                    timeSchedule = 1f;
                    updateStatusText();
                    GotoSchool();
                }
            }
            // The debug listing runs only when isDebug is set, and only on weekdays that did not
            // return early above. It counts characters per club number 1 to 5 and 0 in separate
            // passes, then lists each present character's cosNo.
            if (!isDebug)
                return;
            var str = string.Empty;
            var num1 = 0;
            for (int index = 0; index < ch.Count; ++index)
            {
                if ((bool)ch[index] && chcc[index].clubNo == 1)
                    ++num1;
            }
            var str1 = str + "tennis=" + num1;
            int num2 = 0;
            for (int index = 0; index < ch.Count; ++index)
            {
                if ((bool)ch[index] && chcc[index].clubNo == 2)
                    ++num2;
            }
            var str2 = str1 + "swim=" + num2;
            int num3 = 0;
            for (int index = 0; index < ch.Count; ++index)
            {
                if ((bool)ch[index] && chcc[index].clubNo == 3)
                    ++num3;
            }
            var str3 = str2 + "game=" + num3;
            int num4 = 0;
            for (int index = 0; index < ch.Count; ++index)
            {
                if ((bool)ch[index] && chcc[index].clubNo == 4)
                    ++num4;
            }
            var str4 = str3 + "karate=" + num4;
            int num5 = 0;
            for (int index = 0; index < ch.Count; ++index)
            {
                if ((bool)ch[index] && chcc[index].clubNo == 5)
                    ++num5;
            }
            var str5 = str4 + "baske=" + num5;
            int num6 = 0;
            for (int index = 0; index < ch.Count; ++index)
            {
                if ((bool)ch[index] && chcc[index].clubNo == 0)
                    ++num6;
            }
            var str6 = str5 + "noclub=" + num6;
            var str7 = str6 + "\n";
            for (int index = 0; index < ch.Count; ++index)
            {
                if (!(ch[index] == null))
                {
                    var str8 = str7;
                    str7 = str8 + " #" + index + ":cosNo=" + chcc[index].cosNo;
                    // index % 4 == 3 adds a line break after indices 3, 7, 11 and so on. Skipped
                    // null entries still advance index, so a line can hold fewer than four
                    // entries.
                    if (index % 4 == 3)
                        str7 += "\n";
                }
            }
            text.text = str7;
        }

        /// <summary>
        /// Does nothing on iOS. Elsewhere it stops the command, chat and ghost coroutines and
        /// destroys each ghost object and its two name objects up to env1.ghostMax. Unity's object
        /// truth test skips entries that are null or already destroyed, and the arrays keep their
        /// references.
        /// </summary>
        private void chatOff()
        {
            int index;
            if (iOS)
            {
                return;
            }
            StopCoroutine(cmdRoutine);
            StopCoroutine(chatRoutine);
            StopCoroutine(ghostRoutine);
            for (index = 0; index < env1.ghostMax; index = index + 1)
            {
                if (netGhost[index])
                {
                    Destroy(netGhost[index]);
                }
                if (netGhostName[index])
                {
                    Destroy(netGhostName[index]);
                }
                if (netGhostName2[index])
                {
                    Destroy(netGhostName2[index]);
                }
            }
        }

        /// <summary>
        /// appTime -10 marks an ad already shown. It is set before ShowAd, so later calls return at
        /// the first check. Showing needs isAdOK, no top menu and appTime at or below 0.
        /// </summary>
        private void AdUpdate()
        {
            if (appTime == -10f)
                return;
            if (isAdOK && !isTopMenu && appTime <= 0f)
            {
                appTime = -10f;
                ads.ShowAd();
            }
        }

        /// <summary>
        /// Sends each present, living, non-exited type 45 character into state 4 with murderNo and
        /// goalNo 2. Its goal is cleared before newGoal so a fresh one is chosen. Characters
        /// already in state 4 are skipped, so repeat calls do not reset them or repeat the talk
        /// text. State 4 also makes updateStatusText pick music mode 1 unless a higher mode
        /// applies.
        /// </summary>
        public void setSakuraAttack()
        {
            for (int i = 0; i < ch.Count; ++i)
            {
                if (ch[i] == null)
                    continue;
                if (chcc[i].isDead)
                    continue;
                if (chcc[i].isExit)
                    continue;
                if (chcc[i].type == 45 && chcc[i].state != 4)
                {
                    chcc[i].murderNo = 2;
                    chcc[i].state = 4;
                    chcc[i].goal = null;
                    chcc[i].goalNo = 2;
                    chcc[i].newGoal();
                    if (English)
                        chcc[i].showTalkText("我们正在攻击目标");
                    else
                        chcc[i].showTalkText("ターゲット攻撃中");
                }
            }
        }
    }
}
