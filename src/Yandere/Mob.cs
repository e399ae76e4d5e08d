/*
 * Drives a non-player character that keeps walking toward Main.ch[lookTarget], or entry 2 when
 * lookTarget is negative, and stops to shoot at entry 2 when it sees it. A coroutine picks the
 * goal, asks calcPath for a NavMesh path, waits until MoveUpdate reports arrival through isGoal,
 * then idles for 3 to 10 seconds. Update runs a sight check via lookable once a second. A positive
 * check fires a PoliceBullet half a second later and freezes movement for five seconds; otherwise
 * Update calls MoveUpdate, which steps the transform along the path corners by hand. OnAnimatorIK
 * turns the head toward the same target while it is near.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

namespace Yandere {
    public class Mob : MonoBehaviour {
        public GameObject ob;
        public GameObject goal;
        public Vector3 goalPos;
        public Vector3 NextPos;
        /// <summary>
        /// Index into Main.ch that calcPath uses only when the goal object is null; stateSakura
        /// resets it to -1 each round.
        /// </summary>
        public int goalNo;
        /// <summary>
        /// Path corner currently being walked to; calcPath resets it to 1 because corner 0 is the
        /// start position.
        /// </summary>
        public int index;
        /// <summary>
        /// Set by MoveUpdate within 0.4 units of goalPos; stateSakura waits on it, and MoveUpdate
        /// stops moving while it is true.
        /// </summary>
        public bool isGoal;
        /// <summary>
        /// Set when the final path corner is reached; cleared together with isGoal.
        /// </summary>
        public bool isGoal2;
        public int length;
        public Transform gunfire;
        public AudioSource audioSource;
        Animator anim;
        NavMeshAgent agent;
        private NavMeshPath path;
        bool isCrouch;
        float speed;
        AnimatorStateInfo _stateInfo;
        /// <summary>
        /// Main.ch index used for head tracking and for the coroutine's goal; -1 turns tracking off
        /// and makes the goal fall back to entry 2.
        /// </summary>
        private int lookTarget = 2;
        Main main;
        /// <summary>
        /// Number of completed look-at ramps; looking stops once it reaches 4.
        /// </summary>
        int lookCount;
        /// <summary>
        /// Current head IK weight, kept between 0 and 1.
        /// </summary>
        float lookWeight;
        /// <summary>
        /// Countdown to the next sight check, reloaded with 1 second.
        /// </summary>
        float timer;
        /// <summary>
        /// Pause after a shot, reloaded with 5 seconds; movement runs only once it is negative.
        /// </summary>
        float timer2;
        /// <summary>
        /// Limits path recalculation to once per second.
        /// </summary>
        float timer3;
        /// <summary>
        /// ps3 is the muzzle effect prefab and ps the blood effect prefab, both loaded from
        /// Resources.
        /// </summary>
        GameObject ps3;
        GameObject ps;

        /// <summary>
        /// Needs an object named Main at the scene root and an Animator on ob; timers start at 0.
        /// </summary>
        void Start() {
            main = GameObject.Find("/Main").GetComponent<Main>();
            anim = ob.GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            agent = GetComponent<NavMeshAgent>();
            path = new NavMeshPath();
            isCrouch = false;
            speed = 0.0f;
            ps3 = (GameObject)Resources.Load("GunFire");
            ps = (GameObject)Resources.Load("Eff_Blood_1");
            StartCoroutine(stateSakura());
            timer = 0;
            timer2 = 0;
            timer3 = 0;
        }

        void Update() {
            // An agent switched on during the previous frame is switched off again, so position
            // comes from MoveUpdate's own stepping.
            if (agent.enabled) agent.enabled = false;
            // Because timer starts at 0, the first frame takes it negative and the second frame
            // runs the first sight check; after that the check runs every second.
            if (timer >= 0) {
                timer -= Time.deltaTime;
            } else {
                timer = 1.0f;
                agent.enabled = true;
                agent.updatePosition = true;
                agent.updateRotation = true;

                // Shoots only once the 5-second pause has run out and entry 2 is within 15 units,
                // not behind and unobstructed; the return skips movement for this frame.
                if (timer2 <= 0 && lookable(2, 15)) {
                    timer2 = 5.0f;
                    LookAtNow(2);
                    anim.SetFloat("speed", 0);
                    anim.SetTrigger("Fire");
                    Invoke("NPCfire", 0.5f);
                    return;
                }
            }

            // Since timer2 also starts at 0, the first frame skips movement as well.
            if (timer2 >= 0) {
                timer2 -= Time.deltaTime;
            } else {
                //movement
                MoveUpdate();
            }
        }
        /// <summary>
        /// Endless loop: each round computes a path to the chosen Main.ch entry, yields until
        /// isGoal, then idles for a random 3 to 10 seconds; a null entry is retried next frame.
        /// </summary>
        IEnumerator stateSakura() {
            while (true) {
                goalNo = -1;
                goal = Main.ch[lookTarget < 0 ? 2 : lookTarget];
                if (goal != null) {
                    calcPath();
                    isGoal = isGoal2 = false;
                    speed = 1.0f;
                    while (isGoal == false) yield return null;
                    yield return new WaitForSeconds(Random.Range(3f, 10f));
                }
                yield return null;
            }
        }

        /// <summary>
        /// The anim speed stays 0 when the goal is reached or while the Fire state plays.
        /// </summary>
        void MoveUpdate() {
            anim.SetFloat("speed", 0);
            if (isGoal) return;
            if (isAnime("Fire")) return;

            anim.SetFloat("speed", 1);
            if (timer3 >= 0) timer3 -= Time.deltaTime;
            // Recomputes the path only if the goal object has moved at least 1 unit from the
            // stored, NavMesh-snapped goalPos.
            if (timer3 <= 0 && goal && Vector3.Distance(goal.transform.position, goalPos) >= 1) {
                timer3 = 1;
                calcPath();
            }
            Quaternion targetRotation;
            Vector3 _goalDir, _fwd;
            Vector3 p1 = transform.position;
            // Height gaps under 1.5 are ignored; for example, 0.3 horizontal and 1.0 vertical
            // counts as 0.3, which is under 0.4 and ends the walk.
            if (Mathf.Abs(p1.y - goalPos.y) < 1.5f) p1.y = goalPos.y;
            float dis = Vector3.Distance(p1, goalPos);
            if (dis < 0.4f) {
                transform.position = goalPos;
                isGoal = true;
                return;
            }
            if (path.corners.Length == 0) return;
            // Clamps index, because a recomputed path can have fewer corners than the old index.
            if (index > path.corners.Length - 1) index = path.corners.Length - 1;
            if (index < 0) index = 0;
            p1 = transform.position;
            dis = 0;
            if (Mathf.Abs(p1.y - path.corners[index].y) < 1.5f) p1.y = path.corners[index].y;
            dis = Vector3.Distance(p1, path.corners[index]);
            // Within 0.2 of a corner the character snaps onto it and advances, and walking resumes
            // next frame.
            if (dis < 0.2f) {
                transform.position = path.corners[index];
                if (index < path.corners.Length - 1) index++;
                else isGoal2 = true;
                return;
            }
            // Faces the corner using yaw only, so the body stays upright.
            targetRotation = Quaternion.LookRotation(path.corners[index] - transform.position);
            Vector3 euler = targetRotation.eulerAngles;
            if (euler.y != 0) {
                targetRotation = Quaternion.Euler(0, targetRotation.eulerAngles.y, 0);
                transform.rotation = targetRotation;
            }
            _goalDir = (path.corners[index] - transform.position).normalized;
            _fwd = transform.forward;
            // Forward keeps its horizontal heading but takes the slope of the direction to the
            // corner, so the step climbs or descends toward it.
            _fwd.y = _goalDir.y;
            _fwd = _fwd.normalized;
            if (isCrouch) {
                // Step per frame is deltaTime × speed × Main.speed2 × Main.speed4, cut to 30% when
                // crouching.
                transform.position += _fwd * Time.deltaTime * speed * Main.speed2 * Main.speed4 * 0.3f;
            } else {
                transform.position += _fwd * Time.deltaTime * speed * Main.speed2 * Main.speed4;
            }
        }

        /// <summary>
        /// Turns toward Main.ch[no2] about the vertical axis only; a null entry leaves the rotation
        /// unchanged.
        /// </summary>
        public void LookAtNow(int no2) {
            if (Main.ch[no2] == null) return;
            Quaternion rotation = Quaternion.LookRotation(Main.ch[no2].transform.position - transform.position);
            transform.rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);
        }

        /// <summary>
        /// Parameterless overload so Invoke can call it by name; it always targets entry 2.
        /// </summary>
        void NPCfire() {
            NPCfire(2);
        }

        /// <summary>
        /// Plays the shot sound and spawns a PoliceBullet at the muzzle, rotated toward the
        /// target's root but moving along fw toward its hip bone, plus a muzzle effect that lasts
        /// 0.5 seconds.
        /// </summary>
        void NPCfire(int no2) {
            playSound(main.se2);
            Vector3 vec = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
            vec = Vector3.zero;
            Quaternion rotation = Quaternion.LookRotation(Main.ch[no2].transform.position - gunfire.position);
            GameObject go = (GameObject)Instantiate((GameObject)Resources.Load("PoliceBullet"), gunfire.position + vec * 0.1f, rotation);
            go.transform.position = gunfire.position + vec * 0.1f;
            go.GetComponent<PoliceBullet>().fw = (Main.chcc[no2].playerHipmaster.transform.position - gunfire.position).normalized;
            go.GetComponent<PoliceBullet>().owner = 90;
            GameObject ps2 = (GameObject)Instantiate(ps3, gunfire.position, Quaternion.identity);
            Destroy(ps2, 0.5f);
        }

        /// <summary>
        /// Shows a blood effect at pos for 3 seconds and triggers the damage animation; the other
        /// arguments do not change the result.
        /// </summary>
        public void getDamage2(int no2, string parts, Vector3 pos, Vector3 forward, int attackpower, float damage) {
            GameObject ps2 = (GameObject)Instantiate(ps, pos, Quaternion.identity);
            Destroy(ps2, 3);
            anim.SetTrigger("damage");
        }
        public void playSound(AudioClip au) {
            audioSource.PlayOneShot(au);
        }
        /// <summary>
        /// True when the target is within maxDis and the unnormalised dot product with forward is
        /// above -0.15, so the target is in front, beside or barely behind. The line from here to
        /// its head must also hit nothing on layer mask 1, the Default layer.
        /// </summary>
        bool lookable(int no2, float maxDis) {
            if (no2 < 0) return false;
            if (Main.ch[no2] == null) return false;
            float dis = getDistance(no2);
            float dot = getDot(no2);
            RaycastHit hit;
            if (dis < maxDis && dot > -0.15f && !Physics.Linecast(transform.position, Main.chcc[no2].playerHead.transform.position, out hit, 1)) {
                return true;
            }
            return false;
        }

        float getDistance(int no2) {
            return Vector3.Distance(transform.position, Main.ch[no2].transform.position);
        }

        float getDot(int no2) {
            return Vector3.Dot(transform.forward, Main.ch[no2].transform.position - transform.position);
        }

        /// <summary>
        /// Makes up to 20 tries at a random offset of ±dis along forward, right and up, rejects
        /// points nearer than dis/2, and snaps the rest to the NavMesh within 3 units. It falls
        /// back to the current position and leaves the agent disabled either way.
        /// </summary>
        Vector3 getNextPos(float dis) {
            if (!agent.enabled) {
                agent.enabled = true;
                agent.updatePosition = true;
                agent.updateRotation = true;
            }
            Vector3 ret = Vector3.zero;
            NavMeshHit _hit = new NavMeshHit();
            Vector3 old = transform.position;
            for (int i = 0; i < 20; i++) {
                ret = transform.position;
                ret += transform.forward * Random.Range(-dis, dis);
                ret += transform.right * Random.Range(-dis, dis);
                ret += Vector3.up * Random.Range(-dis, dis);
                if (Vector3.Distance(old, ret) < dis * 0.5f) continue;
                if (NavMesh.SamplePosition(ret, out _hit, 3.0f, NavMesh.AllAreas)) {
                    ret = _hit.position;
                    agent.enabled = false;
                    return ret;
                }
            }
            agent.enabled = false;
            return transform.position;
        }
        /// <summary>
        /// Checks only the current state on Animator layer 0.
        /// </summary>
        bool isAnime(string name) {
            _stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            return _stateInfo.IsName(name);
        }

        /// <summary>
        /// Refreshes goalPos from the goal object, snaps it to the NavMesh and computes a path from
        /// the current position; the agent is enabled during the call and disabled before
        /// returning.
        /// </summary>
        void calcPath() {
            if (!agent.enabled) {
                agent.enabled = true;
                agent.updatePosition = true;
                agent.updateRotation = true;
            }

            // Falls back to Main.ch[goalNo] only when an index is set and the goal object is gone.
            if (goalNo >= 0 && goal == null) {
                goal = Main.ch[goalNo];
                goalPos = goal.transform.position;
            }
            if (goal != null) goalPos = goal.transform.position;
            NavMeshHit _hit;
            float dis2;
            // Search radius grows 0.1, 0.4, 0.7 … 1.9; with no hit, goalPos stays unsnapped.
            for (dis2 = 0.1f; dis2 < 2.0f; dis2 += 0.3f) {
                if (NavMesh.SamplePosition(goalPos, out _hit, dis2, NavMesh.AllAreas)) { goalPos = _hit.position; break; }
            }
            NavMesh.CalculatePath(transform.position, goalPos, NavMesh.AllAreas, path);
            // Corner 0 of a computed path is the start position, so walking begins at corner 1.
            index = 1;
            length = path.corners.Length;
            NextPos = Vector3.zero;
            if (path.corners.Length >= 2) NextPos = path.corners[1];
            if (agent.enabled) agent.enabled = false;
        }

        /// <summary>
        /// Ramps the head look-at weight by deltaTime per IK pass while the target is in front, 1
        /// to 4 units away and within 2 units vertically.
        /// </summary>
        void OnAnimatorIK() {
            if (lookTarget != -1) {
                if (Main.ch[lookTarget] == null) return;
                if (Main.ch[lookTarget].transform.position.y >= transform.position.y + 2) return;
                if (Main.ch[lookTarget].transform.position.y <= transform.position.y - 2) return;
                float dis = Vector3.Distance(Main.ch[lookTarget].transform.position, transform.position);
                float dot = Vector3.Dot(transform.forward, Main.ch[lookTarget].transform.position - transform.position);
                if (dot > 0 && dis > 1.0f && dis < 4 && lookCount < 4) {
                    // lookCount rises each time the weight reaches 1, and nothing resets it, so
                    // after four full glances the character stops looking for good.
                    if (lookWeight < 1 && lookWeight + Time.deltaTime >= 1) lookCount++;
                    lookWeight += Time.deltaTime;
                    if (lookWeight >= 1) lookWeight = 1;
                    anim.SetLookAtWeight(lookWeight, 0.2f, 0.5f, 0.6f, 1);
                    Vector3 pos2 = Main.chcc[lookTarget].playerHead.transform.position + Vector3.up * 0.2f;
                    // The aim point is lowered by 0.6 when the target stands in water and by 1.4
                    // when it crouches there.
                    if (Main.chcc[lookTarget].inWater && Main.chcc[lookTarget].isCrouch == false) pos2 += Vector3.down * 0.6f;
                    if (Main.chcc[lookTarget].inWater && Main.chcc[lookTarget].isCrouch == true) pos2 += Vector3.down * 1.4f;
                    anim.SetLookAtPosition(pos2);
                } else {
                    lookWeight = 0;
                    // Beyond 10 units, lookTarget becomes -1, which ends tracking and makes
                    // stateSakura fall back to entry 2.
                    if (dis > 10) lookTarget = -1;
                    anim.SetLookAtWeight(0, 0.2f, 0.8f, 0.9f, 1);
                }
            }
        }
    }

}
