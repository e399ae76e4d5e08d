using System.Collections;
using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// The online lobby of the scene "IntroScene": CmdUpdate relays server commands to it.
	/// </summary>
	public class IntroScene : MonoBehaviour
	{
		public string myId = "";
		public string sendId = "";
		public string wId = "";
		public bool webUnsetCmd;

		public void webCmdSend(string cmd, string from, string to)
		{
			FindObjectOfType<Main>().webCmdSend(from, to, cmd);
		}

		public void webUnset()
		{
			sendId = "";
			wId = "";
		}

		public IEnumerator killChs()
		{
			foreach (GameObject c in Main.ch)
			{
				Destroy(c);
			}
			Main.ch.Clear();
			Main.chcc.Clear();
			yield break;
		}
	}
}
