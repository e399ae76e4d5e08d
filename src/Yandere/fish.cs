/*
 * Swims an object toward random underwater goals in a coroutine while the character at Main.ch[2]
 * is past z -180. A new goal is picked only when the object is underwater (y at most -0.8) and
 * within 0.6 of the last goal. The pick retries up to 100 times, one per frame, until a linecast
 * on layer mask 1 is clear, and the result is clamped to depths -1.5 to -0.8. Each frame the
 * object turns and moves toward the goal unless it is held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public class fish : MonoBehaviour
	{
		public Vector3 goal;
		float timer;
		RaycastHit hit;

		Rigidbody rb;

		float speed = 1f;

		private void Start ()
		{
			// The first goal uses integer Random.Range, so each horizontal offset is a whole
			// number from -10 to 9.
			goal = transform.position + new Vector3 (UnityEngine.Random.Range (-10, 10), 0f, UnityEngine.Random.Range (-10, 10));

			rb = GetComponent<Rigidbody> ();

			StartCoroutine (stateMove ());

			timer = 0.3f;

			if (name == "Dolphin")
				speed = 1.5f;

			if (name == "Orca")
				speed = 1.3f;

			if (name == "Tuna")
				speed = 1.5f;

			if (name == "Shark")
				speed = 1.5f;

			if (name == "Turtle")
				speed = 1f;
		}

		IEnumerator stateMove ()
		{
			int i;

			while (true) {
				if (Main.ch [2].transform.position.z > -180f) {
					timer -= Time.deltaTime;

					if (timer <= 0f) {
						Vector3 v = transform.position;

						if (v.y <= -0.8f) {
							if (Vector3.Distance (goal, transform.position) < 0.6f) {
								// timer is reset only here, so while away from the goal the check
								// runs every frame.
								timer = 0.3f;

								if (UnityEngine.Random.Range (0f, 1000f) < 100f) {
									yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 1f));
								}

								goal = transform.position
									+ new Vector3 (UnityEngine.Random.Range (-15f, 15f),
										UnityEngine.Random.Range (-0.5f, 0.5f),
										UnityEngine.Random.Range (-15f, 15f));

								for (i = 0; i < 100; i++) {
									if (Physics.Linecast (transform.position, goal, out hit, 1)) {
										goal = transform.position
										+ new Vector3 (UnityEngine.Random.Range (-15f, 15f),
											UnityEngine.Random.Range (-0.5f, 0.5f),
											UnityEngine.Random.Range (-15f, 15f));
									} else {
										break;
									}


									yield return null;
								}

								if (goal.y > -0.8f) {
									goal.y = -0.8f;
								}
								if (goal.y < -1.5f) {
									goal.y = -1.5f;
								}
							}
						}
					}

					// Not moved while in either hold slot of Main.chcc[2]. The first underwater
					// frame makes it kinematic and clears its rotation.
					if (transform.position.y <= -0.8f && Main.chcc [2].holdItem != gameObject && Main.chcc [2].holdItem2 != gameObject) {
						if (rb && !rb.isKinematic) {
							rb.isKinematic = true;
							transform.rotation = Quaternion.identity;
						}

						transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (goal - transform.position), speed * Time.deltaTime);
						transform.position += transform.forward * speed * Time.deltaTime;
					}
				}

				yield return null;
			}
		}
	}
}
