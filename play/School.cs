// The scene loader: makes what the game's scene holds and its code does not make (the root object
// "Main" with the game's Main component, the camera with its audio sources, the references that the
// scene hands in as blank placeholders), and reads the start's input commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Yandere;

public static partial class School
{
	public const string SceneName = "School";

	public static void Start()
	{
		EngineHost.RegisterSceneLoader(SceneName, Load);
		EngineHost.AssetLoaded = Fill;
		EngineHost.LoadScene(SceneName);
		EngineHost.RunFrames(1);
	}

	// The panels of the scene's canvas; Main's Awake switches them by name among the canvas's children.
	static readonly string[] Panels = { "TopMenu", "SetupMenu", "Move", "Game", "Mission", "Kakunin", "SmartPhone", "Chat", "Ghost", "Kuji", "LOADING", "Talk" };

	// How many entries the scene hands in for each array that the code indexes.
	static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
	{
		{ "points", 24 }, { "gameItems", 42 }, { "myHome", 20 }, { "LockItems", 100 }, { "armBands", 4 }, { "costuneMaterials", 54 },
		{ "faceMaterials", 13 }, { "hairMaterials", 13 }, { "NakahairMaterials", 13 }, { "maleCos", 13 }, { "maleHairFace", 13 },
		{ "hair01", 13 }, { "hair02", 13 }, { "hair03", 13 }, { "hair04", 13 }, { "hair05", 13 }, { "hair06", 13 }, { "hair07", 13 },
		{ "hair08", 13 }, { "hair09", 13 }, { "hair10", 13 }, { "hair11", 13 }, { "maleHair02", 5 }, { "maleHair03", 5 },
		{ "naokoMaterials", 6 }, { "snowMaterials", 1 }, { "maleMesh", 8 }, { "humanoidMeshes", 14 }, { "humanoidMeshes2", 14 },
		{ "wayPoints", 29 }, { "libChairs", 26 }, { "CouncilChairs", 4 }, { "SeaChairs", 4 },
	};

	// Objects whose names the code tells apart.
	static readonly Dictionary<string, string[]> Names = new Dictionary<string, string[]>
	{
		{ "mensToilets", new[] { "wct", "toilet02", "wct", "toilet02" } },
	};

	// The parts of a character model that the code looks up by name.
	static readonly string[] ModelParts = ("Hips Spine Neck Head Hair Hair2 Hip_L Knee_L Hip_R Knee_R Shoulder_L Elbow_L Shoulder_R Elbow_R LeftUpLeg LeftLeg RightUpLeg RightLeg LeftArm LeftForeArm RightArm RightForeArm RightHand LeftHand RightGrip LeftGrip RightFoot LeftFoot Wrist_R Wrist_L " +
		"Root_M Spine1_M Head_M joint_Torso joint_HipMaster joint_Head joint_Neck gravity characterUI StatusText StatusTextOutline " +
		"characterUI/FukidasiImage FukidasiText WarnImage SmileImage NamidaImage HeartParticle f02_h_Merged m01_schoolwear_000_h U_Char U_Char_0 " +
		"writing_implements01_pen chalk01_white eyebrow_b_Left eyebrow_b_Right Head/megane Head/megane2 Head/megane3 Head/megane4 Head_M/megane Head_M/megane2 Head_M/megane3 Head_M/megane4 RIK LIK Naoko_Maid").Split(' ');

	static readonly string[] PlayerModels = { "f02_h_tomoka", "f05_h_satomi", "m01_h_satosi", "p_Naoko", "p_Sakura" };

	// A model from Resources gets the parts that its asset would hold.
	static void Fill(string path, UnityEngine.Object asset)
	{
		if (!(asset is GameObject model)) return;
		if (path.StartsWith("Yandere/"))
		{
			foreach (string part in ModelParts) model.transform.Find(part);
			// The player models hold the head-look and hand IK on their root, where the player's Animator is.
			if (Array.IndexOf(PlayerModels, path.Substring(8)) >= 0) model.AddComponent<IK>();
		}
		if (path.StartsWith("hairs/")) { model.transform.Find("Hair"); model.transform.Find("Hair2"); }
		// Body and hair meshes carry two materials (costume or hair, and face).
		foreach (string mesh in new[] { "f02_h_Merged", "m01_schoolwear_000_h", "U_Char", "U_Char_0", "Hair", "Hair2" })
		{
			Transform t = Child(model.transform, mesh);
			if (t != null) t.gameObject.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
		}
	}

	static Transform Child(Transform parent, string name)
	{
		foreach (Transform t in parent) if (t.name == name) return t;
		return null;
	}

	// The game's own scripts that the scene hands in (the rest it finds or makes itself).
	static readonly HashSet<string> HandedScripts = new HashSet<string> { "UnityAdsScript", "Joypad", "Joystick" };

