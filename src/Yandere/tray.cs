using UnityEngine;

namespace Yandere
{
	/// <summary>A fast-food tray; food is the holder the dropped food is parented to.</summary>
	public class tray : MonoBehaviour { public GameObject food; }
}
