/*
 * Gives the assigned rigidbody an upward impulse of the set force each time space is pressed.
 */
using UnityEngine;

public class RagdollTest : MonoBehaviour {

    public Rigidbody rb;
    public float force;
    // Use this for initialization
    void Start() {

    }
    
    void Update() {
        if (Input.GetKeyDown("space")) {
            rb.AddForce(Vector3.up * force, ForceMode.Impulse);
        }
    }
}
