// The school world's scene parts: the zombie spawn points lie outside the school grounds (the hourly wave comes in from there).
using UnityEngine;
using Yandere;

public static partial class School
{
	static partial void LoadWorld()
	{
		Main main = GameObject.Find("/Main").GetComponent<Main>();
		main.SpawnZ.transform.position = new Vector3(-80f, 0f, 60f);
		main.SpawnZ2.transform.position = new Vector3(80f, 0f, 60f);
	}
}
