/*
 * A rocket that flies along fw at 15 units per second, is removed after 20 seconds, and explodes
 * on any solid collision and most trigger hits. Trigger hits on water and pool colliders, the
 * launcher and the listed character roots are ignored. Hits on time bombs or mines detonate those
 * instead. Explore makes the effects, damages every Main.ch entry within 3 units and fires every
 * car within 4.5 units; a blast that reaches entry 2 ends the game.
 */
using UnityEngine;

namespace Yandere {
    public class Rocket : MonoBehaviour {
        public Vector3 fw;
        public int owner;
        float timer;
        GameObject ps;
        bool firstFlag;
        bool exploded;
        Main main;
        CarAI carAI;

        /// <summary>
        /// Main is looked up only if present, yet Explore calls main; an object named CarAI at the
        /// scene root is required.
        /// </summary>
        void Start() {
            if (GameObject.Find("/Main")) main = GameObject.Find("/Main").GetComponent<Main>();
            firstFlag = true;
            timer = 20.0f;
            carAI = GameObject.Find("/CarAI").GetComponent<CarAI>();
        }

        void Update() {
            transform.position += fw * Time.deltaTime * 15;
            if (timer > 0) timer -= Time.deltaTime;
            else Destroy(this.gameObject);
        }

        void OnTriggerEnter(Collider other) {
            if (other.name == "swimCollider") return;
            if (other.name == "waterCollider") return;
            if (other.name == "poolInTrigger") return;
            if (other.name == "poolNavMesh") return;
            GameObject parent = other.gameObject.transform.root.gameObject;
            if (parent.name == "RocketLauncher") return;
            if (parent.name == "f02_h_tomoka" || parent.name == "m01_h_satosi" || parent.name == "p_Sakura" || parent.name == "p_Naoko") return;
            if (firstFlag && (parent.name == "TimeBomb" || parent.name == "BigTimeBomb")) {
                parent.GetComponent<TimeBomb>().Explore();
                return;
            } else if (firstFlag && (parent.name == "Mine" || parent.name == "BigMine")) {
                parent.GetComponent<Mime>().Explore();
                return;
            } else if (firstFlag && (parent.name == "npc" || parent.name == "Sakura" || parent.name == "Naoko")) {
                Explore();
                firstFlag = false;
                return;
            } else {
                Explore();
            }
        }

        void OnCollisionEnter(Collision col) {
            Explore();
            if (col.gameObject.name == "Car") Debug.Log("car hit");
        }

        public void Explore() {
            // exploded stops a second run, for example when a trigger and a collision arrive in
            // the same frame before Destroy takes effect at frame end.
            if (exploded) return;
            exploded = true;
            Destroy(this.gameObject);
            GameObject bom = (GameObject)Instantiate((GameObject)Resources.Load("Explosion"), transform.position, Quaternion.identity);
            bom.transform.localScale = new Vector3(5, 5, 5);
            Destroy(bom, 6); // 大きな爆発
            GameObject smo = (GameObject)Instantiate((GameObject)Resources.Load("Smoke"), transform.position, Quaternion.identity);
            Destroy(smo, 6); // 煙
            main.playSound(main.se34);
            float range = 3; // 爆風の範囲
            // Blast strength falls with distance as 70 − 5·dis, for example 55 at 3 units; dead
            // characters get it as an upward impulse on the hip rigidbody, and living ones take it
            // as damage.
            for (int i = 0; i < Main.ch.Count; i++) {
                if (Main.ch[i] == null) continue;
                float dis = Vector3.Distance(Main.ch[i].transform.position, transform.position);
                if (dis <= range) {
                    if (Main.chcc[i].playerHipmaster == null) continue;
                    if (Main.chcc[i].isDead) {
                        Main.chcc[i].playerHipmaster.GetComponent<Rigidbody>().AddForce(Vector3.up * (70 - dis * 5), ForceMode.Impulse);
                    } else {
                        Main.chcc[i].getDamage(2, Main.chcc[i].playerHipmaster.name, Main.ch[i].transform.position, -Main.ch[i].transform.forward, (int)(70 - dis * 5), 110);
                        // Entry 2 caught in the blast ends the game: its murder number is cleared,
                        // Main.isGameOver is set and the se20 BGM plays.
                        if (i == 2) {
                            Main.chcc[2].clearMurderNo(2);
                            Main.isGameOver = true;
                            main.playBGM(main.se20);
                        }
                    }
                }
            }
            for (int i = 0; i < carAI.cars.Length; i++) {
                float dis = Vector3.Distance(carAI.cars[i].transform.position, transform.position);
                // Cars use a wider radius of 1.5 × 3 = 4.5 units and are fired along the rocket's
                // heading.
                if (dis <= range * 1.5f) {
                    carAI.cars[i].GetComponent<Car>().fire(transform.forward, 30);
                }
            }
        }
    }
}
