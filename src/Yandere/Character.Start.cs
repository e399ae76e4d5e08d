/*
 * Sets up a Character when Unity calls Start. It fills in the Animator, looks up scene objects by
 * path, and resets per-character fields such as held items, drag flags, timers, rumors and cafe
 * data. When no is 2, it also finds the player's bones, speech-bubble sprites, locker, vehicles
 * and Game canvas UI, using FindDeep or FindDeep2 depending on model. After the shared reset, type
 * chooses a starting state and calls newGoal. A character already marked isDead has its
 * coroutines, Animator, NavMeshAgent and CharacterController turned off as the final step.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
        private void Start ()
		{
			// For no 2, a type of 50 or more is reset to 0, so the type-based branches near the
			// end of Start do not match it.
			if (no == 2 && type >= 50) {
				type = 0;
			}
			// The Animator comes from mecanim first. Only if anim is still null afterwards do no
			// 45, 47 and 2 fall back to an Animator on this object.
			if (anim == null && (bool)mecanim) {
				anim = mecanim.GetComponent<Animator> ();
			}
			if (no == 45 && anim == null) {
				anim = GetComponent<Animator> ();
			}
			if (no == 47 && anim == null) {
				anim = GetComponent<Animator> ();
			}
			if (no == 2 && anim == null) {
				anim = GetComponent<Animator> ();
			}
			HandShakeNo = -1;
			principalDesk = GameObject.Find ("/School/TeacherRoom/Chair (6)");
			way3 = GameObject.Find ("/WayPoint/way3");
			home = GameObject.Find ("/WayPoint/home");
			spawnp = GameObject.Find ("/WayPoint/SpawnP");
			dress = GameObject.Find ("/WayPoint/myDress");
			ball = GameObject.Find ("/ball");
			ball2 = GameObject.Find ("/ball2");
			ball3 = GameObject.Find ("/ball3");
			nurse = GameObject.Find ("/WayPoint/nurse");
			nurse2 = GameObject.Find ("/WayPoint/nurse2");
			nurse3 = GameObject.Find ("/WayPoint/nurse3");
			nurse4 = GameObject.Find ("/WayPoint/nurse4");
			bloody = 0;
			dropPositionY = 0f;
			// main must be assigned here, because ps reads main.bloodEffect further down.
			main = GameObject.Find ("/Main").GetComponent<Main> ();
			main2 = GameObject.Find ("/Main2").GetComponent<Main2> ();
			// Each chained assignment gives every named field the same value; here isMobile and
			// inPool both become false.
			isMobile = (inPool = false);
			mainCamera = Camera.main;
			cameraTransform = mainCamera.transform;
			useLOD = 0;
			isBus = false;
			isItemHave = (isItemHave2 = -1);
			isDrag = (isDrag2 = (isDakko = -1));
			isGoal = true;
			goalNo = -1;
			goal = null;
			zomMaster = -1;
			isGround = (isJump = (isJump2 = false));
			shoes = (zombieKillCount = (kickCombo = 0));
			targetedTeacher = -1;
			cafeOrder = string.Empty;
			cafeState = (cafeType = 0);
			sitType = 0;
			sleep = false;
			kasa = null;
			captureReason = -1;
			wantAny = -1;
			isWantAny = false;
			isIced = (isRocked = false);
			isNoNavMesh = false;
			lookTarget = (lookTarget2 = -1);
			ps = main.bloodEffect;
			// Resources.Load looks these prefabs up by name and returns null if no asset matches,
			// so ps2 and ps3 can end up null.
			ps2 = (GameObject)Resources.Load ("HeartEffect");
			ps3 = (GameObject)Resources.Load ("GunFire");
			audioSource = GetComponent<AudioSource> ();
			rb = GetComponent<Rigidbody> ();
			cc = GetComponent<CharacterController> ();
			// restoreRagDoll runs here for no 2 and for types 45 and 47, before the NavMeshAgent
			// is fetched. The no 2 branch calls it a second time near its end.
			if (no == 2 || type == 45 || type == 47) {
				restoreRagDoll (no, true, true);
			}
			path = new NavMeshPath ();
			agent = GetComponent<NavMeshAgent> ();
			index = 0;
			if (no == 2) {
				if (rb == null) {
					rb = GetComponent<Rigidbody> ();
				}
				if (ob1 == null) {
					ob1 = FindDeep (Main.ch [2], "writing_implements01_pen");
				}
				if (ob2 == null) {
					ob2 = FindDeep (Main.ch [2], "chalk01_white");
				}
				// The pen and chalk found under Main.ch[2] start hidden if they are currently
				// active.
				if ((bool)ob1 && ob1.active) {
					ob1.SetActive (false);
				}
				if ((bool)ob2 && ob2.active) {
					ob2.SetActive (false);
				}
				LR = GetComponent<LineRenderer> ();
				LR.enabled = true;
				LR.SetWidth (0.01f, 0.01f);
				// When model is 0 or 1, the bones are searched by plain names under this object
				// with FindDeep. Higher models search Main.ch[2] for _M, _R and _L names with
				// FindDeep2 and leave skinRender null.
				if (model <= 1) {
					if (playerHead == null) {
						// skinRender is looked up only while playerHead is unset, so a head
						// assigned earlier means skinRender keeps its previous value.
						if (sex == 0) {
							skinRender = FindDeep (gameObject, "f02_h_Merged").GetComponent<SkinnedMeshRenderer> ();
						} else {
							skinRender = FindDeep (gameObject, "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer> ();
						}
					}
					if (playerHead == null) {
						playerHead = FindDeep (gameObject, "Head");
					}
					playerTorso = FindDeep (gameObject, "Spine");
					playerHipmaster = FindDeep (gameObject, "Hips");
					playerRightHand = FindDeep (gameObject, "RightHand");
					playerLeftHand = FindDeep (gameObject, "LeftHand");
					playerNeck = FindDeep (gameObject, "Neck");
					eyebrow_left = FindDeep (gameObject, "eyebrow_b_Left");
					eyebrow_right = FindDeep (gameObject, "eyebrow_b_Right");
				} else {
					skinRender = null;
					if (playerHead == null) {
						playerHead = FindDeep2 (Main.ch [2], "Head_M");
					}
					playerTorso = FindDeep2 (Main.ch [2], "Spine1_M");
					playerHipmaster = FindDeep2 (Main.ch [2], "Root_M");
					playerRightHand = FindDeep2 (Main.ch [2], "Wrist_R");
					playerLeftHand = FindDeep2 (Main.ch [2], "Wrist_L");
					// Unlike the other bones in this branch, Neck is still found with FindDeep on
					// this object.
					playerNeck = FindDeep (gameObject, "Neck");
				}
				Baloon = FindDeep (gameObject, "characterUI");
				Fukidasi = FindDeep (Baloon, "FukidasiImage");
				FukidasiImage = FindDeep (gameObject, "FukidasiImage").GetComponent<SpriteRenderer> ();
				SmileImage = FindDeep (gameObject, "SmileImage").GetComponent<SpriteRenderer> ();
				SmileTransform = FindDeep (gameObject, "SmileImage").transform;
				NamidaImage = FindDeep (gameObject, "NamidaImage").GetComponent<SpriteRenderer> ();
				NamidaTransform = FindDeep (gameObject, "NamidaImage").transform;
				WarnImage = FindDeep (gameObject, "WarnImage").GetComponent<SpriteRenderer> ();
				WarnTransform = FindDeep (gameObject, "WarnImage").transform;
				fukidasi = FindDeep (gameObject, "FukidasiText").GetComponent<TextMesh> ();
				StatusText = FindDeep (gameObject, "StatusText").GetComponent<TextMesh> ();
				StatusTextOutline = FindDeep (gameObject, "StatusTextOutline").GetComponent<TextMesh> ();
				heart = FindDeep (Main.ch [2], "HeartParticle").GetComponent<ParticleSystem> ();
				UpdateStatusName ();
				fukidasi.text = string.Empty;
				FukidasiImage.enabled = false;
				NamidaImage.enabled = false;
				SmileImage.enabled = false;
				WarnImage.enabled = false;
				Fukidasi.SetActive (false);
				Baloon.SetActive (true);
				// The bubble root sits 0.25 above the head and 0.25 ahead of the body. For a head
				// at (0, 1.5, 0) facing +Z, it lands at (0, 1.75, 0.25).
				Baloon.transform.position = playerHead.transform.position + Vector3.up * 0.25f + base.transform.forward * 0.25f;
				// Found through its parent: the first player has switched it off, and a player made
				// by the model swap must still find it.
				mirrorCamera = GameObject.Find ("School/Toilet").transform.Find ("MirrorCamera").gameObject;
				mirrorCamera.SetActive (false);
				if (cc != null) {
					cc.enabled = true;
				}
				if (sex == 0) {
					// playerNo 2 selects locker3. Male characters always use Menslockers/locker1.
					myLocker = GameObject.Find ("/SCHOOL_ALL/lockers/locker" + (playerNo + 1));
				} else {
					myLocker = GameObject.Find ("/SCHOOL_ALL/Menslockers/locker1");
				}
				gunTarget = GameObject.Find ("GunTarget").transform;
				playerRightHandSetJoint ();
				// Ten slots are created but only indices 0 to 7 are filled here, so 8 and 9 stay
				// null.
				mobiles = new GameObject[10];
				mobiles [0] = GameObject.Find ("/Mobiles/mountine_bike2");
				mobiles [1] = GameObject.Find ("/Mobiles/Vespa");
				mobiles [2] = GameObject.Find ("/Mobiles/yacht");
				mobiles [3] = GameObject.Find ("/Mobiles/Jeep");
				mobiles [4] = GameObject.Find ("/Mobiles/Heli");
				mobiles [5] = GameObject.Find ("/Mobiles/Car");
				mobiles [6] = GameObject.Find ("/Mobiles/Bike");
				mobiles [7] = GameObject.Find ("/Mobiles/OpenCar");
				RIK = FindDeep (gameObject, "RIK").transform;
				LIK = FindDeep (gameObject, "LIK").transform;
				// The Game canvas has to be active before the GameObject.Find calls below, because
				// Find skips inactive objects. It is switched off again when Main.isTopMenu is
				// set.
				SetActive (Main.canvas, "Game", true);
				crosshair = GameObject.Find ("/Canvas/Game/crosshair").GetComponent<Image> ();
				crosshair.enabled = false;
				crosshair2 = GameObject.Find ("/Canvas/Game/crosshair2").GetComponent<Image> ();
				crosshair2.enabled = false;
				Text = GameObject.Find ("/Canvas/Game/Text").GetComponent<Text> ();
				PanelImage = GameObject.Find ("/Canvas/Game/Panel").GetComponent<Image> ();
				PanelImage.enabled = false;
				ActionText = GameObject.Find ("/Canvas/Game/ActionText").GetComponent<Text> ();
				ActionText1 = GameObject.Find ("/Canvas/Game/ActionText (1)").GetComponent<Text> ();
				ActionText2 = GameObject.Find ("/Canvas/Game/ActionText (2)").GetComponent<Text> ();
				ActionStatic = GameObject.Find ("/Canvas/Game/ActionStatic").GetComponent<Text> ();
				StatusText2 = GameObject.Find ("/Canvas/Game/StatusText2").GetComponent<Text> ();
				gameMessage = GameObject.Find ("/Canvas/Game/Message").GetComponent<Text> ();
				Text.text = string.Empty;
				showActionText (string.Empty);
				showActionText1 (string.Empty);
				showActionText2 (string.Empty);
				showActionStatic (string.Empty);
				showMessage (string.Empty);
				messageWindow = false;
				if (Main.isTopMenu) {
					SetActive (Main.canvas, "Game", false);
				}
				// The player branch ends with the CharacterController enabled and the NavMeshAgent
				// disabled, after the second restoreRagDoll call.
				restoreRagDoll (no, true, true);
				if ((bool)cc) {
					cc.enabled = true;
				}
				if ((bool)agent) {
					agent.enabled = false;
				}
			}
			// For type under 50, a reputation array with 70 or more entries is kept as it is. A
			// null or shorter array is replaced with 70 zeros, so indices 0 to 69 exist after this
			// step.
			if (type < 50) {
				if (reputation == null || reputation.Length < 70) {
					reputation = new float[70];
					for (int i = 0; i < reputation.Length; i++) {
						reputation [i] = 0f;
					}
				}
			}
			emotion = 0f;
			talkingNo = -1;
			nowMurder = (nowSwing = false);
			deadNo = (murderNo = (reportNo = (goodRumorNo = (badRumorNo = -1))));
			goodRumorPower = (badRumorPower = 0);
			magicLevel = 1f;
			mp = 10f;
			pointTimer = (ballonTalkTimer = (talkTimer = (mesTimer = (kissTimer = (ztimer = (timer6 = (timer4 = 0f)))))));
			timer3 = 5f;
			// Integer Random.Range excludes its maximum, so timer2 starts between 10 and 29. Types
			// 1 to 5 triple it to 30 to 87, and any no of 3 or less sets it to 0.
			timer2 = Random.Range (10, 30);
			if (type >= 1 && type <= 5) {
				timer2 *= 3f;
			}
			if (no <= 3) {
				timer2 = 0f;
			}
			timer = 0f;
			// The float overload of Random.Range includes both ends, so timerFast falls between 0
			// and 0.4.
			timerFast = Random.Range (0f, 0.4f);
			skipFlag = true;
			toilet03 = GameObject.Find ("School/Toilet/Toilet03");
			speechFlag = false;
			routine = null;
			showTalkText (string.Empty);
			drink = GameObject.Find ("/SCHOOL_ALL/RESTAURANT/cold");
			drink2 = GameObject.Find ("/SCHOOL_ALL/RESTAURANT/cold2");
			drink3 = GameObject.Find ("/SCHOOL_ALL/RESTAURANT/cold3");
			drink4 = GameObject.Find ("/Beach/cold");
			shop = GameObject.Find ("/School/shop2");
			shakeCount = 0;
			stackPoint = 0;
			// stateStack has room for 80 entries, and stackPoint starts at its first slot.
			stateStack = new stateInfo[80];
			personalSpace ();
			// Types 40, 41 and 45 start in state 0. Type 47 starts in 35, or 55 when no is 68.
			// Type 54 starts in 36, and other types of 50 or more start in 22; both zombie cases
			// set the Zombie animator bool. Any other type keeps its current state and does not
			// call newGoal here.
			if (type == 40) {
				state = 0;
				newGoal ();
			} else if (type == 41) {
				state = 0;
				newGoal ();
			} else if (type == 47) {
				if (no == 68) {
					state = 55;
				} else {
					state = 35;
				}
				newGoal ();
			} else if (type == 45) {
				state = 0;
				newGoal ();
			} else if (type == 54) {
				if ((bool)anim) {
					anim.SetBool ("Zombie", true);
				}
				state = 36;
				newGoal ();
			} else if (type >= 50) {
				if ((bool)anim) {
					anim.SetBool ("Zombie", true);
				}
				state = 22;
				newGoal ();
			}
			holdItem = (holdItem2 = null);
			// A character already dead has its coroutines stopped and its Animator, NavMeshAgent
			// and CharacterController disabled. This undoes the cc.enabled set earlier for no 2.
			if (isDead) {
				StopAllCoroutines ();
				if ((bool)anim) {
					anim.enabled = false;
				}
				if ((bool)agent) {
					agent.enabled = false;
				}
				if ((bool)cc) {
					cc.enabled = false;
				}
			}
		}
	}
}
