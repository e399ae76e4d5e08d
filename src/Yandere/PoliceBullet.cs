/*
 * A slower projectile that moves along fw at 5 units per second and is removed after 12 seconds.
 * Triggers from water, pool, rifle and other-bullet colliders are ignored, and hits on the root
 * named Sakura pass through. Shield or helmet hits and non-character hits destroy it with a
 * 2-second explosion. The first hit on a listed character damages it, passing the collider name as
 * the body part, and removes the bullet 0.2 seconds later.
 */
using UnityEngine;

namespace Yandere {
    public class PoliceBullet : MonoBehaviour {
        public Vector3 fw;
        public int owner;
        float timer;
        GameObject ps;
        bool firstFlag;

        void Start() {
            firstFlag = true;
            timer = 12.0f;
        }

        void Update() {
            transform.position += fw * Time.deltaTime * 5;
            if (timer > 0) timer -= Time.deltaTime;
            else Destroy(this.gameObject);
        }

        void OnTriggerEnter(Collider other) {
            if (other.name == "swimCollider") return;
            if (other.name == "waterCollider") return;
            if (other.name == "poolInTrigger") return;
            if (other.name == "poolNavMesh") return;
            if (other.name == "M4_Rifile2") return;
            if (other.name == "M4_Rifile") return;
            if (other.name == "PoliceBullet") return;
            if (AMenu.is_review()) return;
            if (other.name == "shield" || other.name == "Soldier_helmet") {
                Destroy(this.gameObject);
                ps = (GameObject)Resources.Load("Explosion");
                Destroy(Instantiate(ps, transform.position - transform.forward * 0.2f, transform.rotation), 2);
                return;
            }
            GameObject go = other.gameObject.transform.root.gameObject;
            if (go.name == "Sakura") return;
            if (firstFlag && (go.name == "f02_h_tomoka" || go.name == "f05_h_satomi" || go.name == "m01_h_satosi" || go.name == "p_Naoko" || go.name == "p_Sakura" || go.name == "npc" || go.name == "Naoko")) {
                Character chara = go.GetComponent<Character>();
                // A hit on the character's own held item is ignored, so the bullet can still reach
                // the body.
                if (chara.holdItem != null && chara.holdItem.name == other.name) return;
                if (chara.holdItem2 != null && chara.holdItem2.name == other.name) return;
                chara.getDamage3(owner, other.name, transform.position, transform.forward, 30, 20);
                // firstFlag stops a second damage call in the 0.2 seconds before removal; another
                // character hit in that window destroys it at once with an explosion.
                firstFlag = false;
                Destroy(this.gameObject, 0.2f);
            } else {
                Destroy(this.gameObject);
                ps = (GameObject)Resources.Load("Explosion");
                Destroy(Instantiate(ps, transform.position - transform.forward * 0.2f, transform.rotation), 2);
            }
        }
    }
}
