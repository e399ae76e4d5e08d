/*
 * Lets a trigger in a goat's hierarchy catch an object named "esa". While the root Goat is in
 * state 0, it stores that object's parent as the goat's esa and moves the goat to state 1.
 */
using UnityEngine;

namespace Yandere
{
	public class esa : MonoBehaviour
	{
		// owner
		Goat goat;

		private void Start ()
		{
			goat = transform.root.transform.gameObject.GetComponent<Goat> ();
		}


		private void Update ()
		{
		}

		private void OnTriggerEnter (Collider other)
		{
			if (goat.state == 0) {
				if (other.gameObject.name == "esa") {
					goat.esa = other.gameObject.transform.parent.gameObject;
					goat.state = 1;
				}
			}
		}

		private void OnTriggerExit (Collider other)
		{
			if (goat.state == 2) {
				if (other.gameObject.name == "esa") {
				}
			}
		}
	}
}
