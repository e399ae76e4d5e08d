/*
 * Sets up each character's starting look, stats and equipment by its type code, and places
 * characters at their start points. It also copies that state to and from the two save records p1
 * and p1b, finds a nearby partner, and plays a random dance. setCharaStatus runs per slot from a
 * start index and ends by calling setStartPos for types 0 to 5. copyChcc2user and copyUser2chcc
 * use the same slot limits and skipped types, so a saved slot is restored into the same slot. All
 * methods index ch and chcc by the same slot number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using iRobi;
using rnd = UnityEngine.Random;

namespace Yandere
{
  public partial class Main : MonoBehaviour
  {
    /// <summary>
    /// Walks the slots from startNo to the end of ch and skips any slot whose entry in ch is null.
    /// Each slot's type picks one branch that sets its look, scale, needs, health and money. The
    /// renderer and head lookups and the start position follow. Slots below startNo are left
    /// untouched.
    /// </summary>
    void setCharaStatus(int startNo)
    {
      for (int a = startNo; a < ch.Count; a++)
      {
        if (ch[a] == null)
          continue;

        // ccchara and chcc[a] name the same object, because Character is compared with null
        // elsewhere and so is a reference type. Values written through chcc[a] are therefore read
        // back through ccchara, for example when the scale is built from height.
        Character ccchara = chcc[a];

        // If several slots match, shopperNo and nurseNo keep the last one; shopperNo2 is chosen by
        // the no field, not by type.
        if (ccchara.type == 2)
          shopperNo = a;

        if (ccchara.type == 4)
          nurseNo = a;

        if (ccchara.no == 58)
          shopperNo2 = a;

        // Height is reset to 1 before branching, so a branch that never sets it, such as type 50,
        // keeps 1.
        chcc[a].height = 1f;
        if (ccchara.type == 0)
        {
          // The player's look comes from env1, and its transform scale is not changed in this
          // branch.
          if (a == playerNo)
          {
            chcc[playerNo].cosNo = env1.cosNo;
            chcc[playerNo].sex = env1.sex;
            chcc[playerNo].rev = env1.rev;
            chcc[playerNo].hairNo = env1.hairNo;
            chcc[playerNo].megane = env1.megane;
            chcc[playerNo].eyeColor = env1.eyeColor;
            chcc[playerNo].hairColor = env1.hairColor;
            chcc[playerNo].clubNo = env1.clubNo;
            chcc[playerNo].height = 1;
            chcc[playerNo].hatNo = env1.hatNo;
            chcc[playerNo].nekoMimi = env1.nekoMimi;
          }
          else if (a == 3)
          {
            chcc[a].sex = 0;
            chcc[a].hairNo = 4;
            chcc[a].rev = true;
            chcc[a].hairColor = 2;
            chcc[a].megane = 0;
            chcc[a].eyeColor = 2;
            chcc[a].cosNo = 10;
            chcc[a].height = 1;
            ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          }
          else if (chcc[a].sex == 1)
          {
            // Sex 1 students keep hairNo 0, costume 0 and rev false; only eye colour and glasses
            // are random, and the slots listed below replace even those with fixed values.
            int hairNoA = 0;
            int hairColorA = 0;
            int eyeColorA = rnd.Range(0, 5);
            bool revA = false;
            int meganeA = 0;
            // The two 10% rolls are independent and the second wins, so megane 2 comes out about
            // 10% of the time, 1 about 9% and 0 about 81%.
            if (rnd.Range(0, 10000) < 1000)
              meganeA = 1;
            if (rnd.Range(0, 10000) < 1000)
              meganeA = 2;
            int cosNoA = 0;
            if (a == 14)
            {
              hairColorA = 0;
              eyeColorA = 0;
              meganeA = 0;
            }
            else if (a == 7)
            {
              hairColorA = 1;
              eyeColorA = 1;
              meganeA = 1;
            }
            else if (a == 22)
            {
              hairColorA = 2;
              eyeColorA = 2;
              meganeA = 0;
            }
            else if (a == 30)
            {
              hairColorA = 3;
              eyeColorA = 3;
              meganeA = 0;
            }
            else if (a == 45)
            {
              hairColorA = 4;
              eyeColorA = 4;
              meganeA = 0;
            }
            else if (a == 34)
            {
              hairColorA = 1;
              eyeColorA = 1;
              meganeA = 2;
            }
            else if (a == 36)
            {
              hairColorA = 0;
              eyeColorA = 0;
              meganeA = 1;
            }
            else if (a == 40)
            {
              hairColorA = 4;
              eyeColorA = 4;
              meganeA = 1;
            }
            chcc[a].hairNo = hairNoA;
            chcc[a].rev = revA;
            chcc[a].hairColor = hairColorA;
            chcc[a].eyeColor = eyeColorA;
            chcc[a].megane = meganeA;
            chcc[a].cosNo = cosNoA;
            // sincho is indexed by slot, so each student's height is fixed per slot, and the scale
            // is uniform on all three axes.
            chcc[a].height = sincho[a];
            ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          }
          else
          {
            chcc[a].sex = 0;
            // The integer Range excludes 7, giving 2 to 6; 6 is remapped to 14, so hairNo is 2, 3,
            // 4, 5 or 14 with equal chance.
            int hairNoA = rnd.Range(2, 7);
            if (hairNoA == 6)
              hairNoA = 14;
            int hairColorA = rnd.Range(0, 8);
            int eyeColorA = rnd.Range(0, 6);
            bool revA = false;
            // rev is true for about 30% of these students.
            if (rnd.Range(0, 10000) < 3000)
              revA = true;
            int meganeA = 0;
            if (rnd.Range(0, 10000) < 1000)
              meganeA = 1;
            if (rnd.Range(0, 10000) < 1000)
              meganeA = 2;
            // Costume is chosen by slot number: 1 by default, 10 when a%4 is 0, and 13 when a%4 is
            // 2. The a%20 tests for 1, 3 and 5 only hit odd slots, so they never clash with the %4
            // tests. For example, slot 21 gets 14, slot 24 gets 10 and slot 9 stays 1.
            int cosNoA = 1;
            if (a % 4 == 0)
              cosNoA = 10;
            if (a % 4 == 2)
              cosNoA = 13;
            if (a % 20 == 1)
              cosNoA = 14;
            if (a % 20 == 3)
              cosNoA = 16;
            if (a % 20 == 5){
              cosNoA = 19;
            }
            chcc[a].hairNo = hairNoA;
            chcc[a].rev = revA;
            chcc[a].hairColor = hairColorA;
            chcc[a].eyeColor = eyeColorA;
            chcc[a].megane = meganeA;
            chcc[a].cosNo = cosNoA;

            chcc[a].height = sincho[a];

            ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;

            int r = rnd.Range(0, 30000);
          }

          // The chair name follows the scene's duplicate naming, with no suffix for index 0. If
          // classStudentMax were 10, slot 13 would look up "/School/ClassRoom (1)/Chair (3)" and
          // slot 10 "/School/ClassRoom (1)/Chair".
          string path = "ClassRoom";
          string seki = "Chair";
          if (a % classStudentMax >= 1)
            seki = seki + " (" + a % classStudentMax + ")";
          if (a / classStudentMax >= 1)
            path = path + " (" + a / classStudentMax + ")";
          // Only chairs that are found are appended, so studentChair follows the order in which
          // type 0 slots with a found chair are visited.
          GameObject fsfa = GameObject.Find("/School/" + path + "/" + seki);
          if (fsfa != null)
            studentChair.Add(fsfa);
          else
            Debug.Log("studentChairAdd failed");
          // The float Range includes both ends; hpMax copies the rolled hp, so every character
          // starts at full health.
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 75f);
          chcc[a].hp = Random.Range(50f, 100f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 1000;
        }
        else if (ccchara.type >= 1 && ccchara.type <= 2)
        {
          // Types 1 and 2 share this look. The integer ranges give hairColor 2 or 3, eyeColor 0 to
          // 4, and megane 1 or 2, so these characters never get megane 0.
          chcc[a].sex = 0;
          chcc[a].hairNo = 2;
          chcc[a].rev = false;
          if (rnd.Range(0, 10000) < 3000)
            chcc[a].rev = true;
          chcc[a].hairColor = rnd.Range(2, 4);
          chcc[a].eyeColor = rnd.Range(0, 5);
          chcc[a].megane = rnd.Range(1, 3);
          chcc[a].cosNo = 2;
          chcc[a].inteli = 30f;
          chcc[a].height = 1.05f;
          ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 75f);
          chcc[a].hp = Random.Range(50f, 100f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 2000;
        }
        else if (ccchara.type == 3)
        {
          // Type 3 has a fixed look and fixed needs, with the highest money (4000) and inteli (50)
          // set anywhere in this method.
          chcc[a].sex = 0;
          chcc[a].hairNo = 2;
          chcc[a].rev = false;
          chcc[a].hairColor = 0;
          chcc[a].eyeColor = 0;
          chcc[a].megane = 1;
          chcc[a].cosNo = 2;
          chcc[a].inteli = 50f;
          chcc[a].height = 1.05f;
          ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          chcc[a].hungry = 10f;
          chcc[a].urine = 10f;
          chcc[a].hp = 100f;
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 4000;
        }
        else if (ccchara.type == 4)
        {
          // Type 4, the slot recorded as nurseNo, differs from type 3 in costume, inteli and
          // money.
          chcc[a].sex = 0;
          chcc[a].hairNo = 2;
          chcc[a].rev = false;
          chcc[a].hairColor = 0;
          chcc[a].eyeColor = 0;
          chcc[a].megane = 1;
          chcc[a].cosNo = 12;
          chcc[a].inteli = 30f;
          chcc[a].height = 1.05f;
          ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          chcc[a].hungry = 10f;
          chcc[a].urine = 10f;
          chcc[a].hp = 100f;
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 2000;
        }
        else if (ccchara.type == 5)
        {
          // Type 5 is the only fixed-look branch with height 1.1.
          chcc[a].sex = 1;
          chcc[a].hairNo = 1;
          chcc[a].rev = false;
          chcc[a].hairColor = 0;
          chcc[a].eyeColor = 0;
          chcc[a].megane = 2;
          chcc[a].cosNo = 12;
          chcc[a].inteli = 30f;
          chcc[a].height = 1.1f;
          ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          chcc[a].hungry = 10f;
          chcc[a].urine = 10f;
          chcc[a].hp = 100f;
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 2000;
        }
        else if (ccchara.type == 44)
        {
          chcc[a].sex = 1;
          chcc[a].hairNo = 3;
          chcc[a].rev = false;
          chcc[a].hairColor = 1;
          chcc[a].eyeColor = 0;
          chcc[a].megane = 0;
          chcc[a].cosNo = 12;
          chcc[a].inteli = 30f;
          chcc[a].height = 1.05f;
          ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          chcc[a].hungry = 10f;
          chcc[a].urine = 10f;
          chcc[a].hp = 100f;
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 2000;
          // Among the fixed-look branches for types 1 to 44, only type 44 calls setupHair here.
          setupHair(a, chcc[a].hairNo, chcc[a].rev, chcc[a].hairColor, chcc[a].eyeColor, chcc[a].megane, chcc[a].cosNo);
        }
        else if (ccchara.type == 50)
        {
          // Type 50 sets no look fields and no scale, and its offset from getStartPos is added to
          // its current position rather than to a spawn point.
          chcc[a].sex = 1;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = 0;
          chcc[a].hp = Random.Range(50f, 100f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 300;
          ch[a].transform.position += getStartPos(ch[a], 8f);
        }
        else if (ccchara.type == 40 || ccchara.type == 41)
        {
          chcc[a].sex = 0;
          // Unlike the type 0 roll, hairNo 6 is kept as is here, and every type 40 or 41 gets
          // costume 7.
          int hairNoA = rnd.Range(2, 7);
          int hairColorA = rnd.Range(0, 8);
          int eyeColorA = rnd.Range(0, 6);
          bool revA = false;
          if (rnd.Range(0, 10000) < 3000)
            revA = true;
          int meganeA = 0;
          if (rnd.Range(0, 10000) < 1000)
            meganeA = 1;
          if (rnd.Range(0, 10000) < 1000)
            meganeA = 2;

          int cosNoA = 7;

          chcc[a].hairNo = hairNoA;
          chcc[a].rev = revA;
          chcc[a].hairColor = hairColorA;
          chcc[a].eyeColor = eyeColorA;
          chcc[a].megane = meganeA;
          chcc[a].cosNo = cosNoA;
          chcc[a].height = Random.Range(1f, 1.05f);
          chcc[a].hp = Random.Range(50f, 100f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 1000;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 75f);
          ch[a].transform.localScale = new Vector3(ccchara.height, ccchara.height, ccchara.height) * 1f;
          // These characters are moved to the mob3 waypoint first, then shifted by getStartPos
          // with 0.5.
          ch[a].transform.position = GameObject.Find("WayPoint/mob3").transform.position;
          ch[a].transform.position += getStartPos(ch[a], 0.5f);
        }
        //防衛隊兵士
        else if (ccchara.type == 45)
        {
          // Soldiers use model 3. The integer ranges give hairColor 0 to 11 and hairNo 18 to 33.
          chcc[a].sex = 0;
          chcc[a].hp = Random.Range(100f, 200f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 500;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 50f);
          chcc[a].height = 1f;
          chcc[a].model = 3;
          chcc[a].hairColor = Random.Range(0, 12);
          chcc[a].hairNo = Random.Range(18, 34);
          // The first soldier in a run of type 45 slots, whose previous slot is not a soldier,
          // gets hairNo 22 instead of the rolled value.
          if (chcc[a - 1].type != 45)
          {
            chcc[a].hairNo = 22;
          }

          // The head is set here because the shared lookup after the branches does not cover type
          // 45.
          chcc[a].playerHead = FindDeep2(ch[a], "Head_M");
          setupHair(a, chcc[a].hairNo, chcc[a].rev, chcc[a].hairColor, chcc[a].eyeColor, chcc[a].megane, chcc[a].cosNo);

          GameObject helmet = (GameObject)Instantiate(Resources.Load("Soldier_helmet"), Vector3.zero, Quaternion.identity);
          // Instantiate appends "(Clone)" to the name, and stripping it makes the name match the
          // loaded resource.
          helmet.name = helmet.name.Replace("(Clone)", string.Empty);
          chcc[a].AcceEquip(helmet);
        }
        else if (ccchara.type == 47)
        {
          chcc[a].sex = 0;
          chcc[a].hp = Random.Range(50f, 100f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 500;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 50f);
          chcc[a].height = 1f;
          // Type 47 uses model 2 with costume 0 and hair 23 by default, and slots 60, 66 and 68
          // override these.
          chcc[a].model = 2;
          chcc[a].cosNo = 0;
          chcc[a].hairNo = 23;
          chcc[a].hairColor = 0;
          if (a == 60)
          {
            chcc[a].cosNo = 2;
            chcc[a].hairNo = 25;
            chcc[a].hairColor = 0;
          }
          if (a == 66)
          {
            chcc[a].cosNo = 1;
            chcc[a].hairNo = 26;
            chcc[a].hairColor = 2;
          }

          // Slot 68 gets the hat, and every other type 47 slot, including 60 and 66, gets the
          // hairband. setupHair runs after all overrides, so it applies the final values.
          if (a == 68)
          {
            chcc[a].cosNo = 3;
            chcc[a].hairNo = 36;
            chcc[a].hairColor = 0;
            GameObject ronaldosHat = Instantiate(Resources.Load("hats/Tsuyu_hat")) as GameObject;
            if (ronaldosHat != null)
            {
              ronaldosHat.name = ronaldosHat.name.Replace("(Clone)", string.Empty);
              chcc[a].AcceEquip(ronaldosHat);
            }
          }
          else
          {
            GameObject hairband = Instantiate(Resources.Load("hairband")) as GameObject;
            if (hairband != null)
            {
              hairband.name = hairband.name.Replace("(Clone)", string.Empty);
              chcc[a].AcceEquip(hairband);
            }
          }

          setupHair(a, chcc[a].hairNo, chcc[a].rev, chcc[a].hairColor, chcc[a].eyeColor, chcc[a].megane, chcc[a].cosNo);
        }
        else if (ccchara.type == 48)
        {
          chcc[a].height = 1f;
          chcc[a].sex = 1;
          // Type 48 gets stats and a weapon only, with no look fields set here.
          chcc[a].hp = Random.Range(200f, 300f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 500;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 50f);

          // The glaive is only created when nothing is held, so running this again does not add a
          // second one. It is equipped to the right hand first and then stored as holdItem.
          if (ccchara.holdItem == null)
          {
            var glaive = Instantiate(gameItems[3], Vector3.zero, Quaternion.identity) as GameObject;
            glaive.name = glaive.name.Replace("(Clone)", string.Empty);
            ccchara.itemEquipRightHand(glaive);
            ccchara.holdItem = glaive;
          }
        }
        else if (ccchara.type == 49)
        {
          chcc[a].sex = 0;
          // Type 49 gets only stats and height in its branch.
          chcc[a].hp = Random.Range(100f, 200f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 1000;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 50f);
          chcc[a].height = 1f;
        }
        else if (ccchara.type == 46)
        {
          chcc[a].sex = 0;
          chcc[a].hp = Random.Range(200f, 300f);
          chcc[a].hpMax = chcc[a].hp;
          chcc[a].money = 500;
          chcc[a].hungry = Random.Range(0f, 30f);
          chcc[a].urine = Random.Range(0f, 50f);
          chcc[a].height = 1f;
          // Slot 63 gets its own look, and every other type 46 gets hair 34, costume 37 and hair
          // colour 11.
          if (a == 63)
          {
            chcc[a].hairNo = 26;
            chcc[a].cosNo = 41;
            chcc[a].hairColor = 0;
          }
          else
          {
            chcc[a].hairNo = 34;
            chcc[a].cosNo = 37;
            chcc[a].hairColor = 11;
          }

          chcc[a].eyeColor = 8;
          if (ccchara.holdItem == null)
          {
            var glaive = Instantiate(gameItems[3], Vector3.zero, Quaternion.identity) as GameObject;
            glaive.name = glaive.name.Replace("(Clone)", string.Empty);
            ccchara.itemEquipRightHand(glaive);
            ccchara.holdItem = glaive;
          }
        }

        // Renderer and head are only looked up when still null, so repeated calls keep earlier
        // values. Types 50 and 49 use the "U_Char" mesh.
        if (chcc[a].type == 50 || chcc[a].type == 49)
        {
          if (chcc[a].skinRender == null)
            chcc[a].skinRender = FindDeep(ch[a].gameObject, "U_Char").GetComponent<SkinnedMeshRenderer>();
        }
        else if (chcc[a].type < 45 || chcc[a].type == 46 || chcc[a].type == 48)
        {
          if (chcc[a].skinRender == null)
          {
            // Sex 1 and models 0 and 1 have named meshes; a sex 0 character with a higher model
            // gets no renderer here.
            if (chcc[a].sex == 1)
              chcc[a].skinRender = FindDeep(ch[a].gameObject, "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
            else if (chcc[a].model <= 1)
              chcc[a].skinRender = FindDeep(ch[a].gameObject, "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
          }

          if (chcc[a].playerHead == null)
          {
            if (chcc[a].sex == 1)
              chcc[a].playerHead = FindDeep(ch[a], "Head");
            else if (chcc[a].model <= 1)
              chcc[a].playerHead = FindDeep(ch[a], "Head");
            else
              chcc[a].playerHead = FindDeep2(ch[a], "Head_M");
          }
        }
        //for mob teleport
        if (ccchara.type >= 0 && ccchara.type <= 5)
          setStartPos(ccchara.type, a);
      }
    }

    /// <summary>
    /// Places a character by type and slot. Type 0 uses per-slot rules, types 1 to 5 use a random
    /// spawn, and any other type is not moved.
    /// </summary>
    void setStartPos(int type, int i)
    {
      if (type == 0)
      {
        // Slots 0, 1 and 3 go to fixed entries in points, and slot 2 stays where it is.
        if (i == 0)
        {
          ch[i].transform.position = points[9].transform.position;
        }
        else if (i == 1)
        {
          ch[i].transform.position = points[11].transform.position;
        }
        else if(i == 2){

        }
        else if (i == 3)
        {
          ch[i].transform.position = points[16].transform.position;
        }
        else if (i >= 4 && i <= 7)
        {
          // The room object is tried as M, then L, then R with the slot number appended. For
          // example, slot 5 tries "/OneRooms/OneRoomM5", then OneRoomL5, then OneRoomR5, and the
          // character goes to that room's home.
          GameObject go = GameObject.Find("/OneRooms/OneRoomM" + i);
          if (go == null)
            go = GameObject.Find("/OneRooms/OneRoomL" + i);
          if (go == null)
            go = GameObject.Find("/OneRooms/OneRoomR" + i);
          OneRoom oneroom = go.GetComponent<OneRoom>();
          ch[i].transform.position = oneroom.home.transform.position;
        }
        else if (i >= 8 && i <= 27)
        {
          // Slots 8 to 27 map to myHome[0] to myHome[19]. Slot 10, for example, uses myHome[2],
          // one unit along its forward, four units against its right and 2.8 units down.
          ch[i].transform.position = myHome[i - 8].position + myHome[i - 8].forward - myHome[i - 8].right * 4f + Vector3.down * 2.8f;
        }
        else
        {
          // Each of the two spawns is picked about half the time, and getStartPos with 4 adds an
          // offset to spread characters out.
          if (rnd.Range(0, 10000) < 5000)
            ch[i].transform.position = Spawn.transform.position;
          else
            ch[i].transform.position = Spawn2.transform.position;
          ch[i].transform.position += getStartPos(ch[i], 4f);
        }
      }
      else if (type >= 1 && type <= 5)
      {
        if (rnd.Range(0, 10000) < 5000)
          ch[i].transform.position = Spawn.transform.position;
        else
          ch[i].transform.position = Spawn2.transform.position;
        ch[i].transform.position += getStartPos(ch[i], 4f);
      }
    }

    /// <summary>
    /// Maps a ticket number to a costume number per model. Model 1 ticket 5 gives 48, and model 0
    /// ticket 5 gives 47.
    /// </summary>
    public int getTicket2CosNo(int ticketNo, int model)
    {
      if (model == 1)
      {
        if (ticketNo == 0)
          return 0;
        else if (ticketNo == 1)
          return 36;
        else if (ticketNo == 2)
          return 37;
        else if (ticketNo == 3)
          return 40;
        else if (ticketNo == 4)
          return 41;
        else if (ticketNo == 5)
          return 48;
        else if (ticketNo == 6)
          return 49;
        else if (ticketNo == 7)
          return 10;
        else if (ticketNo == 8)
          return 39;
        else if (ticketNo == 9)
          return 50;
      }
      else if (model == 0)
      {
        if (ticketNo == 0)
          return 0;
        else if (ticketNo == 1)
          return 39;
        else if (ticketNo == 2)
          return 40;
        else if (ticketNo == 3)
          return 43;
        else if (ticketNo == 4)
          return 44;
        else if (ticketNo == 5)
          return 47;
        else if (ticketNo == 6)
          return 48;
        else if (ticketNo == 7)
          return 10;
        else if (ticketNo == 8)
          return 42;
        else if (ticketNo == 9)
          return 8;
      }
      // Other models, or tickets outside 0 to 9, give costume 0.
      return 0;
    }

    /// <summary>
    /// Copies the world values, the player's look and each saveable slot's state into p1 and p1b;
    /// the reverse is copyUser2chcc.
    /// </summary>
    public void copyChcc2user()
    {
      // Each record is created only once and then reused, so later calls overwrite the same
      // arrays.
      if (p1 == null)
        p1 = new user();
      if (p1b == null)
        p1b = new user2();
      p1.day = day;
      p1.ZombieSpawn = ZombieSpawn;
      p1.noZombie = noZombie;
      p1.sex = chcc[playerNo].sex;
      p1.hairNo = chcc[playerNo].hairNo;
      p1.rev = chcc[playerNo].rev;
      p1.hairColor = chcc[playerNo].hairColor;
      p1.megane = chcc[playerNo].megane;
      p1.eyeColor = chcc[playerNo].eyeColor;
      p1.cosNo = chcc[playerNo].cosNo;
      p1.clubNo = chcc[playerNo].clubNo;
      p1.model = chcc[playerNo].model;
      // Slots stop at maxPlayer and are skipped past the length of p1.money, which limits every
      // per-slot array below.
      for (int a = 0; a < ch.Count; a++)
      {
        if (a >= maxPlayer)
          break;
        if (a >= p1.money.Length)
          continue;
        if (ch[a] == null || chcc[a] == null)
          continue;
        // Types 50, 54 and 45 are neither saved nor restored, so their slots in p1 keep whatever
        // they held before.
        if (chcc[a].type == 50 || chcc[a].type == 54 || chcc[a].type == 45)
          continue;
        p1.isDead[a] = chcc[a].isDead;
        p1.isExit[a] = chcc[a].isExit;
        p1.money[a] = chcc[a].money;
        p1.inteli[a] = chcc[a].inteli;
        for (int b = 0; b < maxPlayer; b++)
        {
          // Reputation is stored flat with row a and column b at a*maxPlayer+b, capped at 70*70
          // entries. With maxPlayer 70, slot 2 column 3 lands at 143.
          if (b < chcc[a].reputation.Length && a * maxPlayer + b < 70 * 70)
            p1.reputation[a * maxPlayer + b] = chcc[a].reputation[b];
        }
        p1.lover[a] = chcc[a].lover;
        p1b.hatNo[a] = chcc[a].hatNo;
        p1b.nekoMimi[a] = chcc[a].nekoMimi;
      }
    }

    /// <summary>
    /// Restores state from p1 and p1b into the characters and resets their needs. Both records are
    /// read without null checks, so they must already be filled.
    /// </summary>
    public void copyUser2chcc()
    {
      // loadComplete stays false while slots are rewritten and turns true only after the loop
      // finishes.
      loadComplete = false;
      day = p1.day;
      ZombieSpawn = p1.ZombieSpawn;
      noZombie = p1.noZombie;
      chcc[playerNo].clubNo = p1.clubNo;
      for (int a = 0; a < ch.Count; a++)
      {
        if (a >= maxPlayer)
          break;
        if (ch[a] == null || chcc[a] == null)
          continue;
        if (chcc[a].type == 50 || chcc[a].type == 54 || chcc[a].type == 45)
          continue;
        if (a >= p1.money.Length)
          continue;
        // Shop and nurse indices are found again here because setCharaStatus may not have run for
        // these slots.
        if (chcc[a].type == 2)
          shopperNo = a;
        if (chcc[a].type == 4)
          nurseNo = a;
        // Slot 2 keeps its current dead and exit flags and accessories, and later it is not
        // repositioned.
        if (a != 2)
        {
          chcc[a].isDead = p1.isDead[a];
          chcc[a].isExit = p1.isExit[a];
          // Types 1 to 5 are never restored as exited or dead.
          if (chcc[a].isExit && chcc[a].type >= 1 && chcc[a].type <= 5)
            chcc[a].isExit = false;
          if (chcc[a].isDead && chcc[a].type >= 1 && chcc[a].type <= 5)
            chcc[a].isDead = false;
          chcc[a].hatNo = p1b.hatNo[a];
          chcc[a].nekoMimi = p1b.nekoMimi[a];
          if (chcc[a].hatNo >= 1)
          {
            // hatNo 0 means no hat, so hatNo 1 loads hats[0].
            GameObject gohat = Instantiate(Resources.Load("hats/" + hats[chcc[a].hatNo - 1])) as GameObject;
            if (gohat != null)
            {
              gohat.name = gohat.name.Replace("(Clone)", string.Empty);
              chcc[a].AcceEquip(gohat);
            }
          }
          if (chcc[a].nekoMimi >= 1)
          {
            GameObject go;
            // nekoMimi 1 and 2 pick their own prefab, and any higher value uses Neko03.
            if (chcc[a].nekoMimi == 1)
              go = Instantiate(Resources.Load("Neko01")) as GameObject;
            else if (chcc[a].nekoMimi == 2)
              go = Instantiate(Resources.Load("Neko02")) as GameObject;
            else
              go = Instantiate(Resources.Load("Neko03")) as GameObject;
            if (go != null)
            {
              go.name = go.name.Replace("(Clone)", string.Empty);
              chcc[a].AcceEquip(go);
            }
          }
        }
        chcc[a].money = p1.money[a];
        // Money restores with a floor: a saved 900 becomes 1500, while 2000 stays 2000.
        if (chcc[a].money < 1500){
          chcc[a].money = 1500;
        }
        chcc[a].inteli = p1.inteli[a];
        chcc[a].lover = p1.lover[a];
        for (int b = 0; b < maxPlayer; b++)
        {
          if (b < chcc[a].reputation.Length && a * maxPlayer + b < 70 * 70)
            chcc[a].reputation[b] = p1.reputation[a * maxPlayer + b];
        }
        // UpdateStatusName runs after lover and reputation are restored.
        chcc[a].UpdateStatusName();

        // Needs are rolled again instead of restored. hp is set to the current hpMax, which is not
        // part of the record.
        chcc[a].hungry = Random.Range(0f, 30f);
        chcc[a].urine = Random.Range(0f, 75f);
        chcc[a].power = 100f;
        chcc[a].emotion = 0f;
        chcc[a].o2 = 100f;
        chcc[a].hp = chcc[a].hpMax;
        if (chcc[a].isDead)
        {
          // A dead character has its controller, animator and agent switched off before the
          // ragdoll is restored, and it is then flagged as exited.
          if (chcc[a].cc && chcc[a].cc.enabled)
            chcc[a].cc.enabled = false;
          if (chcc[a].anim.enabled)
            chcc[a].anim.enabled = false;
          if (chcc[a].agent.enabled)
          {
            chcc[a].agent.Stop();
            chcc[a].agent.updatePosition = false;
            chcc[a].agent.updateRotation = false;
            chcc[a].agent.enabled = false;
          }
          chcc[a].restoreRagDoll(a, false, false);
          chcc[a].isExit = true;
        }
        else
        {
          // Living characters that have exited are not placed or given a goal.
          if (chcc[a].isExit)
            continue;
          if (a != 2)
          {
            setStartPos(chcc[a].type, a);
            // After placement the character gets state 7 and a new goal, so it starts moving from
            // its new spot.
            chcc[a].state = 7;
            chcc[a].newGoal();
          }
        }
      }
      loadComplete = true;
    }

    /// <summary>
    /// Returns the first slot in index order that is a partner of no2 and within 4 units, or -1 if
    /// there is none. Slots of type 50 and above, dead or exited characters, and anyone no2 is
    /// dragging or holding are skipped.
    /// </summary>
    public int getLover(int no2)
    {
      for (int a = 0; a < ch.Count; a++)
      {
        if (ch[a] == null)
          continue;
        if (chcc[a].type >= 50)
          continue;
        if (chcc[a].isDead)
          continue;
        if (chcc[a].isExit)
          continue;
        // The first pass checks the slot that no2 names as its lover, and only one slot can match.
        if (chcc[no2].lover == a && chcc[no2].isDrag2 != a && chcc[no2].isDakko != a)
        {
          float dist = Vector3.Distance(ch[no2].transform.position, ch[a].transform.position);
          if (dist <= 4f)
            return a;
        }
      }
      for (int a = 0; a < ch.Count; a++)
      {
        if (ch[a] == null)
          continue;
        if (chcc[a].type >= 50)
          continue;
        if (chcc[a].isDead)
          continue;
        if (chcc[a].isExit)
          continue;
        // The second pass checks slots that name no2 as their lover, so a one-sided tie is still
        // found.
        if (chcc[a].lover == no2 && chcc[no2].isDrag2 != a && chcc[no2].isDakko != a)
        {
          float dist = Vector3.Distance(ch[no2].transform.position, ch[a].transform.position);
          if (dist <= 4f)
            return a;
        }
      }
      return -1;
    }

    public void dance(int no2)
    {
      // rr is 0 to 4999 in bands of 1000, so each of the five clips plays 20% of the time. A fade
      // time of 0 switches to it at once.
      int rr = rnd.Range(0, 5000);
      if (rr < 1000)
        chcc[no2].anim.CrossFade("Dance", 0f);
      else if (rr < 2000)
        chcc[no2].anim.CrossFade("Dance2", 0f);
      else if (rr < 3000)
        chcc[no2].anim.CrossFade("Dance3", 0f);
      else if (rr < 4000)
        chcc[no2].anim.CrossFade("Dance4", 0f);
      else
        chcc[no2].anim.CrossFade("Dance5", 0f);
    }
  }
}
