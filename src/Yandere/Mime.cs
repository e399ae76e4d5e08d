using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// A mine ("Mine"/"BigMine"): armed by trigger, it explodes when a living character steps on it.
	/// </summary>
	public class Mime : TimeBomb
	{
		protected override void Update() { }

		void OnTriggerEnter(Collider other)
		{
			Character c = other.transform.root.GetComponent<Character>();
			if (trigger && c != null && !c.isDead) Explore();
		}
	}
}
