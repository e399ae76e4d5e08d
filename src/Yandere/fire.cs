/*
 * Spreads fire objects and harms characters that touch them. A shared main.FireCount caps live
 * fires at 20: a fire created over the cap destroys itself, and each fire decrements the count
 * when it expires after 60 seconds. Every 5 seconds, a fire tries to place one copy a unit away in
 * a random upward-leaning direction, if a linecast on layer mask 1 finds nothing in the way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public class fire : MonoBehaviour
	{
		const int maxCount = 20;

		float timer;
		float timer2;

		RaycastHit hit;

		Main main;

		bool flag = true;

		private void Start ()
		{
			if (GameObject.Find ("/Main")) {
				main = GameObject.Find ("/Main").GetComponent<Main> ();

				if (main.FireCount >= maxCount) {
					GameObject.Destroy (gameObject);
					return;
				}

				main.FireCount++;
			}

			flag = true;
		}

		private void Update ()
		{
			timer += Time.deltaTime;

			timer2 += Time.deltaTime;

			if (timer >= 60f) {
				main.FireCount--;

				GameObject.Destroy (gameObject);

				return;
			}

			if (timer2 >= 5f && flag) {
				timer2 = 0f;



				if (main.FireCount >= maxCount) {
					return;
				}

				Vector3 dir = new Vector3 (UnityEngine.Random.Range (-0.5f, 0.5f), UnityEngine.Random.Range (0f, 0.5f), UnityEngine.Random.Range (-0.5f, 0.5f));

				dir = dir.normalized * 1f;

				if (!Physics.Linecast (transform.position, transform.position + dir, out hit, 1)) {
					GameObject ob = Instantiate (Resources.Load ("fire") as GameObject, Vector3.zero, Quaternion.identity);
					ob.name = ob.name.Replace ("(Clone)", string.Empty);

					ob.transform.position = transform.position + dir;

					// After one successful spawn, this fire stops spreading, and the copy runs its
					// own cycle.
					flag = false;
				}
			}
		}

		private void OnTriggerEnter (Collider other)
		{
			if (AMenu.is_review ())return;

			GameObject ob = other.gameObject.transform.root.gameObject;

			if (ob.name == "f02_h_tomoka" || ob.name == "f05_h_satomi" || ob.name == "m01_h_satosi" || ob.name == "p_Naoko" || ob.name == "p_Sakura" || ob.name == "npc" || ob.name == "Sakura" || ob.name == "Naoko") {
				Character c = ob.GetComponent<Character> ();

				if (c.freeze) {
					return;
				}

				if(c.isMobile)return;

				// An iced character is thawed, restored and thanked instead of harmed, while a
				// frozen or mobile one is ignored.
				if (c.isIced == true) {
					c.isIced = false;
					c.anim.speed = 1f;
					c.freeze = false;

					main.setupHair (c.no, c.hairNo, c.rev, c.hairColor, c.eyeColor, c.megane, c.cosNo);

					c.StartCoroutine (c.ThankYou (c.no));

					return;
				}

				c.timer3 = 0f;
				c.freeze = true;

				c.noBloodkill (transform.forward, 10f, 2f);

				c.shake0 ();
				c.killedVoice (c);
			}
		}
	}
}
