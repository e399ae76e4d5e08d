/*
 * Runs a four-seat shedding card game with a 52-card deck, where each play must beat the power of
 * the set on top of the discard pile. initGame seats character 2 and the first three eligible
 * characters within 6 units, builds the card and hand-slot objects, and calls startGame, which
 * lays out the pile, shuffles the deck and stacks it. Update then drives a state machine each
 * frame: dealing (1), choosing the next seat (2), waiting for a move (3), animating a played set
 * to the discard spot (4) and finishing (5), while re-posing the three opponents around the table.
 * Hands live in myCardNo as four 13-slot ranges, with 99 marking an empty slot, and Refresh
 * re-sorts them by CardPower so empties fall to the end, which zanCard, selectCard and daifugouAI
 * rely on. Seat 0 plays by mouse through selectCard plus the public dropCard and passCard, the
 * other seats through daifugouAI, and the pass flags, finCount and the discard count decide when
 * the table is cleared for a free lead.
 */
using UnityEngine;

namespace Yandere
{
    /// <summary>
    /// Holds all table state in parallel arrays indexed either by card number 0..51 (card) or by
    /// hand slot (myCard, myCardNo, myCardSelectedNo); Update does nothing until startGame sets
    /// state to 1.
    /// </summary>
    public class trump : MonoBehaviour
    {
        /// <summary>
        /// Game phase read by Update: 0 idle, 1 dealing, 2 picking the next seat, 3 waiting for
        /// that seat's move, 4 moving the played set to the discard spot, 5 ending.
        /// </summary>
        public int state;
        /// <summary>
        /// Latest message; log pushes the previous one into status2, so the pair reads as a
        /// two-line history.
        /// </summary>
        public string status = string.Empty;
        public string status2 = string.Empty;
        /// <summary>
        /// Scales both the animation rates and the opponents' thinking time; for example the deal
        /// closes deltaTime*2.5*4 of the remaining gap per frame.
        /// </summary>
        float speed = 2.5f;
        /// <summary>
        /// Vertical step when stacking the deck: the card at deck index i sits i*0.01 above the
        /// pile.
        /// </summary>
        float cardAtumi = 0.01f; //カードの厚み
        /// <summary>
        /// no is the hand-slot offset: the deal round while dealing, and the first slot of the set
        /// being played afterwards.
        /// </summary>
        int no, deliverMax = 13;
        float plyaerDistance = 0.9f;//プレイヤーの位置

        /// <summary>
        /// Horizontal gap between seat 0's slots; cardSpacing2 is the narrower gap for the
        /// opponents' slots and for cards laid on the discard spot.
        /// </summary>
        float cardSpacing = 0.1f;
        float cardSpacing2 = 0.07f;
        /// <summary>
        /// Seat whose turn it is, 0..3; seat 0 belongs to member[0] and is the one played with the
        /// mouse.
        /// </summary>
        public int playerNo;
        int playerMax = 4;
        float thinkingTime = 2;
        /// <summary>
        /// Countdown in seconds before an opponent moves in state 3.
        /// </summary>
        float timer;
        Texture2D[] texture_card;
        float myCardHeight;//自分のカードの高さ

        /// <summary>
        /// One object per card number 0..51, created face down at height 1000 under /Main.
        /// </summary>
        GameObject[] card;//カード
        /// <summary>
        /// Scene anchors for the draw pile and the discard spot, repositioned at each startGame.
        /// </summary>
        GameObject suteba, yama;
        /// <summary>
        /// Slot markers, 13 per seat, with seat p using indexes p*13..p*13+12, each parented to
        /// that seat's character.
        /// </summary>
        GameObject[] myCard;

        /// <summary>
        /// Shuffled deck order; dealing takes cards from index yamaTop downward, so index 51 is the
        /// top of the pile.
        /// </summary>
        int[] cardNo;
        /// <summary>
        /// Card number held in each slot; 99 has CardPower 24, so sorting pushes empty slots behind
        /// every real card.
        /// </summary>
        int[] myCardNo;//自分が持っているカードの番号
        /// <summary>
        /// 1 when seat 0 has selected that slot; the flags belong to slot indexes and are not moved
        /// by Sort.
        /// </summary>
        int[] myCardSelectedNo;//自分が選択しているカードの状態
        /// <summary>
        /// Every card played this game, in order; sutebaTop counts them, and the last entry is a
        /// card of the current top set.
        /// </summary>
        int[] dropCardNo;//捨てられるカード
        string[] dropCardName;//捨てられるカードの名前
        string[] playerName;
        /// <summary>
        /// Per seat; cleared for all seats when a play lands after the rest have passed.
        /// </summary>
        bool[] isPass;//パスしたかどうか
        /// <summary>
        /// finCount counts seats that have emptied their hand; dropCount is the size of the last
        /// played set, which a follower must match.
        /// </summary>
        int yamaTop, sutebaTop, dropCount, finCount;
        /// <summary>
        /// Character indexes seated at the table, with member[0] fixed to character 2.
        /// </summary>
        public int[] member;//メンバー
        /// <summary>
        /// Captured from member[0] in initGame; fwd (0.7 units) and right (0.8 units) place the
        /// table and the other three seats.
        /// </summary>
        Vector3 startPos, fwd, right;
        Quaternion startRot;

