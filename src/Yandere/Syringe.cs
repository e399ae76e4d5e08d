using UnityEngine;

namespace Yandere
{
	/// <summary>A marker of a pick-up the player stands at (itemGetter).</summary>
	public class Syringe : MonoBehaviour { }
}
