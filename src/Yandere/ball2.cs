using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// A thrown ball: flies without gravity for timer seconds, then falls and belongs to nobody.
	/// </summary>
	public class ball2 : MonoBehaviour
	{
		public int owner = -1;
		public float timer;

		void Update()
		{
			if (timer <= 0) return;
			timer -= Time.deltaTime;
			if (timer > 0) return;
			GetComponent<Rigidbody>().useGravity = true;
			owner = -1;
		}
	}
}
