/*
 * Creates the characters of a school scene and keeps the roster in step. Each spawn call picks a
 * prefab and spawn point from the type code or the running index chIndex. It adds the GameObject
 * to ch and its Character to chcc, fills in starting stats, and then increments chIndex. Both
 * spawn methods index chcc with chIndex right after adding, so chIndex must equal chcc.Count when
 * either is called. The random variant also draws first and last names that no earlier character
 * has used, tracked in hensu. setStudentChairs later maps type-0 entries to chair objects by their
 * roster index.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;
using UnityEngine.UI;
using System.Diagnostics;

namespace Yandere{
	public partial class Main : MonoBehaviour {

		/// <summary>
		/// Most branches build the same pair: an "npc" root object plus a body model parented under
		/// it, whose local transform is reset so the model sits exactly on the root. The type
		/// checks come before the chIndex checks, so a special type wins even at an index listed
		/// further down.
		/// </summary>
		void spawn(int type){
			GameObject obj=null,obj2=null;
			// Type 44 uses the male body and the staggered Spawn2 line, like the fixed male
			// indices further down.
			if(type==44){
				// Offsets each character along the spawn point's world right axis by 0.4 per
				// index, so chIndex 10 stands 4 units from Spawn2.
				obj = Instantiate(	Resources.Load("Yandere/npc"),
				                  Spawn2.transform.position + Vector3.right*chIndex*0.4f, Spawn2.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load("Yandere/m01_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(type==45){
				// Types 45, 46, 47, 48 and 49 all appear at points[23] rather than on the Spawn2
				// line.
				obj = Instantiate(pf6, points[23].transform.position, points[23].transform.rotation);
			}else if(type==47){
				obj = Instantiate(pf7, points[23].transform.position, points[23].transform.rotation);
			}else if(type==46){
				obj = Instantiate(Resources.Load("Yandere/npc"), points[23].transform.position, points[23].transform.rotation) as GameObject;
				// Index 63 gets f02 and every other type-46 spawn gets f05.
				if(chIndex==63){
					obj2=Instantiate(Resources.Load ("Yandere/f02_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				}else{
					obj2=Instantiate(Resources.Load ("Yandere/f05_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				}
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(type==48){
				obj = Instantiate(Resources.Load("Yandere/npc"), points[23].transform.position, points[23].transform.rotation) as GameObject;
				obj2=Instantiate(Resources.Load ("Yandere/furyo_norag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(type==49){
				obj = Instantiate(Resources.Load("Yandere/npc"), points[23].transform.position, points[23].transform.rotation) as GameObject;
				obj2 = Instantiate(Resources.Load ("Yandere/Reimu_norag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
				// Records which roster slot holds this character, taken before chIndex is
				// incremented at the end.
				reimuNo=chIndex;
			}else if(type==50){
				// Types 50 and 54 spawn at SpawnZ, and they are the only types this method skips
				// in the naming block below, which runs only for type < 50.
				obj = Instantiate(Resources.Load("Yandere/npc"), SpawnZ.transform.position, SpawnZ.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/zomOyaji"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj.transform.position=SpawnZ.transform.position;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(type==54){
				obj = Instantiate(Resources.Load("Yandere/npc"), SpawnZ.transform.position, SpawnZ.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/zgirl_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj.transform.position=SpawnZ.transform.position;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(chIndex==playerNo){
				// The player comes from env1's sex and model and appears at the TopMenu waypoint,
				// which is looked up by scene path. Any sex other than 0, or a model above 3,
				// falls through to pf2m. This branch creates no child model, so mecanim stays
				// unset.
				if(env1.sex==0 && env1.model==0)//man01
					obj = Instantiate(pf2, GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation);
				else if(env1.sex==0 && env1.model==1)//man02
					obj = Instantiate(pf2s, GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation);
				else if(env1.sex==0 && env1.model==2)//naoko
					obj = Instantiate(Resources.Load("Yandere/p_Naoko"), GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation)as GameObject;
				else if(env1.sex==0 && env1.model==3)//sakura
					obj = Instantiate(Resources.Load("Yandere/p_Sakura"), GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation)as GameObject;
				else
					obj = Instantiate(pf2m, GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation);
			}else if(chIndex==7 || chIndex==14 || chIndex==22 ||chIndex== 30 ||chIndex== 45 ||chIndex== 34 ||chIndex== 36 ||  chIndex== 40 ||  chIndex== 38
			         ||  chIndex== 44 ||type==5){
				// Used for the fixed list of indices and for type 5, which all get the male body.
				// The same index list sets sex = 1 in the naming block.
				obj = Instantiate(	Resources.Load("Yandere/npc"),
				                  	Spawn2.transform.position + Vector3.right*chIndex*0.4f, Spawn2.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/m01_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else{
				obj = Instantiate(	Resources.Load("Yandere/npc"),
				                  	Spawn2.transform.position + Vector3.right*chIndex*0.4f,Spawn2.transform.rotation) as GameObject;
				// In the default branch these four indices get the f05 body and the rest get f02.
				if(chIndex==31 || chIndex==37 || chIndex==41 || chIndex==47){
					obj2=Instantiate(	Resources.Load ("Yandere/f05_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				}else{
					obj2=Instantiate(	Resources.Load ("Yandere/f02_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				}
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}
			// Removes Unity's "(Clone)" suffix so the instance names match their prefab names.
			obj.name=obj.name.Replace("(Clone)", string.Empty);
			if(obj2!=null)obj2.name=obj2.name.Replace("(Clone)", string.Empty);

			// ch and chcc grow together, so after this add chcc[chIndex] is the new character.
			ch.Add(obj);
			chcc.Add(obj.GetComponent<Character>());
			// mecanim points at the child body model. Prefab-only spawns (45, 47 and the player)
			// leave it untouched.
			if(obj2!=null)chcc[chIndex].mecanim=obj2.gameObject;
			if(chIndex==playerNo){
				chcc[chIndex].model=env1.model;
				chcc[chIndex].sex=env1.sex;
			}
			// Types 50 and above (the SpawnZ types) get no names, so their lname, fname and
			// character stay as the prefab had them.
			if(type<50){
				int idx = -1;
				int fnameIdx = -1;
				if(English){
					// Draws random indices until it finds a name not yet in hensu and marks it
					// used. Because hensu is shared, names stay unique across all characters and
					// across the last-name and first-name lists.
					for(int i=0;i<10000;i++){
						idx = Random.Range(0, lnamesE.Length);
						if(hensu.ContainsKey(lnamesE[idx]))
							continue;
						hensu[lnamesE[idx]]=1;
						break;
					}
					if(idx==-1)UnityEngine.Debug.Log("名前生成エラー");
					// lname and fname hold indices into whichever name arrays were used, not the
					// strings themselves.
					chcc[chIndex].lname = idx;
					for(int i=0;i<10000;i++){
						fnameIdx = Random.Range(0, fnamesE.Length);
						if(hensu.ContainsKey(fnamesE[fnameIdx]))
							continue;
						hensu[fnamesE[fnameIdx]]=1;
						break;
					}
					if(fnameIdx==-1)UnityEngine.Debug.Log("名前生成エラー");
					chcc[chIndex].fname = fnameIdx;
				}else{
					for(int i=0;i<10000;i++){
						idx = Random.Range(0, lnames.Length);
						if(hensu.ContainsKey(lnames[idx]))
							continue;
						hensu[lnames[idx]]=1;
						break;
					}
					if(idx==-1)UnityEngine.Debug.Log("名前生成エラー");
					chcc[chIndex].lname = idx;
					for(int i=0;i<10000;i++){
						fnameIdx = Random.Range(0, fnames.Length);
						if(hensu.ContainsKey(fnames[fnameIdx]))
							continue;
						hensu[fnames[fnameIdx]]=1;
						break;
					}
					if(fnameIdx==-1)UnityEngine.Debug.Log("名前生成エラー");
					chcc[chIndex].fname = fnameIdx;
				}
				// Derives a value from 0 to 99 from the two indices. For example, fname 12 and
				// lname 5 give (12 + 5*3) % 100 = 27.
				chcc[chIndex].character = (fnameIdx + idx*3)%100;
				chcc[chIndex].sex=0;
				// Type 44 overrides the drawn first name with fixed index 170. The drawn name
				// stays marked as used, and character was already computed from it.
				if(type==44){
					chcc[chIndex].fname=170;
					chcc[chIndex].sex=1;
				}
				// Same index list as the male-body branch, so those characters get sex 1 to match
				// their model.
				if(chIndex==7 || chIndex==14 || chIndex==22 ||chIndex== 30 ||chIndex== 45 ||chIndex== 34 ||chIndex== 36 ||  chIndex== 40 ||  chIndex== 38
				   ||  chIndex== 44){
					chcc[chIndex].sex=1;
				}
				if(type==5 || type==48){
					chcc[chIndex].sex=1;
				}
			}
			// Resets the life and exit flags and the meters that every spawned character starts
			// with, whatever branch created it.
			chcc[chIndex].isDead=chcc[chIndex].isExit=false;
			chcc[chIndex].isNoRagDoll=true;
			chcc[chIndex].isArmBand=false;
			chcc[chIndex].power=100f;
			chcc[chIndex].type=type;
			chcc[chIndex].o2=100f;
			if(chIndex==65)chcc[chIndex].model=1;
			// Stores the index this character occupies in ch and chcc, then advances chIndex for
			// the next spawn.
			chcc[chIndex].no=chIndex++;
		}

		/// <summary>
		/// Same object creation as spawn, but it draws no names and has no branches for types 44,
		/// 48 or 49; those types fall through to the index-based choices. It also sets hp, hpMax
		/// and money, which spawn leaves alone.
		/// </summary>
		public void spawnNoRandom(int type){
			GameObject obj=null,obj2=null;
			if(type==45){
				obj = Instantiate(pf6, points[23].transform.position, points[23].transform.rotation);
			}else if(type==46){
				obj = Instantiate(Resources.Load("Yandere/npc"), points[23].transform.position, points[23].transform.rotation) as GameObject;
				if(chIndex==63){
					obj2=Instantiate(Resources.Load ("Yandere/f02_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				}else{
					obj2=Instantiate(Resources.Load ("Yandere/f05_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				}
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(type==47){
				obj = Instantiate(pf7, points[23].transform.position, points[23].transform.rotation);
			}else if(type==50){
				obj = Instantiate(Resources.Load("Yandere/npc"), SpawnZ.transform.position, SpawnZ.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/zomOyaji"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj.transform.position=SpawnZ.transform.position;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(type==54){
				obj = Instantiate(Resources.Load("Yandere/npc"), SpawnZ.transform.position, SpawnZ.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/zgirl_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj.transform.position=SpawnZ.transform.position;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else if(chIndex==playerNo){
				if(env1.sex==0 && env1.model==0)//man01
					obj = Instantiate(pf2, GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation);
				else if(env1.sex==0 && env1.model==1)//man02
					obj = Instantiate(pf2s, GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation);
				else if(env1.sex==0 && env1.model==2)//naoko
					obj = Instantiate(Resources.Load("Yandere/p_Naoko"), GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation)as GameObject;
				else if(env1.sex==0 && env1.model==3)//sakura
					obj = Instantiate(Resources.Load("Yandere/p_Sakura"), GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation)as GameObject;
				else
					obj = Instantiate(pf2m, GameObject.Find("/WayPoint/TopMenu").transform.position,  GameObject.Find("/WayPoint/TopMenu").transform.rotation);
			}else if(chIndex==7 || chIndex==14 || chIndex==22 ||chIndex== 30 ||chIndex== 45 ||chIndex== 34 ||chIndex== 36 ||  chIndex== 40 ||  chIndex== 38
			         ||  chIndex== 44 ||type==5){
				obj = Instantiate(	Resources.Load("Yandere/npc"),
				                  	Spawn2.transform.position + Vector3.right*chIndex*0.4f, Spawn2.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/m01_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}else{
				obj = Instantiate(	Resources.Load("Yandere/npc"),
				                  	Spawn2.transform.position + Vector3.right*chIndex*0.4f,Spawn2.transform.rotation) as GameObject;
				obj2=Instantiate(	Resources.Load ("Yandere/f02_h_noRag"), Vector3.zero, Quaternion.identity,obj.transform) as GameObject;
				obj2.transform.localPosition=Vector3.zero;
				obj2.transform.localRotation=Quaternion.identity;
			}
			obj.name=obj.name.Replace("(Clone)", string.Empty);
			if(obj2!=null)obj2.name=obj2.name.Replace("(Clone)", string.Empty);

			ch.Add(obj);
			chcc.Add(obj.GetComponent<Character>());
			if(obj2!=null)chcc[chIndex].mecanim=obj2.gameObject;
			// Sex starts at 0, is raised to 1 for the male list, type 5 and type 48, and is then
			// overwritten from env1 for the player.
			chcc[chIndex].sex=0;
			if(chIndex==7 || chIndex==14 || chIndex==22 ||chIndex== 30 ||chIndex== 45 ||chIndex== 34 ||chIndex== 36 ||  chIndex== 40 ||  chIndex== 38
			   ||  chIndex== 44 ||type==5){
				chcc[chIndex].sex=1;
			}
			if(type==48){
				chcc[chIndex].sex=1;
			}
			if(chIndex==playerNo){
				chcc[chIndex].model=env1.model;
				chcc[chIndex].sex=env1.sex;
			}
			// These indices are the ones that get the f05 body in spawn. Here they keep f02 but
			// are marked model 1.
			if(chIndex==31 || chIndex==37 || chIndex==41 || chIndex==47){
				chcc[chIndex].model=1;
			}
			chcc[chIndex].isNoRagDoll=true;
			chcc[chIndex].isArmBand=false;
			// hpMax copies hp, so every character here starts at full health of 100.
			chcc[chIndex].hp=100f;
			chcc[chIndex].hpMax=chcc[chIndex].hp;
			chcc[chIndex].money=0;
			chcc[chIndex].power=100f;
			chcc[chIndex].type=type;
			chcc[chIndex].o2=100f;
			chcc[chIndex].isDead=chcc[chIndex].isExit=false;
			if(chIndex==65)chcc[chIndex].model=1;
			chcc[chIndex].no=chIndex++;
		}

		/// <summary>
		/// Matches each type-0 character to a chair. The roster index is split into a classroom
		/// number (index / classStudentMax) and a seat number (index % classStudentMax).
		/// </summary>
		void setStudentChairs(){
			for(int j=0;j<ch.Count;j++){
				// Skips destroyed entries and non-type-0 characters, so studentChair follows
				// student order only, not ch indices.
				if(ch[j] == null || chcc[j].type != 0){
					continue;
				}
				string p1 = "ClassRoom";
				string p2 = "Chair";
				// Unity's duplicate-name pattern leaves the first copy unnumbered. With
				// classStudentMax 10, index 23 gives "/School/ClassRoom (2)/Chair (3)" and index 0
				// gives "/School/ClassRoom/Chair".
				if(j%classStudentMax>=1) p2+=" ("+j%classStudentMax+")";
				if(j/classStudentMax>=1) p1+=" ("+j/classStudentMax+")";
				GameObject obj = GameObject.Find("/School/"+p1+"/"+p2);
				if(obj!=null){
					// A missing chair is only logged, which shifts later chairs down one slot
					// relative to their students.
					studentChair.Add(obj);
				}else{
					UnityEngine.Debug.Log("studentChairAdd failed");
				}
			}
		}
	}
}
