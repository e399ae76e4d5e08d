// Bone physics, sea animals and small components, through the game as the start joins it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelroNex;
using UnityEngine;
using Xunit;
using Yandere;

public class ComponentTests
{
	static Transform[] Ribbon() => new[] { "/Toys/Ribbon", "/Toys/Ribbon/b1", "/Toys/Ribbon/b1/b2", "/Toys/Ribbon/b1/b2/b3" }.Select(p => GameObject.Find(p).transform).ToArray();

	// The ribbon starts level; under gravity it swings down and hangs, each bone keeping its length.
	[Fact]
	public void BoneChainSwingsDownKeepingItsLengths()
	{
		using (Game g = new Game())
		{
			g.Do("wait 3");
			Transform[] t = Ribbon();
			for (int i = 1; i < 4; i++) Assert.Equal(0.3f, Vector3.Distance(t[i - 1].position, t[i].position), 3);
			Assert.True(t[3].position.y < 3f - 0.85f, "tip at " + t[3].position);
			Assert.True(Math.Abs(t[3].position.x - 50f) < 0.1f, "tip at " + t[3].position);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// With an angle limit the first bone stops at that angle from where it rested.
	[Fact]
	public void BoneChainStopsAtItsAngleLimit()
	{
		using (Game g = new Game())
		{
			Game.Find<PhysicalBone>("/Toys/Ribbon").maxAngle = 30f;
			g.Do("wait 3");
			Transform[] t = Ribbon();
			float angle = Vector3.Angle(Vector3.right, t[1].position - t[0].position);
			Assert.InRange(angle, 25f, 30.5f);
			Assert.Equal(0.3f, Vector3.Distance(t[0].position, t[1].position), 3);
		}
	}

	// A ball, a bar or a block under the pivot: the ribbon drapes over it, no bone end inside it.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void BoneChainIsPushedOutOfColliders(int which)
	{
		using (Game g = new Game())
		{
			Collider c = Game.Find<PhysicalBone>("/Toys/Ribbon").colliders[which];
			c.transform.position = new Vector3(50f, 2.2f, -50f);
			g.Do("wait 3");
			Transform[] t = Ribbon();
			foreach (Transform b in t.Skip(1)) Assert.DoesNotContain(c, Physics.OverlapSphere(b.position, 0.04f));
			Assert.True(t[3].position.x > 50.2f, "tip at " + t[3].position);
			for (int i = 1; i < 4; i++) Assert.Equal(0.3f, Vector3.Distance(t[i - 1].position, t[i].position), 3);
		}
	}

	// With quality set, a new game lets 17 sea animals loose; each swims at its speed and keeps within its depth.
	[Fact]
	public void SeaAnimalsSwimAtTheirSpeedsWithinTheirDepth()
	{
		string data;
		using (Game g = new Game())
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 1", "click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button43", "click /Canvas/SetupMenu/Button18");
			data = g.DataPath;
		}
		using (Game g = new Game(data))
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 1");
			List<GameObject> all = (List<GameObject>)typeof(EngineHost).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			var speeds = new Dictionary<string, float> { { "Dolphin", 1.5f }, { "Orca", 1.3f }, { "Tuna", 1.5f }, { "Shark", 1.5f }, { "Turtle", 1f } };
			fish[] sea = all.Where(o => speeds.ContainsKey(o.name)).Select(o => o.GetComponent<fish>()).ToArray();
			Assert.Equal("Dolphin Dolphin Dolphin Dolphin Orca Orca Shark Shark Shark Tuna Tuna Tuna Tuna Tuna Tuna Turtle Turtle", string.Join(" ", sea.Select(f => f.name).OrderBy(n => n)));
			// Each 0.1 s step is a swim at the animal's speed, or a rest (a pause at a reached goal).
			float[] fastest = new float[sea.Length];
			for (int k = 0; k < 20; k++)
			{
				Vector3[] from = sea.Select(f => f.transform.position).ToArray();
				g.Do("wait 0.1");
				for (int i = 0; i < sea.Length; i++)
				{
					float step = Vector3.Distance(from[i], sea[i].transform.position);
					Assert.True(step <= speeds[sea[i].name] * 0.1f * 1.02f, sea[i].name + " " + step);
					fastest[i] = Math.Max(fastest[i], step);
					Assert.InRange(sea[i].transform.position.y, -1.6f, -0.75f);
				}
			}
			for (int i = 0; i < sea.Length; i++) Assert.True(fastest[i] >= speeds[sea[i].name] * 0.1f * 0.95f, sea[i].name + " " + fastest[i]);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// The eye turns to its target from the origin, the marker follows the cursor, the walker goes on the arrows.
	[Fact]
	public void SceneMoversFollowTargetCursorAndArrows()
	{
		using (Game g = new Game())
		{
			Transform eye = GameObject.Find("/Toys/Eye").transform, cursor = GameObject.Find("/Toys/Cursor").transform, walker = GameObject.Find("/Toys/Walker").transform;
			Vector3 toTarget = new Vector3(70f, 1f, -70f) - eye.position;
			g.Do("wait 1");
			Assert.True(Vector3.Angle(eye.forward, toTarget) > 10f);
			Assert.Equal(new Vector3(59.5f, 0.5f, -80f), cursor.position);
			Assert.True(EngineHost.Tap(GameObject.Find("/Toys/RibbonBall")));
			g.Do("axis Vertical 1", "wait 1", "axis Vertical 0", "axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 9");
			Assert.InRange(Vector3.Angle(eye.forward, toTarget), 0f, 3f);
			Vector3 m = Input.mousePosition;
			Assert.Equal(new Vector3(60f + m.x / Screen.width - 0.5f, 1f + m.y / Screen.height - 0.5f, -80f + m.z).ToString(), cursor.position.ToString());
			Assert.Equal(-82f, walker.position.z, 1);
			Assert.Equal(10f, walker.eulerAngles.y, 1);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// A Vespa or a Jeep driving into the dummy knocks it away from the vehicle by its own impulse; other vehicles don't.
	[Theory]
	[InlineData("Vespa", 150f)]
	[InlineData("Jeep", 200f)]
	[InlineData("Bike", 0f)]
	public void VehiclesKnockTheDummyAway(string vehicle, float impulse)
	{
		using (Game g = new Game())
		{
			Rigidbody dummy = Game.Find<Rigidbody>("/Toys/Dummy");
			GameObject.Find("/Toys/" + vehicle).transform.position = dummy.transform.position + new Vector3(0.8f, 0f, 0f);
			g.Do("wait 0.05");
			Assert.Equal(-impulse, dummy.velocity.x, 2);
			Assert.Equal(0f, dummy.velocity.y + dummy.velocity.z, 2);
		}
	}

	// On the pad's button the route drawer lays the line from itself to GOAL and puts the corner markers on it.
	[Fact]
	public void RouteDrawerMarksThePathToTheGoal()
	{
		using (Game g = new Game())
		{
			g.Do("wait 0.5");
			LineRenderer line = Game.Find<LineRenderer>("/Toys/Nav");
			Assert.Equal(0, Game.Find<navtest>("/Toys/Nav").length);
			g.Do("key JoystickButton0", "wait 0.1");
			Assert.Equal(2, line.positionCount);
			Assert.Equal(new Vector3(75f, 0.5f, -110f), line.GetPosition(1));
			Assert.Equal(new Vector3(70f, 0f, -100f), GameObject.Find("/NAV1").transform.position);
			Assert.Equal(new Vector3(75f, 0f, -110f), GameObject.Find("/NAV2").transform.position);
			Assert.Equal(0.1f, line.startWidth);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// Three seconds in, the four textures are packed into one atlas and each mesh's copy maps its UVs into its own rect.
	[Fact]
	public void AtlasPacksTexturesAndRemapsUVs()
	{
		using (Game g = new Game())
		{
			atlas a = Game.Find<atlas>("/Toys/Atlas");
			SkinnedMeshRenderer[] meshes = a.FaceMeshs.Concat(a.HairMeshs).Concat(a.SkinMeshs).Concat(a.ClothMeshs).ToArray();
			Mesh first = meshes[0].sharedMesh;
			g.Do("wait 2.5");
			Assert.Null(a.Rects);
			g.Do("wait 1");
			Assert.Equal(4, a.Rects.Length);
			Assert.Same(a.AtlasTex, a.AtlasMaterial.mainTexture);
			Assert.Equal(2048 + 6, a.AtlasTex.width);
			for (int i = 0; i < 4; i++)
			{
				Rect r = a.Rects[i];
				Assert.Equal(new[] { new Vector2(r.x, r.y), new Vector2(r.x + r.width, r.y + r.height), new Vector2(r.x + r.width / 2, r.y + r.height / 4) }, meshes[i].sharedMesh.uv);
				Assert.Same(a.AtlasMaterial, meshes[i].sharedMaterial);
			}
			Assert.NotSame(first, meshes[0].sharedMesh);
			Assert.Equal(new Vector2(0.5f, 0.25f), first.uv[2]);
			Assert.True(a.Rects[1].x > a.Rects[0].x + a.Rects[0].width);
		}
	}

	static List<GameObject> All() => (List<GameObject>)typeof(EngineHost).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

	// A score pops up with its text and colour, drifts up facing away from the camera, and goes about 3.3 s later.
	[Fact]
	public void PointTextDriftsUpAndGoes()
	{
		using (Game g = new Game())
		{
			g.Do("wait 1");
			Game.Find<Main>("/Main").pointText("+5", Color.red, new Vector3(0f, 2f, 0f));
			g.Do("wait 0.1");
			GameObject pt = All().Single(o => o.name == "point(Clone)");
			Assert.Equal("+5", pt.GetComponent<TextMesh>().text);
			Assert.Equal(Color.red, pt.GetComponent<TextMesh>().color);
			float y = pt.transform.position.y;
			g.Do("wait 2");
			Assert.Equal(y + 0.3f, pt.transform.position.y, 2);
			Assert.True(Vector3.Angle(pt.transform.forward, pt.transform.position - Camera.main.transform.position) < 1f);
			g.Do("wait 1");
			Assert.True(pt);
			g.Do("wait 0.5");
			Assert.False(pt);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// The wire flies ahead, catches the first chair and reels it to the player, who lets it go where the wire reaches him.
	[Fact]
	public void WireCatchesAChairAndReelsItIn()
	{
		using (Game g = new Game())
		{
			g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 2", "axis Vertical 1", "wait 3", "axis Vertical 0", "wait 0.1");
			Character p = Main.chcc[2];
			Vector3 hips = p.playerHipmaster.transform.position, fw = p.transform.forward;
			GameObject chair = new GameObject("chair") { transform = { position = hips + fw * 6f } };
			chair.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
			Rigidbody crb = chair.AddComponent<Rigidbody>();
			GameObject w = new GameObject("Wire") { transform = { position = hips + fw * 1.5f } };
			w.AddComponent<SphereCollider>().isTrigger = true;
			w.GetComponent<SphereCollider>().radius = 0.2f;
			w.AddComponent<Rigidbody>().isKinematic = true;
			w.AddComponent<Wire>().fw = fw;
			g.Do("wait 0.4");
			Assert.Same(w.transform, chair.transform.parent);
			Assert.True(crb.isKinematic);
			g.Do("wait 1.5");
			Assert.InRange(Vector3.Distance(w.transform.position, p.playerHipmaster.transform.position), 0.9f, 1.1f);
			Assert.InRange(Vector3.Distance(w.transform.position + fw * 0.3f, chair.transform.position), 0f, 0.01f);
			p.transform.position = w.transform.position;
			g.Do("wait 0.1");
			Assert.False(w);
			Assert.Null(chair.transform.parent);
			Assert.False(crb.isKinematic);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// A character counts as rendered while the camera sees its body, not behind the camera, unless it is off to the swimming club.
	// (Which mesh of the character prefab holds IsRendered is not known here; the test puts it on the body mesh, skinRender.)
	[Fact]
	public void CharacterIsRenderedOnlyInView()
	{
		using (Game g = new Game())
		{
			g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 2");
			Character c = Main.chcc[10];
			c.freeze = true;
			c.transform.SetParent(null);
			c.skinRender.gameObject.AddComponent<IsRendered>();
			c.skinRender.enabled = true;
			Transform cam = Camera.main.transform;
			c.transform.position = cam.position + cam.forward * 5f;
			g.Do("wait 0.1");
			Assert.True(c.isRendere);
			c.transform.position = cam.position - cam.forward * 5f;
			g.Do("wait 0.1");
			Assert.False(c.isRendere);
			c.state = 10;
			g.Do("wait 0.1");
			Assert.True(c.isRendere);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}
	// The player's head turns (IK) to a character ahead and near, counts the look, and drops a target that went far;
	// standing in the pool the body sinks.
	[Fact]
	public void PlayerLooksAtANearCharacterAhead()
	{
		using (Game g = new Game())
		{
			g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 2");
			Character p = Main.chcc[2], s = Main.chcc[3];
			s.freeze = true;
			s.transform.position = p.transform.position + p.transform.forward * 2f;
			p.LookAtTarget(3);
			g.Do("wait 1.5");
			Assert.Equal(1f, p.lookWeight);
			Assert.Equal(1, p.lookCount);
			s.transform.position = p.transform.position + p.transform.forward * 12f;
			g.Do("wait 0.1");
			Assert.Equal(-1, p.lookTarget);
			p.inWater = p.inPool = true;
			g.Do("wait 0.05");
			Assert.Equal(p.transform.position.y - 0.8f, p.anim.bodyPosition.y, 3);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// Rain falling on a roof stops the rain round the player; falling on anything else, or with the umbrella that rain
	// (not the sun-shower) gives, it does not.
	[Fact]
	public void RainOnARoofStopsTheRainIndoors()
	{
		using (Game g = new Game())
		{
			g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 2", "click /Canvas/Game/Button10", "click /Canvas/Move/Button55", "wait 0.1");
			Assert.True(Main.RainInner.isPlaying);
			GameObject over = new GameObject("Tree");
			over.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 20f);
			over.transform.position = Main.ch[2].transform.position + Vector3.up * 5f;
			g.Do("wait 0.1");
			Assert.True(Main.RainInner.isPlaying);
			over.name = "Roof";
			g.Do("wait 0.1");
			Assert.False(Main.RainInner.isPlaying);
			// The rain's umbrella comes with the player's next update; rain started under it keeps falling round the player.
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button54", "wait 0.5", "click /Canvas/Game/Button10", "click /Canvas/Move/Button54", "wait 0.1");
			Assert.NotNull(Main.chcc[2].kasa);
			Assert.True(Main.RainInner.isPlaying);
		}
	}
}
