/*
 * Every 2 seconds, shows or hides the desk's two objects and a linked character's ob1. They are
 * shown only when main.datetime falls in one of six fixed windows and that character is seated
 * here. The linked character is found once at Start as the first of 48 chairs within 0.5 units,
 * and that index is used for both Main.studentChair and Main.chcc.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public class desk : MonoBehaviour
	{
		Main main;

		/// <summary>
		/// Stays -1 when no chair is close enough, which turns off the seated check.
		/// </summary>
		int owner = -1;

		float timer = 2f;

		public GameObject ob1;
		public GameObject ob2;

		public GameObject item;

		private void Start ()
		{
			item = null;

			main = GameObject.Find ("/Main").GetComponent<Main> ();

			if (ob1) ob1.SetActive (false);
			if (ob2) ob2.SetActive (false);

			for (int i = 0; i < 48; i++) {
				float d = Vector3.Distance (Main.studentChair [i].transform.position, transform.position);

				if (d < 0.5f) {
					owner = i;

					break;
				}
			}
		}

		private void Update ()
		{
			if (timer > 0f) {
				timer -= Time.deltaTime;

				return;
			} else {
				timer = 2f;
			}


			int flag = -1;

			// Each window spans 1800 datetime units, and flag stays -1 outside all six.
			if (main.datetime >= 28800f && main.datetime < 30600f) {
				flag = 1;
			}

			if (main.datetime >= 32400f && main.datetime < 34200f) {
				flag = 1;
			}

			if (main.datetime >= 36000f && main.datetime < 37800f) {
				flag = 1;
			}

			if (main.datetime >= 39600f && main.datetime < 41400f) {
				flag = 1;
			}

			if (main.datetime >= 46800f && main.datetime < 48600f) {
				flag = 1;
			}

			if (main.datetime >= 50400f && main.datetime < 52200f) {
				flag = 1;
			}

			if (flag == 1 && owner != -1) {
				float d = Vector3.Distance (Main.chcc [owner].transform.position, transform.position);

				// Shown only when the character is within 0.6 of the desk and its taikuNo is 0.
				if (d < 0.6f && Main.chcc[owner].taikuNo == 0) {
					if(ob1)ob1.SetActive(true);
					if(ob2)ob2.SetActive(true);


					if (Main.chcc [owner].ob1 != null) {
						Main.chcc [owner].ob1.SetActive (true);
					}
				} else {
					if (ob1 && ob1.active) {
						ob1.SetActive (false);
					}

					if (ob2 && ob2.active) {
						ob2.SetActive (false);
					}


					if (Main.chcc [owner].ob1 != null && Main.chcc [owner].ob1.active) {
						Main.chcc [owner].ob1.SetActive (false);
					}
				}
			} else {
				if (ob1 && ob1.active) {
					ob1.SetActive (false);
				}

				if (ob2 && ob2.active) {
					ob2.SetActive (false);
				}

				if (owner != -1 && Main.chcc [owner].ob1 != null && Main.chcc [owner].ob1.active) {
					Main.chcc [owner].ob1.SetActive (false);
				}
			}
		}
	}
}
