using UnityEngine;

namespace Yandere
{
	/// <summary>A gun: bullets left in it and the magazine size.</summary>
	public class weapon : MonoBehaviour { public int bullets; public int magazine; }
}
