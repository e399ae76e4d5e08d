/*
 * Holds per-character state for the Yandere scene and the setup that connects a character's scene
 * objects to that state. The constructor fills fixed lookup tables: food names, two relationship
 * rank ladders, several parallel sets of praise and insult replies, lesson lines and club names.
 * setupNPC2 does not work on this instance alone. It reads and writes the Character at
 * Main.chcc[no2] and searches the hierarchy under Main.ch[no2], so both arrays must hold an entry
 * at no2. Each lookup there fills a field only while it is null, so the method can be called
 * repeatedly and later calls mostly just re-enable renderers.
 */
namespace Yandere
{
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.AI;
    using UnityEngine.EventSystems;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public partial class Character : MonoBehaviour
    {
        public Transform gunTarget;
        private float ReputationTransRate = 0.2f;
        private float cameraRotateSpeed = 90f;
        public GameObject mecanim;
        public GameObject ob1;
        public GameObject ob2;
        public int type;
        public int no;
        public int sex;
        public int model;
        public int fname;
        public int lname;
        public int character;
        public int clubNo;
        public int taikuNo;
        public GameObject kasa;
        public float[] reputation;
        public float emotion;
        public GameObject goal;
        public Vector3 goalPos;
        public int goalNo;
        public int zomMaster;
        public bool isGoal;
        public bool isGoal2;
        public Vector3 NextPos;
        /// <summary>
        /// state starts at -1 rather than the int default of 0, so a new character holds a value
        /// distinct from index 0 until it is assigned.
        /// </summary>
        public int state = -1;
        public bool isRendere;
        public bool isDead;
        public bool isExit;
        public bool isSurprise;
        public int isBarabara;
        public int captureReason;
        public int bloody;
        public int money;
        public float power;
        public float hungry;
        public float hp;
        public float hpMax;
        public float urine;
        public float inteli;
        public float mp;
        public float magicLevel;
        public int shoes;
        public float o2;
        public int nekoMimi;
        public GameObject ribbonObj;
        public bool isLongSkirt;
        public int headphone;
        public int kickCombo;
        public bool isKuji;
        public int kujiNo;
        public bool isCommunicate;
        public bool isConfess;
        public bool isWantAny;
        public int wantAny;
        public int talkingNo;
        public int informationNo;
        public int lastCommunicateNo;
        public bool nowMurder;
        public bool nowSwing;
        public int deadNo;
        public int murderNo;
        public int reportNo;
        public int targetNo;
        public int goodRumorNo;
        public int goodRumorPower;
        public int badRumorNo;
        public int badRumorPower;
        private GameObject[] mobiles;
        /// <summary>
        /// Both held-item slots start at -1. So do isStraddle, pickupItem, lover, ridingLover and
        /// the four *MaxNo fields, while the other int fields start at 0.
        /// </summary>
        public int isItemHave = -1;
        public int isItemHave2 = -1;
        public int preNo;
        public bool isMobile;
        public int isStraddle = -1;
        public bool isSki;
        public int mobileNo;
        public int weaponNo;
        public float timer;
        public float timer2;
        public float timer3;
        public float timer4;
        public float ztimer;
        public float timer5;
        public float timer6;
        public float kissTimer;
        public float mesTimer;
        public float ballonTalkTimer;
        public float talkTimer;
        public float sleepTimer;
        public float pointTimer;
        public int lover = -1;
        public int ridingLover = -1;
        public int LoveMaxNo = -1;
        public int HateMaxNo = -1;
        public int LovedMaxNo = -1;
        public int HatedMaxNo = -1;
        public float LoveMax;
        public float HateMax;
        public float LovedMax;
        public float HatedMax;
        public float TotalEval;
        public float AVGEval;
        public NavMeshAgent agent;
        public int index;
        public int length;
        public bool sleep;
        public bool freeze;
        public bool wait;
        public Animator anim;
        public Rigidbody rb;
        public Rigidbody skiRb;
        public int hairNo;
        public int hairUndoNo;
        public bool rev;
        public int hairColor;
        public int eyeColor;
        public int megane;
        public float height;
        public int cosNo;
        public int hatNo;
        public bool isIced;
        public bool isRocked;
        public bool isNoRagDoll;
        public bool isRagDoll;
        public SkinnedMeshRenderer skinRender;
        public SkinnedMeshRenderer NaokoSkin;
        public bool inWater;
        public bool isSwim;
        public bool inPool;
        public bool inMensToilet;
        public bool inWomensToilet;
        public bool inDressingArea;
        public bool inBasement;
        private int sitType;
        public bool isCrouch;
        public bool isSitdown;
        public bool isSleep;
        public bool isBath;
        public float speed;
        public float upspeed;
        public GameObject playerHead;
        public GameObject playerTorso;
        public GameObject playerHipmaster;
        public GameObject playerRightHand;
        public GameObject playerLeftHand;
        public GameObject playerNeck;
        public GameObject eyebrow_right;
        public GameObject eyebrow_left;
        public Transform RIK;
        public Transform LIK;
        public bool isJump;
        public bool isJump2;
        public bool isGround;
        public AudioSource audioSource;
        public MeshRenderer armBand;
        public string cafeOrder;
        public int cafeState;
        public int cafeTargeted;
        public int cafeType;
        public TrailRenderer skiTrail;
        public int isDrag;
        public int isDrag2;
        public string dragPart;
        public int isDakko;
        public NavMeshPath path;
        public GameObject Baloon;
        private TextMesh fukidasi;
        private bool isEmotioneMarkMoving;
        public bool isHeartMoving;
        public GameObject Fukidasi;
        public SpriteRenderer FukidasiImage;
        private Transform SmileTransform;
        private SpriteRenderer SmileImage;
        private Transform NamidaTransform;
        private SpriteRenderer NamidaImage;
        private Transform WarnTransform;
        private SpriteRenderer WarnImage;
        public TextMesh StatusText;
        public TextMesh StatusTextOutline;
        private Image crosshair;
        private Image crosshair2;
        private float ax;
        private float ay;
        private float ax2;
        private float ay2;
        private Vector3 input = Vector3.zero;
        private Main main;
        private Main2 main2;
        private GameObject ps;
        private GameObject ps2;
        private GameObject ps3;
        public int lookTarget;
        public float lookWeight;
        public int lookCount;
        public int lookTarget2;
        private Text ActionText;
        private Text ActionText1;
        private Text ActionText2;
        private Text ActionStatic;
        private Text Text;
        private Text StatusText2;
        private bool speechFlag;
        private Text gameMessage;
        public bool messageWindow;
        private bool informationWindow;
        private bool setupWindow;
        private bool lockerWindow;
        private bool itemWindow;
        private bool LookTargetBackFlag;
        private Vector3 bias;
        private Vector3 goalBias;
        private RaycastHit hit;
        private int playerNo = 2;
        // バイク
        public GameObject Mobile;
        public CharacterController MobileCC;
        private Rigidbody MobileRb;
        private int emotionFace;
        private float bikeAngle;
        private GameObject BikePedal;
        private GameObject BikeHandle;
        private GameObject BikeZenrin;
        private GameObject BikeKourin;
        public GameObject BikeRightGrip;
        public GameObject BikeLeftGrip;
        private GameObject BikeRightFoot;
        private GameObject BikeLeftFoot;
        private GameObject gravity;
        private GameObject BikeLookAt;
        private GameObject CarZenrinL;
        private GameObject CarZenrinR;
        private GameObject CarKourinL;
        private GameObject CarKourinR;
        private IEnumerator mabatakiRoutine;
        private IEnumerator routine;
        private Image PanelImage;
        private bool newGoalTanomu;
        /// <summary>
        /// The five exist flags start true, so a new character begins with head, both arms and both
        /// legs present.
        /// </summary>
        private bool existHead = true;
        private bool existRightArm = true;
        private bool existLeftArm = true;
        private bool existRightLeg = true;
        private bool existLeftLeg = true;
        private int RagDollIndex;
        public MeshRenderer myHair;
        public SkinnedMeshRenderer myHair2;
        public SkinnedMeshRenderer myHair3;
        public GameObject myHairObj;
        public MeshRenderer myMegane;
        private GameObject toilet03;
        private GameObject mirrorCamera;
        public int useLOD;
        public float timerFast;
        private float timerFast2;
        private Camera mainCamera;
        // TPS
        private Transform cameraTransform;
        private RectTransform BaloonRectTransform;
        private int lookableNearestNo;
        private Vector3 transformForward;
        private AnimatorStateInfo _stateInfo;
        private AnimatorTransitionInfo _transitionInfo;
        public float distCamera;
        private bool skipFlag = true;
        private string preStatus;
        private string preAction;
        private string preAction1;
        private string preAction2;
        private string preActionStatic;
        public int shakeCount;
        private Vector3 prePos;
        private bool isCollide;
        private Vector3 prePosition;
        public bool isNoNavMesh;
        private GameObject drink;
        private GameObject drink2;
        private GameObject drink3;
        private GameObject drink4;
        private GameObject shop;
        private GameObject myLocker;
        private GameObject nurse;
        private GameObject nurse2;
        private GameObject nurse3;
        private GameObject nurse4;
        private GameObject fastFoodTray;
        private tray myTray;
        public int mySadohNo;
        public CharacterController cc;
        private LineRenderer LR;
        public int stackPoint;
        private stateInfo[] stateStack;
        private ParticleSystem heart;
        public Transform gunfire;
        public int reload;
        public int magazine;
        public int reload2;
        public int magazine2;
        public bool magicFlag;
        public float dropPositionY;
        public int pickupItem = -1;
        public GameObject pickupItemObj;
        public Medicine pickupMed;
        public chair pickupChair;
        public buy pickupBuy;
        public chair lastSittingChair;
        public GameObject myDesk;
        public GameObject myChair;
        public GameObject triggerItemObj;
        public suna sunaObj;
        public bool isBus;
        public string busName;
        public GameObject holdItem;
        public GameObject holdItem2;
        public Syringe syr;
        public GameObject tempItem;
        private GameObject ball;
        private GameObject ball2;
        private GameObject ball3;
        private GameObject home;
        private GameObject spawnp;
        private GameObject dress;
        private GameObject way3;
        private GameObject principalDesk;
        public int HandShakeNo;
        public Vector3 RightHandPos;
        public Vector3 LeftHandPos;
        public bool isArmBand;
        public int zombieKillCount;
        private bool isSakamichi;
        private bool isHandShake;
        public int targetedTeacher;
        public GameObject myBag;
        private bool isStateEat;
        public bool firstAttack;
        public int jankenCombo;
        private int NPCfireTarget;
        private string preTalkText;
        private float ragDrag = 1f;
        private string[] foods;
        private string[] rank;
        private string[] rank2;
        public string[] good;
        public string[] bad;
        public string[] good2;
        public string[] bad2;
        public string[] kan_good;
        private string[] kan_bad;
        public string[] kan_good2;
        public string[] kan_bad2;
        public string[] goodE;
        public string[] badE;
        public string[] good2E;
        public string[] bad2E;
        public string[] b_good;
        public string[] b_bad;
        public string[] b_good2;
        public string[] b_bad2;
        private string[] teach;
        private string[] teachJ;
        public string[] clubNameJ;
        public string[] clubNameE;
        /// <summary>
        /// mInstance is static, so one value is shared by every Character rather than one per
        /// character.
        /// </summary>
        public static Character mInstance;

        /// <summary>
        /// The constructor runs when Unity creates the component, before Awake or Start. It gives
        /// each Character its own table arrays, which no other instance shares.
        /// </summary>
        public Character()
        {
            // Some foods appear twice with different capitalisation, such as "Cake" and "cake" or
            // "IceCream" and "icecream". These are distinct entries, so an exact string match
            // against this table treats them as different names.
            this.foods = new string[] { "Cola", "water_bottle", "Cake", "Donuts", "Hambuger", "HamEgg", "IceCream", "Milk", "Waffle", "conserv", "fish", "Cauldron", "Pumpkin", "medicine", "Tuna", "Shark", "Onigiri", "Cheese", "Fries", "Tempura", "Watermelon", "Orca", "Dolphin", "Turtle", "ZomOyaji_head", "choco", "acorn", "apple", "banana", "cake", "candy", "carrot", "cherry", "egg", "galic", "grape", "ham", "hambuger", "icecream", "kiwi", "lemon", "mushroom", "onion", "orange", "pea", "pizza", "pumpkin", "tomato", "waffle", "watermelon", "yam", "yogult", "burger", "cheese_burger", "double_burger", "double_cheese_burger", "fish_burger", "Beer" };
            // rank has four entries and rank2 has eight, so an index into them must stay within 0
            // to 3 and 0 to 7 respectively.
            this.rank = new string[] { "究極の恋人", "最愛の恋人", "恋人", "気になる相手" };
            this.rank2 = new string[] { "大親友", "親友", "友だち", "知り合い", "苦手", "嫌い", "かなり嫌い", "天敵" };
            // good, bad, good2 and bad2 hold 5, 6, 10 and 12 replies. The kan_, E-suffixed and b_
            // sets below repeat these counts exactly, so an index that is valid for one set is
            // valid for the matching array in every other set.
            this.good = new string[] { "またまたあ", "ほんとにい？", "うれしい", "もっと言って", "ありがとう" };
            this.bad = new string[] { "ひどい", "まじで言ってる？", "なにそれ？", "うざ", "きも", "いいかげんにして" };
            this.good2 = new string[] { "かわいいね", "かわいい髪型ね", "やせた？", "君かわいいね", "美人", "素敵ね", "きれい", "好き", "・・・好き", "頭良いね" };
            this.bad2 = new string[] { "ブス", "きもい", "ださ", "大飯ぐらい", "あっち行ってよ", "うざ", "寝ぐせついてるよ", "きらい", "バカ", "あほ", "ばーか", "ださださじゃん" };
            // kan_bad is private while the other three kan_ arrays are public, so only code inside
            // Character can read it.
            this.kan_good = new string[] { "またまたあ", "ほんとにい？", "うれしい", "もっと言って", "ありがとう" };
            this.kan_bad = new string[] { "ひど", "うそやん？", "なんなんそれ？", "うざ", "きも", "ええかげんにしぃ" };
            this.kan_good2 = new string[] { "かわいいやん", "かわいい髪型やん", "やせたんちゃう？", "あんたかわいいやん", "美人やん", "素敵やん", "きれいやん", "好きやわ", "・・・好きやわ", "頭良いやん" };
            this.kan_bad2 = new string[] { "ぶさいく", "きもい", "ださ", "食いすぎやで", "あっち行ってーや", "うざ", "寝ぐせついとんちゃう？", "きらいやわ", "あほや", "あほ", "あーほ", "ださださじゃん" };
            // These four arrays hold Chinese text. An embedded \n is a line break inside the reply
            // string itself.
            this.goodE = new string[] { "没有这种事.", "真的吗?\n谢谢", "我很开心.", "多说.", "谢谢." };
            this.badE = new string[] { "可怕的.", "你是认真的吗?", "那是什么?", "讨厌的.", "令人厌恶的.", "够了." };
            this.good2E = new string[] { "你看起来很可爱", "你的发型\n很可爱.", "你看起来更瘦", "你太可爱了", "你看起来很美", "你很可爱", "你今天\n看起来不错", "我喜欢你", "...我爱你", "你很聪明" };
            this.bad2E = new string[] { "你很丑", "令人厌恶的", "这是不合理的.", "你变大了.", "离开", "真烦人", "你的床上掉的有头发", "我恨你", "你是傻瓜", "你是蠢货", "你是白痴", "不切实际的" };
            this.b_good = new string[] { "またまた", "ほんとに？", "うれしいな", "もっと言ってよ", "ありがとう" };
            this.b_bad = new string[] { "ひでえ", "まじで言ってる？", "なにそれ？", "うざ", "きも", "いいかげんにしろ" };
            this.b_good2 = new string[] { "かわいいね", "かわいい髪型だね", "やせた？", "君かわいいね", "美人", "素敵だね", "きれいだよ", "好きだよ", "・・・好きだ", "頭良いね" };
            this.b_bad2 = new string[] { "ブス", "きもい", "ださ", "大飯ぐらい", "あっち行けよ", "うざ", "寝ぐせついてるぜ", "きらいだ", "バカ", "あほ", "ばーか", "ださださじゃん" };
            // teach and teachJ are parallel six-entry tables. The first three formula strings are
            // identical, and the last three are the same lessons in Chinese and Japanese, so one
            // index selects the same lesson in either table.
            this.teach = new string[] { "E=mc^2", "F=ma", "f'=3x^2+x", "营养在\n小肠中\n被吸收", "抗生素\n对病毒无效", "爱迪生出生于\n1847年 " };
            this.teachJ = new string[] { "E=mc^2", "F=ma", "f'=3x^2+x", "栄養は小腸で\n吸収される", "抗生物質は\nウイルスには\n効かない", "エジソンは\n1847年に\n生まれた" };
            // clubNameJ and clubNameE both have ten entries with a blank at index 0, so the nine
            // named clubs sit at indices 1 to 9 in the same order in both. The club numbers tested
            // for armbands in setupNPC2 (100, 101, 102, 110) lie outside this range.
            this.clubNameJ = new string[] { string.Empty, "テニス", "水泳", "ゲーム", "空手", "バスケ", "園芸", "音楽", "調理", "サッカー" };
            this.clubNameE = new string[] { string.Empty, "网球", "游泳", "游戏", "空手道", "篮子", "园艺", "音乐", "烹饪", "足球" };
        }

        /// <summary>
        /// Prepares the character at slot no2. It first re-enables its myHair, myHair2, myHair3,
        /// myMegane, Baloon and armBand, then caches its mecanim, anim, bones, skinRender, overhead
        /// UI parts and a new armband on the first call that finds them. Results land in fields of
        /// Main.chcc[no2]. Because that object is also a Character, its private fields such as
        /// SmileImage can be written from here.
        /// </summary>
        public void setupNPC2(int no2, bool flag)
        {
            // At useLOD 3 or higher the method returns before anything else. Such a character
            // keeps any disabled renderers and gets none of the lookups below, while at 0, 1 or 2
            // the whole method runs.
            if (Main.chcc[no2].useLOD >= 3)
            {
                return;
            }
            // Each re-enable step is skipped when the part is missing and writes only when the
            // part is currently off, so calling this on an already visible character changes
            // nothing in these steps.
            if ((Main.chcc[no2].myHair != null) && !Main.chcc[no2].myHair.enabled)
            {
                Main.chcc[no2].myHair.enabled = true;
            }
            if ((Main.chcc[no2].myHair2 != null) && !Main.chcc[no2].myHair2.enabled)
            {
                Main.chcc[no2].myHair2.enabled = true;
            }
            if ((Main.chcc[no2].myHair3 != null) && !Main.chcc[no2].myHair3.enabled)
            {
                Main.chcc[no2].myHair3.enabled = true;
            }
            if ((Main.chcc[no2].myMegane != null) && !Main.chcc[no2].myMegane.enabled)
            {
                Main.chcc[no2].myMegane.enabled = true;
            }
            // Baloon is activated here, before the characterUI lookup further down. On a call
            // where Baloon starts null, the object found later keeps its current active state
            // until a later call reaches this check.
            if ((Main.chcc[no2].Baloon != null) && !Main.chcc[no2].Baloon.active)
            {
                Main.chcc[no2].Baloon.SetActive(true);
            }
            if ((Main.chcc[no2].armBand != null) && !Main.chcc[no2].armBand.enabled)
            {
                Main.chcc[no2].armBand.enabled = true;
            }
            // Types 50, 0x31 and 0x38 use the rig with "joint_" bone names. This branch is chosen
            // from the type of character no2, as are the fallbacks inside.
            if (((Main.chcc[no2].type == 50) || (Main.chcc[no2].type == 0x31)) || (Main.chcc[no2].type == 0x38))
            {
                // This block runs only while playerTorso is unset and joint_Torso exists. One pass
                // stores that joint_Torso object in playerTorso, so later calls skip the block
                // even if other fields in it are still null.
                if ((Main.chcc[no2].playerTorso == null) && (FindDeep(Main.ch[no2], "joint_Torso") != null))
                {
                    // anim is read from mecanim before the mecanim search below. On the pass where
                    // mecanim is still null, anim therefore stays null; it is filled here only if
                    // mecanim was already set.
                    if ((Main.chcc[no2].anim == null) && (Main.chcc[no2].mecanim != null))
                    {
                        Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
                    }
                    // For type 50 the search tries ZomOyaji_noRag, ZomOyaji_rag, ZomOyaji_nohead
                    // and zomOyaji in that order and keeps the first hit, because each step runs
                    // only while mecanim is still null. Types 49 and 56 skip all four.
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].type == 50))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_noRag");
                    }
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].type == 50))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_rag");
                    }
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].type == 50))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_nohead");
                    }
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].type == 50))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "zomOyaji");
                    }
                    // Any type reaching here with mecanim still null falls back to Reimu_rag, then
                    // Reimu_norag. Example: a type 49 character with no mecanim skips the four
                    // type-50 names and takes Reimu_rag if it exists, otherwise Reimu_norag.
                    if (Main.chcc[no2].mecanim == null)
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "Reimu_rag");
                    }
                    if (Main.chcc[no2].mecanim == null)
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "Reimu_norag");
                    }
                    // skinRender is overwritten unconditionally from the U_Char object, unlike the
                    // null-guarded skin lookup in the other rig. The chained GetComponent expects
                    // U_Char to exist under the root.
                    Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "U_Char").GetComponent<SkinnedMeshRenderer>();
                    // This rig's bones carry the joint_ prefix, but both hands are looked up by
                    // the plain names RightHand and LeftHand, the same names the other rig uses.
                    Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "joint_Head");
                    Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "joint_Torso");
                    Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "joint_HipMaster");
                    Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                    Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                    Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "joint_Neck");
                }
            }
            else if (((Main.chcc[no2].type != 0x2d) && (Main.chcc[no2].type != 0x2f)) && (((Main.chcc[no2].type != 0x34) && (Main.chcc[no2].type != 0x35)) && (Main.chcc[no2].type != 0x36)))
            {
                // Types 45, 47, 52, 53 and 54 match neither branch, so they get no mecanim, bone
                // or skin lookup here; every other type outside the first branch uses this
                // Hips-based rig. The gate tests playerHipmaster rather than playerTorso, and the
                // block sets playerHipmaster from Hips, so it too makes at most one full pass.
                if ((Main.chcc[no2].playerHipmaster == null) && (FindDeep(Main.ch[no2], "Hips") != null))
                {
                    if ((Main.chcc[no2].anim == null) && (Main.chcc[no2].mecanim != null))
                    {
                        Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
                    }
                    // Type 48 tries furyo_rag and then furyo_norag. If neither exists it continues
                    // into the sex and model checks below like any other type.
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].type == 0x30))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "furyo_rag");
                    }
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].type == 0x30))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "furyo_norag");
                    }
                    // For sex 0, model 0 picks the f02 pair and model 1 the f05 pair; for sex 1
                    // the m01 pair is used whatever the model. Unlike the Reimu fallback, each
                    // pair tries the noRag object before the rag one. A sex 0 character with a
                    // model other than 0 or 1 finds no mecanim in this chain.
                    if (((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].sex == 0)) && (Main.chcc[no2].model == 0))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f02_h_noRag");
                    }
                    if (((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].sex == 0)) && (Main.chcc[no2].model == 0))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f02_h_rag");
                    }
                    if (((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].sex == 0)) && (Main.chcc[no2].model == 1))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f05_h_noRag");
                    }
                    if (((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].sex == 0)) && (Main.chcc[no2].model == 1))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f05_h_rag");
                    }
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].sex == 1))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "m01_h_noRag");
                    }
                    if ((Main.chcc[no2].mecanim == null) && (Main.chcc[no2].sex == 1))
                    {
                        Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "m01_h_rag");
                    }
                    // Here playerTorso comes from Spine, and all six bone assignments overwrite
                    // whatever the fields held before.
                    Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "Head");
                    Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "Spine");
                    Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "Hips");
                    Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                    Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                    Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
                    // The skin lookup depends only on sex. Every sex 0 character, model 1
                    // included, takes f02_h_Merged, and sex 1 takes m01_schoolwear_000_h. Any
                    // other sex value, or an already set skinRender, leaves it unchanged.
                    if ((Main.chcc[no2].sex == 0) && (Main.chcc[no2].skinRender == null))
                    {
                        Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "f02_h_Merged").GetComponent<SkinnedMeshRenderer>();
                    }
                    if ((Main.chcc[no2].sex == 1) && (Main.chcc[no2].skinRender == null))
                    {
                        Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
                    }
                }
            }
            // This runs for every type after either branch. When no torso bone was found but a hip
            // was, the hip stands in as torso, so playerTorso is non-null whenever playerHipmaster
            // is.
            if ((Main.chcc[no2].playerTorso == null) && (Main.chcc[no2].playerHipmaster != null))
            {
                Main.chcc[no2].playerTorso = Main.chcc[no2].playerHipmaster;
            }
            // Types 50 and 54 get no overhead UI lookups and no armband. Types 45, 47, 52 and 53,
            // which both rig branches skipped, still get them.
            if ((Main.chcc[no2].type != 50) && (Main.chcc[no2].type != 0x36))
            {
                // Each lookup below runs only while its field is null, so no search repeats once a
                // value is cached. Most chain GetComponent or .transform directly off the search
                // result and so expect the named child to exist.
                if (Main.chcc[no2].Baloon == null)
                {
                    Main.chcc[no2].Baloon = FindDeep(Main.ch[no2], "characterUI");
                }
                if (Main.chcc[no2].Fukidasi == null)
                {
                    // Fukidasi is looked up under no2's Baloon. The FukidasiImage below
                    // is found from no2's root instead.
                    Main.chcc[no2].Fukidasi = FindDeep(Main.chcc[no2].Baloon, "FukidasiImage");
                }
                if (Main.chcc[no2].FukidasiImage == null)
                {
                    Main.chcc[no2].FukidasiImage = FindDeep(Main.ch[no2], "FukidasiImage").GetComponent<SpriteRenderer>();
                }
                // SmileImage and SmileTransform, NamidaImage and NamidaTransform, and WarnImage
                // and WarnTransform each search the same name twice: once for the SpriteRenderer
                // and once for the transform.
                if (Main.chcc[no2].SmileImage == null)
                {
                    Main.chcc[no2].SmileImage = FindDeep(Main.ch[no2], "SmileImage").GetComponent<SpriteRenderer>();
                }
                if (Main.chcc[no2].SmileTransform == null)
                {
                    Main.chcc[no2].SmileTransform = FindDeep(Main.ch[no2], "SmileImage").transform;
                }
                if (Main.chcc[no2].NamidaImage == null)
                {
                    Main.chcc[no2].NamidaImage = FindDeep(Main.ch[no2], "NamidaImage").GetComponent<SpriteRenderer>();
                }
                if (Main.chcc[no2].NamidaTransform == null)
                {
                    Main.chcc[no2].NamidaTransform = FindDeep(Main.ch[no2], "NamidaImage").transform;
                }
                if (Main.chcc[no2].WarnImage == null)
                {
                    Main.chcc[no2].WarnImage = FindDeep(Main.ch[no2], "WarnImage").GetComponent<SpriteRenderer>();
                }
                if (Main.chcc[no2].WarnTransform == null)
                {
                    Main.chcc[no2].WarnTransform = FindDeep(Main.ch[no2], "WarnImage").transform;
                }
                // fukidasi, the TextMesh from FukidasiText, is a private field separate from the
                // public Fukidasi GameObject above; the two names differ only in case.
                if (Main.chcc[no2].fukidasi == null)
                {
                    Main.chcc[no2].fukidasi = FindDeep(Main.ch[no2], "FukidasiText").GetComponent<TextMesh>();
                }
                if (Main.chcc[no2].StatusText == null)
                {
                    Main.chcc[no2].StatusText = FindDeep(Main.ch[no2], "StatusText").GetComponent<TextMesh>();
                }
                if (Main.chcc[no2].StatusTextOutline == null)
                {
                    Main.chcc[no2].StatusTextOutline = FindDeep(Main.ch[no2], "StatusTextOutline").GetComponent<TextMesh>();
                }
                if (Main.chcc[no2].heart == null)
                {
                    Main.chcc[no2].heart = FindDeep(Main.ch[no2], "HeartParticle").GetComponent<ParticleSystem>();
                }
                // An armband is built only when isArmBand is set, none is cached yet and a LeftArm
                // object exists. The new band is stored in armBand, so later calls do not create a
                // second one.
                if (((Main.chcc[no2].isArmBand && (Main.chcc[no2].armBand == null)) && (FindDeep(Main.ch[no2], "LeftArm") != null)))
                {
                    Transform parent = FindDeep(Main.ch[no2], "LeftArm").transform;
                    // This four-argument Instantiate places the clone at the world origin under
                    // LeftArm. The local position and rotation set below then override that
                    // placement relative to the arm.
                    GameObject bandObj = UnityEngine.Object.Instantiate((GameObject) Resources.Load("Yandere/ArmBand"), Vector3.zero, Quaternion.identity, parent) as GameObject;
                    // Unity appends "(Clone)" to an instantiated object's name. Stripping it
                    // leaves the same name as the loaded prefab.
                    bandObj.name = bandObj.name.Replace("(Clone)", string.Empty);
                    bandObj.transform.localPosition = new Vector3(-0.08f, -0.008f, 0.003f);
                    bandObj.transform.localRotation = Quaternion.Euler(-85.36f, 194.9f, 73.9f);
                    Main.chcc[no2].armBand = bandObj.GetComponent<MeshRenderer>();
                    Main.chcc[no2].armBand.enabled = true;
                    // The club number picks a material from the armBands array on this instance's
                    // main, not no2's. 100 uses slot 2, 101 and 102 both use slot 3, 110 uses slot
                    // 1, and every other value, 0 included, uses slot 0. Example: clubNo 102 fails
                    // the 100 and 0x65 checks and matches 0x66, getting armBands[3].
                    if (Main.chcc[no2].clubNo == 100)
                    {
                        // sharedMaterial assigns the material asset itself instead of creating a
                        // per-renderer copy as .material would, so all armbands given the same
                        // slot use one material.
                        Main.chcc[no2].armBand.sharedMaterial = this.main.armBands[2];
                    }
                    else if (Main.chcc[no2].clubNo == 0x65)
                    {
                        Main.chcc[no2].armBand.sharedMaterial = this.main.armBands[3];
                    }
                    else if (Main.chcc[no2].clubNo == 0x66)
                    {
                        Main.chcc[no2].armBand.sharedMaterial = this.main.armBands[3];
                    }
                    else if (Main.chcc[no2].clubNo == 110)
                    {
                        Main.chcc[no2].armBand.sharedMaterial = this.main.armBands[1];
                    }
                    else
                    {
                        Main.chcc[no2].armBand.sharedMaterial = this.main.armBands[0];
                    }
                }
            }
        }
    }
}
