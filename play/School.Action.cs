// The scene's parts for the player's controls and the world's effects: the on-screen joypad buttons
// /Canvas/Game/Joypad/PadA..PadR (handed to Main as _joypadA.._joypadR), the player's pick-up trigger (itemGetter on
// the player prefabs), the town's cars (CarAI.cars) and houses' doors, and the fire prefab's script and trigger.
using UnityEngine;
using Yandere;

public static partial class School
{
	static partial void LoadAction()
	{
		Main main = GameObject.Find("/Main").GetComponent<Main>();
		foreach (string p in new[] { "A", "B", "X", "Y", "L", "R" })
			typeof(Main).GetField("_joypad" + p).SetValue(main, GameObject.Find("/Canvas/Game/Joypad/Pad" + p).AddComponent<Joypad>());
		// The player prefabs, and the player that Awake has already made from one.
		foreach (GameObject pf in new[] { main.pf2, main.pf2s, main.pf2m, Main.ch != null && Main.ch.Count > 2 ? Main.ch[2] : null })
		{
			if (pf == null) continue;
			GameObject g = pf.transform.Find("itemGetter").gameObject;
			g.AddComponent<SphereCollider>().isTrigger = true;
			g.AddComponent<itemGetter>();
		}
		GameObject[] cars = new GameObject[2];
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i] = GameObject.Find("/Cars/Car" + i);
			cars[i].name = "Car";
			cars[i].transform.position = new Vector3(40 + 10 * i, 0, -40);
			cars[i].AddComponent<Rigidbody>();
			cars[i].AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
			cars[i].AddComponent<Car>();
		}
		GameObject.Find("/CarAI").AddComponent<CarAI>().cars = cars;
		// The town's houses stand in a row; walking into one opens its room.
		GameObject[] houses = GameObject.FindGameObjectsWithTag("House");
		for (int i = 0; i < houses.Length; i++)
		{
			houses[i].transform.position = new Vector3(-100 - 12 * i, 0, -100);
			houses[i].AddComponent<BoxCollider>().isTrigger = true;
			houses[i].GetComponent<BoxCollider>().size = new Vector3(4, 3, 4);
			houses[i].GetComponent<house>().no = i;
		}
		EngineHost.AssetLoaded -= FireFill;
		EngineHost.AssetLoaded += FireFill;
	}

	static void FireFill(string path, Object asset)
	{
		if (path == "fire" && asset is GameObject f) { f.AddComponent<SphereCollider>().isTrigger = true; f.AddComponent<fire>(); }
	}
}
