/*
 * Holds a reservation number and a type, with the number reset to -1 at start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Yandere
{
	public class chair : MonoBehaviour
	{
		public int reserveNo;

		public int type;

		private void Start ()
		{
			reserveNo = -1;
		}

		private void Update ()
		{
		}
	}
}
