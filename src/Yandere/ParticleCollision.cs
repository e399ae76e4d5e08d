/*
 * When a particle hits one of the named roof or floor objects, stops Main.RainInner, but only
 * while entry 2 of Main.chcc has no kasa.
 */
using UnityEngine;

namespace Yandere {
    public class ParticleCollision : MonoBehaviour {
        void OnParticleCollision(GameObject obj) {
            Debug.Log("onParticle");
            string name = obj.name;
            if (name == "TopFloor_Merged" || name == "Roof" || name == "R001" || name == "gym" || name == "bus" || name == "FLOOR02_ROOMS_A_Merged") {
                if (Main.RainInner != null && Main.chcc[2].kasa == null) {
                    Main.RainInner.Stop();
                    Debug.Log("Inner stop");
                }
            }
        }
    }
}
