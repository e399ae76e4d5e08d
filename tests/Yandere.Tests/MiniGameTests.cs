// Mini-games: pitching and the bat swing, the tennis serve and catch ball, the sandbox, the vaulting horse.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Yandere;

public class MiniGameTests
{
	static Main NewGame(Game g) { g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 1"); return Game.Find<Main>("/Main"); }

	// Puts a ball (a body, a trigger, ball2) in c's hand, as picking it up does.
	static GameObject Held(Character c, string name)
	{
		GameObject ball = new GameObject(name);
		ball.AddComponent<SphereCollider>().isTrigger = true;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<ball2>();
		ball.transform.SetParent(c.transform, false);
		c.holdItem = ball;
		return ball;
	}

	// The pitcher (state 51) walks to the mound and pitches at home plate only while the batter is in the box;
	// the batter's swing turns the bat through 180 degrees and back.
	[Fact]
	public void PitcherPitchesAndTheBatterSwings()
	{
		using (Game g = new Game())
		{
			Main main = NewGame(g);
			Character c = Main.chcc[5];
			Main.ch[5].transform.position = new Vector3(88f, 0f, 0f);
			main.pitcherNo = 5;
			c.state = 51;
			c.newGoal();
			g.Do("wait 8");
			Assert.Equal(0, main.stateBaseBall);
			main.inBatterBox = true;
			for (int k = 0; k < 20 && main.stateBaseBall == 0; k++) g.Do("wait 1");
			Assert.Equal(1, main.stateBaseBall);
			Assert.InRange(main.pitcherBallSpeed, 36, 134);
			Transform ball = main.baseBall.transform;
			Vector3 at = ball.position;
			g.Do("wait 0.2");
			Assert.True(Vector3.Dot(ball.position - at, new Vector3(1f, 0f, -1f)) > 0f);
			Main.ch[2].SendMessage("batSwing");
			g.Do("wait 0.6");
			Assert.Equal(2, main.stateBaseBall);
			Assert.InRange(main.bat0.transform.localEulerAngles.y, 60f, 120f);
			g.Do("wait 1");
			Assert.Equal(180f, main.bat0.transform.localEulerAngles.y, 1);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// A tennis serve and a batter change each throw a copy of their ball at the player; in catch ball the holder
	// throws its ball at its partner: it flies free of gravity for its timer, then falls, owned by nobody.
	[Fact]
	public void ServesAndCatchBallThrowAtTheirPartner()
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Main.ch[2].transform.position = new Vector3(70f, 0f, 10f);
			Main.ch[6].transform.position = new Vector3(70f, 0f, 0f);
			Main.ch[6].SendMessage("serveTennis", 0f);
			g.Do("wait 0.1");
			Rigidbody serve = EngineHost.FindAny("ball2(Clone)").GetComponent<Rigidbody>();
			Assert.True(serve.velocity.z > 0f);
			// The batter change: the batter (no2) is held while a ball is thrown at the player.
			Main.ch[9].transform.position = new Vector3(74f, 0f, 0f);
			typeof(Character).GetField("no2", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Main.chcc[9], 8);
			Main.ch[9].SendMessage("bat0Swing");
			g.Do("wait 1.1");
			Assert.True(Main.chcc[8].wait);
			Assert.True(EngineHost.FindAny("ball(Clone)").GetComponent<Rigidbody>().velocity.z > 0f);
			// The player throws the held ball (an sball flies 4 s) and serves a new tennis ball (3 s), both at speed 10.
			Character p = Main.chcc[2];
			GameObject sball = Held(p, "sball");
			Main.ch[2].SendMessage("throwBall", 0f);
			g.Do("wait 0.1");
			Assert.Null(p.holdItem);
			Assert.Null(sball.transform.parent);
			Assert.Equal(2, sball.GetComponent<ball2>().owner);
			Assert.InRange(sball.GetComponent<ball2>().timer, 3.8f, 4f);
			Assert.Equal(10f, sball.GetComponent<Rigidbody>().velocity.magnitude, 2);
			Held(p, "Racket");
			Main.ch[2].SendMessage("serveBall", 0f);
			g.Do("wait 0.1");
			ball2 tball = EngineHost.FindAny("tball").GetComponent<ball2>();
			Assert.Equal(2, tball.owner);
			Assert.Equal(10f, tball.GetComponent<Rigidbody>().velocity.magnitude, 2);
			Assert.Equal("Racket", p.holdItem.name);
			Character c = Main.chcc[7];
			Main.ch[7].transform.position = new Vector3(66f, 0f, 10f);
			GameObject ball = Held(c, "vball");
			ball2 b = ball.GetComponent<ball2>();
			c.targetNo = 2;
			c.goCatchBall();
			for (int k = 0; k < 12 && c.holdItem != null; k++) g.Do("wait 1");
			Assert.Null(ball.transform.parent);
			Assert.Equal(7, b.owner);
			Assert.False(ball.GetComponent<Rigidbody>().useGravity);
			g.Do("wait 5.2");
			Assert.Equal(-1, b.owner);
			Assert.True(ball.GetComponent<Rigidbody>().useGravity);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// A shovel away from the sandbox does nothing. At the sandbox five shovels dig the hole to its depth; five more fill it, burying a body lying by it.
	[Fact]
	public void SandIsDugThenFilledOverABody()
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Character p = Main.chcc[2], s = Main.chcc[8];
			Transform gravel = EngineHost.FindAny("/Park/sandbox/gravel").transform;
			Main.ch[2].SendMessage("shovelSand");
			Main.ch[2].transform.position = new Vector3(-60f, 0f, 60f);
			g.Do("wait 1.1");
			suna sand = gravel.GetComponent<suna>();
			Assert.Equal(0, sand.count);
			Assert.Equal(gravel.gameObject, p.triggerItemObj);
			for (int i = 0; i < 5; i++) { Main.ch[2].SendMessage("shovelSand"); g.Do("wait 1.1"); }
			Assert.True(sand.flag);
			Assert.Equal(-0.2f, gravel.localPosition.z, 3);
			Main.ch[8].transform.position = new Vector3(-60f, 0f, 61f);
			s.noBloodkill(Vector3.forward, 10f, 0f);
			Main.ch[2].SendMessage("shovelSand");
			g.Do("wait 1.1");
			Assert.Equal(100, gravel.childCount);
			for (int i = 0; i < 4; i++) { Main.ch[2].SendMessage("shovelSand"); g.Do("wait 1.1"); }
			Assert.Equal(0, gravel.childCount);
			Assert.False(sand.flag);
			Assert.Equal(0, sand.count);
			Assert.Equal(0f, gravel.localPosition.z, 3);
			Assert.True(s.isDead && s.isExit);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// At the vaulting horse the player is set a step behind it and jumps over, landing past it, free again.
	[Fact]
	public void PlayerVaultsTheBox()
	{
		using (Game g = new Game())
		{
			NewGame(g);
			Character p = Main.chcc[2];
			Main.ch[2].transform.position = new Vector3(-60f, 0f, 79.5f);
			g.Do("wait 0.5");
			Assert.Equal("vaulting horse", p.pickupItemObj.name);
			Main.ch[2].SendMessage("vaultBox");
			g.Do("wait 0.1");
			Assert.True(p.freeze);
			g.Do("wait 1.2");
			Assert.False(p.freeze);
			Assert.InRange(Main.ch[2].transform.position.z, 80.2f, 80.8f);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}
}
