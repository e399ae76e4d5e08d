/*
 * A projectile that flies along fw at 12 units per second and removes itself after 20 seconds. On
 * a trigger it ignores weapon, water and pool colliders, and does nothing while AMenu.is_review()
 * is true. The first hit on a listed character root damages that character unless it is the owner
 * or its type is below 50. Any other hit destroys the bullet with an explosion effect.
 */
using UnityEngine;

namespace Yandere {
    public class NPCbullet : MonoBehaviour {
        public Vector3 fw;
        public int owner;
        float timer;
        bool firstFlag;
        // Use this for initialization
        void Start() {
            firstFlag = true;
            timer = 20.0f;
        }

        // Update is called once per frame
        void Update() {
            transform.position += fw * Time.deltaTime * 12;
            if (timer > 0) timer -= Time.deltaTime;
            else Destroy(this.gameObject);
        }

        void OnTriggerEnter(Collider other) {
            if (other.name == "M4_Rifle") return;
            if (other.name == "Pistol") return;
            if (other.name == "swimCollider") return;
            if (other.name == "waterCollider") return;
            if (other.name == "poolInTrigger") return;
            if (AMenu.is_review()) return;
            if (other.name == "poolNavMesh") return;
            GameObject go = other.gameObject.transform.root.gameObject;
            if (go.name == "Pistol" || go.name == "M4_Rifle") return;
            // firstFlag limits damage to one character; a later character hit falls through to the
            // explosion branch.
            if (firstFlag && (go.name == "f02_h_tomoka" || go.name == "m01_h_satosi" || go.name == "f05_h_satomi" || go.name == "p_Naoko" || go.name == "p_Sakura" || go.name == "npc" || go.name == "Naoko" || go.name == "Sakura")) {
                Character chara = go.GetComponent<Character>();
                if (chara.no == owner) return;
                if (chara.type < 50) return;
                chara.getDamage3(owner, other.name, transform.position, transform.forward, 30, 30);
                firstFlag = false;
            } else {
                Destroy(this.gameObject);
                GameObject bom = (GameObject)Instantiate((GameObject)Resources.Load("Explosion"), transform.position - transform.forward * 0.2f, transform.rotation);
                // The explosion lives for the particle system's duration.
                Destroy(bom, bom.GetComponent<ParticleSystem>().duration);
            }
        }
    }
}
