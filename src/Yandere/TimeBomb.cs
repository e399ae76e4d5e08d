using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// A bomb: once trigger is set (dropped, thrown or armed) it explodes after 5 s, or at once when
	/// a rocket hits it. The blast is Rocket.Explore's: explosion, smoke, sound and damage around,
	/// over a double range for BigTimeBomb.
	/// </summary>
	public class TimeBomb : MonoBehaviour
	{
		public bool trigger;
		float timer = 5f;
		bool exploded;

		protected virtual void Update()
		{
			if (!trigger) return;
			timer -= Time.deltaTime;
			if (timer <= 0) Explore();
		}

		public void Explore()
		{
			if (exploded) return;
			exploded = true;
			Main main = GameObject.Find("/Main").GetComponent<Main>();
			Destroy(gameObject);
			GameObject bom = (GameObject)Instantiate((GameObject)Resources.Load("Explosion"), transform.position, Quaternion.identity);
			bom.transform.localScale = new Vector3(5, 5, 5);
			Destroy(bom, 6);
			Destroy((GameObject)Instantiate((GameObject)Resources.Load("Smoke"), transform.position, Quaternion.identity), 6);
			main.playSound(main.se34);
			float range = name.StartsWith("Big") ? 6 : 3;
			for (int i = 0; i < Main.ch.Count; i++) {
				if (Main.ch[i] == null || Main.chcc[i].playerHipmaster == null) continue;
				float dis = Vector3.Distance(Main.ch[i].transform.position, transform.position);
				if (dis > range) continue;
				if (Main.chcc[i].isDead) Main.chcc[i].playerHipmaster.GetComponent<Rigidbody>().AddForce(Vector3.up * (70 - dis * 5), ForceMode.Impulse);
				else Main.chcc[i].getDamage(2, Main.chcc[i].playerHipmaster.name, Main.ch[i].transform.position, -Main.ch[i].transform.forward, (int)(70 - dis * 5), 110);
			}
		}
	}
}
