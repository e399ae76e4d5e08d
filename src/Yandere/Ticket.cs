using UnityEngine;

namespace Yandere
{
	/// <summary>A hair or cloth ticket; no picks the costume (0 for a random one).</summary>
	public class Ticket : MonoBehaviour { public int no; }
}
