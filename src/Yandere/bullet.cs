using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// A gun bullet (Character.fire): flies along fw at speed for 5 s and hurts the first character
	/// it meets other than its owner (as NPCbullet).
	/// </summary>
	public class bullet : MonoBehaviour
	{
		public Vector3 fw;
		public int owner;
		public float damage;
		public float speed;
		float timer = 5f;

		void Update()
		{
			transform.position += fw * Time.deltaTime * speed;
			timer -= Time.deltaTime;
			if (timer <= 0) Destroy(gameObject);
		}

		void OnTriggerEnter(Collider other)
		{
			if (other.name == "swimCollider" || other.name == "waterCollider" || other.name == "poolInTrigger" || other.name == "poolNavMesh") return;
			Character chara = other.transform.root.GetComponent<Character>();
			if (chara != null && chara.no == owner) return;
			Destroy(gameObject);
			if (chara != null) chara.getDamage3(owner, other.name, transform.position, fw, (int)damage, damage);
		}
	}
}
