/*
 * Character behaviour for skiing movement, a bat swing that throws a ball at character 2, a tennis
 * serve, pulling a partner to kneel beside character 2, paired jumps with a thank-you, and a small
 * hop out of the ground. The methods share state through the Main.ch and Main.chcc arrays, indexed
 * by character number. Setting another character's wait flag holds that character while an action
 * runs. The isJump flag stops a jump from starting while another jump or hop is active.
 */
using iRobi;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
    // キャラクター
    public partial class Character : MonoBehaviour
    {
        /// <summary>
        /// Runs only for character 2 while it is skiing, not frozen, alive, and has skiRb. Each
        /// physics step clears spin and resets the local pose so the body stays upright on the ski
        /// rigidbody. Stick input then turns the root toward a camera-relative direction and pushes
        /// the ski forward.
        /// </summary>
        void FixedUpdate()
        {
            // スキー中で凍っていなければ・・・
            if (no == 2 && (isSki && !freeze) && skiRb != null && !isDead)
            {
                skiRb.angularVelocity = Vector3.zero; // 角度解除
                transform.localPosition = Vector3.zero; // 位置をリセット
                transform.localRotation = Quaternion.identity; // 回転を正常な位置に
                isJump = false;
                if (anim != null) anim.SetInteger("FlyMove", 0); // 動かない

                // 上下左右に入力があれば・・・
                if (ax != 0.0f || ay != 0.0f)
                {
                    // カメラ方向の正面ベクトルを作る
                    Vector3 axis = cameraTransform.right * ax + cameraTransform.forward * ay;

                    // 回転値に変換する
                    Quaternion rotation = Quaternion.LookRotation(axis); // 回転値に変換する

                    // 回転値と現在の自身の回転値を補完して滑らかにする
                    transform.root.rotation = Quaternion.Lerp(
                        transform.root.rotation,
                        Quaternion.Euler(0.0f, rotation.eulerAngles.y, 0.0f),
                        10f * Time.deltaTime);

                    // 速度を決める
                    speed = (ax * ax + ay * ay) * 3.5f;
                    // Speed is the squared stick length times 3.5. For example, ax=0.5 and ay=0
                    // gives 0.875. Full diagonal input gives 7, which this cap brings down to 3.5.
                    // Any value from 3 up is also set to 3.5.
                    if (speed >= 3f) speed = 3.5f;

                    // 遅ければ・・・
                    if (skiRb.velocity.magnitude < 5f)
                    {
                        // Below 5 m/s the push is stronger. At speed 3.5 with a 0.02 s step, each
                        // step adds 3.5*16*0.02 = 1.12 to velocity. Above that limit, the step
                        // below adds only 0.245.
                        skiRb.AddForce(transform.root.forward * speed * 16f * Time.fixedDeltaTime, ForceMode.VelocityChange);
                    }

                    // 移動中は・・・
                    else
                    {
                        skiRb.AddForce(transform.root.forward * speed * 3.5f * Time.fixedDeltaTime, ForceMode.VelocityChange);
                    }
                }
            }
        }

        /// <summary>
        /// The loop body runs at most once. It first bails out if there is no batter, this is
        /// character 2, either character is dead, or the batter is frozen. It then holds the
        /// batter, plays the swing, and picks a target character to hit.
        /// </summary>
        IEnumerator bat0Swing()
        {
            float timer = 1f;
            while (timer > 0f)
            {
                if (no2 == 0)
                    yield break;
                if (no == 2)
                    yield break;
                if (isDead)
                    yield break;
                if (wait)
                    yield break;
                if (Main.chcc[no2].isDead)
                    yield break;
                if (Main.chcc[no2].freeze)
                    yield break;

                Main.chcc[no2].wait = true;
                anim.SetTrigger("BatSwing");
                if (Main.English)
                {
                    showTalkText("HERE YOU GO\nHIT A HOME-RUN");
                }
                else
                {
                    showTalkText("バッターチェンジ\nホームラン打ちました");
                }

                // Random.Range with ints excludes the upper bound, so this yields 0 to 126, and
                // the modulo gives 0, 1 or 2. The fallback draw below widens the choice to 0
                // through 4.
                int no3 = Random.Range(0, 127) % 3;
                if (no3 == no2 || Main.chcc[no3].freeze)
                {
                    no3 = Random.Range(0, 127) % 5;
                    if (no3 == no2 || Main.chcc[no3].freeze)
                    {
                        // No usable target was found on either draw, so the batter is released
                        // before leaving.
                        Main.chcc[no2].wait = false;
                        yield break;
                    }
                }


                // The ball is thrown from a separate coroutine after 1 second. Meanwhile this
                // coroutine holds the target for 5 seconds, then frees both characters.
                StartCoroutine(shootBall(1f)); // バッティング後、1秒待機
                Main.chcc[no3].wait = true;
                yield return new WaitForSeconds(5);
                Main.chcc[no3].wait = false;
                Main.chcc[no2].wait = false; // バッターを動けるように
                break; // 1回で終了
            }
        }


        // ボールを投げる
        IEnumerator shootBall(float delay)
        {
            yield return new WaitForSeconds(delay);

            var ball = Instantiate(this.ball);
            ball.transform.position = base.transform.position;
            ball.transform.rotation = base.transform.rotation;
            ball.gameObject.SetActive(true);

            // The horizontal impulse is the offset to character 2 divided by 0.025, which is the
            // same as multiplying by 40. A target 2 units away in x gives an impulse of 80. The
            // vertical term combines both heights with gravity. The resulting speed depends on the
            // ball's mass.
            var xCalc = (Main.ch[2].transform.position.x - this.transform.position.x) / 0.025;
            var yCalc = (2.0 * base.transform.position.y - Main.ch[2].transform.position.y - this.transform.position.y - 0.5 * Physics.gravity.y) / 0.05;
            var zCalc = (Main.ch[2].transform.position.z - this.transform.position.z) / 0.025;
            ball.GetComponent<Rigidbody>().AddForce((float)xCalc, (float)yCalc, (float)zCalc, ForceMode.Impulse);
        }

        // テニスするよ
        IEnumerator serveTennis(float delay)
        {
            yield return new WaitForSeconds(delay);

            var ball = Instantiate(this.ball2);
            // The tennis ball spawns 1.25 units ahead and 0.25 to the right of this character. The
            // impulse toward character 2 is then computed the same way as in shootBall.
            ball.transform.position = base.transform.position + transform.forward * 1.25f + transform.right * 0.25f;
            ball.transform.rotation = base.transform.rotation;
            ball.gameObject.SetActive(true);

            var xCalc = (Main.ch[2].transform.position.x - this.transform.position.x) / 0.025;
            var yCalc = (2.0 * base.transform.position.y - Main.ch[2].transform.position.y - this.transform.position.y - 0.5 * Physics.gravity.y) / 0.05;
            var zCalc = (Main.ch[2].transform.position.z - this.transform.position.z) / 0.025;
            ball.GetComponent<Rigidbody>().AddForce((float)xCalc, (float)yCalc, (float)zCalc, ForceMode.Impulse);
        }

        void loverComeOn()
        {
            // Only applies when a partner index is set and that partner is not the one being
            // dragged.
            if (lover >= 0 && isDrag2 != lover)
            {
                if (!Main.chcc[lover].isDead && !Main.chcc[lover].isSleep && Main.chcc[lover].type < 50)
                {
                    float dis = Vector3.Distance(transform.position, Main.ch[lover].transform.position);

                    // A living, awake partner with type below 50, within 3 units, is moved 0.5
                    // units to the right of character 2. It takes the same facing and enters the
                    // Seiza state at once.
                    if (dis <= 3)
                    {
                        Main.ch[lover].transform.position = Main.ch[2].transform.position + Main.ch[2].transform.right * 0.5f;
                        Main.ch[lover].transform.rotation = Main.ch[2].transform.rotation;
                        Main.chcc[lover].anim.CrossFade("Seiza", 0);
                    }
                }
            }
        }

        /// <summary>
        /// When no2 is nonzero, a partner within range jumps together with this character and then
        /// runs ThankYou toward it.
        /// </summary>
        public IEnumerator Jump(int no2)
        {
            if (isJump)
                yield break;
            isJump = true;
            anim.SetTrigger("Jump");
            anim.SetFloat("JumpLeg", 2.5f);
            float timer = 2.5f;
            float jump = 3f;
            bool once = true;
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb == null)
                yield break;
            if (!no2.Equals(0))
            {
                // A squared distance of 5 or more means the partner is at least about 2.24 units
                // away. In that case character 2 makes the partner jump alone, and this jump is
                // cancelled.
                if ((transform.position - Main.ch[no2].transform.position).sqrMagnitude >= 5)
                {
                    if (no == 2)
                        Main.chcc[no2].StartCoroutine(Main.chcc[no2].Jump(0));
                    isJump = false;
                    yield break;
                }
                Main.chcc[no2].anim.SetTrigger("Jump");
                Main.chcc[no2].anim.SetFloat("JumpLeg", 2.5f);
                Main.chcc[no2].isJump = true;
                Main.chcc[no2].StartCoroutine(Main.chcc[no2].ThankYou(no));
            }
            // The countdown lasts 2.5 seconds. The single impulse, 3 up plus 3 forward, fires once
            // 1 second remains, which is 1.5 seconds in.
            while (timer > 0f)
            {
                if (once && timer <= 1f)
                {
                    once = false;
                    rb.useGravity = true;
                    rb.AddForce(base.transform.up * jump + transform.forward * 3f, ForceMode.Impulse);
                }
                timer -= Time.deltaTime;
                yield return null;
            }
            // Characters other than 2 keep isJump set for 2 more seconds, which delays their next
            // jump.
            if (no != 2)
                yield return new WaitForSeconds(2);
            isJump = false;
        }

        public IEnumerator ThankYou(int no2)
        {
            // Character 2 never thanks itself. Any other character thanks only after a 1 second
            // delay, and only if it is still in a normal, living, awake state, has type below 50,
            // and has not exited.
            if (no2 == 2)
                yield break;
            yield return new WaitForSeconds(1);
            if (!Main.chcc[no2].isNoRagDoll)
                yield break;
            if (Main.chcc[no2].isDead)
                yield break;
            if (Main.chcc[no2].sleep)
                yield break;
            if (Main.chcc[no2].type >= 50)
                yield break;
            if (Main.chcc[no2].isExit)
                yield break;
            Main.chcc[no2].wait = true;
            if (Main.English)
            {
                Main.chcc[no2].showTalkText("谢谢你!");
            }
            else
            {
                Main.chcc[no2].showTalkText("ありがとう");
            }
            Main.chcc[no2].anim.SetTrigger("Greet2");
            float timer = 3;
            // Turns the thanking character toward character 2 every frame for 3 seconds. It stays
            // held for 3 more seconds after that, so the hold lasts about 7 seconds in total.
            while(timer > 0)
            {
                Main.chcc[no2].LookAtNow(2);
                timer -= Time.deltaTime;
                yield return null;
            }
            yield return new WaitForSeconds(3);
            Main.chcc[no2].wait = false;
        }

        // 地面にめり込み修正
        IEnumerator DigFill()
        {
            // Holds isJump for the hop so Jump cannot start during it. After 0.25 seconds a single
            // upward impulse of 1.5 is applied, then the flag is cleared.
            isJump = true;
            anim.SetTrigger("Jump");
            anim.SetFloat("JumpLeg", 2f);

            float timer = 0.25f;
            float jump = 1.5f;
            bool once = true;

            Rigidbody rb = GetComponent<Rigidbody>(); // リジッドボディ
            if (rb == null)
                yield break;

            // 0.25秒経過で・・・
            while (once)
            {
                // 0.25秒が経過しているなら・・・
                if (once && timer <= 0)
                {
                    once = false; // 処理は一回のみ

                    rb.useGravity = true;
                    rb.AddForce(transform.up * jump, ForceMode.Impulse);
                }

                timer -= Time.deltaTime; // タイマー更新
                yield return null;
            } // ループ
            isJump = false;
            yield break;
        }
    } // クラス
} // Yandere
