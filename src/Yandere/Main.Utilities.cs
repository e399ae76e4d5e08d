/*
 * Swaps a character's costume, face and hair materials and body mesh, and collects small helpers
 * the rest of the partial Main class calls. Those helpers cover random nearby offsets, UI toggles,
 * floating point text, recursive find/destroy/copy on transforms, screenshots and glass shards.
 * Input wrappers merge on-screen joystick and pad state with Unity Input axes and joystick
 * buttons, and env1.axis selects the button and axis mapping. Mission code reads missionJ and
 * missionE as flat triples of name, money and GP, keeps a per-mission state in mis1.locked (0, 1,
 * or higher), and rewrites the mission list text to match. TL can only translate after
 * loadMultiLang has filled MultiLang.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		/// <summary>
		/// Looks up the character by index, so no must be a valid index into chcc.
		/// </summary>
		public void costumeEyeChange (int no, int cosNo, int eyeColor, int LOD)
		{
			costumeEyeChange2 (chcc [no], cosNo, eyeColor, LOD);
		}

		/// <summary>
		/// Works in a fixed order: early exits for excluded characters, the maid-skin path, range
		/// clamps, then mesh and material choice per sex and model, and finally the iced or
		/// petrified override. Some clamps also write the clamped costume back to ob.cosNo.
		/// </summary>
		public void costumeEyeChange2 (Character ob, int cosNo, int eyeColor, int LOD)
		{
			GameObject obb;
			// Runs before every early return, so even characters whose costume is never changed
			// lose their blood state.
			ob.bloody = 0;
			if (!caniOS () && ob.model <= 1 && cosNo == 4)
				return;
			if (ob.type == 45||ob.type==50)//神場先生、藤田先生
				return;
			if (ob.type == 52 || ob.type == 53)//刑事、犬
				return;
			if (ob.no == 2 && ob.sex == 0 && ob.model == 3)//主人公
				return;
	
			// These characters only get a material swap on a child renderer named exactly
			// Naoko_Maid; the renderer is cached in NaokoSkin after the first lookup so later
			// calls skip the hierarchy search.
			if (ob.type == 47 || (ob.no == 2 && ob.sex == 0 && ob.model == 2)) {//直子と主人公ステルス
				if (ob.NaokoSkin == null) {
					obb = FindDeep2 (ob.gameObject, "Naoko_Maid");
					if(obb==null)return;
					ob.NaokoSkin = obb.GetComponent<SkinnedMeshRenderer> ();
				}
		
				if (ob.NaokoSkin != null) {
					// Too-large costume numbers use the last material, e.g. cosNo 9 with 6
					// materials becomes 5; ob.cosNo itself is left unchanged here.
					if (cosNo >= naokoMaterials.Length)
						cosNo = naokoMaterials.Length - 1;
					ob.NaokoSkin.sharedMaterial = naokoMaterials [cosNo];
			
				}
				return;
			}

			// For females the long-skirt flag is cleared only outside costumes 14 to 25; inside
			// that range it keeps its old value, and when set it later forces mesh 10 whatever the
			// costume.
			if (ob.sex == 0) {
				if (cosNo < 14 || cosNo > 25)
					ob.isLongSkirt = false;
			}

			int hairColor = ob.hairColor;

			if (ob == null)
				return;
			if (ob.skinRender == null)
				return;

			// These types always get maleCos[12] and a hair material, whatever cosNo is, with iced
			// or petrified still taking precedence.
			if (ob.type == 48||ob.type==55) {//怪物と透明人間化け物

				// Slots are edited on the array and take effect only when the array is assigned
				// back to sharedMaterials.
				Material[] tmpMat = ob.skinRender.materials;
			
				tmpMat [0] = maleCos [12];
				tmpMat [1] = maleHairFace [hairColor];
			
				if (ob.isIced) {
					tmpMat [0] = iced;
					tmpMat [1] = iced;
				} else if (ob.isRocked) {
					tmpMat [0] = petrify;
					tmpMat [1] = petrify;
				}
				ob.skinRender.sharedMaterials = tmpMat;
			
				return;
		
			}
			// A negative costume becomes 0 and is stored back on the character.
			if (cosNo < 0){
				cosNo=ob.cosNo= 0;
			}
			// Males clamp eye colour to 0..7, costume to at most 11 and hair to 0..4; females cap
			// the costume by cosNoMax1 or cosNoMax depending on model and clamp eye colour to
			// 0..12.
			if (ob.sex == 1) {
				if (eyeColor > 7)
					eyeColor = 7;
				if (eyeColor < 0)
					eyeColor = 0;
				if (cosNo > 11){
					ob.cosNo = 11;
					cosNo = 11;
				}
				if (hairColor < 0)
					hairColor = 0;
				if (hairColor > 4)
					hairColor = 4;

			} else { 
				if (ob.model == 1 && cosNo > cosNoMax1) {
					cosNo = ob.cosNo = cosNoMax1;
				}
				if (ob.model == 0 && cosNo > cosNoMax) {
					cosNo = ob.cosNo = cosNoMax;
				}
				if (eyeColor > 12)
					eyeColor = 12;
				if (eyeColor < 0)
					eyeColor = 0;
			}

			if (ob.sex == 1) {
				Material[] tmpMat = ob.skinRender.materials;

				// Slot order swaps by costume: for 0, 5 and 7 to 11 hair sits in slot 0 and
				// costume in slot 1; every other costume is the reverse.
				if (cosNo == 0 || cosNo == 5) {
					tmpMat [0] = maleHairFace [hairColor];
					tmpMat [1] = maleCos [cosNo];
				} else if (cosNo >= 7 && cosNo <= 11) {
					tmpMat [0] = maleHairFace [hairColor];
					tmpMat [1] = maleCos [cosNo];
				} else {
					tmpMat [0] = maleCos [cosNo];
					tmpMat [1] = maleHairFace [hairColor];
				}
				if (ob.isIced) {
					tmpMat [0] = iced;
					tmpMat [1] = iced;
				} else if (ob.isRocked) {
					tmpMat [0] = petrify;
					tmpMat [1] = petrify;
				}
				ob.skinRender.sharedMaterials = tmpMat;


				// Costumes 7 to 11 share one mesh; the rest index maleMesh directly by costume
				// number.
				if (cosNo >= 7 && cosNo <= 11) {
					ob.skinRender.sharedMesh = maleMesh [7];
				} else
					ob.skinRender.sharedMesh = maleMesh [cosNo];
			} else {


				// Returns before both mesh and material changes, so this character keeps whatever
				// it wore before.
				if (ob.model == 1 && cosNo == 8)
					return;//怪物リボン女はメッシュ変更不可

				if ((cosNo >= 2 && cosNo <= 7))
					LOD = 0;

				if ((cosNo >= 11 && cosNo <= 12))
					LOD = 0;
				
				// The first matching test wins, and the long-skirt or costume 25 test overrides
				// all others. Example: cosNo 40 misses the earlier tests and lands in 36 to 41,
				// giving mesh 0; only costumes 0 to 6 reach the direct index at the end.
				if (ob.model == 1) {
					if (cosNo == 25 || ob.isLongSkirt)
						ob.skinRender.sharedMesh = humanoidMeshes2 [10];//その他
					else if (cosNo == 11)
						ob.skinRender.sharedMesh = humanoidMeshes2 [8];//傷跡あり
					else if (cosNo == 12 || cosNo == 7)
						ob.skinRender.sharedMesh = humanoidMeshes2 [7];//黒ストッキングの被服
					else if (cosNo >= 42 && cosNo <= 45)
						ob.skinRender.sharedMesh = humanoidMeshes2 [7];//下着の形状スキニング
					else if (cosNo == 30 || (cosNo >= 33 && cosNo <= 35) || cosNo == 46 || cosNo == 47)
						ob.skinRender.sharedMesh = humanoidMeshes2 [11];//ストッキングの形状
					else if (cosNo == 50||cosNo==39)
						ob.skinRender.sharedMesh = humanoidMeshes2 [1];//セーラーブラ
					else if (cosNo >= 36 && cosNo <= 41)
						ob.skinRender.sharedMesh = humanoidMeshes2 [0];//セーラーブラ柄
					else if (cosNo >= 48 && cosNo <= 49)
						ob.skinRender.sharedMesh = humanoidMeshes2 [0];//セーラーブラ柄
					else if (cosNo == 31)
						ob.skinRender.sharedMesh = humanoidMeshes2 [12];//セーラーブラ柄 レオタード風味
					else if (cosNo == 32)
						ob.skinRender.sharedMesh = humanoidMeshes2 [13];//セーラーブラ柄 スクール水着風味
					else if ((cosNo >= 8 && cosNo <= 10)||(cosNo >=13)){
						ob.skinRender.sharedMesh = humanoidMeshes2 [1];//上半身改造途中
					}else {
						ob.skinRender.sharedMesh = humanoidMeshes2 [cosNo];//王道
					}
				} else {
					// Same first-match chain with different ranges: cosNo 42 is caught early and
					// gets mesh 1, while 43 falls into 39 to 44 and gets mesh 0.
					if (cosNo == 25 || ob.isLongSkirt)
						ob.skinRender.sharedMesh = humanoidMeshes [10];//その他
					else if (cosNo == 11)
						ob.skinRender.sharedMesh = humanoidMeshes [8];//傷跡あり
					else if (cosNo == 12 || cosNo == 7)
						ob.skinRender.sharedMesh = humanoidMeshes [7];//黒ストッキングの被服
					else if (cosNo == 42)
						ob.skinRender.sharedMesh = humanoidMeshes [1];//土曜日
					else if (cosNo >= 39 && cosNo <= 44)
						ob.skinRender.sharedMesh = humanoidMeshes [0];//下着の変更
					else if (cosNo == 30 || (cosNo >= 36 && cosNo <= 38) || cosNo == 45 || cosNo == 46)
						ob.skinRender.sharedMesh = humanoidMeshes [11];//ストッキングのセール
					else if (cosNo >= 47 && cosNo <= 48)
						ob.skinRender.sharedMesh = humanoidMeshes [0];//セーラー下着柄
					else if (cosNo == 31)
						ob.skinRender.sharedMesh = humanoidMeshes [12];//胸元シースルー
					else if (cosNo >= 32 && cosNo <= 35)
						ob.skinRender.sharedMesh = humanoidMeshes [13];//腹部が空いている服
					else if ((cosNo >= 8 && cosNo <= 10)||(cosNo >=13)){
						ob.skinRender.sharedMesh = humanoidMeshes [1];//上半身改造途中
					}else
						ob.skinRender.sharedMesh = humanoidMeshes [cosNo];//王道
				}

				// Materials are chosen separately from the mesh; which slot takes the face and
				// which takes the costume depends on the costume number.
				Material[] tmpMat2 = ob.skinRender.materials;
				if (ob.model == 1) {
					// Several costumes map to shifted material indices: 46 and 47 use 50 and 51,
					// 50 uses 8, 11 uses 1, and 33 to 45, 48 and 49 add 4, e.g. cosNo 40 uses
					// costuneMaterials[44].
					if (cosNo == 46) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [50];
					}else if (cosNo == 47) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [51];
					}else if (cosNo == 11) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [1];
					}else if (cosNo == 50) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [8];
					}else if (cosNo == 2 || cosNo == 8) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [27];
					} else if (cosNo == 6 || cosNo == 12) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [28];
					} else if (cosNo == 7) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [29];
					} else if (cosNo == 4 || cosNo == 5 || cosNo == 0){
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [cosNo];
					}else if (cosNo == 30) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [30];
					}else if (cosNo == 31) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [31];
					}else if (cosNo == 32) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [33];
					} else if (cosNo == 39) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [cosNo + 4];
					}else if (cosNo >= 36 && cosNo <= 41) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [cosNo + 4];
					} else if (cosNo >= 48 && cosNo <= 49) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [cosNo + 4];
					} else if (cosNo >= 42 && cosNo <= 45) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [cosNo + 4];
					}
					else if (cosNo >= 33 && cosNo <= 35) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [cosNo + 4];
					} else {
						tmpMat2 [1] = costuneMaterials [cosNo];
						tmpMat2 [0] = faceMaterials [eyeColor];
					}
					ob.skinRender.sharedMaterials = tmpMat2;
					// Replaces the mesh chosen above, after its materials are already set.
					if (ob.type == 46)//怪物
						ob.skinRender.sharedMesh = badGirlMesh2;
				} else {

					// Offsets differ from model 1: 33 to 44 add 1 (34 uses 35), 47 and 48 add 5
					// (47 uses 52), and 45 and 46 use 50 and 51.
					if (cosNo == 45) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [50];
					}else if (cosNo == 46) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [51];
					}else if (cosNo == 7 || cosNo == 12) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [cosNo];
					}else if (cosNo == 30) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [30];
					} else if (cosNo == 31) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [31];
					} else if (cosNo == 32) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [32];
					} else if (cosNo >= 33 && cosNo <= 35) {
						tmpMat2 [0] = faceMaterials [eyeColor];
						tmpMat2 [1] = costuneMaterials [cosNo + 1];
					} else if (cosNo >= 36 && cosNo <= 38) {
						tmpMat2 [1] = faceMaterials [eyeColor];
						tmpMat2 [0] = costuneMaterials [cosNo + 1];
					}else if (cosNo == 42) {
						tmpMat2 [0] = costuneMaterials [cosNo + 1];
						tmpMat2 [1] = faceMaterials [eyeColor];
					}else if (cosNo >= 39 && cosNo <= 44) {
						tmpMat2 [0] = costuneMaterials [cosNo + 1];
						tmpMat2 [1] = faceMaterials [eyeColor];
					}else if (cosNo>=47&&cosNo<=48) {
						tmpMat2 [0] = costuneMaterials [cosNo + 5];
						tmpMat2 [1] = faceMaterials [eyeColor];
					}else {
						tmpMat2 [0] = costuneMaterials [cosNo];
						tmpMat2 [1] = faceMaterials [eyeColor];
					} 
					ob.skinRender.sharedMaterials = tmpMat2;
					if (ob.type == 4)
						ob.skinRender.quality = SkinQuality.Bone2;
					if (ob.type == 46)
						ob.skinRender.sharedMesh = badGirlMesh;
				}
				// Iced or petrified overwrites both slots after the normal assignment and must be
				// assigned again to show.
				if (ob.isIced) {
					tmpMat2 [0] = iced;
					tmpMat2 [1] = iced;
					ob.skinRender.sharedMaterials = tmpMat2;
				} else if (ob.isRocked) {
					tmpMat2 [0] = petrify;
					tmpMat2 [1] = petrify;
					ob.skinRender.sharedMaterials = tmpMat2;
				}

			}

		}

		/// <summary>
		/// Tries up to 20 random offsets in a square of plus or minus dis on X and Z, e.g. dis 2
		/// gives each component in -2..2. It returns the first offset, not the position, whose
		/// straight line from the object hits no collider, or Vector3.zero when all 20 are blocked.
		/// </summary>
		public Vector3 getStartPos (GameObject ob, float dis)
		{
			Vector3 pos = ob.transform.position;
			for (int n = 0; n < 20; n++) {
				Vector3 pos2 = pos;
				pos2 += Vector3.forward * UnityEngine.Random.Range (-dis, dis);
				pos2 += Vector3.right * UnityEngine.Random.Range (-dis, dis);
				if (!Physics.Linecast (pos, pos2))
					return pos2 - pos;
			}
			return Vector3.zero;
		}

		/// <summary>
		/// The kuji number is fetched only when the window opens, not when it closes.
		/// </summary>
		public void kujiWindow (bool sw)
		{
			SetActive (canvas, "Kuji", sw);
			if (sw) {
				webGetKujiNumber ();
			}
		}

		/// <summary>
		/// Searches only direct children of parent by exact name and toggles the first match; a
		/// missing name just logs a warning.
		/// </summary>
		private static void SetActive (GameObject parent, string name, bool b)
		{
			foreach (Transform tr in parent.transform) {
				if (tr.name == name) {
					tr.gameObject.SetActive (b);
					return;
				}
			}
			Debug.LogWarning ("setActive:Notfound name=" + name);
		}

		public void pointText (string text, Color col, Vector3 pos)
		{
			// Each axis gets up to 0.1 of random jitter, so repeated texts at one position land
			// slightly apart.
			Vector3 d = new Vector3 (
				          UnityEngine.Random.Range (-0.1f, 0.1f), 
				          UnityEngine.Random.Range (-0.1f, 0.1f), 
				          UnityEngine.Random.Range (-0.1f, 0.1f)
			          );
			GameObject ht = (GameObject)Instantiate (Resources.Load ("point"), pos + d, Quaternion.identity);
			ht.GetComponent<point> ().text = text;
			ht.GetComponent<point> ().col = col;
		}

		/// <summary>
		/// Destroy is deferred to the end of the frame, so destroying children while iterating the
		/// transform does not disturb the loop.
		/// </summary>
		public void AllDestroy (GameObject o)
		{
			foreach (Transform n in o.transform) {
				Destroy (n.gameObject);
			}
			Destroy (o);
		}

		/// <summary>
		/// Keeps children named gravel and the parent itself; only the other direct children are
		/// removed.
		/// </summary>
		public void AllDestroy2 (GameObject o)
		{
			foreach (Transform n in o.transform) {
				if (n.gameObject.name == "gravel")
					continue;
				Destroy (n.gameObject);
			}
		}

		/// <summary>
		/// Matches any name containing the text, and GetComponentsInChildren includes self and
		/// lists parents before children, so the first hit in that order is returned.
		/// </summary>
		private GameObject FindDeep (GameObject self, string name)
		{
			Transform[] childTrans = self.GetComponentsInChildren<Transform> ();
			foreach (Transform tx in childTrans) {
				if (tx.name.IndexOf (name) >= 0)
					return tx.gameObject;
			}
			Debug.LogWarning ("finddeep:Notfound name=" + name);
			return null;
		}

		/// <summary>
		/// Same search as FindDeep but requires an exact name match.
		/// </summary>
		private GameObject FindDeep2 (GameObject self, string name)
		{
			Transform[] childTrans = self.GetComponentsInChildren<Transform> ();
			foreach (Transform tx in childTrans) {
				if (tx.name == name)
					return tx.gameObject;
			}
			Debug.LogWarning ("finddeep:Notfound name=" + name);
			return null;
		}

		/// <summary>
		/// Copies local position and rotation but not scale. A source child without a same-named
		/// direct child under dst is skipped along with its whole subtree.
		/// </summary>
		public void CopyTransformRecursively (Transform src, Transform dst)
		{
			dst.localPosition = src.localPosition;
			dst.localRotation = src.localRotation;
			foreach (Transform child in src) {
				// 同名の子要素を探し出す
				Transform ch = child;
				Transform dstchild = dst.Find (ch.name);
				if (dstchild != null)
					CopyTransformRecursively (ch, dstchild);
			}
		}

		IEnumerator MakeFence ()
		{
			
			yield return null;
		}

		public IEnumerator Share ()
		{

			yield return null;
		}

		public IEnumerator Capture ()
		{
			yield return new WaitForEndOfFrame ();//←これがないと動作中の画面ではなく、待機してる画面を取得(レンダリング後)
			Camera ca = GameObject.Find ("Main Camera").GetComponent<Camera> ();
			// The camera renders into a temporary texture, and ReadPixels reads from whichever
			// render texture is active. Both are reset to null afterwards so the camera draws to
			// the screen again.
			RenderTexture rtn = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
			ca.targetTexture = rtn;
			RenderTexture.active = rtn;
			ca.Render ();
			Texture2D texture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			texture.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			ca.targetTexture = null;
			RenderTexture.active = null;
			byte[] bytes = texture.EncodeToJPG ();
			string s = string.Format ("Japanese");
			// The name has one-second resolution, so two captures in the same second write to the
			// same file.
			string fileName = s + DateTime.Now.ToString ("yyyy-MM-dd-HH-mm-ss") + ".jpg";

			string fpath = Application.persistentDataPath + "/" + fileName;
			File.WriteAllBytes (fpath, bytes);

			// Waits frame by frame until the file is visible before logging its path.
			while (!File.Exists (fpath)) {
				yield return null;
			}

			Debug.Log (Application.persistentDataPath + "/" + fileName);

			yield return null;
		}

		/// <summary>
		/// Spawns one shard per frame, max in total, each jittered up to 0.2 per axis and scaled by
		/// 0.5 to 3; max of zero or less spawns none.
		/// </summary>
		public IEnumerator GlassBreak (Vector3 pos, int max)
		{
			for (int n = 0; n < max; n++) {
				GameObject ht = (GameObject)Instantiate (Resources.Load ("GlassBreak"), pos + new Vector3 (
					                    UnityEngine.Random.Range (-0.2f, 0.2f), 
					                    UnityEngine.Random.Range (-0.2f, 0.2f), 
					                    UnityEngine.Random.Range (-0.2f, 0.2f)
				                    ), Quaternion.identity);
				ht.transform.localScale *= UnityEngine.Random.Range (0.5f, 3.0f);
				yield return null;
			}
		}



		/// <summary>
		/// A nonzero on-screen stick value wins; an exactly zero value, or a missing or destroyed
		/// stick, falls back to the Horizontal axis.
		/// </summary>
		public float joystickLx ()
		{
			if (_joystickL) {
				if (_joystickL.Position.x != 0) {
					return _joystickL.Position.x;
				}
			}
			return Input.GetAxis ("Horizontal");
		}

		public float joystickLy ()
		{
			if (_joystickL) {
				if (_joystickL.Position.y != 0) {
					return _joystickL.Position.y;
				}
			}
			return Input.GetAxis ("Vertical");
		}

		/// <summary>
		/// Axis mode 1 reads Horizontal3, every other mode Horizontal2; joystickRy instead tests
		/// for mode 0 to pick Vertical2 over Vertical4.
		/// </summary>
		public float joystickRx ()
		{
			if (env1.axis == 1) {
				return Input.GetAxis ("Horizontal3");
			}
			return Input.GetAxis ("Horizontal2");
		}

		public float joystickRy ()
		{
			if (env1.axis == 0) {
				return Input.GetAxis ("Vertical2");
			}
			return Input.GetAxis ("Vertical4");
		}

		public float joystickAxis3 ()
		{
			return Input.GetAxis ("Horizontal3");

		}

		/// <summary>
		/// Button presses count on the on-screen pad's click or a joystick key release. Axis mode 1
		/// remaps A, B and X to joystick buttons 1, 2 and 0; other modes use 0, 1 and 2.
		/// </summary>
		public bool buttonA ()
		{
			if (env1.axis == 1) {
				return 
						_joypadA.onClicked || 
						Input.GetKeyUp ("joystick button 1");
			}
			return 
					_joypadA.onClicked || 
					Input.GetKeyUp ("joystick button 0");
		}

		public bool buttonB ()
		{
			if (env1.axis == 1) {
				return 
						_joypadB.onClicked || 
						Input.GetKeyUp ("joystick button 2");
			}
			return 
					_joypadB.onClicked || 
					Input.GetKeyUp ("joystick button 1");
		}

		public bool buttonX ()
		{
			if (env1.axis == 1) {
				return 
						_joypadX.onClicked || 
						Input.GetKeyUp ("joystick button 0");
			}
			return 
					_joypadX.onClicked || 
					Input.GetKeyUp ("joystick button 2");
		}

		public bool buttonY ()
		{
			if (env1.axis == 1) {
				return 
						_joypadY.onClicked || 
						Input.GetKeyUp ("joystick button 3");
			}
			return 
					_joypadY.onClicked || 
					Input.GetKeyUp ("joystick button 3");
		}

		public bool buttonL ()
		{
			return _joypadL.onClicked || 
						Input.GetKeyUp ("joystick button 4");
		}

		public bool buttonR ()
		{
			return _joypadR.onClicked || Input.GetKeyUp ("joystick button 5");
		}



		/// <summary>
		/// The down variants report a held state through onDown and GetKey rather than a release.
		/// </summary>
		public bool buttonAdown ()
		{
			if (env1.axis == 1) {
				return 
						_joypadA.onDown || 
						Input.GetKey ("joystick button 1");

			}
			return 
					_joypadA.onDown || 
					Input.GetKey ("joystick button 0");
		}

		public bool buttonLdown ()
		{
			return _joypadL.onDown || 
						Input.GetKey ("joystick button 4");
		}

		public bool buttonRdown ()
		{
			return _joypadR.onDown || 
						Input.GetKey ("joystick button 5");
		}

		public bool buttonXdown ()
		{
			if (env1.axis == 1) {
				return 
						_joypadX.onDown || 
						Input.GetKey ("joystick button 0");

			}
			return 
					_joypadX.onDown || 
					Input.GetKey ("joystick button 2");
		}


		/// <summary>
		/// Rewrites the text of mission entries that already exist, so loadMission must have filled
		/// mission first. The loop stops at the smaller of the triple count and missionMax.
		/// </summary>
		private void setMissionLang ()
		{
			if (English) {
				GameObject.Find ("/Canvas/Mission/Text").GetComponent<Text> ().text = "从教师办公室的校长那里获得奖励";

			} else {
				GameObject.Find ("/Canvas/Mission/Text").GetComponent<Text> ().text = "達成報酬は職員室で校長より受け取れます"; 

			}

			for (int i = 0; i < missionJ.Length / 3; i++) {
				if (i >= missionMax)
					break;
				// An empty English name marks an unused slot in both languages, because this check
				// runs before the language branch.
				if (missionE [i * 3] == string.Empty) {
					mission [i].transform.Find ("Text").GetComponent<Text> ().text = "[not equip]";
					continue;
				
				}
			
				int money = int.Parse (missionJ [i * 3 + 1]);
				int gp = int.Parse (missionJ [i * 3 + 2]);
				string s = "#" + (i + 1) + ". ";
				string s2;
				if (English) {
					s += missionE [i * 3];

					if (mis1.locked [i] == 0) {
						s += " [未装备]";
					} else if (mis1.locked [i] == 1) {
						s += " [可能得到奖励]";
					} else {
						s += " [完成]";
					}
					s2 = s;
					// English mode shows money divided by 100 with integer division, e.g. 12345
					// displays as 123.
					s = s2 + " 奖励:$" + money / 100 + " " + gp + "GP";
					mission [i].transform.Find ("Text").GetComponent<Text> ().text = s;

				} else {
					s += missionJ [i * 3];


					if (mis1.locked [i] == 0) {
						s += " [未達成]";
					} else if (mis1.locked [i] == 1) {
						s += " [達成:報酬受取可]";
					} else {
						s += " [報酬受取済]";
					}
					s2 = s;
					s = s2 + " 報酬:" + money + "円 " + gp + "GP";
					mission [i].transform.Find ("Text").GetComponent<Text> ().text = s;
				}


			}
		}

		/// <summary>
		/// Only a mission in state 0 moves to state 1, so repeat calls are harmless; auto mode and
		/// indices at or above missionMax do nothing.
		/// </summary>
		public void SetMissionComplete (int no2)
		{
			if (Auto)
				return;
			
			if (no2 >= missionMax)
				return;
			if (mis1.locked [no2] == 0) {
				playSound (se29);
				mis1.locked [no2] = 1;
				string s = "#" + (no2 + 1) + ". ";
			
				int money = int.Parse (missionJ [no2 * 3 + 1]);
				int gp = int.Parse (missionJ [no2 * 3 + 2]);
				string s2;
				if (English) {
					s += missionE [no2 * 3];
					s += " [可能得到奖励]";
					s2 = s;
					s = s2 + " 奖励:$" + money / 100 + " " + gp + "GP";
					mission [no2].transform.Find ("Text").GetComponent<Text> ().text = s;


					chcc [2].showMessage ("你成功了 #" + (no2 + 1) + " 任务\"" + missionE [no2 * 3] + "\"\n你可以从校长那里得到奖励");
					chcc [2].pointText ("#" + (no2 + 1) + " 任务完成", Color.yellow);

				} else {
					s += missionJ [no2 * 3];
					s += " [達成:報酬受取可]";
					s2 = s;
					s = s2 + " 報酬:" + money + "円 " + gp + "GP";
					mission [no2].transform.Find ("Text").GetComponent<Text> ().text = s;

					chcc [2].showMessage ("#" + (no2 + 1) + "ミッション『" + missionJ [no2 * 3] + "』達成\n校長より報酬受け取り可能"); 
					chcc [2].pointText ("#" + (no2 + 1) + " ミッション達成", Color.yellow);
				}

				// Both mission and environment data are saved right after the state change.
				missionSave ();
				envSave ();
			}

		}

		/// <summary>
		/// Pays out only the first mission in state 1 and then breaks, so each call hands over at
		/// most one reward and moves it to state 2.
		/// </summary>
		public void GetMissionReward ()
		{
			for (int i = 0; i < mis1.locked.Length; i++) {
				if (i >= missionMax)
					break;
				if (mis1.locked [i] == 1) {
					playSound (se29);
					mis1.locked [i] = 2;
					int money = int.Parse (missionJ [i * 3 + 1]);
					int gp = int.Parse (missionJ [i * 3 + 2]);
					string s = "#" + (i + 1) + ". ";
					string s2;
					if (English) {
						s += missionE [i * 3];
						s += " [完成]";
						s2 = s;
						s = s2 + " 奖励:$" + money / 100 + " " + gp + "GP";
						mission [i].transform.Find ("Text").GetComponent<Text> ().text = s;


					} else {
						s += missionJ [i * 3];
						s += " [完了]";
						s2 = s;
						s = s2 + " 報酬:" + money + "円 " + gp + "GP";
						mission [i].transform.Find ("Text").GetComponent<Text> ().text = s;
					}

					// The character at this computed index greets and faces character 2, who plays
					// Joy and faces back.
					chcc [TeacherStartNo + classMax+1].anim.SetTrigger ("Greet2");
					chcc [TeacherStartNo + classMax+1].LookAtNow (2);
					chcc [2].anim.SetTrigger ("Joy");
					chcc [2].LookAtNow (TeacherStartNo + classMax+1);


					if (English) {
						chcc [TeacherStartNo + classMax+1].showTalkText ("祝贺");
						chcc [2].showMessage ("你获得了 #" + (i + 1) + "任务\"" + missionE [i * 3] + "\" \n 成就奖励 $" + money / 100 + " 和 " + gp + "GP");
						chcc [2].pointText ("+$" + (money / 100), Color.yellow);
					} else {
						chcc [TeacherStartNo + classMax+1].showTalkText ("おめでとう");
						chcc [2].showMessage ("#" + (i + 1) + "ミッション『" + missionJ [i * 3] + "』\nの達成報酬" + money + "円と" + gp + "GPを受け取りました"); 
						chcc [2].pointText ("+" + money + "円", Color.yellow);

					}

					chcc [2].pointText ("+" + gp, Color.green);
					// Money is added in its raw unit even when the English text shows it divided
					// by 100.
					chcc [2].money += money;
					mis1.GP += gp;
					missionSave ();
				
					break;
				}
			}
		}

		/// <summary>
		/// Translates only when Spanish is set and the exact text is a key; otherwise the input
		/// comes back unchanged.
		/// </summary>
		public string TL (string text)
		{
			if (Spanish) {
				if (MultiLang.ContainsKey (text))
					text = MultiLang [text].ToString ();
			}
			return text;
		}

		private void loadMission ()
		{

			if (English) {
				GameObject.Find ("/Canvas/Mission/Text").GetComponent<Text> ().text = "从教师室的校长那里获得奖励";

			} else {
				GameObject.Find ("/Canvas/Mission/Text").GetComponent<Text> ().text = "達成報酬は職員室で校長より受け取れます"; 

			}

			SetActive (canvas, "Mission", true);
			GameObject c = GameObject.Find ("/Canvas/Mission/ScrollView/Content"); 

			// i steps by 3 over the triples, so i/3 is the mission index, e.g. i 6 is mission #3
			// with its money at missionJ[7].
			for (int i = 0; i < missionJ.Length; i += 3) {
				if (i >= missionMax * 3)
					break;
				GameObject scrollObj;
				scrollObj = (GameObject)Instantiate (Resources.Load ("Node"), c.transform);
				Text tx = scrollObj.GetComponentInChildren<Text> ();
				int money = int.Parse (missionJ [i + 1]);
				int gp = int.Parse (missionJ [i + 2]);
				string s;
				if (English) {
					tx.text = "#" + (i / 3 + 1) + ". " + missionE [i];

					if (mis1.locked [i / 3] == 0) {
						tx.text += TL(" [还未完成]");
					} else if (mis1.locked [i / 3] == 1) {
						tx.text += TL(" [可能获得奖励]");
					} else {
						tx.text += TL(" [完成]");
					}
					s = tx.text;

					tx.text = s + TL(" 奖励:$") + money / 100 + " " + gp + "GP";
				
				} else {
					tx.text = "#" + (i / 3 + 1) + ". " + missionJ [i];

					if (mis1.locked [i / 3] == 0) {
						tx.text += " [未達成]";
					} else if (mis1.locked [i / 3] == 1) {
						tx.text += " [達成:報酬受取可]";
					} else {
						tx.text += " [報酬受取済]";
					}
					s = tx.text;

					tx.text = s + " 報酬:" + money + "円 " + gp + "GP";

				}
				// Entries are appended, so a second call would add a second set of nodes after the
				// first.
				mission.Add (scrollObj);

			}
		}

		/// <summary>
		/// Reads the MultiLang text asset line by line, splits each line on commas, and maps the
		/// first field to the second after turning literal backslash-n into newlines. A later
		/// duplicate key overwrites an earlier one.
		/// </summary>
		private void loadMultiLang ()
		{
			int mul = 0;


			mul = 0;
			TextAsset textAsset = Resources.Load ("MultiLang") as TextAsset;
			StringReader reader = new StringReader (textAsset.text);
			while (reader.Peek () > -1) {
				string line = reader.ReadLine ();
				// Rows are read back by mul, so qq must start empty for mul to match each new row;
				// a line with no comma has no second field, and indexing it throws.
				qq.Add (line.Split (','));
				qq [mul] [0] = ((object)qq [mul] [0]).ToString ().Replace ("\\n", "\n");
				qq [mul] [1] = ((object)qq [mul] [1]).ToString ().Replace ("\\n", "\n");

				MultiLang [((object)qq [mul] [0]).ToString ()] = ((object)qq [mul] [1]).ToString ();
				mul++;
			}
		}
	}
}
