using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// A flame of the flamegun: flies along fw for 1 s; what it touches (not its owner) catches fire.
	/// </summary>
	public class FireBullet : MonoBehaviour
	{
		public Vector3 fw;
		public int owner;
		float timer = 1f;

		void Update()
		{
			transform.position += fw * Time.deltaTime * 10;
			timer -= Time.deltaTime;
			if (timer <= 0) Destroy(gameObject);
		}

		void OnTriggerEnter(Collider other)
		{
			if (other.name == "swimCollider" || other.name == "waterCollider" || other.name == "poolInTrigger" || other.name == "poolNavMesh") return;
			Character chara = other.transform.root.GetComponent<Character>();
			if (chara != null && chara.no == owner) return;
			Destroy(gameObject);
			Instantiate(Resources.Load("fire") as GameObject, transform.position, Quaternion.identity);
		}
	}
}
