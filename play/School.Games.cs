// The scene's mini-game parts: the baseball diamond's mound and home plate (Main2 way points 20 and 21), the balls
// the characters find by path (/ball, /ball2) and the tennis ball prefab (tball) with their bodies, the sandbox's
// gravel (suna) and the gym's vaulting horse, each a trigger that the player's itemGetter touches.
using UnityEngine;
using Yandere;

public static partial class School
{
	static partial void LoadGames()
	{
		GameObject[] way = GameObject.Find("/Main2").GetComponent<Main2>().wayPoints;
		way[20].transform.position = new Vector3(90f, 0f, 0f);
		way[21].transform.position = new Vector3(96f, 0f, -6f);
		foreach (string b in new[] { "/ball", "/ball2" }) Ball(GameObject.Find(b));
		EngineHost.AssetLoaded -= BallFill;
		EngineHost.AssetLoaded += BallFill;
		GameObject.Find("/Park/sandbox").transform.position = new Vector3(-60f, 0f, 60f);
		GameObject gravel = GameObject.Find("/Park/sandbox/gravel");
		gravel.AddComponent<BoxCollider>().isTrigger = true;
		gravel.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 2f);
		gravel.AddComponent<suna>();
		GameObject horse = GameObject.Find("/Gym/vaulting horse");
		horse.transform.position = new Vector3(-60f, 0.9f, 80f);
		horse.AddComponent<BoxCollider>().isTrigger = true;
		horse.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 1.5f);
	}

	static void BallFill(string p, Object a)
	{
		if (p == "tball") Ball((GameObject)a);
	}

	static void Ball(GameObject ball)
	{
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<ball2>();
	}
}
