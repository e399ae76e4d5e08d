/*
 * Pushes this rigidbody away from a trigger named "Vespa" with an impulse of 150, or from one
 * named "Jeep" with 200, along the line between their positions.
 */
using UnityEngine;

public class getAttacked :MonoBehaviour
{
	Rigidbody rb;

	private void Start ()
	{
		rb = GetComponent<Rigidbody> ();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.name == "Vespa") {
			rb.AddForce ((transform.position - other.transform.position).normalized * 150f, ForceMode.Impulse);
		}

		if (other.name == "Jeep") {
			rb.AddForce ((transform.position - other.transform.position).normalized *200f, ForceMode.Impulse);
		}
	}
}
