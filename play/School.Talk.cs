// The scene loader's talk and phone parts: the characters' prefabs lie on a layer of their own (off the Default layer
// that sight lines, Character.lookable, cast against), and the phone list's row prefabs hold their text and buttons
// (Node: a text; Node2: a text and three buttons, call, timeline and e-mail).
using UnityEngine;
using UnityEngine.UI;

public static partial class School
{
	static partial void LoadTalk()
	{
		EngineHost.AssetLoaded -= TalkFill;
		EngineHost.AssetLoaded += TalkFill;
	}

	static void TalkFill(string p, UnityEngine.Object a)
	{
		if (p.StartsWith("Yandere/") && a is GameObject m) foreach (Transform t in m.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = 8;
		if (p != "Node" && p != "Node2") return;
		((GameObject)a).transform.Find("Text").gameObject.AddComponent<Text>();
		for (int i = 0; p == "Node2" && i < 3; i++) ((GameObject)a).transform.Find("Button" + i).gameObject.AddComponent<Button>();
	}
}
