using UnityEngine;

namespace Yandere {
    /// <summary>
    /// A car. A blast sets it on fire and throws it along dir and upward with power.
    /// </summary>
    public class Car : MonoBehaviour {
        public void fire(Vector3 dir, int power) {
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb) rb.AddForce((dir + Vector3.up) * power, ForceMode.Impulse);
            Instantiate(Resources.Load("fire") as GameObject, transform.position, Quaternion.identity);
        }
    }
}