	static void Load()
	{
		GameObject cam = GameObject.Find("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AudioSource>();
		foreach (string panel in Panels) GameObject.Find("/Canvas/" + panel);
		GameObject.Find("マトリックス").AddComponent<Matrix>();
		// The café's chairs (two of each type) and dishes, the lights, a classroom clock and the houses, found by tag.
		for (int i = 0; i < 4; i++) Tagged("/Cafe/Chair" + i, "CafeChair").AddComponent<chair>().type = i % 2;
		for (int i = 0; i < 2; i++) { Tagged("/Cafe/Food/food" + i, "CafeFood"); Tagged("/Cafe/Food3/fastfood" + i, "CafeFood3"); }
		for (int i = 0; i < 2; i++) Tagged("/Lights/Light" + i, "LIGHT").AddComponent<Light>();
		for (int i = 0; i < 6; i++)
		{
			GameObject room = new GameObject("CLASSROOM2");
			room.transform.SetParent(GameObject.Find("/CLASSROOMS").transform, false);
			room.transform.Find("clock01/long");
			room.transform.Find("clock01/short");
		}
		for (int i = 0; i < 20; i++) Tagged("/Town/House" + i, "House").AddComponent<house>();
		Make<Main2>("Main2").gameObject.SetActive(true);
		Main main = Make<Main>("Main");
		main.gameObject.AddComponent<trump>();
		main.gameObject.SetActive(true);
		for (int i = 4; i <= 7; i++) Make<OneRoom>("OneRooms/OneRoomM" + i).gameObject.SetActive(true);
		LoadParts();
		LoadOnline();
		LoadMenus();
		LoadWorld();
		LoadAds();
		LoadAction();
		LoadTalk();
		LoadGames();
		LoadParts2();
	}

	// The scene's other parts, each made in its own file.
	static partial void LoadParts();
	static partial void LoadOnline();
	static partial void LoadMenus();
	static partial void LoadWorld();
	static partial void LoadAds();
	static partial void LoadAction();
	static partial void LoadTalk();
	static partial void LoadGames();
	static partial void LoadParts2();

	static GameObject Tagged(string path, string tag)
	{
		GameObject go = GameObject.Find(path);
		go.tag = tag;
		return go;
	}

	// A scene object with its script, whose references are handed in before its Awake runs.
	static T Make<T>(string name) where T : MonoBehaviour
	{
		GameObject go = GameObject.Find("/" + name);
		go.SetActive(false);
		T script = go.AddComponent<T>();
		HandIn(script, go.transform);
		return script;
	}

	// Fills each scene reference that is still empty with a blank placeholder under the holder.
	static void HandIn(MonoBehaviour script, Transform holder)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
		{
			Type t = f.FieldType;
			Type e = t.IsArray ? t.GetElementType() : t;
			if (f.IsLiteral || f.GetValue(script) != null || e.Assembly != typeof(GameObject).Assembly && !HandedScripts.Contains(e.Name)) continue;
			if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(t.GetElementType()))
			{
				Names.TryGetValue(f.Name, out string[] names);
				Array a = Array.CreateInstance(t.GetElementType(), names != null ? names.Length : Sizes.TryGetValue(f.Name, out int n) ? n : 0);
				for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), holder, f.Name + "/" + (names != null ? names[i] : f.Name + i)), i);
				f.SetValue(script, a);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			{
				f.SetValue(script, Blank(t, holder, f.Name));
			}
		}
	}

	static UnityEngine.Object Blank(Type t, Transform holder, string path)
	{
		if (t == typeof(GameObject)) return holder.Find(path).gameObject;
		if (t == typeof(Transform)) return holder.Find(path);
		if (typeof(Component).IsAssignableFrom(t)) return holder.Find(path).gameObject.GetComponent(t);
		UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
		o.name = path;
		return o;
	}

	// Runs one input line; false ends the run.
	public static bool Command(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1] : "";
		// A tapped or shown path runs to the end of the line, since the scene's names hold spaces ("Button (1)").
		string path = line.Trim().Substring(w[0].Length).Trim();
		string rest = w.Length > 2 ? w[2] : "";
		switch (w[0])
		{
			case "quit":
				return false;
			case "wait":
				EngineHost.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
				return true;
			case "axis":
				EngineHost.SetAxis(arg, float.Parse(rest, CultureInfo.InvariantCulture));
				return true;
			case "key":
				EngineHost.PressKey(arg);
				break;
			case "click":
			{
				GameObject go = EngineHost.FindAny(path);
				if (go == null || !go.activeInHierarchy || !EngineHost.Tap(go)) output.WriteLine("cannot tap " + path);
				break;
			}
			case "type":
			{
				GameObject go = EngineHost.FindAny(arg);
				if (go == null || !EngineHost.Type(go, rest)) output.WriteLine("no input field at " + arg);
				break;
			}
			case "show":
			{
				GameObject go = EngineHost.FindAny(path);
				output.WriteLine(path + ": " + (go == null ? "(none)" : EngineHost.ReadText(go)));
				return true;
			}
			default:
				output.WriteLine("unknown command: " + w[0]);
				return true;
		}
		EngineHost.RunFrames(1);
		return true;
	}
}
