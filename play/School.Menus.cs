// The scene loader's part for the Mission panel: its reward button, whose click the scene hands to Main.GetMissionReward,
// and the list's node prefab, which holds its label in a child "Text" (the nodes that Awake has already made get theirs).
using UnityEngine;
using UnityEngine.UI;
using Yandere;

public static partial class School
{
	static partial void LoadMenus()
	{
		Main main = GameObject.Find("/Main").GetComponent<Main>();
		GameObject.Find("/Canvas/Mission/RewardButton").GetComponent<Button>().onClick.AddListener(main.GetMissionReward);
		(Resources.Load("Node") as GameObject).transform.Find("Text").GetComponent<Text>();
		foreach (GameObject node in main.mission)
		{
			Text label = node.GetComponentInChildren<Text>();
			if (label.gameObject != node) continue;
			node.transform.Find("Text").GetComponent<Text>().text = label.text;
			UnityEngine.Object.Destroy(label);
		}
	}
}
