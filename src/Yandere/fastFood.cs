/*
 * Settles a physics item onto a carried tray. After its first 10 frames, once it is nearly still
 * (speed under 0.03) and has a parent, it turns kinematic. If Main.chcc[2] was seen holding an
 * object named "tray", the item is also reparented under that tray's food object.
 */
using UnityEngine;

namespace Yandere
{
	public class fastFood : MonoBehaviour
	{
		Rigidbody rb;
		int count;

		tray myTray;

		Main main;

		private void Start ()
		{
			if (GameObject.Find("/Main"))
				main = GameObject.Find("/Main").GetComponent<Main>();

			if (!main)return;
			
			count = 0;

			rb = GetComponent<Rigidbody> ();

			myTray = null;
		}
		
		private void Update ()
		{
			if (!main)return;

			// The tray is captured once and kept even after it is put down.
			if (myTray == null && Main.chcc [2].holdItem != null && Main.chcc [2].holdItem.name == "tray") {
				myTray = Main.chcc [2].holdItem.GetComponent<tray> ();
			}

			if (rb == null)
				return;

			if (count < 10) {
				count++;
			}

			if (count >= 10) {
				if (rb.velocity.magnitude < 0.03f) {
					if (gameObject.transform.parent != null) {
						rb.isKinematic = true;


						if (myTray != null) {
							transform.parent = myTray.food.transform;
						}
					}
				}
			}
		}

		void OnCollisionEnter (Collision col)
		{
			
		}
	}
}