        public Main main;
        /// <summary>
        /// Allocates all the fixed-size arrays; main stays null when no /Main object exists.
        /// </summary>
        void Start()
        {
            if (GameObject.Find("/Main"))
            {
                main = GameObject.Find("/Main").GetComponent<Main>();
            }
            member = new int[4];
            cardNo = new int[52];
            card = new GameObject[52];
            dropCardNo = new int[52];
            dropCardName = new string[52];
            myCard = new GameObject[52];
            myCardNo = new int[52];
            myCardSelectedNo = new int[52];
            isPass = new bool[4];
        }
        /// <summary>
        /// Called every frame while a game runs, so the three opponents stay kneeling around the
        /// table. Relative to member[0], member[1] sits at fwd-right turned 90°, member[2] at 2*fwd
        /// turned 180° to face seat 0, and member[3] at fwd+right turned -90°, all facing the point
        /// startPos+fwd.
        /// </summary>
        void memberUpdate()
        {
            Main.chcc[member[1]].isCrouch = true;
            Main.ch[member[1]].transform.position = startPos + fwd - right;
            Main.ch[member[1]].transform.rotation = startRot;
            Main.ch[member[1]].transform.Rotate(0, 90, 0);
            Main.chcc[member[1]].anim.SetFloat("speed", 0);
            Main.chcc[member[1]].anim.CrossFade("Seiza", 0);
            Main.chcc[member[1]].wait = true;

            Main.chcc[member[2]].isCrouch = true;
            Main.ch[member[2]].transform.position = startPos + fwd * 2;
            Main.ch[member[2]].transform.rotation = startRot;
            Main.ch[member[2]].transform.Rotate(0, 180, 0);
            Main.chcc[member[2]].anim.SetFloat("speed", 0);
            Main.chcc[member[2]].anim.CrossFade("Seiza", 0);
            Main.chcc[member[2]].wait = true;

            Main.chcc[member[3]].isCrouch = true;
            Main.ch[member[3]].transform.position = startPos + fwd + right;
            Main.ch[member[3]].transform.rotation = startRot;
            Main.ch[member[3]].transform.Rotate(0, -90, 0);
            Main.chcc[member[3]].anim.SetFloat("speed", 0);
            Main.chcc[member[3]].anim.CrossFade("Seiza", 0);
            Main.chcc[member[3]].wait = true;
        }
        /// <summary>
        /// Builds the table and starts a game, or shows a short message and returns when fewer than
        /// three partners qualify.
        /// </summary>
        public void initGame()
        {
            status = status2 = string.Empty;
            member[0] = 2;
            // Next free seat; once seats 1..3 are filled the scan stops.
            int no = 1;
            for (int i = 0; i < Main.ch.Count; i++)
            {
                // A candidate must not be character 2, must exist, must have type below 50, must
                // not be the one character 2 holds (isDakko), and must not be flagged isDead,
                // isExit, isRocked, isIced or freeze.
                if (i != 2 && Main.ch[i] != null && Main.chcc[i].type < 50 && Main.chcc[2].isDakko != i && !Main.chcc[i].isDead && !Main.chcc[i].isExit && !Main.chcc[i].isRocked
                    && !Main.chcc[i].isIced && !Main.chcc[i].freeze)
                {
                    // Only characters within 6 units of character 2 are seated, taken in index
                    // order.
                    if (Vector3.Distance(Main.ch[2].transform.position, Main.ch[i].transform.position) <= 6)
                    {
                        member[no] = i;
                        no++;
                        if (no >= 4) break;
                    }
                }
            }
            // no reaching 4 means all three opponent seats were filled.
            if (no < 4)
            {
                Main.chcc[2].showTalkText("成员不够");
                return;
            }
            Main.chcc[2].sendByeBye();
            Main.chcc[2].showTalkText(string.Empty);

            for (int i = 1; i <= 3; i++)
            {
                Main.chcc[member[i]].state = 99;
                Main.chcc[member[i]].StopAllCoroutines();
                //モブに停止命令
            }
            // The table is laid out from where member[0] stands and faces at this moment.
            startPos = Main.ch[member[0]].transform.position;
            startRot = Main.ch[member[0]].transform.rotation;
            fwd = Main.ch[member[0]].transform.forward * 0.7f;
            right = Main.ch[member[0]].transform.right * 0.8f;
            GameObject t1 = (GameObject)Resources.Load("trump2/Card");
            GameObject t2 = (GameObject)Resources.Load("trump2/CardPos");
            GameObject t3 = GameObject.Find("/Main");
            Vector3 tmpPos = new Vector3(0, 1000, 0);
            // Cards are made only where the slot is null; Unity's == treats destroyed objects as
            // null, so a game after endGame builds fresh ones. The Z rotation of 180 lays each
            // card face down, and texture trumpCards2_(n+1) gives card n its face.
            for (int i = 0; i <= 8; i++)
            {
                if (card[i] == null)
                {
                    card[i] = Instantiate(t1, tmpPos, Quaternion.Euler(0, 0, 180), t3.transform) as GameObject;
                    card[i].transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("trump2/trumpCards2_" + (i + 1)) as Texture2D;
                    card[i].name = "card " + i;
                }
            }
            for (int i = 9; i < 52; i++)
            {
                if (card[i] == null)
                {
                    card[i] = Instantiate(t1, tmpPos, Quaternion.Euler(0, 0, 180), t3.transform) as GameObject;
                    card[i].transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("trump2/trumpCards2_" + (i + 1)) as Texture2D;
                    card[i].name = "card " + i;
                }
            }

            yama = GameObject.Find("/Yama");
            suteba = GameObject.Find("/Suteba");
            // Thirteen slot markers per seat, parented to that seat's character so their local
            // layout turns with it.
            for (int i = 0; i <= 12; i++)
            {
                if (myCard[i] == null)
                {
                    myCard[i] = Instantiate(t2, Vector3.zero, Quaternion.identity, Main.ch[member[0]].transform) as GameObject;
                    myCard[i].name = "myCard " + i;
                }
            }
            for (int i = 0; i <= 12; i++)
            {
                if (myCard[i + 13] == null)
                {
                    myCard[i + 13] = Instantiate(t2, Vector3.zero, Quaternion.identity, Main.ch[member[1]].transform) as GameObject;
                    myCard[i + 13].name = "myCard " + (i + 13);
                }
            }
            for (int i = 0; i <= 12; i++)
            {
                if (myCard[i + 26] == null)
                {
                    myCard[i + 26] = Instantiate(t2, Vector3.zero, Quaternion.identity, Main.ch[member[2]].transform) as GameObject;
                    myCard[i + 26].name = "myCard " + (i + 39);
                }
            }
            for (int i = 0; i <= 12; i++)
            {
                if (myCard[i + 39] == null)
                {
                    myCard[i + 39] = Instantiate(t2, Vector3.zero, Quaternion.identity, Main.ch[member[3]].transform) as GameObject;
                    myCard[i + 39].name = "myCard " + (i + 26);
                }
            }
            startGame();
        }
        /// <summary>
        /// Returns the three opponents to idle with a farewell line, clears MiniGameMode and
        /// destroys every card and slot object; the pile and discard anchors are left where they
        /// are.
        /// </summary>
        public void endGame()
        {
            state = 0;
            for (int i = 1; i <= 3; i++)
            {
                Main.chcc[member[i]].anim.CrossFade("idle", 0);
                Main.chcc[member[i]].isCrouch = false;
                Main.chcc[member[i]].wait = false;
                Main.chcc[member[i]].lookTarget2 = -1;
                if (Main.English)
                    Main.chcc[member[i]].showTalkText("我们待会再一起玩吧?");
                else
                    Main.chcc[member[i]].showTalkText("また遊ぼうね");
            }
            if (Main.English)
                Main.chcc[member[0]].showTalkText("我们待会再一起玩吧");
            else
                Main.chcc[member[0]].showTalkText("また遊ぼうね");

            main.MiniGameMode = 0;//状態解除
            for (int i = 0; i < 52; i++)
            {
                Destroy(card[i]);
                Destroy(myCard[i]);
            }

        }

