using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// A dropped firework: when timer runs out it goes up as Main.doFireWorks and is gone.
	/// </summary>
	public class FireWorks : MonoBehaviour
	{
		public float timer;

		void Update()
		{
			if (timer <= 0) return;
			timer -= Time.deltaTime;
			if (timer > 0) return;
			Main main = GameObject.Find("/Main").GetComponent<Main>();
			main.StartCoroutine(main.doFireWorks(1, transform.position));
			Destroy(gameObject);
		}
	}
}
