// Side games and components, through the game as the start joins it.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Yandere;

/// <summary>
/// Each test starts a fresh Game and drives it with g.Do command strings (waits, clicks on scene
/// paths, keys). It then reads component fields, private ones through reflection, and ends by
/// checking that no log line starts with "Exception".
/// </summary>
public class SideGameTests
{
	/// <summary>
	/// Finds an instance field by name, public or not. If no such field exists, GetField returns
	/// null and GetValue throws, so a renamed field fails the test at once.
	/// </summary>
	static object F(object o, string n) => o.GetType().GetField(n, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	/// <summary>
	/// Reads the text currently shown in character i's speech bubble, from its TextMesh field.
	/// </summary>
	static string Talk(int i) => ((TextMesh)F(Main.chcc[i], "fukidasi")).text;

	// The player leads (and may not pass) on an empty pile, or when all the others still in have passed.
	static bool Leading(trump t) => (int)F(t, "sutebaTop") == 0 || ((bool[])F(t, "isPass")).Count(p => p) >= 3 - (int)F(t, "finCount");

	// The new game puts everyone in one crowd, where the player is pushed round; the table is laid away from it.
	static void Seat(params int[] who) { foreach (int i in who) Main.ch[i].transform.position = new Vector3(40 + i, 0, 40); }

	[Fact]
	public void CardGameDealsAndTakesTappedPlays()
	{
		using (Game g = new Game())
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 5");
			trump t = Game.Find<trump>("/Main");
			// With only the player seated the start is refused: a line appears in character 2's
			// bubble and state stays 0.
			Seat(2);
			g.Do("click /Canvas/Game/Trump/Start", "wait 0.1");
			Assert.Equal("成员不够", Talk(2));
			Assert.Equal(0, t.state);
			Seat(2, 3, 4, 5);
			g.Do("click /Canvas/Game/Trump/Start", "wait 12");
			int[] hand = (int[])F(t, "myCardNo");
			// The whole 52-card deck is dealt into four 13-slot hands, so sorting the dealt cards
			// gives 0 to 51, each exactly once.
			Assert.Equal(Enumerable.Range(0, 52), hand.OrderBy(c => c));
			Assert.Equal(new[] { 2, 3, 4, 5 }, t.member);
			// Waits up to 40 game seconds for the player's turn (playerNo 0, state 3). If that
			// turn never comes, the next assert fails.
			for (int k = 0; k < 40 && !(t.playerNo == 0 && t.state == 3); k++) g.Do("wait 1");
			Assert.Equal(3, t.state);
			// Each hand stays sorted by strength (the two lowest ranks strongest), its empty slots last.
			for (int p = 0; p < 4; p++)
			{
				// Card c has rank c / 4, and the two lowest ranks are lifted above the rest. For
				// example, card 5 is rank 1 with power 14, and card 12 is rank 3 with power 3.
				int[] power = hand.Skip(13 * p).Take(13).Select(c => c / 4 <= 1 ? c / 4 + 13 : c / 4).ToArray();
				Assert.Equal(power.OrderBy(x => x), power);
			}
			// The pile top is read before playing, so its growth by one can be checked after the
			// drop.
			int played = (int)F(t, "sutebaTop");
			bool leading = Leading(t);
			if (leading)
			{
				// Pass is refused while leading, so state stays 3.
				g.Do("click /Canvas/Game/Trump/Pass", "wait 0.1");
				Assert.Equal(3, t.state);
			}
			// The lowest card leads; following, the player passes.
			Vector3 camera = Camera.main.transform.position;
			g.Do("click /f02_h_tomoka/myCard 0");
			Assert.Equal(camera, Camera.main.transform.position);
			if (leading)
			{
				Assert.Equal(1, ((int[])F(t, "myCardSelectedNo"))[0]);
				g.Do("click /Canvas/Game/Trump/Drop");
				Assert.StartsWith("你 ", t.status);
				g.Do("wait 3");
				// Slot value 99 marks an empty slot, so the player's 13 slots now hold 12 real
				// cards.
				Assert.Equal(played + 1, (int)F(t, "sutebaTop"));
				Assert.Equal(12, hand.Take(13).Count(c => c != 99));
			}
			else
			{
				g.Do("click /Canvas/Game/Trump/Pass", "wait 0.1");
				Assert.True(((bool[])F(t, "isPass"))[0]);
			}
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// Each companion keeps only its strongest card, so all three go out before the player: each says its place as it
	// does, and the game ends with the third, the companions freed.
	[Fact]
	public void CardGameEndsWithAFinishOrder()
	{
		using (Game g = new Game())
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 5");
			trump t = Game.Find<trump>("/Main");
			Seat(2, 3, 4, 5);
			g.Do("click /Canvas/Game/Trump/Start");
			// Waits while state is 1 (dealing), for at most 30 seconds.
			for (int k = 0; k < 30 && t.state == 1; k++) g.Do("wait 1");
			int[] hand = (int[])F(t, "myCardNo");
			for (int p = 1; p < 4; p++)
			{
				// The array is the component's own field, so these writes change the live hands.
				// Companion p keeps only the card in its last slot, 13p + 12, moved to its first
				// slot, and its other twelve slots are set to 99.
				hand[13 * p] = hand[13 * p + 12];
				for (int s = 1; s <= 12; s++) hand[13 * p + s] = 99;
			}
			System.Collections.Generic.List<string> places = new System.Collections.Generic.List<string>();
			for (int k = 0; k < 600 && t.state != 0; k++)
			{
				// The player leads its lowest card and passes when following.
				if (t.playerNo == 0 && t.state == 3)
				{
					if (Leading(t)) g.Do("click /f02_h_tomoka/myCard 0", "click /Canvas/Game/Trump/Drop");
					else g.Do("click /Canvas/Game/Trump/Pass");
				}
				g.Do("wait 0.2");
				// Each new place announcement from characters 3 to 5 is recorded once, in the
				// order it first appears.
				for (int i = 3; i <= 5; i++) if (Talk(i).StartsWith("胜利! ") && !places.Contains(Talk(i))) places.Add(Talk(i));
			}
			Assert.Equal(new[] { "胜利! 1", "胜利! 2", "胜利! 3" }, places);
			Assert.Equal(0, t.state);
			Assert.Equal(0, Game.Find<Main>("/Main").MiniGameMode);
			Assert.Equal("我们待会再一起玩吧?", Talk(3));
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void ScreenshotButtonsWriteTheirFilesAndShare()
	{
		// The working directory is moved to the data path so the buttons' relative file writes
		// land there; finally restores it.
		string cwd = System.IO.Directory.GetCurrentDirectory();
		using (Game g = new Game())
		{
			System.IO.Directory.CreateDirectory(g.DataPath);
			System.IO.Directory.SetCurrentDirectory(g.DataPath);
			try
			{
				g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 1");
				g.Do("click /Canvas/Game/Shot/CaptchaScreen", "click /Canvas/Game/Shot/Capture", "click /Canvas/Game/Shot/shareScreenShot", "wait 1.5");
				string[] files = System.IO.Directory.GetFiles(g.DataPath).Select(System.IO.Path.GetFileName).ToArray();
				Assert.Contains(files, f => f.StartsWith("cap_") && f.EndsWith(".png"));
				Assert.Contains(files, f => f.StartsWith("Japanese") && f.EndsWith(".jpg"));
				Assert.Contains("image.png", files);
				Assert.Contains("Share: #SchoolGirlsSimulator  " + g.DataPath + "/image.png", g.Log);
				// Deleting image.png and then pressing save shows that save writes the file by
				// itself, apart from share.
				System.IO.File.Delete(System.IO.Path.Combine(g.DataPath, "image.png"));
				g.Do("click /Canvas/Game/Shot/saveScreenShot", "wait 0.1");
				Assert.True(System.IO.File.Exists(System.IO.Path.Combine(g.DataPath, "image.png")));
				Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
			}
			finally { System.IO.Directory.SetCurrentDirectory(cwd); }
		}
	}

	[Fact]
	public void CatFollowsThePlayerOrWandersHome()
	{
		using (Game g = new Game())
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 1");
			cat c = Game.Find<cat>("/cat");
			Main.ch[2].transform.position = new Vector3(40, 0, 40);
			// Polls for up to 30 seconds until the cat is within 4 of the player.
			for (int k = 0; k < 30 && c.distOwn > 4f; k++) g.Do("wait 1");
			Assert.InRange(c.distOwn, 0f, 4f);
			// Out of reach, it wanders: three in ten walks go home (at the game's fastest speed setting).
			Main.ch[2].transform.position = new Vector3(30, 0, 90);
			Main.speed4 = 4;
			float nearest = 99f;
			// Tracks the smallest distHome seen over up to 60 half-second waits, stopping once it
			// drops below 0.3.
			for (int k = 0; k < 60 && nearest > 0.3f; k++) { g.Do("wait 0.5"); nearest = Math.Min(nearest, c.distHome); }
			Main.speed4 = 1;
			Assert.InRange(nearest, 0f, 0.3f);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void SmallRigsDoTheirRuleWhenTheEngineCallsThem()
	{
		using (Game g = new Game())
		{
			g.Do("wait 1");
			HingeJoint chain = Game.Find<HingeJoint>("/Toys/Chain"), flail = Game.Find<HingeJoint>("/Toys/Flail");
			Rigidbody doll = Game.Find<Rigidbody>("/Toys/Ragdoll");
			// The first A press turns the chain's motor negative within 0.24 s and leaves the
			// flail at 0. After a second press it swings positive, then stops at 0.
			g.Do("key A", "wait 0.24");
			Assert.InRange(chain.motor.targetVelocity, -40000f, -30000f);
			Assert.Equal(0f, flail.motor.targetVelocity);
			g.Do("key A", "wait 0.5");
			Assert.InRange(chain.motor.targetVelocity, -40000f, -30000f);
			g.Do("wait 0.3");
			Assert.InRange(chain.motor.targetVelocity, 50000f, 70000f);
			g.Do("wait 1");
			Assert.Equal(0f, chain.motor.targetVelocity);
			g.Do("key F", "wait 0.24");
			Assert.InRange(flail.motor.targetVelocity, -6000f, -4000f);
			g.Do("key Space");
			Assert.True(doll.velocity.y > 4f);
			// The turntable's angle follows 70 degrees per second of Time.time, taken modulo 360,
			// allowing 3 degrees behind and 1 ahead.
			Assert.InRange(Game.Find<Transform>("/Toys/Turntable").eulerAngles.y, 70f * Time.time % 360f - 3f, 70f * Time.time % 360f + 1f);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void CraneGameRunsItsStagesToADropOrASlip()
	{
		using (Game g = new Game())
		{
			// The button starts the claw, so crawState is 1 straight away.
			g.Do("wait 1", "click /CraneGame/Button", "wait 0.1");
			CrawTrigger ct = Game.Find<CrawTrigger>("/CraneGame/craw/Claw");
			Transform toy = EngineHost.FindAny("/CraneGame/toycraw").transform, crane = EngineHost.FindAny("/CraneGame").transform;
			Assert.Equal(1f, ct.crawState);
			g.Do("wait 23");
			Assert.Equal(toy.gameObject, ct.catchToy);
			Assert.Equal("Untagged", toy.tag);
			g.Do("wait 17");
			Assert.Equal(0f, ct.crawState);
			Assert.Null(toy.parent);
			// Carried to the exit above (0.4, 0.4) and let go there.
			Vector3 at = crane.InverseTransformPoint(toy.position);
			Assert.Equal(0.4f, at.x, 2);
			Assert.Equal(0.4f, at.z, 2);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void CraneClawLetsAnOffCentreToySlip()
	{
		using (Game g = new Game())
		{
			Transform toy = EngineHost.FindAny("/CraneGame/toycraw").transform;
			// The toy is moved 0.22 off-centre along local x before the claw starts. It is still
			// grabbed, but within 4 seconds it slips, and crawState ends at 5.
			toy.localPosition += new Vector3(0.22f, 0f, 0f);
			g.Do("wait 1", "click /CraneGame/Button", "wait 20");
			CrawTrigger ct = Game.Find<CrawTrigger>("/CraneGame/craw/Claw");
			Assert.Equal(toy.gameObject, ct.catchToy);
			g.Do("wait 4");
			Assert.Null(ct.catchToy);
			Assert.Null(toy.parent);
			Assert.Equal("Toy", toy.tag);
			Assert.Equal(5f, ct.crawState);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void GoatTakesBait()
	{
		using (Game g = new Game())
		{
			g.Do("wait 1");
			Goat goat = Game.Find<Goat>("/goat");
			// The bait's child "esa" gets a kinematic rigidbody with a box collider, so the goat
			// can sense it. The goat's esa field then holds the parent object.
			GameObject bait = new GameObject("feed"), smell = new GameObject("esa");
			smell.transform.SetParent(bait.transform, false);
			smell.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
			smell.AddComponent<Rigidbody>().isKinematic = true;
			bait.transform.position = goat.transform.position + new Vector3(2f, 0f, 0f);
			g.Do("wait 0.1");
			Assert.Equal(2, goat.state);
			Assert.Equal(bait, goat.esa);
			g.Do("wait 3");
			// This uses UnityEngine.Object's bool conversion, which is false once the object is
			// destroyed. The bait survives 3 seconds and is gone after 5 more.
			Assert.True(bait);
			g.Do("wait 5");
			Assert.False(bait);
			Assert.Equal(0, goat.state);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}
}
