using UnityEngine;

public class rotate:MonoBehaviour {
	private Rigidbody rb;
	private float angle;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
		angle = 0;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// 70 degrees per second. angle grows without bound.
		angle += Time.deltaTime * 70;
		rb.MoveRotation (Quaternion.AngleAxis (angle, Vector3.up));
	}
}
