// The scene loader's part for the rewarded unlocks and the Move menu's weather: the cat ears among Main's game items
// carry their names, and the weather prefabs hold the particle systems that Main plays, the outer rain with its collision script.
using UnityEngine;
using Yandere;

public static partial class School
{
	static partial void LoadAds()
	{
		EngineHost.AssetLoaded -= Weather;
		EngineHost.AssetLoaded += Weather;
		Main main = GameObject.Find("/Main").GetComponent<Main>();
		for (int i = 1; i <= 3; i++) main.gameItems[7 + i].name = "Neko0" + i;
	}

	static void Weather(string path, UnityEngine.Object asset)
	{
		if (asset is GameObject g && path.EndsWith(" Parent Mobile"))
		{
			foreach (string part in new[] { "RainInner", "RainOuter", "SnowInner", "SnowOuter" }) g.transform.Find(part);
			// The outer rain's hits on a roof stop the rain round the player.
			g.transform.Find("RainOuter").gameObject.AddComponent<ParticleCollision>();
		}
	}
}
