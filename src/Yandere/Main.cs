/*
 * Sets up the Main MonoBehaviour's scene state and copies data between pairs of records. Awake
 * picks platform and language flags, loads environment and mission data through SaveData, caches
 * scene objects and prefabs, sizes per-run arrays and spawns three characters. gameInit writes
 * into arrays that Awake creates (FreeSeats, sittingSeat, freeSeat), so it must run after Awake;
 * it binds seats, waypoints, toilets, cafe objects, lights and classroom clock hands. userCopy and
 * userCopy2 copy values from p2 into p1 and from p2b into p1b, and caniOS applies play-count and
 * unlock-count limits on iOS only.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Yandere
{

	public partial class Main : MonoBehaviour {

		/// <summary>
		/// Scalar fields are assigned directly, while each array is copied element by element over
		/// the indices both arrays share, so p1's arrays keep their own lengths and any extra
		/// entries keep their old values; for example, with p2.money of length 5 and p1.money of
		/// length 3, only indices 0 to 2 are copied.
		/// </summary>
		private void userCopy()
		{
			p1.day						= p2.day;
			p1.ZombieSpawn				= p2.ZombieSpawn;
			p1.noZombie					= p2.noZombie;
			for (int i = 0; i < p2.reputation.Length; i++)
			{
				// reputation is also cut off at index 4900, so at most 4900 entries are copied
				// even when both arrays are longer.
				if (i < 4900 && i < p1.reputation.Length)
				{
			        p1.reputation[i]		= p2.reputation[i];
				}
			}
			for (int i = 0; i < p2.isDead.Length; i++)
			{
				if (i < p1.isDead.Length)
				{
					p1.isDead[i] 			= p2.isDead[i];
				}
			}
			for (int i = 0; i < p2.isExit.Length; i++)
			{
				if (i < p1.isExit.Length)
				{
			        p1.isExit[i] 			= p2.isExit[i];
				}
			}
			for (int i = 0; i < p2.money.Length; i++)
			{
				if (i < p1.money.Length)
				{
			        p1.money[i]				= p2.money[i];
				}
			}
			for (int i = 0; i < p2.inteli.Length; i++)
			{
				if (i < p1.inteli.Length)
				{
			        p1.inteli[i]			= p2.inteli[i];
				}
			}
			for (int i = 0; i < p2.lover.Length; i++)
			{
				if (i < p1.lover.Length)
				{
			        p1.lover[i]				= p2.lover[i];
				}
			}
			p1.sex						= p2.sex;
			p1.model					= p2.model;
			p1.cosNo					= p2.cosNo;
			p1.hairNo					= p2.hairNo;
			p1.hairColor				= p2.hairColor;
			p1.megane					= p2.megane;
			p1.eyeColor					= p2.eyeColor;
			p1.rev						= p2.rev;
			p1.clubNo					= p2.clubNo;
		}

		private void userCopy2()
		{
			// The two objects and their hatNo lengths are logged before copying. Unlike userCopy,
			// the loops run over the destination's length and skip indices that the source lacks.
			Debug.Log(p1b);
			Debug.Log(p2b);
			Debug.Log(p1b.hatNo.Length);
			Debug.Log(p2b.hatNo.Length);
			for (int i = 0; i < p1b.hatNo.Length; i++)
			{
				if (i < p2b.hatNo.Length)
				{
					p1b.hatNo[i] = p2b.hatNo[i];
				}
			}
			for (int i = 0; i < p1b.nekoMimi.Length; i++)
			{
				if (i < p2b.nekoMimi.Length)
				{
					p1b.nekoMimi[i] = p2b.nekoMimi[i];
				}
			}
		}

		/// <summary>
		/// Returns true on any non-iOS platform. On iOS, both env1.playCount must be at least 8 and
		/// unLockCount at least 2; for example, playCount 10 with unLockCount 1 gives false.
		/// </summary>
		public bool caniOS()
		{
				if (!iOS)
				{
					return true;
				}
				if (iOS && env1.playCount < 8)
				{
					return false;
				}
				if (iOS && unLockCount < 2)
				{
					return false;
				}
				return true;
		}

		void Awake()
		{
			loadComplete = false;
			loadComplete2 = false;
			loadComplete3 = false;
			loadGameMode = 0;

			iOS = false;
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				iOS = true;
			}
			canvas = GameObject.Find("/Canvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

			shadow = GameObject.Find("shadow");

			// Japanese maps to 1, Spanish to 2 and every other language to 0. English stays true
			// for Spanish, so Spanish takes the setupEnglish branch below, and only Lang 1 reaches
			// setupJapanese.
			Lang = 0;
			if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				Lang = 1;
			}
			if (Application.systemLanguage == SystemLanguage.Spanish)
			{
				Lang = 2;
			}
			if (Lang == 0)
			{
				English = true;
				Spanish = false;
			}
			if (Lang == 1)
			{
				English = false;
				Spanish = false;
			}
			if (Lang == 2)
			{
				English = true;
				Spanish = true;
			}
			isAdOK = true;

			env1 = new envData();
			// The saved record is read under the key "env1", with a fresh envData as the default
			// when nothing is stored; every value read from env1 below comes after envCopy.
			env2 = SaveData.GetClass("env1", new envData());
			envCopy();

			System.DateTime Jan1st1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			long js = (long)(System.DateTime.Now - Jan1st1970).TotalSeconds;

			// kujiTimer2 is stamped with the current seconds since 1970 only while it is still
			// zero, so an existing value is never overwritten here.
			if (env1.kujiTimer2 == 0)
			{
				env1.kujiTimer2 = js;
			}

			print("unique=" + env1.uniqueStr);
			axis = env1.axis;
			BloodOk = env1.BloodOK;
			ZombieSpawn = env1.ZombieSpawn;
			uuid = env1.uuid;

			// The count is raised once per Awake, so the value caniOS checks includes the current
			// run.
			env1.playCount++;

			if (GameObject.Find("/Main2"))
			{
				main2 = GameObject.Find("/Main2").GetComponent<Main2>();
			}

			appTime = 3600;

			isZombie = false;

			netGhost			= new GameObject[15];
			netGhostName		= new TextMesh[15];
			netGhostName2		= new TextMesh[15];
			netGhostIsItemHave = new int[15];

			mobiles = new int[10];
			// Every slot starts at -1 instead of the default 0.
			for (int i = 0; i < mobiles.Length; i++)
			{
				mobiles[i] = -1;
			}

			bloodEffect = (GameObject)Resources.Load("Eff_Blood_1");

			sball = GameObject.Find("/item/sball");
			this.baseBall = GameObject.Find ("/baseball_stadium01/baseball");

			pf2 = (GameObject) Resources.Load("Yandere/f02_h_tomoka");
			pf2m = (GameObject) Resources.Load("Yandere/m01_h_satosi");
			pf2s = (GameObject) Resources.Load("Yandere/f05_h_satomi");
			pf4 = (GameObject) Resources.Load("Yandere/m01_h");
			pf5 = (GameObject) Resources.Load("Yandere/f02_h");
			pf6 = (GameObject) Resources.Load("Yandere/sakura");
			pf7 = (GameObject) Resources.Load("Yandere/naoko");

			Spawn				= GameObject.Find("/WayPoint/Spawn");
			Spawn2				= GameObject.Find("/WayPoint/Spawn2");

			SpawnZ				= GameObject.Find("/WayPoint/SpawnZ");
			SpawnZ2				= GameObject.Find("/WayPoint/SpawnZ2");
			SpawnZ3				= GameObject.Find("/WayPoint/SpawnZ3");
			spawnZ3flag			= false;

			timeLine = new string[maxPlayer, 20];
			timeLineIndex = new int[maxPlayer];

			loadMultiLang();

			subCamera = Camera.main.transform.Find("Camera").gameObject;
			subCamera.SetActive(false);

			unknown = false;
			paintTimer = 0;

			isGunUse = false;
			isDebug = false;
			isTopMenu = true;
			pause = false;
			// These panels are switched on so that GameObject.Find, which skips inactive objects,
			// can reach children such as the Talk texts, the game panel, the phone content and the
			// setup fields. Talk is switched off again once its three references are cached.
			SetActive(canvas, "TopMenu", true);
			SetActive(canvas, "SetupMenu", true);
			SetActive(canvas, "Move", true);
			SetActive(canvas, "Game", true);
			SetActive(canvas, "Mission", true);
			SetActive(canvas, "Kakunin", true);
			SetActive(canvas, "SmartPhone", true);
			SetActive(canvas, "Chat", true);
			SetActive(canvas, "Ghost", true);
			SetActive(canvas, "Kuji", true);
			SetActive(canvas, "LOADING", false);
			SetActive(canvas, "Talk", true);
			talkWindow = GameObject.Find("/Canvas/Talk");
			talkInfoWindow = GameObject.Find("/Canvas/Talk/Text2").GetComponent<Text>();
			talkInfo2Window = GameObject.Find("/Canvas/Talk/Text3").GetComponent<Text>();
			SetActive(canvas, "Talk", false);

			PanelImage = GameObject.Find("/Canvas/Game/Panel").GetComponent<Image>();

			MiniGameMode=0;

			zomHead = (GameObject)Resources.Load("Yandere/ZomOyaji_head");

			MobileView = GameObject.Find("/Canvas/SmartPhone/ScrollView/Content");
			PlayerNameField = GameObject.Find("/Canvas/SetupMenu/UserName");
			LoverNameField = GameObject.Find("/Canvas/SetupMenu/LoverName");

			GreenTimerText = GameObject.Find("/Canvas/Game/Timer").GetComponent<Text>();
			GreenTimerText.text = "";

			mission = new List<GameObject>();
			mis1 = SaveData.GetClass("mis1", new missionData());
			loadMission();
			if (!English)
			{
				setupJapanese();
			}
			else
			{
				setupEnglish();
			}

			sun = GameObject.Find("Directional light").GetComponent<Light>();
			isGameOver = false;

			audioSource = Camera.main.GetComponents<AudioSource>()[0];
			audioSource2 = Camera.main.GetComponents<AudioSource>()[1];

			hensu = new Hashtable();

			ch = new List<GameObject>();
			chcc = new List<Character>();
			home = new List<GameObject>();
			chIndex = 0;

			bodyParts = new List<GameObject>();
			studentChair = new List<GameObject>();

			//Yandere(固定)
			UnityEngine.Random.seed = (int)(Time.time % 100);
			// chcc was emptied just above, so reading chcc[2] relies on these three spawn calls
			// adding entries; index 2 is the third one spawned.
			spawn(0);
			spawn(0);
			spawn(0);
			chcc[2].fname = 23;
			chcc[2].lname = 103;

			// These three arrays have 37 slots, which matches the Chair (0) to Chair (36) lookups
			// in gameInit. sittingSeat is indexed by the same loop counter, so it must be at least
			// as long as FreeSeats.
			freeSeat = new GameObject[37];
			FreeSeats = new int[37];
			sittingSeat = new int[37];

			startStudy = new bool[6];

			fpsText = GameObject.Find("/Canvas/FPS").GetComponent<Text>();
			frameCount = 0;
			nextTime = Time.realtimeSinceStartup + 0.5f;


			state = -1;
			day = 0;
			datetime = 25200;
			timeSchedule = 0;

			shopperNo = -1;
			shopperNo2 = -1;

			nurseNo = -1;

			leaders = new int[10];

			humanKillerCount = 0;
			teacherKillCount = 0;

			safeTimer = 0.0f;

			isSniper = false;

			UImode = 0;
			inBatterBox = false;
			inPrecra = false;
			onSwing = false;
			onSwing2 = false;

			Debug.Log("main awake finished");
		}

		//ゲーム終了
		void OnApplicationQuit()
		{
		}

		//gameにした時の初期化
		private void gameInit()
		{
			trumpGame = GetComponent<trump>();

			SmartPhoneFrame = GameObject.Find("/Canvas/Game/SmartPhone").GetComponent<Image>();
			SmartPhoneFrame.enabled = false;
			ScopeFrame = GameObject.Find("/Canvas/Game/Scope").GetComponent<Image>();
			ScopeFrame.enabled = false;

			//freeSeat.
			int i = 0;
			// Both seat arrays are reset to -1 on every call, and each slot is paired with the
			// chair whose name ends in the same index.
			for (; i < FreeSeats.Length; i++)
			{
				FreeSeats[i] = sittingSeat[i] = -1;
				freeSeat[i] = GameObject.Find("/School/FreeSeat/Chair (" + i + ")");
			}

			//WayPoint
			waypoint = new GameObject[15];
			for (i = 0; i < waypoint.Length; i++)
			{
				waypoint[i] = GameObject.Find("/Waypoint/ (" + i + ")");
			}

			//トイレ
			Toilet01 = -1;
			Toilet02 = -1;
			Toilet01Pos = GameObject.Find("/School/Toilet/Toilet01");
			Toilet02Pos = GameObject.Find("/School/Toilet/Toilet02");

			CafeChair = GameObject.FindGameObjectsWithTag("CafeChair");
			CafeFood = GameObject.FindGameObjectsWithTag("CafeFood");
			CafeFood2 = GameObject.FindGameObjectsWithTag("CafeFood3");

			lights = GameObject.FindGameObjectsWithTag("LIGHT");
			LightFlag = true;
			// LightFlag is set to true just before LightOff runs, so LightOff always starts from
			// that state.
			LightOff();

			ClockLong2 = new GameObject[6];
			ClockShort2 = new GameObject[6];
			{
				// Only the hands under clock01 objects inside CLASSROOM2 children of /CLASSROOMS
				// are collected. Long and short hands keep separate counters because they fill
				// separate arrays. Each array holds six entries, so a seventh match of either name
				// would throw IndexOutOfRangeException.
				int i1 = 0;
				int j1 = 0;
				foreach (Transform childTransform in (GameObject.Find("/CLASSROOMS").transform))
				{
					if (childTransform.name == "CLASSROOM2")
					{
						foreach (Transform childTransform2 in (childTransform))
						{
							if (childTransform2.name == "clock01")
							{
								foreach (Transform childTransform3 in (childTransform2))
								{
									if (childTransform3.name == "long")
									{
										ClockLong2[i1++] = childTransform3.gameObject;
									}
									if (childTransform3.name == "short")
									{
										ClockShort2[j1++] = childTransform3.gameObject;
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
