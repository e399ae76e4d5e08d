using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

// Player control, violence and game over, items, zombies, weapons and effects.
public class ActionTests
{
	static Main NewGame(Game g, string button = "Button12")
	{
		g.Do("wait 2", "click /Canvas/TopMenu/" + button, "wait 2");
		return Game.Find<Main>("/Main");
	}

	static bool Clean(Game g) { return !g.Log.Any(l => l.StartsWith("Exception")); }

	// Walks the player away from the crowd at the spawn point.
	static Character Away(Game g)
	{
		g.Do("axis Vertical 1", "wait 3", "axis Vertical 0", "wait 0.1");
		return Main.chcc[2];
	}

	[Fact]
	public void PlayerWalksAndTurnsWithTheAxes()
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Character p = Main.chcc[2];
			Vector3 a = p.transform.position;
			g.Do("axis Vertical 1", "wait 2");
			Assert.InRange(p.transform.position.z - a.z, 8f, 10f);
			Assert.Equal(3f, p.speed);
			Assert.InRange(p.transform.eulerAngles.y, -0.1f, 0.1f);
			a = p.transform.position;
			g.Do("axis Vertical 0", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
			Assert.InRange(p.transform.eulerAngles.y, 89.9f, 90.1f);
			Assert.InRange(p.transform.position.x - a.x, 4f, 5f);
			Assert.True(Clean(g));
		}
	}

	// The FPS setting (SetupMenu Button38) turns the player at 90°/s by the stick instead of facing it at once.
	[Fact]
	public void FpsSettingTurnsThePlayerGradually()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			Character p = Away(g);
			g.Do("click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button38", "click /Canvas/Game/Button1");
			Assert.True(m.env1.Fps);
			float y = p.transform.eulerAngles.y;
			g.Do("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
			Assert.InRange((p.transform.eulerAngles.y - y + 360) % 360, 40f, 50f);
			Assert.True(Clean(g));
		}
	}

	// Joystick button 1 (B) at the top menu starts the game without zombies, as TopMenu Button12 does.
	[Fact]
	public void JoystickButtonStartsTheGame()
	{
		using (Game g = new Game())
		{
			Main m = Game.Find<Main>("/Main");
			g.Do("wait 2", "key JoystickButton1", "wait 2");
			Assert.True(m.loadComplete3);
			Assert.True(m.noZombie);
			Assert.Contains("51", g.Show("/Canvas/Game/StatusText"));
		}
	}

	// A bomb kills the player: ragdoll, blood, game over; the continue (B on the joypad) plays the rewarded video and revives.
	[Fact]
	public void BombKillsThePlayerAndTheRewardedVideoRevives()
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Character p = Away(g);
			new GameObject("TimeBomb") { transform = { position = p.transform.position } }.AddComponent<TimeBomb>().trigger = true;
			g.Do("wait 5.5");
			Assert.True(p.isDead);
			Assert.True(Main.isGameOver);
			Assert.False(p.rb.isKinematic);
			Assert.NotNull(GameObject.Find("Blood(Clone)") ?? GameObject.Find("Blood"));
			Assert.Contains("(B)", Game.Find<Text>("/Canvas/Game/ActionText (1)").text);
			g.Do("click /Canvas/Game/Joypad/PadB", "wait 0.5");
			Assert.False(p.isDead);
			Assert.False(Main.isGameOver);
			Assert.Equal(p.hpMax, p.hp);
			Assert.True(Clean(g));
		}
	}

	// A time bomb's blast reaches 3 units, a BigTimeBomb's 6: those within die, those beyond live.
	[Theory]
	[InlineData("TimeBomb", true, false)]
	[InlineData("BigTimeBomb", true, true)]
	public void BombBlastReachesItsRange(string bomb, bool nearDies, bool farDies)
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Character near = Main.chcc[10], far = Main.chcc[11];
			Vector3 at = new Vector3(200, 0, 200);
			// They step off the bus (state 7 rides it) and stand still.
			foreach (Character c in new[] { near, far }) { c.freeze = true; c.transform.SetParent(null); }
			near.transform.position = at + Vector3.right * 2;
			far.transform.position = at + Vector3.right * 4.5f;
			new GameObject(bomb) { transform = { position = at } }.AddComponent<TimeBomb>().trigger = true;
			g.Do("wait 5.1");
			Assert.Equal(nearDies, near.isDead);
			Assert.Equal(farDies, far.isDead);
			Assert.False(Main.chcc[2].isDead);
		}
	}

	// What the player touches is offered by its name: food code, 100+weapon, 200+item; Toy-tagged food and weapons and
	// unknown names are not; leaving the object withdraws it.
	[Theory]
	[InlineData("Cola", "Untagged", 0)]
	[InlineData("Knife", "Untagged", 102)]
	[InlineData("Coin", "Untagged", 221)]
	[InlineData("Knife", "Toy", -1)]
	[InlineData("Knives", "Untagged", -1)]
	public void PlayerIsOfferedWhatItTouches(string name, string tag, int code)
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Character p = Away(g);
			GameObject item = new GameObject(name) { tag = tag };
			item.AddComponent<BoxCollider>();
			item.AddComponent<Rigidbody>().isKinematic = true;
			item.transform.position = p.transform.position + Vector3.up;
			g.Do("wait 0.5");
			Assert.Equal(code, p.pickupItem);
			Assert.Equal(code == -1 ? null : item, p.pickupItemObj);
			item.transform.position += Vector3.right * 10;
			g.Do("wait 0.5");
			Assert.Equal(-1, p.pickupItem);
			Assert.True(Clean(g));
		}
	}

	// Zombies spawn in the zombie game (Japanese TopMenu Button1), none in the no-zombie game (Button12).
	[Theory]
	[InlineData("Button1", 2)]
	[InlineData("Button12", 0)]
	public void ZombiesSpawnOnlyInTheZombieGame(string button, int zombies)
	{
		Game.InCulture("ja-JP", () =>
		{
			using (Game g = new Game())
			{
				Main m = NewGame(g, button);
				int n = Main.chcc.Count;
				m.spawnZombies(zombies == 0 ? 2 : zombies, new Vector3(100, 0, 100));
				Assert.Equal(zombies, Main.chcc.Count - n);
				Assert.All(Main.chcc.Skip(n), z => Assert.Equal(50, z.type));
				g.Do("wait 1");
				Assert.True(Clean(g));
			}
		});
	}

	// Walking into a house opens its room (room for even houses, room2 for odd) with items in it; walking out closes it.
	[Fact]
	public void HouseOpensItsRoomWhileThePlayerIsInside()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			Character p = Away(g);
			GameObject home = GameObject.FindGameObjectsWithTag("House")[1];
			Vector3 door = home.transform.position;
			home.transform.position = p.transform.position;
			g.Do("wait 0.2");
			Assert.True(m.inRoom);
			Assert.Equal("room2", m.targetRoom.name);
			home.transform.position = door;
			g.Do("wait 0.2");
			Assert.False(m.inRoom);
			Assert.True(m.targetRoom == null);
			Assert.True(Clean(g));
		}
	}

	// A rocket that hits a car explodes, pushes the car up and away and sets it on fire; the fire spreads.
	[Fact]
	public void RocketPushesACarAndItsFireSpreads()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			GameObject car = GameObject.Find("/CarAI").GetComponent<CarAI>().cars[0];
			GameObject r = new GameObject("Rocket") { transform = { position = car.transform.position + new Vector3(0, 0.5f, -8) } };
			r.AddComponent<SphereCollider>().isTrigger = true;
			r.AddComponent<Rigidbody>().isKinematic = true;
			r.AddComponent<Rocket>().fw = Vector3.forward;
			g.Do("wait 1");
			Assert.False(r);
			Assert.True(car.GetComponent<Rigidbody>().velocity.y > 0);
			Assert.Equal(1, m.FireCount);
			g.Do("wait 10");
			Assert.InRange(m.FireCount, 2, 3);
			Assert.True(Clean(g));
		}
	}
}
