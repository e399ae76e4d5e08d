using UnityEngine;

namespace Yandere {
    /// <summary>
    /// On /CarAI: the cars on the roads, which a rocket blast reaches.
    /// </summary>
    public class CarAI : MonoBehaviour {
        public GameObject[] cars = new GameObject[0];
    }
}
