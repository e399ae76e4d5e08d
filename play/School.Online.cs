// The scene loader's online part: the scene's lottery opener, a button whose onClick the scene sets to Main.kujiWindow(true)
// (the code itself never opens the Kuji window).
using UnityEngine;
using UnityEngine.UI;
using Yandere;

public static partial class School
{
	static partial void LoadOnline()
	{
		Main main = GameObject.Find("/Main").GetComponent<Main>();
		GameObject.Find("/Canvas/Game/Kuji").GetComponent<Button>().onClick.AddListener(() => main.kujiWindow(true));
	}
}
