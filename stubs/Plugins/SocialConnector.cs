// Stand-in for the SocialConnector plugin (the native share sheet): logs what is shared and whether the image exists.
using System.IO;
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string imagePath)
		{
			Debug.Log("Share: " + text + " " + url + " " + imagePath + (File.Exists(imagePath) ? "" : " (image missing)"));
		}
	}
}
