/*
 * Drives the object from keyboard axes each frame: vertical input moves it along its facing at up
 * to 3 units per second, and horizontal input turns it about the vertical axis at up to 10 degrees
 * per second.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    float ax;
    float ay;
    GameObject doll;
    Rigidbody rb;

    void Start() {
        rb = GetComponent<Rigidbody>();
        doll = GameObject.Find("halfup_sailor");
        GameObject leftFoot = FindDeep(doll, "joint_LeftFoot");
    }

    void Update() {
        ax = Input.GetAxis("Horizontal");
        ay = Input.GetAxis("Vertical");
        transform.position += transform.forward * ay * Time.deltaTime * 3;
        transform.Rotate(new Vector3(0, ax * Time.deltaTime * 10, 0));
    }

    void FixedUpdate() {
    }

    /// <summary>
    /// Returns the first transform under self, self included, whose name contains the given text,
    /// or null if none does.
    /// </summary>
    GameObject FindDeep(GameObject self, string name) {
        foreach (Transform child in self.GetComponentsInChildren<Transform>()) {
            if (child.name.IndexOf(name) >= 0) return child.gameObject;
        }
        return null;
    }
}