        /// <summary>
        /// Lays out the table and deck for a new game and sets state 1 so Update begins dealing;
        /// initGame must have created the cards and slots first.
        /// </summary>
        public void startGame()
        {
            // Pile at the table centre, 0.35 up; discard spot halfway toward seat 0, 0.5 up.
            yama.transform.position = startPos + fwd * 1.0f + Vector3.up * 0.35f;
            yama.transform.rotation = startRot;

            suteba.transform.position = startPos + fwd * 0.5f + Vector3.up * 0.5f;
            suteba.transform.rotation = startRot;

            // Seat 0's slots span x = -0.6..0.6 in steps of 0.1 in front of its character; the
            // opponents' slots use the 0.07 step, lower and closer.
            for (int i = 0; i <= 12; i++)
            {
                Vector3 tmpPos = new Vector3((i - 6) * cardSpacing, 0.62f, 1.38f);
                myCard[i].transform.localPosition = tmpPos;
                myCard[i].transform.localRotation = Quaternion.Euler(-90, 0, 0);
            }
            for (int i = 0; i <= 12; i++)
            {
                Vector3 tmpPos = new Vector3((i - 6) * cardSpacing2, 0.41f, 0.28f);
                myCard[i + 13].transform.localPosition = tmpPos;
                myCard[i + 13].transform.localRotation = Quaternion.Euler(-90, 0, 0);
            }
            for (int i = 0; i <= 12; i++)
            {
                Vector3 tmpPos = new Vector3((i - 6) * cardSpacing2, 0.41f, 0.28f);
                myCard[i + 26].transform.localPosition = tmpPos;
                myCard[i + 26].transform.localRotation = Quaternion.Euler(-90, 0, 0);
            }
            for (int i = 0; i <= 12; i++)
            {
                Vector3 tmpPos = new Vector3((i - 6) * cardSpacing2, 0.41f, 0.28f);
                myCard[i + 39].transform.localPosition = tmpPos;
                myCard[i + 39].transform.localRotation = Quaternion.Euler(-90, 0, 0);
            }

            for (int i = 0; i < 4; i++)
            {
                isPass[i] = false;
            }
            // Every slot starts empty (99) and unselected, and the deck starts in order before
            // shuffling.
            for (int i = 0; i < 52; i++)
            {
                cardNo[i] = i;
                myCardNo[i] = 99;
                myCardSelectedNo[i] = 0;
            }
            // 1001 random pair swaps shuffle the deck; a swap that picks the same index twice
            // changes nothing.
            for (int i = 0; i <= 1000; i++)
            {
                int rnd = Random.Range(0, 52);
                int rnd2 = Random.Range(0, 52);
                int t = cardNo[rnd];
                cardNo[rnd] = cardNo[rnd2];
                cardNo[rnd2] = t;
            }
            // Stacks the deck face down on the pile, deck index i at height i*cardAtumi, so
            // cardNo[51] ends on top.
            for (int i = 0; i < 52; i++)
            {
                Vector3 tmpPos = yama.transform.position + Vector3.up * i * cardAtumi;
                card[cardNo[i]].transform.position = tmpPos;
                card[cardNo[i]].transform.rotation = yama.transform.rotation;
                card[cardNo[i]].transform.Rotate(0, 0, 180);
            }

            // yamaTop points at the top card; no and playerNo start the deal at seat 0, slot 0.
            yamaTop = 51;
            no = 0;
            playerNo = 0;
            state = 1;
            sutebaTop = 0;
            dropCount = 0;
            finCount = 0;
        }
        /// <summary>
        /// Runs only while state is 1 or more; each frame it re-asserts MiniGameMode and the
        /// opponents' pose before handling the current state.
        /// </summary>
        void Update()
        {
            if (state < 1) return;
            main.MiniGameMode = 1;
            memberUpdate();

            if (state == 1)//カードを配る
            {
                // All 52 cards dealt, 13 per seat: a random seat leads and turn play begins.
                if (yamaTop < 0)
                {
                    playerNo = Random.Range(0, 4);
                    state = 2;
                    return;
                }
                // After one card to each of the four seats, the next round fills the next slot.
                if (playerNo >= playerMax)
                {
                    playerNo = 0;
                    no++;
                    return;
                }

                // The top card eases toward slot playerNo*13+no, closing deltaTime*5 of the
                // rotation gap and deltaTime*10 of the position gap per frame, and is placed
                // exactly once it is within 0.1 units.
                card[cardNo[yamaTop]].transform.rotation = Quaternion.Slerp(card[cardNo[yamaTop]].transform.rotation, myCard[playerNo * 13 + no].transform.rotation, Time.deltaTime * speed * 2);
                card[cardNo[yamaTop]].transform.position = Vector3.Slerp(card[cardNo[yamaTop]].transform.position, myCard[playerNo * 13 + no].transform.position, Time.deltaTime * speed * 4);
                if (Vector3.Distance(card[cardNo[yamaTop]].transform.position, myCard[playerNo * 13 + no].transform.position) < 0.1f)
                {
                    // Reparented to the seat's character and given the slot's local pose. Refresh
                    // sorts each hand with empties last, so a seat that has been dealt no cards
                    // holds them in slots 0..no-1 and slot no is free for the next card.
                    card[cardNo[yamaTop]].transform.parent = Main.ch[member[playerNo]].transform;
                    card[cardNo[yamaTop]].transform.localRotation = myCard[playerNo * 13 + no].transform.localRotation;
                    card[cardNo[yamaTop]].transform.localPosition = myCard[playerNo * 13 + no].transform.localPosition;
                    myCardNo[playerNo * 13 + no] = cardNo[yamaTop];
                    playerNo++;
                    yamaTop--;
                    Refresh();
                }
                return;
            }
            // Picks the seat to move; seats that are out of cards, have passed, are dead or have
            // type 50 or more are stepped over, one per frame.
            if (state == 2)
            {
                //パスをしたか
                //デリバリー完成
                if (playerNo >= playerMax) playerNo = 0;
                if (zanCard(playerNo) == 0) { playerNo++; return; }
                if (isPass[playerNo]) { playerNo++; return; }
                if (Main.chcc[member[playerNo]].isDead || Main.chcc[member[playerNo]].type >= 50) { playerNo++; return; }
                // Play ends when all but one seat have finished, which with four seats is finCount
                // 3.
                if (finCount >= playerMax - 1)
                {
                    state = 5;
                    return;
                }
                state = 3;
                // Thinking time is 4*Range(1.5,5)/2.5, between 2.4 and 8 seconds.
                timer = 4 * Random.Range(1.5f, 5) / speed;
                if (playerNo == 0)
                {
                    if (Main.English)
                        log("轮到你了");
                    else
                        log("あなたの番");
                }
                else
                {
                    if (Main.English)
                        log(Main.chcc[member[playerNo]].getLname(member[playerNo]) + " 思考中..");
                    else
                        log(Main.chcc[member[playerNo]].getLname(member[playerNo]) + " 考え中");
                    if (Main.English)
                        Main.chcc[member[playerNo]].showTalkText("思考中..");
                    else
                        Main.chcc[member[playerNo]].showTalkText("考え中");
                }

                // The three opponents turn to look at the seat now moving.
                Main.chcc[member[1]].LookAtTarget2(member[playerNo]);
                Main.chcc[member[2]].LookAtTarget2(member[playerNo]);
                Main.chcc[member[3]].LookAtTarget2(member[playerNo]);


                // This local no is separate from the field no. With finCount 0 the lead is free
                // once the three other seats have passed (3 >= 4-0-1); with one seat finished, two
                // passes suffice.
                int no = 0;
                for (int i = 0; i < playerMax; i++)
                {
                    if (isPass[i]) no++;
                }
                // First play of the game, or everyone else passed: the discard spot is cleared for
                // a free lead.
                if (sutebaTop == 0 || no >= playerMax - finCount - 1)
                {
                    Main.chcc[member[1]].showTalkText(string.Empty);
                    Main.chcc[member[2]].showTalkText(string.Empty);
                    Main.chcc[member[3]].showTalkText(string.Empty);
                    sutebaClear();//流し
                }
                return;
            }
            if (state == 3)//playerNoに空いている所のカードを移動
            {
                // Seat 0 acts through mouse selection and the public dropCard/passCard; state
                // stays 3 until one of them changes it.
                if (playerNo == 0)
                {
                    selectCard();
                    return;
                }
                // Opponents wait out their thinking time first.
                if (timer > 0)
                {
                    timer -= Time.deltaTime;
                    return;
                }

                //流れたかどうか
                int passCount = 0;
                for (int i = 0; i < playerMax; i++)
                {
                    if (isPass[i]) passCount++;
                }
                // Free lead: the largest set is tried first (four, three, two, then one), and the
                // first one daifugouAI finds is taken, with no set to its first slot.
                if (sutebaTop == 0 || passCount >= playerMax - finCount - 1)
                {
                    sutebaClear();//流し
                    for (int i = 4; i >= 1; i--)
                    {
                        //最大4枚
                        no = daifugouAI(i);
                        if (no != -1) break;
                    }
                    // Hides all earlier discards by moving them to height 100, as sutebaClear also
                    // does.
                    for (int i = 0; i < sutebaTop; i++)
                    {
                        card[dropCardNo[i]].transform.position = new Vector3(0, 100, 0);
                    }
                    state = 4;
                }
                else
                {
                    // Following: the opponent must play a set of the last set's size (dropCount)
                    // that beats its power, or pass.
                    no = daifugouAI(dropCount);
                    if (no == -1)
                    {
                        status = Main.chcc[member[playerNo]].getLname(member[playerNo]) + " 通过";
                        if (Main.English)
                            Main.chcc[member[playerNo]].showTalkText("传球");
                        else
                            Main.chcc[member[playerNo]].showTalkText("パス");
                        // A pass lasts until a play lands with the others passed; if this pass
                        // completes the round, the discards are hidden at once.
                        isPass[playerNo] = true;
                        playerNo++;
                        state = 2;

                        passCount = 0;
                        for (int i = 0; i < playerMax; i++)
                        {
                            if (isPass[i]) passCount++;
                        }
                        if (passCount >= playerMax - finCount - 1)
                        {
                            sutebaClear();
                        }

                    }
                    else
                    {
                        state = 4;
                    }
                }
                return;
            }
            if (state == 4)//出したカードを捨て場に捨てる)
            {
                // Each played card glides toward the discard spot, card i offset i*0.07 to the
                // right, closing deltaTime*2.5 of the gap per frame.
                for (int i = 0; i < dropCount; i++)
                {

                    card[myCardNo[no + i]].transform.position = Vector3.Slerp(card[myCardNo[no + i]].transform.position, suteba.transform.position + Vector3.right * i * cardSpacing2, Time.deltaTime * speed * 1);
                    card[myCardNo[no + i]].transform.rotation = Quaternion.Slerp(card[myCardNo[no + i]].transform.rotation, suteba.transform.rotation, Time.deltaTime * speed * 1);
                }

                // Landing is judged on the first card only, whose target is the spot itself.
                if (Vector3.Distance(card[myCardNo[no]].transform.position, suteba.transform.position) < 0.1f)
                {
                    sutebaClear();//流し
                    for (int i = 0; i < dropCount; i++)
                    {
                        // The cards are detached from the character, laid 0.105 apart (0.07*1.5),
                        // appended to the discard history and their slots emptied; the Refresh
                        // that follows re-sorts so the emptied slots move behind the remaining
                        // cards.
                        card[myCardNo[no + i]].transform.parent = null;
                        card[myCardNo[no + i]].transform.rotation = suteba.transform.rotation;
                        card[myCardNo[no + i]].transform.position = suteba.transform.position + Vector3.right * i * cardSpacing2 * 1.5f;
                        dropCardNo[sutebaTop] = myCardNo[no + i];
                        dropCardName[sutebaTop] = CardName(myCardNo[no + i]);
                        myCardNo[no + i] = 99;
                        sutebaTop++;
                    }
                    Refresh();

                    // If the others had all passed, this play opened a new round, so every pass
                    // flag is reset.
                    int x = 0;
                    for (int i = 0; i < playerMax; i++)
                    {
                        if (isPass[i]) x++;
                    }
                    if (x >= playerMax - finCount - 1)
                    {
                        for (int i = 0; i < playerMax; i++) isPass[i] = false;
                    }
                    playerNo++;
                    state = 2;
                }
            }
            // endGame also sets state 0, so this runs once.
            if (state == 5)
            {
                state = 0;
                endGame();
            }
        }
        /// <summary>
        /// Keeps the previous message in status2 before replacing status.
        /// </summary>
        void log(string text)
        {
            status2 = status;
            status = text;
        }

