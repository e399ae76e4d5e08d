// The scene's parts for bone physics and the sea: a ribbon of three bones driven by MelroNex.PhysicalBone, with a ball,
// a post and a block that it can hit (set aside); an eye, a cursor marker and a walker;
// a dummy for getAttacked, a route drawer (navtest), an atlas; the sea animals' prefabs carry their fish script and body.
using System;
using System.Reflection;
using UnityEngine;
using MelroNex;
using Yandere;

public static partial class School
{
	static partial void LoadParts2()
	{
		GameObject ribbon = GameObject.Find("/Toys/Ribbon");
		ribbon.transform.position = new Vector3(50f, 3f, -50f);
		foreach (string b in new[] { "/Toys/Ribbon/b1", "/Toys/Ribbon/b1/b2", "/Toys/Ribbon/b1/b2/b3" }) GameObject.Find(b).transform.localPosition = new Vector3(0.3f, 0f, 0f);
		PhysicalBone bones = ribbon.AddComponent<PhysicalBone>();
		bones.boneAxis = AxisEnum.x;
		bones.colliders.AddRange(new Collider[] { GameObject.Find("/Toys/RibbonBall").AddComponent<SphereCollider>(), GameObject.Find("/Toys/RibbonPost").AddComponent<CapsuleCollider>(), GameObject.Find("/Toys/RibbonBlock").AddComponent<BoxCollider>() });
		for (int i = 0; i < 3; i++) bones.colliders[i].transform.position = new Vector3(50f + 2 * i, 3f, -45f);
		// An eye that turns to its target, a marker that follows the cursor, and a test walker on the arrows.
		GameObject.Find("/Toys/EyeTarget").transform.position = new Vector3(70f, 1f, -70f);
		GameObject eye = GameObject.Find("/Toys/Eye");
		eye.transform.position = new Vector3(60f, 1f, -75f);
		typeof(LookAtTarget).GetField("_target", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(eye.AddComponent<LookAtTarget>(), GameObject.Find("/Toys/EyeTarget").transform);
		GameObject.Find("/Toys/Cursor").AddComponent<MouseMove>().transform.position = new Vector3(60f, 1f, -80f);
		GameObject walker = GameObject.Find("/Toys/Walker");
		walker.transform.position = new Vector3(60f, 0f, -85f);
		walker.AddComponent<Rigidbody>().isKinematic = true;
		walker.AddComponent<Player>();
		// A dummy that vehicles knock away (set aside: Vespa, Jeep, and a Bike that doesn't count).
		GameObject dummy = GameObject.Find("/Toys/Dummy");
		dummy.transform.position = new Vector3(70f, 1f, -90f);
		dummy.AddComponent<BoxCollider>();
		dummy.AddComponent<Rigidbody>().useGravity = false;
		dummy.AddComponent<getAttacked>();
		foreach (string v in new[] { "Vespa", "Jeep", "Bike" })
		{
			GameObject car = GameObject.Find("/Toys/" + v);
			car.transform.position = new Vector3(80f, 1f, -90f - 5 * v.Length);
			car.AddComponent<BoxCollider>().isTrigger = true;
			car.AddComponent<Rigidbody>().isKinematic = true;
		}
		// The route drawer (its GOAL and corner markers), and the atlas of four textures over four meshes.
		GameObject nav = GameObject.Find("/Toys/Nav");
		nav.transform.position = new Vector3(70f, 0f, -100f);
		nav.AddComponent<LineRenderer>();
		nav.AddComponent<UnityEngine.AI.NavMeshAgent>();
		nav.AddComponent<navtest>();
		GameObject.Find("/GOAL").transform.position = new Vector3(75f, 0f, -110f);
		atlas at = GameObject.Find("/Toys/Atlas").AddComponent<atlas>();
		at.FaceTex = new Texture2D(512, 512); at.HairTex = new Texture2D(256, 512); at.SkinTex = new Texture2D(256, 256); at.ClothTex = new Texture2D(1024, 1024);
		at.AtlasMaterial = new Material();
		SkinnedMeshRenderer[] meshes = new SkinnedMeshRenderer[4];
		for (int i = 0; i < 4; i++) (meshes[i] = GameObject.Find("/Toys/Atlas/Mesh" + i).AddComponent<SkinnedMeshRenderer>()).sharedMesh = new Mesh { uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 1f), new Vector2(0.5f, 0.25f) } };
		at.FaceMeshs = new[] { meshes[0] }; at.HairMeshs = new[] { meshes[1] }; at.SkinMeshs = new[] { meshes[2] }; at.ClothMeshs = new[] { meshes[3] };
		EngineHost.AssetLoaded -= SeaAnimal;
		EngineHost.AssetLoaded += SeaAnimal;
	}

	static void SeaAnimal(string path, UnityEngine.Object asset)
	{
		if (Array.IndexOf(new[] { "foods/Tuna", "foods/Shark", "foods/Orca", "foods/Dolphin", "foods/Turtle" }, path) < 0) return;
		((GameObject)asset).AddComponent<Rigidbody>();
		((GameObject)asset).AddComponent<fish>();
	}
}
