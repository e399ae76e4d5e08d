/*
 * Holds inspector references to four room objects; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneRoom : MonoBehaviour {
    public GameObject home;
    public GameObject chair;
    public GameObject bed;
    public GameObject toilet;

    void Start() {
    }

    void Update() {
    }
}
