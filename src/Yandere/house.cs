/*
 * Builds a room interior when the character numbered 2 enters this trigger and removes it on exit.
 * At most one room is kept, in main.targetRoom, with main.inRoom as the shared flag. Even house
 * numbers load "room" and odd ones "room2", placed at the origin of this object's parent. Only the
 * first entry per house can drop loot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public class house : MonoBehaviour
	{
		Main main;

		bool first;

		public int no;

		private void Start ()
		{
			if (GameObject.Find ("/Main")) {
				main = GameObject.Find ("/Main").GetComponent<Main> ();
			}

			first = true;
		}

		private void Update ()
		{
			
		}

		private void OnTriggerEnter (Collider other) {
			Character ob = other.transform.root.gameObject.GetComponent<Character>();

			if (ob != null && ob.no == 2) {
				if (!main.inRoom) {
					main.inRoom = true;

					if (main.targetRoom != null) {
						GameObject.Destroy (main.targetRoom);
					}

					if (no % 2 == 0) {
						main.targetRoom = Instantiate (Resources.Load ("room")) as GameObject;
					} else {
						main.targetRoom = Instantiate (Resources.Load ("room2")) as GameObject;
					}

					main.targetRoom.name = main.targetRoom.name.Replace ("(Clone)", string.Empty);

					main.targetRoom.transform.SetParent (transform.parent.gameObject.transform);
					main.targetRoom.transform.localPosition = new Vector3 (0f, 0f, 0f);
					main.targetRoom.transform.localRotation = Quaternion.EulerAngles (0f, 0f, 0f);

					if (first) {
						first = false;

						Vector3 v;
						int i;

						v = new Vector3 (UnityEngine.Random.Range (-0.5f, 0.5f), UnityEngine.Random.Range (3f, 2f), UnityEngine.Random.Range (-0.5f, 0.5f));

						i = 0;
						// 3000 in 10000 (30%) chance to drop 50 to 149 coins.
						if (UnityEngine.Random.Range (0, 10000) < 3000) {
							int n = UnityEngine.Random.Range (50, 150);
							main.dropCoin (n, main.targetRoom.transform.position + v);
						}

						// Integer Random.Range(1, 2) always returns 1 and k runs from 0 to 1, so
						// two item spawns are tried. Each draws from gameItems 13 to 38 and is
						// skipped when that slot is null.
						for (int count = UnityEngine.Random.Range (1, 2), k = 0; k <= count; k++) {
							v = new Vector3 (UnityEngine.Random.Range (-0.5f, 0.5f), UnityEngine.Random.Range (2f, 1f), UnityEngine.Random.Range (-0.5f, 0.5f));

							i = UnityEngine.Random.Range (13, 39);

							if (main.gameItems [i] != null) {
								GameObject ob1 = Instantiate (main.gameItems [i]);
								ob1.name = ob1.name.Replace ("(Clone)", string.Empty);

								ob1.transform.position = main.targetRoom.transform.position + v;
								ob1.transform.rotation = main.targetRoom.transform.rotation;
							}
						}
					}
				}
			}
		}

		private void OnTriggerExit (Collider other) {
			Character ob = other.transform.root.gameObject.GetComponent<Character>();

			if (ob != null && ob.no == 2) {
				if (main.inRoom) {
					main.inRoom = false;

					if (main.targetRoom != null) {
						GameObject.Destroy (main.targetRoom);
					}
				}
			}
		}
	}
}
