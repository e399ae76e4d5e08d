using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// The pitched baseball: moves by speed (units per second) each frame.
	/// </summary>
	public class baseBall : MonoBehaviour
	{
		public Vector3 speed;

		void Update() { transform.position += speed * Time.deltaTime; }
	}
}