        /// <summary>
        /// Hides every card played so far by moving it to height 100; dropCardNo and sutebaTop stay
        /// as they are, so later comparisons still read the last played card.
        /// </summary>
        void sutebaClear()
        {
            for (int i = 0; i < sutebaTop; i++)
            {
                card[dropCardNo[i]].transform.position = new Vector3(0, 100, 0);
            }
        }

        /// <summary>
        /// Handles one left click for seat 0: the hit object is matched by name against seat 0's
        /// slot markers, and the click toggles that slot or a run of slots.
        /// </summary>
        void selectCard()
        {
            if (playerNo != 0) return;
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject hitObj = hit.collider.gameObject;
                    for (int i = 0; i <= 12; i++)
                    {
                        if (myCard[i].name == hitObj.name)
                        {
                            // Empty slots can't be chosen.
                            if (myCardNo[i] == 99) continue;
                            // The click is ignored if any already-selected slot holds a different
                            // power, which keeps a selection to one power.
                            int x = 0;
                            for (int t = 0; t <= 12; t++)
                            {
                                if (myCardSelectedNo[t] == 1 && CardPower(myCardNo[t]) != CardPower(myCardNo[i]))
                                {
                                    x = 1;
                                    break;
                                }
                            }
                            if (x == 1) continue;
                            int no = 0;
                            for (int t = 0; t < playerMax; t++)
                            {
                                if (isPass[t]) no++;
                            }
                            // Free lead: any single card toggles on its own.
                            if (sutebaTop == 0 || no >= playerMax - finCount - 1)
                            {
                                myCardSelectedNo[i] = 1 - myCardSelectedNo[i];
                            }
                            else if (CardPower(myCardNo[i]) > CardPower(dropCardNo[sutebaTop - 1]))
                            {
                                // Following, and the clicked card beats the pile's top: it and the
                                // next dropCount-1 slots must share one power inside seat 0's 13
                                // slots. For example, over a pair, clicking slot 3 toggles slots 3
                                // and 4 when both hold the same power, which the sorted hand makes
                                // adjacent.
                                x = 0;
                                for (int t = i; t < i + dropCount; t++)
                                {
                                    if (t > 12 || CardPower(myCardNo[t]) != CardPower(myCardNo[i]))
                                    {
                                        x = 1;
                                        break;
                                    }
                                }
                                if (x == 1) continue;
                                for (int t = i; t < i + dropCount; t++)
                                {
                                    myCardSelectedNo[t] = 1 - myCardSelectedNo[t];
                                }
                            }
                            // Refresh lifts the selected cards 0.1 units above their slots.
                            Refresh();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Plays the first selected set. Up to four slots are counted from the first selected one,
        /// no more than the pile's set size when following, and then the whole selection is
        /// cleared.
        /// </summary>
        public void dropCard()
        {
            //一つでも選択している札があったら
            for (int i = 0; i <= 12; i++)
            {
                // Acts on the first selected slot i; with nothing selected, the call changes
                // nothing.
                if (myCardSelectedNo[i] == 1)
                {
                    //同じ数が何枚あるか
                    int limit = 4, passNo = 0;
                    for (int t = 0; t < playerMax; t++)
                    {
                        if (isPass[t]) passNo++;
                    }
                    if (sutebaTop != 0 && passNo < playerMax - finCount - 1) limit = dropCount;
                    dropCount = 0;
                    // Only selected slots of slot i's power are counted, and state 4 then moves
                    // dropCount consecutive slots starting at i.
                    for (int j = i; j < i + 4 && dropCount < limit; j++)
                    {
                        if (myCardSelectedNo[j] == 1 && CardPower(myCardNo[j]) == CardPower(myCardNo[i]))
                        {
                            dropCount++;
                        }
                    }
                    for (int j = 0; j <= 12; j++) myCardSelectedNo[j] = 0;
                    //捨て場に
                    if (zanCard(playerNo) == dropCount)
                    {
                        finCount++;
                    }
                    // no and state 4 hand the set to Update's discard animation; the turn advances
                    // when it lands.
                    no = i;
                    state = 4;
                    string dname = CardName(myCardNo[i]);
                    for (int j = 1; j < dropCount; j++)
                    {
                        dname += "+" + CardName(myCardNo[i + j]);
                    }
                    status = "你 " + dname;
                    return;
                }
            }
        }

        //パスする
        public void passCard()
        {
            // Refused during a free lead, since the leader must play; otherwise it marks the seat
            // as passed and moves the turn on.
            int no = 0;
            for (int t = 0; t < playerMax; t++)
            {
                if (isPass[t]) no++;
            }
            if (sutebaTop == 0 || no >= playerMax - finCount - 1) return;

            state = 2;
            isPass[playerNo] = true;
            status = "你过关了";
            playerNo++;
        }

        /// <summary>
        /// Bubble sort of myCardNo over the inclusive slot range by ascending CardPower; selection
        /// flags are not moved with the cards.
        /// </summary>
        void Sort(int start, int end)
        {
            for (int j = start; j <= end; ++j)
            {
                for (int i = start; i < end - (j - start); ++i)
                {
                    if (CardPower(myCardNo[i]) > CardPower(myCardNo[i + 1]))
                    {
                        int t = myCardNo[i + 1];
                        myCardNo[i + 1] = myCardNo[i];
                        myCardNo[i] = t;
                    }
                }
            }
        }
        /// <summary>
        /// Counts the non-empty slots in a seat's 13-slot range, which is the number of cards the
        /// seat holds.
        /// </summary>
        int zanCard(int player)
        {
            int no = 0;
            for (int i = player * 13; i <= player * 13 + 12; i++)
            {
                if (i >= myCardNo.Length) continue;
                if (myCardNo[i] != 99) no++;
            }
            return no;
        }
        /// <summary>
        /// Rank is no/4 (0..12), and ranks 0 and 1 are lifted to 13 and 14: card 0 gives 13, card 5
        /// gives 14, card 50 gives 12, and the empty marker 99 gives 24.
        /// </summary>
        int CardPower(int no)//カードの強さ
        {
            int t = no / 4;
            if (t <= 1) t += 13;
            return t;
        }
        /// <summary>
        /// Re-sorts all four hands and snaps every held card onto its slot, raising seat 0's
        /// selected cards by 0.1; it is needed after any change to myCardNo so cards match their
        /// slots.
        /// </summary>
        void Refresh()
        {
            for (int i = 0; i < playerMax; i++)
            {
                Sort(13 * i, 13 * i + 12);
            }
            for (int i = 0; i < 52; i++)
            {
                if (myCardNo[i] != 99)
                {
                    if (i <= 12 && myCardSelectedNo[i] == 1) card[myCardNo[i]].transform.position = myCard[i].transform.position + Vector3.up * 0.1f;
                    else card[myCardNo[i]].transform.position = myCard[i].transform.position;
                    card[myCardNo[i]].transform.localRotation = myCard[i].transform.localRotation;
                }
            }

        }

        /// <summary>
        /// Builds a suit label from no%4 and a number from no/4+1; for example, card 10 is suit 2
        /// with number 3. The empty marker 99 returns its own label.
        /// </summary>
        string CardName(int no)
        {
            string tmpStr = string.Empty;
            int suit = no % 4;
            int cardNumber = no / 4;
            if (Main.English)
            {
                if (no == 99) return "空";
                if (suit == 0) tmpStr = "速度";
                if (suit == 1) tmpStr = "钻石";
                if (suit == 2) tmpStr = "切肉刀";
                if (suit == 3) tmpStr = "心";
            }
            else
            {
                if (no == 99) return "空札";
                if (suit == 0) tmpStr = "ｽﾍﾟｰﾄﾞ"; if (suit == 1) tmpStr = "ﾀﾞｲﾔ"; if (suit == 2) tmpStr = "ｸﾛｰﾊﾞ"; if (suit == 3) tmpStr = "ﾊｰﾄ";
            }
            return tmpStr + (cardNumber + 1);
        }

        /// <summary>
        /// Looks for k equal-power cards in the moving seat's sorted hand, weakest first, that can
        /// be played now. On success it records the play (dropCount, status, speech, finishing
        /// place) and returns the first slot; otherwise it returns -1. It does not move the cards,
        /// which state 4 does.
        /// </summary>
        int daifugouAI(int k)//カード数
        {
            string dname = string.Empty;
            int jockerFlg, dropFlg;
            int no;
            if (zanCard(playerNo) < k) return -1;
            // jockerFlg is set when any seat is down to one card, and it turns off the rules below
            // that hold strong cards back.
            jockerFlg = 0;
            for (int i = 0; i < playerMax; i++)
            {
                if (zanCard(i) == 1) { jockerFlg = 1; break; }
            }
            for (int j = playerNo * 13; j <= playerNo * 13 + 12; j++)
            {
                if (j >= myCardNo.Length) break;
                // Empties sit at the end of a sorted hand, so the first 99 ends the scan.
                if (myCardNo[j] == 99) break;
                // Power-14 cards are kept while holding 10 or more cards, and kept half the time
                // with 8 or 9.
                if (CardPower(myCardNo[j]) >= 14 && zanCard(playerNo) >= 10) continue;
                if (CardPower(myCardNo[j]) >= 14 && zanCard(playerNo) >= 8 && Random.Range(0, 1000) < 500) continue;
                // With nobody on one card, sets never use power 13 or more, and sets of power 10
                // or more wait while the hand is large: quads at 6 or more cards, triples at 5 or
                // more, pairs at 4 or more.
                if (jockerFlg == 0 && k >= 2 && CardPower(myCardNo[j]) >= 13) continue;
                if (jockerFlg == 0 && k == 4 && CardPower(myCardNo[j]) >= 10 && zanCard(playerNo) >= 6) continue;
                if (jockerFlg == 0 && k == 3 && CardPower(myCardNo[j]) >= 10 && zanCard(playerNo) >= 5) continue;
                if (jockerFlg == 0 && k == 2 && CardPower(myCardNo[j]) >= 10 && zanCard(playerNo) >= 4) continue;
                dropFlg = 0;
                // The k slots from j must share one power and stay inside the seat's range; the
                // range test comes first in the condition, so no slot past the range is read.
                for (int l = 0; l < k; l++)
                {
                    if (j + l > playerNo * 13 + 12 || CardPower(myCardNo[j]) != CardPower(myCardNo[j + l]))
                    {
                        dropFlg = 1;
                        break;
                    }
                }
                // As a single, a card of power 5..9 that pairs with the next slot is skipped
                // together with its partner (the extra j++), which keeps the pair intact.
                if (jockerFlg == 0 && dropFlg == 0 && j <= playerNo * 13 + 11 && k == 1 && CardPower(myCardNo[j]) >= 5 && CardPower(myCardNo[j]) <= 9 && CardPower(myCardNo[j]) == CardPower(myCardNo[j + 1]))
                {
                    j++;
                    continue;
                }
                no = 0;
                for (int i = 0; i < playerMax; i++)
                {
                    if (isPass[i]) no++;
                }
                // Playable when leading, or when its power beats the last discarded card.
                if (dropFlg == 0 && (sutebaTop == 0 || no >= playerMax - finCount - 1 || CardPower(myCardNo[j]) > CardPower(dropCardNo[sutebaTop - 1])))
                {
                    sutebaClear();//流し
                    dropCount = k;
                    dname = CardName(myCardNo[j]);
                    for (int i = 1; i < dropCount; i++)
                    {
                        dname += "+" + CardName(myCardNo[j + i]);
                    }
                    status = Main.chcc[member[playerNo]].getLname(member[playerNo]) + " " + dname;
                    if (Main.English)
                        Main.chcc[member[playerNo]].showTalkText("扔掉\n" + dname);
                    else
                        Main.chcc[member[playerNo]].showTalkText(dname + "\n出した");
                    // Playing the last cards announces the finishing place finCount+1, so the
                    // first seat to empty its hand is told 1.
                    if (zanCard(playerNo) <= dropCount)
                    {
                        //アガリ
                        if (Main.English)
                            Main.chcc[member[playerNo]].showTalkText("胜利! " + (finCount + 1) + "");
                        else
                            Main.chcc[member[playerNo]].showTalkText("あがり!\n" + (finCount + 1) + "位");
                        finCount++;
                    }
                    return j;
                }
            }
            return -1;
        }
    }
}
