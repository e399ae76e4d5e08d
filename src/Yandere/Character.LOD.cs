/*
 * Adjusts how much rendering and animation work each non-player character costs, based on its
 * distance to the camera. It picks one branch per category, using type, sex, model, ragdoll or
 * death state and whether hair renderers exist. That branch sets which of anim, LR, skinRender,
 * hair, glasses, arm band and Baloon are on, the SkinQuality bone count, and for some male
 * students the skinned mesh and materials. Distance tiers are stored in useLOD (1 near, 2 mid, 3
 * hidden), and later calls compare against it so mesh swaps happen only when the tier changes.
 * Each branch returns, so branch order decides which rules a character gets.
 */
using UnityEngine;
namespace Yandere {
public partial class Character : MonoBehaviour {

	/// <summary>
	/// Takes no arguments and reads fields such as distCamera, isRendere, inPool, isDead and cosNo.
	/// Most toggles check the current state before writing, so calling it repeatedly with the same
	/// inputs mostly avoids redundant writes.
	/// </summary>
	void LOD ()
	{
		// The player's own character is never changed here.
		if(no == playerNo) {
			return;
		}

		// Types 45, 47, 52 and 53 keep all their components exactly as they are.
		if(type == 45) {
			return;
		}
		if(type == 47) {
			return;
		}
		if(type == 52) {
			return;
		}
		if(type == 53) {
			return;
		}
		// Types 46 and 56 ignore distance: model 0 gets badGirlMesh, any other model badGirlMesh2,
		// always with two-bone skinning, and useLOD is not touched.
		if(type == 46 || type == 56) {
			if(model == 0) {
				skinRender.sharedMesh = main.badGirlMesh;
			} else {
				skinRender.sharedMesh = main.badGirlMesh2;
			}
			if(skinRender) {
				skinRender.quality = SkinQuality.Bone2;
			}

			return;
		}

		// LODisActive only gates the hidden tier (distance 30 or more). While the player's
		// character aims a weapon, far characters fall through to the mid or near tier and stay
		// visible.
		bool LODisActive = true;
		if(Main.chcc[playerNo].isAimWeapon()) {
			LODisActive = false;
		}

		//female student LOD
		if(sex == 1 && type == 0) {

			// Dead female students stop anim and LR. They are hidden at 30 or more, or beyond 15
			// when isRendere is false. Example: distCamera 20 hides them if isRendere is false;
			// otherwise they stay visible with one-bone skinning.
			if(isDead) {
				if(anim&&anim.enabled) {
					anim.enabled = false;
				}
				if(LR&&LR.enabled) {
					LR.enabled = false;
				}
				if(distCamera >= 30f || (!isRendere && distCamera > 15f)) {
					if(skinRender.enabled) {
						skinRender.enabled = false;
					}
					if(myMegane&&myMegane.enabled) {
						myMegane.enabled = false;
					}
					if(armBand&&armBand.enabled) {
						armBand.enabled = false;
					}
				}else {
					if(!skinRender.enabled) {
						skinRender.enabled = true ;
					}
					if(myMegane&&!myMegane.enabled) {
						myMegane.enabled = true;
					}
					if(Baloon&&!Baloon.active) {
						Baloon.SetActive(true);
					}
					if(isArmBand) {
						if(armBand&&!armBand.enabled) {
							armBand.enabled = true;
						}
					}

					if(skinRender) {
						skinRender.quality = SkinQuality.Bone1;
					}
				}

				return;

			}

			// When LODisActive is false this block is skipped. A distance of 30 or more then also
			// passes the 15 test below, unless inPool.
			if(distCamera >= 30f) {
				if(LODisActive) {
					if(Baloon&&Baloon.active) {
						Baloon.SetActive(false);
					}
					if(LR&&LR.enabled) {
						LR.enabled = false;
					}
					if(anim&&anim.enabled) {
						anim.enabled = false;
					}
					if(skinRender.enabled) {
						skinRender.enabled = false;
					}
					if(myMegane&&myMegane.enabled) {
						myMegane.enabled = false;
					}
					if(armBand&&armBand.enabled) {
						armBand.enabled = false;
					}
					useLOD = 3;
					return;
				}
			}
			// Mid tier: LR off, everything else on, one-bone skinning, Baloon left as it is. A
			// character inPool skips this tier and lands in the near tier, for example at
			// distCamera 20.
			if(distCamera >= 15f && !inPool) {
				if(LR&&LR.enabled) {
					LR.enabled = false;
				}
				if(anim&&!anim.enabled) {
					anim.enabled = true;
				}
				if(!skinRender.enabled) {
					skinRender.enabled = true;
				}
				if(isArmBand) {
					if(armBand&&!armBand.enabled) {
						armBand.enabled = true;
					}
				}
				if(myMegane&&!myMegane.enabled) {
					myMegane.enabled = true;
				}

				if(skinRender&&skinRender.quality != SkinQuality.Bone2) {
					skinRender.quality = SkinQuality.Bone1;
				}

				if(skinRender) {
					skinRender.quality = SkinQuality.Bone1;
				}
				useLOD = 2;
			}else {

				// Near tier: every component on, two-bone skinning, useLOD 1.
				if(LR&&!LR.enabled) {
					LR.enabled = true;
				}
				if(!anim.enabled) {
					anim.enabled = true ;
				}
				if(!skinRender.enabled) {
					skinRender.enabled = true ;
				}
				if(Baloon&&!Baloon.active) {
					Baloon.SetActive(true);
				}
				if(isArmBand) {
					if(armBand&&!armBand.enabled) {
						armBand.enabled = true;
					}
				}
				if(myMegane&&!myMegane.enabled) {
					myMegane.enabled = true;
				}
				if(skinRender&&skinRender.quality != SkinQuality.Bone2) {
					skinRender.quality = SkinQuality.Bone2;
				}
				if(skinRender) {
					skinRender.quality = SkinQuality.Bone2;
				}
				useLOD = 1;
			}

			return;

		}
		// Female type 51 follows the same pattern, but dead ones hide only from 40 instead of 30.
		// Living ones have no hidden tier, so they are always rendered.
		if(sex == 1 && type == 51) {
			if(isDead) {
				if(anim&&anim.enabled) {
					anim.enabled = false;
				}
				if(LR&&LR.enabled) {
					LR.enabled = false;
				}
				// Unlike the type 0 dead branch, the visible case here leaves skin quality
				// unchanged.
				if(distCamera >= 40f || (!isRendere && distCamera > 15f)) {
					if(skinRender.enabled) {
						skinRender.enabled = false;
					}
					if(myMegane&&myMegane.enabled) {
						myMegane.enabled = false;
					}
					if(armBand&&armBand.enabled) {
						armBand.enabled = false;
					}
				}else {
					if(!skinRender.enabled) {
						skinRender.enabled = true ;
					}
					if(myMegane&&!myMegane.enabled) {
						myMegane.enabled = true;
					}
					if(Baloon&&!Baloon.active) {
						Baloon.SetActive(true);
					}
					if(isArmBand) {
						if(armBand&&!armBand.enabled) {
							armBand.enabled = true;
						}
					}
				}

				return;

			}

			if(distCamera >= 15f && !inPool) {
				if(LR&&LR.enabled) {
					LR.enabled = false;
				}
				if(anim&&!anim.enabled) {
					anim.enabled = true;
				}
				if(!skinRender.enabled) {
					skinRender.enabled = true;
				}
				if(isArmBand) {
					if(armBand&&!armBand.enabled) {
						armBand.enabled = true;
					}
				}
				if(myMegane&&!myMegane.enabled) {
					myMegane.enabled = true;
				}

				if(skinRender) {
					skinRender.quality = SkinQuality.Bone1;
				}
				useLOD = 2;
			}else {

				if(LR&&!LR.enabled) {
					LR.enabled = true;
				}
				if(!anim.enabled) {
					anim.enabled = true ;
				}
				if(!skinRender.enabled) {
					skinRender.enabled = true ;
				}
				if(Baloon&&!Baloon.active) {
					Baloon.SetActive(true);
				}
				if(isArmBand) {
					if(armBand&&!armBand.enabled) {
						armBand.enabled = true;
					}
				}
				if(myMegane&&!myMegane.enabled) {
					myMegane.enabled = true;
				}
				if(skinRender) {
					skinRender.quality = SkinQuality.Bone2;
				}
				useLOD = 1;
			}

			return;

		}

		//ragdoll LOD
		if(isRagDoll || (type != 50 && isDead)) {
			if(LR&&LR.enabled) {
				LR.enabled = false;
			}
			if(anim&&anim.enabled) {
				anim.enabled = false;
			}

			if(distCamera >= 30f || (!isRendere && distCamera > 15f)) {
				if(skinRender.enabled) {
					skinRender.enabled = false;
				}
				if(myHair&&myHair.enabled) {
					myHair.enabled = false;
				}
				if(myHair2&&myHair2.enabled) {
					myHair2.enabled = false;
				}
				if(myMegane&&myMegane.enabled) {
					myMegane.enabled = false;
				}
			}else {
				if(!skinRender.enabled) {
					skinRender.enabled = true;
				}
				if(myHair&&!myHair.enabled) {
					myHair.enabled = true;
				}
				if(myHair2&&!myHair2.enabled) {
					myHair2.enabled = true;
				}
				if(myMegane&&!myMegane.enabled) {
					myMegane.enabled = true;
				}
				if(Baloon&&!Baloon.active) {
					Baloon.SetActive(true);
				}
			}
			return;
		}


		//man student LOD
		if(type == 50 && !isDead) {
			if(anim&&!anim.enabled) {
				anim.enabled = true;
			}
			if(skinRender!=null&&!skinRender.enabled) {
				skinRender.enabled = true;
			}

			return;
		}

		// Reached by dead type 50 that are not ragdolls, since dead ragdolls of any type took the
		// branch above.
		if(type == 50 && isDead) {
			if(anim&&anim.enabled) {
				anim.enabled = false;
			}

			if(distCamera >= 30f || (!isRendere && distCamera > 15f)) {
				if(skinRender!=null&&skinRender.enabled) {
					skinRender.enabled = false;
				}
			}else {
				if(skinRender!=null&&!skinRender.enabled) {
					skinRender.enabled = true;
				}
			}
			return;
		}

		// Applies only when at least one hair renderer exists and the character is alive.
		// Otherwise control falls through to the later hair-based branches. Tiers split at 30
		// (hidden, gated by LODisActive) and 10.
		if(isTeacher(type) || type == 40 || type == 41) {
			if(myHair || myHair2) {
				if(!isDead) {
					if(distCamera >= 30f && LODisActive) {
						if(LR&&LR.enabled) {
							LR.enabled = false;
						}
						if(anim&&anim.enabled) {
							anim.enabled = false;
						}
						if(skinRender.enabled) {
							skinRender.enabled = false;
						}
						if(Baloon&&Baloon.active) {
							Baloon.SetActive(false);
						}

						if(myHair&&myHair.enabled) {
							myHair.enabled = false;
						}
						if(myHair2&&myHair2.enabled) {
							myHair2.enabled = false;
						}

						if(myMegane&&myMegane.enabled) {
							myMegane.enabled = false;
						}

						if(skinRender&&skinRender.quality != SkinQuality.Bone1) {
							skinRender.quality = SkinQuality.Bone1;
						}

						useLOD = 3;
					}else if(distCamera >= 10f) {
						if(LR&&LR.enabled) {
							LR.enabled = false;
						}
						if(!anim.enabled) {
							anim.enabled = true ;
						}
						if(!skinRender.enabled) {
							skinRender.enabled = true ;
						}
						if(myHair&&!myHair.enabled) {
							myHair.enabled = true;
						}
						if(myHair2&&!myHair2.enabled) {
							myHair2.enabled = true;
						}
						if(myMegane&&!myMegane.enabled) {
							myMegane.enabled = true;
						}
						if(skinRender&&skinRender.quality != SkinQuality.Bone1) {
							skinRender.quality = SkinQuality.Bone1;
						}
					}else {
						if(LR&&!isDead&&!LR.enabled) {
							LR.enabled = true;
						}
						if(!anim.enabled) {
							anim.enabled = true ;
						}
						if(!skinRender.enabled) {
							skinRender.enabled = true ;
						}
						if(myHair&&!myHair.enabled) {
							myHair.enabled = true;
						}
						if(myHair2&&!myHair2.enabled) {
							myHair2.enabled = true;
						}
						if(myMegane&&!myMegane.enabled) {
							myMegane.enabled = true;
						}
						if(Baloon&&!Baloon.active) {
							Baloon.SetActive(true);
						}
						if(skinRender&&skinRender.quality != SkinQuality.Bone2) {
							skinRender.quality = SkinQuality.Bone2;
						}
					}

					return;
				}
			}
		}

		if((myHair||myHair2)) {
			// Living male type 51 have no hidden tier, only mid (10 or more and not inPool) and
			// near.
			if(type == 51 && !isDead && sex == 0) {
				if(distCamera >= 10f && !inPool) {
					if(LR&&LR.enabled)
						LR.enabled = false ;

					if(myHair&&!myHair.enabled) {
						myHair.enabled = true;
					}
					if(myHair2&&!myHair2.enabled) {
						myHair2.enabled = true;
					}
					if(myMegane&&!myMegane.enabled) {
						myMegane.enabled = true;
					}
					if(isArmBand) {
						if(armBand&&!armBand.enabled) {
							armBand.enabled = true;
						}
					}

					if(anim&&!anim.enabled) {
						anim.enabled = true ;
					}
					if(!skinRender.enabled) {
						skinRender.enabled = true;
					}

					// The useLOD != 2 guard means mesh and materials are replaced only when
					// entering the mid tier, not on every call. cosNo 0 gets LODMESH, while cosNo
					// 1, 8–10 or 13 and above get LODMESH_L. Other costumes keep their mesh.
					// Example: cosNo 9 coming from useLOD 1 switches to LODMESH_L, then useLOD
					// becomes 2, so the next call skips the swap.
					if(cosNo == 0 && useLOD != 2) {
						skinRender.sharedMesh = main.LODMESH;
						// Copies the current material array and writes slot 0 with the face
						// material and slot 1 with the costume material for cosNo, then assigns it
						// back as sharedMaterials. The renderer needs at least two material slots,
						// and costuneMaterials must have an entry at cosNo.
						Material[] materials = skinRender.materials;
						materials[0] = main.LODFaceMat;
						materials[1] = main.costuneMaterials[cosNo];

						skinRender.sharedMaterials = materials;
					}else if(((cosNo >= 8 && cosNo <= 10) || (cosNo >= 13)) || cosNo == 1) {
						if(useLOD != 2) {
							skinRender.sharedMesh = main.LODMESH_L;
							Material[] materials = skinRender.materials;
							materials[0] = main.LODFaceMat;
							materials[1] = main.costuneMaterials[cosNo];

							skinRender.sharedMaterials = materials;
						}
					}

					if(skinRender) {
						skinRender.quality = SkinQuality.Bone1;
					}

					useLOD = 2;

				}else {
					// On entering the near tier, costumeEyeChange runs first and then the full
					// mesh is restored. Model 0 picks from humanoidMeshes and any other model from
					// humanoidMeshes2. Index 0 is for cosNo 0, and index 1 for cosNo 1, 8–10 or
					// 13–23.
					if(cosNo == 0 && useLOD != 1) {
						main.costumeEyeChange(no,cosNo,eyeColor,1);
						if(model == 0) {
							skinRender.sharedMesh = main.humanoidMeshes[0];
						}else {
							skinRender.sharedMesh = main.humanoidMeshes2[0];
						}

					}else if(((cosNo >= 8 && cosNo <= 10) || (cosNo >= 13 && cosNo <= 23)) || cosNo == 1) {
						if(useLOD != 1) {
							main.costumeEyeChange(no,cosNo,eyeColor,1);
							if(model == 0) {
								skinRender.sharedMesh = main.humanoidMeshes[1];
							}else {
								skinRender.sharedMesh = main.humanoidMeshes2[1];
							}

						}
					}

					if(skinRender) {
						skinRender.quality = SkinQuality.Bone2;
					}

					if(LR&&!LR.enabled) {
						LR.enabled = true ;
					}

					if(!anim.enabled) {
						anim.enabled = true ;
					}
					if(!skinRender.enabled) {
						skinRender.enabled = true ;
					}
					if(myHair&&!myHair.enabled) {
						myHair.enabled = true;
					}
					if(myHair2&&!myHair2.enabled) {
						myHair2.enabled = true;
					}
					if(myMegane&&!myMegane.enabled) {
						myMegane.enabled = true;
					}
					if(isArmBand) {
						if(armBand&&!armBand.enabled) {
							armBand.enabled = true;
						}
					}
					if(Baloon&&!Baloon.active) {
						Baloon.SetActive(true);
					}
					useLOD = 1;
				}

				return;

			}

		}

		//male student
		if((myHair||myHair2)) {
			// Living male type 0 with hair get three tiers: hidden at 30 or more (gated by
			// LODisActive), mid at 10 or more unless inPool, and near otherwise. Characters
			// matching none of the branches in this method are left unchanged.
			if(type == 0 && !isDead) {
				if(distCamera >= 30f) {
					if(LODisActive) {
						if(LR&&LR.enabled)
							LR.enabled=false;
						if(anim&&anim.enabled) {
							anim.enabled = false;
						}
						if(skinRender.enabled) {
							skinRender.enabled= false;
						}
						if(Baloon&&Baloon.active) {
							Baloon.SetActive(false);
						}

						if(myHair&&myHair.enabled) {
							myHair.enabled= false;
						}
						if(myHair2&&myHair2.enabled) {
							myHair2.enabled= false;
						}
						if(myMegane&&myMegane.enabled) {
							myMegane.enabled= false;
						}
						// Unlike the teacher branch, the hidden tier here also turns off the arm
						// band.
						if(armBand&&armBand.enabled) {
							armBand.enabled = false;
						}

						useLOD = 3;
						return;
					}

				}
				if(distCamera >= 10f && !inPool) {
					if(myMegane&&!myMegane.enabled) {
						myMegane.enabled = true;
					}
					if(isArmBand) {
						if(armBand&&!armBand.enabled) {
							armBand.enabled = true;
						}
					}
					if(LR&&LR.enabled)
						LR.enabled = false;
					if(anim&&!anim.enabled) {
						anim.enabled = true ;
					}
					if(!skinRender.enabled) {
						skinRender.enabled = true ;
					}
					if(myHair&&!myHair.enabled) {
						myHair.enabled = true;
					}
					if(myHair2&&!myHair2.enabled) {
						myHair2.enabled = true;
					}

					// Same swap rule as for type 51, but LODMESH_L is used only for cosNo 1, 8–10
					// or 13–23.
					if(cosNo == 0 && useLOD != 2) {
						skinRender.sharedMesh = main.LODMESH;
						Material[] materials = skinRender.materials;
						materials[0] = main.LODFaceMat;
						materials[1] = main.costuneMaterials[cosNo];

						skinRender.sharedMaterials = materials;

					}else if(((cosNo >= 8 && cosNo <= 10) || (cosNo >= 13 && cosNo <= 23)) || cosNo == 1) {
						if(useLOD != 2) {
							skinRender.sharedMesh = main.LODMESH_L;
							Material[] materials = skinRender.materials;
							materials[0] = main.LODFaceMat;
							materials[1] = main.costuneMaterials[cosNo];

							skinRender.sharedMaterials = materials;
						}
					}

					if(skinRender!=null) {
						skinRender.quality = SkinQuality.Bone1;
					}

					useLOD = 2;

				}else {
					// While inPool, the mesh and eyes are not restored, even though useLOD is
					// still set to 1 below. That means a later near-tier call outside the pool
					// will also skip the restore.
					if(cosNo == 0 && useLOD != 1 && !inPool) {
						main.costumeEyeChange(no,cosNo,eyeColor,1);
						if(model == 0) {
							skinRender.sharedMesh = main.humanoidMeshes[0];
						}else {
							skinRender.sharedMesh = main.humanoidMeshes2[0];
						}

					}else if(((cosNo >= 8 && cosNo <= 10) || (cosNo >= 13 && cosNo <= 23)) || cosNo == 1) {
						if(useLOD != 1 && !inPool) {
							main.costumeEyeChange(no,cosNo,eyeColor,1);
							if(model == 0) {
								skinRender.sharedMesh = main.humanoidMeshes[1];
							}else {
								skinRender.sharedMesh = main.humanoidMeshes2[1];
							}

						}
					}

					if(skinRender!=null) {
						skinRender.quality = SkinQuality.Bone2;
					}

					if(LR&&!LR.enabled) {
						LR.enabled = true ;
					}

					if(!anim.enabled) {
						anim.enabled = true ;
					}
					if(!skinRender.enabled) {
						skinRender.enabled = true ;
					}
					if(myHair&&!myHair.enabled) {
						myHair.enabled = true;
					}
					if(myHair2&&!myHair2.enabled) {
						myHair2.enabled = true;
					}
					if(myMegane&&!myMegane.enabled) {
						myMegane.enabled = true;
					}
					if(isArmBand) {
						if(armBand&&!armBand.enabled) {
							armBand.enabled = true;
						}
					}
					if(Baloon&&!Baloon.active) {
						Baloon.SetActive(true);
					}
					useLOD = 1;
				}

				return;

			}
		}

	}
}
}
