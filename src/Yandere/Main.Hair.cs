/*
 * Builds the head attachments for character slot no. First it clamps the requested style, color
 * and costume indices into ranges that depend on chcc[no].sex. It then destroys the megane and
 * hair objects stored from an earlier call and instantiates new prefabs from Resources under the
 * node returned for "Head". Each new object gets a per-style hand-tuned local pose, and a color
 * material is written into its renderer's slot 0, or slots 0 and 1. The new renderer references
 * are stored back in chcc[no] (myMegane, myHair, myHair2, myHair3, myHairObj) so the next call can
 * tear them down. Both the sex 1 branch and the other branch finish with costumeEyeChange2, apart
 * from the early returns noted below.
 */
using UnityEngine;
namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        //髪のセットアップ
        public void setupHair(int no, int hairNo, bool reverse,int hairColor,int eyeColor,int megane,int cosNo)
        {
            // When chcc type is 48 or 55, all clamping and object rebuilding is skipped and only
            // costumeEyeChange2 runs, with the raw cosNo and eyeColor. Types 49, 50, 54 and 56
            // return without changing anything.
            if (chcc[no].type == 48 || chcc[no].type == 55) {
                costumeEyeChange2(chcc[no], cosNo, eyeColor, 0);
                return;
            } else if (chcc[no].type == 50 || chcc[no].type == 54) {
                return;
            } else if (chcc[no].type == 49 || chcc[no].type == 56) {
                return;
            }
            // megane is clamped to 0..5. A value of 0 creates no megane object, but any existing
            // one is still destroyed further down, so 0 removes it.
            if (megane < 0) {
                megane = 0;
            }
            if (megane > 5) {
                megane = 5;
            }
            // A negative cosNo becomes 0 and is also written back to chcc[no].cosNo. The upper cap
            // of 11 applies only to sex 1 and is not written back.
            if (cosNo < 0) {
                cosNo = 0;
                chcc [no].cosNo = 0;
            }
            // For sex 1 the ranges are eyeColor 0..7, cosNo at most 11, hairColor 0..4 and hairNo
            // 0..4. Otherwise they are eyeColor 0..12 and hairNo 1..40, and a hairColor of 13 or
            // more becomes 12.
            if (chcc [no].sex == 1) {
				if (eyeColor > 7) {
					eyeColor = 7;
				}
				if (eyeColor < 0) {
					eyeColor = 0;
				}
				if (cosNo > 11) {
					cosNo = 11;
				}
				if (hairColor < 0) {
					hairColor = 0;
				}
				if (hairColor > 4) {
					hairColor = 4;
				}
				if (hairNo < 0) {
					hairNo = 0;
				}
				if (hairNo > 4) {
					hairNo = 4;
				}
			} else {
				if(eyeColor>12){
					eyeColor=12;
				}
				if(eyeColor<0){
					eyeColor=0;
				}	
				if (hairNo < 1) {
					hairNo = 1;
				}
				if (hairNo > 40) {
					hairNo = 40;
				}
				if (hairColor >= 13) {
					hairColor = 12;
				}
			}

            // For slot 2 with sex 0, styles 1, 15 and 17 are swapped for 18, 20 and 21 before any
            // prefab is chosen. For example, hairNo 15 loads "hairs/Hair0020", then takes style
            // 20's pose, renderer layout and hair02 material.
            if (no == 2 && chcc[no].sex == 0) {
                if (hairNo == 1) {
                    hairNo = 18;
                }
                if (hairNo == 15) {
                    hairNo = 20;
                }
                if (hairNo == 17) {
                    hairNo = 21;
                }
            }
            // Every object created below is parented to the transform of the object FindDeep
            // returns here. Every position, rotation and scale set afterwards is therefore local
            // to that node.
            GameObject obj = FindDeep(ch[no], "Head");
            // The previous megane object is destroyed first so repeated calls do not stack copies.
            // The field is cleared even when no replacement is made.
            if(chcc [no].myMegane!=null){
				Destroy (chcc [no].myMegane.gameObject);
			}
			chcc [no].myMegane = null;
			// megane values 1 to 5 select the prefabs "hairs/megane" and "hairs/megane2" through
			// "hairs/megane5". The final else covers 5, since 0 never reaches this block.
			if(megane>=1 && megane<=5){
				GameObject megane_obj;
				if(megane==1){
					megane_obj = (GameObject)GameObject.Instantiate(Resources.Load("hairs/megane"), Vector3.zero, Quaternion.identity,obj.transform);
				}else if(megane==2){
					megane_obj = (GameObject)GameObject.Instantiate(Resources.Load("hairs/megane2"), Vector3.zero, Quaternion.identity,obj.transform);
				}else if(megane==3){
					megane_obj = (GameObject)GameObject.Instantiate(Resources.Load("hairs/megane3"), Vector3.zero, Quaternion.identity,obj.transform);
				}else if(megane==4){
					megane_obj = (GameObject)GameObject.Instantiate(Resources.Load("hairs/megane4"), Vector3.zero, Quaternion.identity,obj.transform);
				}else{
					megane_obj = (GameObject)GameObject.Instantiate(Resources.Load("hairs/megane5"), Vector3.zero, Quaternion.identity,obj.transform);
				}
				// Instantiate appends "(Clone)" to the copy's name. Stripping it lets the object
				// keep the prefab's name; the hair objects below do the same.
				megane_obj.name = megane_obj.name.Replace ("(Clone)", string.Empty);
				chcc [no].myMegane = megane_obj.GetComponent<MeshRenderer> ();
				// megane 5 has its own pose table, and 1..4 share another. Within each, sex and
				// model pick the pose, and only sex 0 with model 2 or more uses a non-zero
				// rotation. For example, megane 3 on sex 0, model 2 sits at (1.167, -0.125,
				// 0.001), rotated (-96.8, -62.4, 152.7).
				if (megane == 5) {
					if (chcc [no].sex == 0) {
						if (chcc [no].model >= 2) {
							megane_obj.transform.localPosition = new Vector3 (-0.005f, -0.0095f, -0.0004f);
							megane_obj.transform.localRotation = Quaternion.Euler (-83.38f, 86.044f, 3.7f);
							megane_obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						} else {
							megane_obj.transform.localPosition = new Vector3 (-0.0019f, -0.0117f, 0.0092f);
							megane_obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
							megane_obj.transform.localScale = new Vector3 (1.1f, 1.0f, 1.15f);
						}
					} else {
						megane_obj.transform.localPosition = new Vector3 (-0.0004f, -0.0143f, 0.0181f);
						megane_obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
						megane_obj.transform.localScale = new Vector3 (1.15f, 1.15f, 1.15f);
					}
				} else {
					if (chcc [no].sex == 1) {
						megane_obj.transform.localScale = new Vector3 (0.36f, 0.35f, 0.39f);
						megane_obj.transform.localPosition = new Vector3 (0, -1.1852f, 0.0322f);
						megane_obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
					} else {
						if (chcc [no].model >= 2) {
							megane_obj.transform.localScale = new Vector3 (0.34f, 0.35f, 0.39f);
							megane_obj.transform.localPosition = new Vector3 (1.167f, -0.125f, 0.001f);
							megane_obj.transform.localRotation = Quaternion.Euler (-96.8f, -62.4f, 152.7f);
						} else {
							megane_obj.transform.localScale = new Vector3 (0.34f, 0.35f, 0.39f);
							megane_obj.transform.localPosition = new Vector3 (0, -1.19f, 0.0254f);
							megane_obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
						}
					}
				}
			}
			// obj2 holds the new hair object, and vector3 and quaternion hold its local pose. str
			// holds the resource path and is used only by the sex 1 branch.
			GameObject obj2;
			Vector3 vector3;
			Quaternion quaternion;
			string str;
			// hairNo 0 keeps the default path "hairs/m01_hair". Values 1..4 each override the path
			// and offset, and rotation stays identity for every sex 1 style.
			if(chcc [no].sex == 1){
				str = "hairs/m01_hair";
				vector3 = new Vector3 (0, -1.535f, 0.020f);
				quaternion = Quaternion.Euler (0, 0, 0);
				if (hairNo == 1) {
					str = "hairs/m02_hair";
					vector3 = new Vector3 (0, -1.618f, 0.0394f);
				}
				if (hairNo == 2) {
					str = "hairs/Hair0018";
					vector3 = new Vector3 (0, -1.446f, 0.0267f);
				}
				if (hairNo == 3) {
					str = "hairs/m03_hair";
					vector3 = new Vector3 (0, -1.618f, 0.0394f);
				}
				if (hairNo == 4) {
					str = "hairs/m04_hair";
					vector3 = new Vector3 (0, -1.805f, 0.043f);
				}
				// The implicit bool tests are false both for null and for already-destroyed Unity
				// objects. Stale references kept from earlier calls, such as myHair3 and
				// myHairObj, are therefore skipped rather than destroyed twice. The root in
				// myHairObj goes through AllDestroy instead of Destroy.
				if (chcc [no].myHair) {
					Destroy (chcc [no].myHair.gameObject);
				}
				if (chcc [no].myHair2) {
					Destroy (chcc [no].myHair2.gameObject);
				}
				if (chcc [no].myHair3) {
					Destroy (chcc [no].myHair3.gameObject);
				}
				if (chcc [no].myHairObj) {
					AllDestroy (chcc [no].myHairObj);
				}
				// The new prefab is created at zero under the node from FindDeep and moved to its
				// per-style pose afterwards.
				obj2 = (GameObject)GameObject.Instantiate (Resources.Load (str), Vector3.zero, Quaternion.identity, obj.transform);
				if (obj2 != null) {
					obj2.transform.localPosition = vector3;
					obj2.transform.localRotation = quaternion;
					obj2.name = obj2.name.Replace ("(Clone)", string.Empty);
					// The hairNo value decides which renderer field is filled and which table
					// supplies slot 0. Style 0 uses maleHairFace, 1 and 3 use maleHair02, 2 uses
					// hairMaterials and 4 uses maleHair03. hairColor, already clamped to 0..4, is
					// the index into the table.
					if (hairNo == 0) {
						chcc [no].myHair2 = null;
						chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
						var renderer_male = chcc [no].myHair;
						// renderer.materials returns a copy of the array. Element 0 is replaced in
						// that copy, and the whole array is written back through sharedMaterials
						// so the change reaches the renderer.
						var materials_male = renderer_male.materials;
						materials_male [0] = maleHairFace [hairColor];
						renderer_male.sharedMaterials = materials_male;
					}
					if(hairNo==1 || hairNo==3){
						chcc[no].myHair=obj2.GetComponent<MeshRenderer>();
						chcc[no].myHair2=null;
						var renderer_male=chcc[no].myHair;
						var materials_male=renderer_male.materials;
						materials_male[0]=maleHair02[hairColor];
						renderer_male.sharedMaterials=materials_male;
					}
					// For style 2 the root is kept in myHairObj and obj2 moves to the "Hair" child
					// found by FindDeep2. That child's SkinnedMeshRenderer goes into myHair2, and
					// myHair is cleared so only one renderer field is set.
					if(hairNo==2){
						chcc[no].myHairObj=obj2;
						obj2=FindDeep2(obj2,"Hair");
						chcc[no].myHair=null;
						chcc[no].myHair2=obj2.GetComponent<SkinnedMeshRenderer>();
						var renderer_male=chcc[no].myHair2;
						var materials_male=renderer_male.materials;
						materials_male[0]=hairMaterials[hairColor];
						renderer_male.sharedMaterials=materials_male;
					}
					if(hairNo==4){
						chcc[no].myHair=obj2.GetComponent<MeshRenderer>();
						chcc[no].myHair2=null;
						var renderer_male=chcc[no].myHair;
						var materials_male=renderer_male.materials;
						materials_male[0]=maleHair03[hairColor];
						renderer_male.sharedMaterials=materials_male;
					}
				}
				// For slot 2, a null chcc[no].skinRender ends the call once the hair is built, so
				// costumeEyeChange2 is not run.
				if (no == 2 && chcc [no].skinRender == null) {
					return;
				}
				// The clamped cosNo and eyeColor are passed on here, not the caller's raw values.
				costumeEyeChange2 (chcc [no], cosNo, eyeColor, 0);
			} else {
				// Every branch other than sex 1 takes this path. Old attachments are torn down
				// here the same way as in the sex 1 branch, before the new path and pose are
				// worked out.
				if (chcc [no].myHair) {
					Destroy (chcc [no].myHair.gameObject);
				}
				if (chcc [no].myHair2) {
					Destroy (chcc [no].myHair2.gameObject);
				}
				if (chcc [no].myHair3) {
					Destroy (chcc [no].myHair3.gameObject);
				}
				if (chcc [no].myHairObj) {
					AllDestroy (chcc [no].myHairObj);
				}
				// The path is built by appending the number to "hairs/Hair00". hairNo 7 gives
				// "hairs/Hair007" and hairNo 21 gives "hairs/Hair0021"; hairNo is at least 1 after
				// clamping.
				var str2 = "hairs/Hair00" + hairNo.ToString ();
				// The default pose is (0, -1.44, 0.0189) with identity rotation, and the chain
				// below overrides it per style. Styles 2..6, 14, 29 and 31..33 use (0, -1.19,
				// -0.22) with a -90° yaw. Styles 15 and 16 use a -90° pitch, and 18 has no entry,
				// so it keeps the default.
				vector3 = new Vector3 (0, -1.44f, 0.0189f);
				quaternion = Quaternion.Euler (0, 0, 0);
				if (hairNo == 2) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 3) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 4) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 5) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 6) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 7) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 8) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 9) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 10) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 11) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 12) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 13) {
					vector3 = new Vector3 (0, -1.44f, 0.02f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 14) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 15) {
					vector3 = new Vector3 (0, -0.4684f, 0.0350f);
					quaternion = Quaternion.Euler (-90f, 0, 0);
				}
				if (hairNo == 16) {
					vector3 = new Vector3 (0, -0.5050f, 0.0308f);
					quaternion = Quaternion.Euler (-90f, 0, 0);
				}
				if (hairNo == 17) {
					vector3 = new Vector3 (0, -1.42f, 0.023f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 19) {
					vector3 = new Vector3 (0, -0.416f, 0.0302f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 20) {
					vector3 = new Vector3 (0, -0.4666f, 0.0320f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 21) {
					vector3 = new Vector3 (0, -1.42f, 0.023f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 22) {
					vector3 = new Vector3 (0, -1.35f, 0.047f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 23) {
					vector3 = new Vector3 (0, -1.50f, 0.047f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 24) {
					vector3 = new Vector3 (0, -1.5734f, 0.0467f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 25) {
					vector3 = new Vector3 (0, -1.5734f, 0.0467f);
					quaternion = Quaternion.Euler (0f, 0f, 0f);
				}
				if (hairNo == 26) {
					vector3 = new Vector3 (0, -1.35f, 0.057f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 27) {
					vector3 = new Vector3 (0, -1.35f, 0.047f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 28) {
					vector3 = new Vector3 (0, -1.35f, 0.035f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 29) {
					vector3 = new Vector3 (0f, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 30) {
					vector3 = new Vector3 (0, -1.439f, 0.0353f);
					quaternion = Quaternion.Euler (0f, 0f, 0f);
				}
				if (hairNo == 31) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 32) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 33) {
					vector3 = new Vector3 (0, -1.19f, -0.22f);
					quaternion = Quaternion.Euler (0f, -90f, 0f);
				}
				if (hairNo == 34) {
					vector3 = new Vector3 (0, -1.06f, 0.06f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 35) {
					vector3 = new Vector3 (0, -1.36f, 0.054f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 36) {
					vector3 = new Vector3 (0, -1.35f, 0.054f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 37) {
					vector3 = new Vector3 (0, -1.35f, 0.054f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 38) {
					vector3 = new Vector3 (0, -1.34f, 0.032f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 39) {
					vector3 = new Vector3 (0, -1.35f, 0.054f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				if (hairNo == 40) {
					vector3 = new Vector3 (0, -1.35f, 0.054f);
					quaternion = Quaternion.Euler (0, 0, 0);
				}
				// Only the pose is applied here; scale stays as the prefab's until the
				// model-specific table or the reverse step changes it.
				obj2 = (GameObject)GameObject.Instantiate (Resources.Load (str2), Vector3.zero, Quaternion.identity, obj.transform);
				if (obj2 == null) {
					return;
				}
				obj2.transform.localPosition = vector3;
				obj2.transform.localRotation = quaternion;
				obj2.name = obj2.name.Replace ("(Clone)", string.Empty);
			// For sex 0 with model 2 or more, a second table replaces the pose set above, placing
			// most styles along local x. Some entries also scale the object; styles 7..13, for
			// example, get a z scale of 0.8. Styles 1, 15, 17, 22, 26, 27, 28, 39 and 40 fall
			// through to the final else.
			if (chcc [no].sex == 0 && chcc [no].model >= 2) {
				if (hairNo >= 2 && hairNo <= 6) {
					obj2.transform.localRotation = Quaternion.Euler (0, 0, 90);
					obj2.transform.localPosition = new Vector3 (1.183f, -0.241f, 0);
				} else if (hairNo == 38) {
					obj2.transform.localScale = new Vector3 (0.92f, 0.93f, 0.95f);
					obj2.transform.localRotation = Quaternion.Euler (-90f, 0f, 90f);
					obj2.transform.localPosition = new Vector3 (1.300f, 0.023f, 0);
				} else if (hairNo == 18) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.436f, 0.016f, 0);
				} else if (hairNo >= 7 && hairNo <= 13) {
					obj2.transform.localScale = new Vector3 (1.0f, 1.0f, 0.8f);
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.436f, 0.019f, 0);
				} else if (hairNo == 14 || hairNo == 29 || hairNo == 31 || hairNo == 32 || hairNo == 33) {
					obj2.transform.localRotation = Quaternion.Euler (0f, 0f, 90f);
					obj2.transform.localPosition = new Vector3 (1.183f, -0.241f, 0f);
				} else if (hairNo == 16) {
					obj2.transform.localRotation = Quaternion.Euler (0f, -90f, 180f);
					obj2.transform.localPosition = new Vector3 (0.502f, 0.024f, 0f);
				} else if (hairNo == 19) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (0.402f, 0.014f, 0f);
				} else if (hairNo == 20) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (0.451f, 0.014f, 0f);
				} else if (hairNo == 21) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.418f, 0.030f, 0f);
				} else if (hairNo == 30) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.43f, 0.026f, 0f);
				} else if (hairNo == 23) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.487f, 0.030f, 0f);
				} else if (hairNo == 34) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 0f, 90f);
					obj2.transform.localPosition = new Vector3 (1.048f, 0.044f, 0f);
				} else if (hairNo == 35) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 0f, 90f);
					obj2.transform.localPosition = new Vector3 (1.350f, 0.030f, 0f);
					obj2.transform.localScale = new Vector3 (0.9f, 1f, 0.9f);
				} else if (hairNo == 36 || hairNo == 37) {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 0f, 90f);
					obj2.transform.localPosition = new Vector3 (1.34f, 0.027f, 0f);
				} else if (hairNo == 24 || hairNo == 25) {
					obj2.transform.localScale = new Vector3 (1f, 1.1f, 1f);
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.49f, 0.035f, 0f);
				} else {
					obj2.transform.localRotation = Quaternion.Euler (-90f, 180f, -90f);
					obj2.transform.localPosition = new Vector3 (1.34f, 0.018f, 0);
				}
			}
				// Styles 29 and 31..33 store the root's MeshRenderer in myHair and the "Hair"
				// child's SkinnedMeshRenderer in myHair2, and color both from hairMaterials. Here
				// obj2 stays on the root, so the reverse step mirrors the whole prefab.
				if (hairNo == 32 || hairNo == 33) {
					chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
					chcc [no].myHairObj = obj2;
					GameObject obj3 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj3.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female2 = chcc [no].myHair;
					var materials_female2 = renderer_female2.materials;
					materials_female2 [0] = hairMaterials [hairColor];
					renderer_female2.sharedMaterials = materials_female2;
					var renderer_female6 = chcc [no].myHair2;
					var materials_female6 = renderer_female6.materials;
					materials_female6 [0] = hairMaterials [hairColor];
					renderer_female6.sharedMaterials = materials_female6;
				} else if (hairNo == 29) {
					chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
					chcc [no].myHairObj = obj2;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female = chcc [no].myHair;
					var materials_female = renderer_female.materials;
					materials_female [0] = hairMaterials [hairColor];
					renderer_female.sharedMaterials = materials_female;
					var renderer_female5 = chcc [no].myHair2;
					var materials_female5 = renderer_female5.materials;
					materials_female5 [0] = hairMaterials [hairColor];
					renderer_female5.sharedMaterials = materials_female5;
				} else if (hairNo == 31) {
					chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
					chcc [no].myHairObj = obj2;
					GameObject obj4 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj4.GetComponent<SkinnedMeshRenderer> ();
					obj4 = FindDeep2 (obj2, "Hair2");
					chcc [no].myHair3 = obj4.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female3 = chcc [no].myHair;
					var materials_female3 = renderer_female3.materials;
					materials_female3 [0] = hairMaterials [hairColor];
					renderer_female3.sharedMaterials = materials_female3;
					var renderer_female7 = chcc [no].myHair2;
					var materials_female7 = renderer_female7.materials;
					materials_female7 [0] = hairMaterials [hairColor];
					renderer_female7.sharedMaterials = materials_female7;
					renderer_female7 = chcc [no].myHair3;
					materials_female7 = renderer_female7.materials;
					materials_female7 [0] = hairMaterials [hairColor];
					renderer_female7.sharedMaterials = materials_female7;
				} else if (hairNo == 36 || hairNo == 37) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female8 = chcc [no].myHair2;
					var materials_female8 = renderer_female8.materials;
					materials_female8 [0] = hair10 [hairColor];
					renderer_female8.sharedMaterials = materials_female8;
				} else if (hairNo == 35) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female9 = chcc [no].myHair2;
					var materials_female9 = renderer_female9.materials;
					materials_female9 [0] = hair09 [hairColor];
					renderer_female9.sharedMaterials = materials_female9;
				} else if (hairNo == 38) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female10 = chcc [no].myHair2;
					var materials_female10 = renderer_female10.materials;
					materials_female10 [0] = hair11 [hairColor];
					renderer_female10.sharedMaterials = materials_female10;
				} else if (hairNo == 34) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female11 = chcc [no].myHair2;
					var materials_female11 = renderer_female11.materials;
					materials_female11 [0] = hair08 [hairColor];
					renderer_female11.sharedMaterials = materials_female11;
				} else if (hairNo == 28) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female12 = chcc [no].myHair2;
					var materials_female12 = renderer_female12.materials;
					materials_female12 [0] = hair06 [hairColor];
					renderer_female12.sharedMaterials = materials_female12;
				} else if (hairNo == 30) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
				} else if (hairNo == 27) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female13 = chcc [no].myHair2;
					var materials_female13 = renderer_female13.materials;
					materials_female13 [0] = hair05 [hairColor];
					renderer_female13.sharedMaterials = materials_female13;
				} else if (hairNo == 26) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female14 = chcc [no].myHair2;
					var materials_female14 = renderer_female14.materials;
					materials_female14 [0] = hair03 [hairColor];
					renderer_female14.sharedMaterials = materials_female14;
				} else if (hairNo == 18) {
					chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
					chcc [no].myHairObj = obj2;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer = chcc [no].myHair2;
					var materials = renderer.materials;
					materials [0] = hairMaterials [hairColor];
					renderer.sharedMaterials = materials;
				} else if (hairNo == 20) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer_female15 = chcc [no].myHair2;
					var materials_female15 = renderer_female15.materials;
					materials_female15 [0] = hair02 [hairColor];
					renderer_female15.sharedMaterials = materials_female15;
				} else if (hairNo == 17) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair2 = null;
					chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
					var renderer2 = chcc [no].myHair;
					var materials2 = renderer2.materials;
					materials2 [0] = hair07 [hairColor];
					renderer2.sharedMaterials = materials2;
				} else if (hairNo == 21) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
					var renderer2 = chcc [no].myHair2;
					var materials2 = renderer2.materials;
					materials2 [0] = hair07 [hairColor];
					renderer2.sharedMaterials = materials2;
				} else if (hairNo == 19 || hairNo >= 22) {
					chcc [no].myHairObj = obj2;
					chcc [no].myHair = null;
					obj2 = FindDeep2 (obj2, "Hair");
					chcc [no].myHair2 = obj2.GetComponent<SkinnedMeshRenderer> ();
				} else {
					chcc [no].myHair = obj2.GetComponent<MeshRenderer> ();
					chcc [no].myHair2 = null;
					chcc [no].myHairObj = null;
				}
				// Styles 15 and 16 take slot 0 from hair02 and hair01 respectively. obj2 is still
				// the root for both.
				if (hairNo == 15) {
					var renderer = obj2.GetComponent<MeshRenderer> ();
					var materials = renderer.materials;
					materials [0] = hair02 [hairColor];
					renderer.sharedMaterials = materials;
				}
				if (hairNo == 16) {
					var renderer = obj2.GetComponent<MeshRenderer> ();
					var materials = renderer.materials;
					materials [0] = hair01 [hairColor];
					renderer.sharedMaterials = materials;
				}
				// In either playerNo branch, styles 1..6 and 14 replace slot 0 from hairMaterials.
				// Styles 7..13 put NakahairMaterials in slot 0 and hairMaterials in slot 1, after
				// capping hairColor at NakahairMaterials.Length - 1. For example, with 5 entries
				// and hairColor 8, both slots use index 4.
				if (hairNo >= 1 && hairNo <= 14) {
					var renderer = obj2.GetComponent<MeshRenderer> ();
					var materials = renderer.materials;
					if (no == playerNo) {
						if (hairNo <= 6 || hairNo == 14) {
							materials [0] = hairMaterials [hairColor];
						} else {
							if (hairColor >= NakahairMaterials.Length) {
								hairColor = NakahairMaterials.Length - 1;
							}
							materials [0] = NakahairMaterials [hairColor];
							materials [1] = hairMaterials [hairColor];
						}
					} else {
						if (hairNo <= 6 || hairNo == 14) {
							materials [0] = hairMaterials [hairColor];
						} else {
							if (hairColor >= NakahairMaterials.Length) {
								hairColor = NakahairMaterials.Length - 1;
							}
							materials [0] = NakahairMaterials [hairColor];
							materials [1] = hairMaterials [hairColor];
						}
					}
					renderer.sharedMaterials = materials;
				}
				// reverse is read only in this branch. It negates a scale axis only while that
				// axis is positive, so calling again with reverse set does not flip the object
				// back. Styles 2..6, 14 and 31..33 flip z and the rest flip x, applied to whatever
				// obj2 points at now, root or "Hair" child.
				if (reverse) {
					if (hairNo >= 2 && hairNo <= 6 || hairNo == 14 || (hairNo >= 31 && hairNo <= 33)) {
						if (obj2) {
							if (obj2.transform.localScale.z > 0f) {
								obj2.transform.localScale = new Vector3 (obj2.transform.localScale.x, obj2.transform.localScale.y, -obj2.transform.localScale.z);
							}
						}
					} else {
						if (obj2) {
							if (obj2.transform.localScale.x > 0f) {
								obj2.transform.localScale = new Vector3 (-obj2.transform.localScale.x, obj2.transform.localScale.y, obj2.transform.localScale.z);
							}
						}
					}
				}
				// Eye and costume handling runs last, after all hair objects and renderer fields
				// are in place.
				costumeEyeChange2 (chcc [no], cosNo, eyeColor, 0);
        	}
		}
	}
}
