// The customiser, the Move menu, ads and rewarded unlocks, through the panels' buttons.
using System;
using System.Linq;
using gamelib;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Yandere;

/// <summary>
/// Each test starts its own Game and drives the top menu, the Move panel, the Kakunin dialog and
/// the settings panel by their buttons, then reads the result from Main, the statics ch and chcc,
/// and the log. Persistence tests open a second Game on the first one's DataPath.
/// </summary>
public class CustomiseTests
{
	/// <summary>
	/// Looked up on each access, so it reaches the Main of the Game now running, not one from
	/// before EngineHost.Reset.
	/// </summary>
	static Main M { get { return Game.Find<Main>("/Main"); } }

	// Exceptions logged from line `from` on.
	static string[] Thrown(Game g, int from) { return g.Log.Skip(from).Where(l => l.StartsWith("Exception")).ToArray(); }

	[Fact]
	public void CustomiserRedressesThePlayerAndANewRunKeepsTheLook()
	{
		string data;
		using (Game g = new Game())
		{
			g.Do("wait 3");
			// The mark lets Thrown count only exceptions raised after loading.
			int from = g.Log.Count;
			// Kept to check that one click turns the model 25 degrees.
			float y = Main.ch[2].transform.eulerAngles.y;
			// Together these clicks must give hair 2, hair colour 1, eye colour 1, glasses 1 and
			// hat 1, turn the model, and set studentMax to 10.
			g.Do("click /Canvas/TopMenu/Button7", "click /Canvas/TopMenu/Button5", "click /Canvas/TopMenu/Button8", "click /Canvas/TopMenu/Button9",
				"click /Canvas/TopMenu/Button19", "click /Canvas/TopMenu/Button13", "click /Canvas/TopMenu/Button20", "wait 0.2");
			Character p = Main.chcc[2];
			Assert.Equal(new[] { 2, 1, 1, 1, 1 }, new[] { p.hairNo, p.hairColor, p.eyeColor, p.megane, p.hatNo });
			// What setupHair and costumeEyeChange put on: the new hair in its colour, the glasses, the eye colour.
			Assert.Equal("Hair002", p.myHair.name);
			Assert.Same(M.hairMaterials[1], p.myHair.sharedMaterials[0]);
			Assert.Equal("megane", p.myMegane.name);
			Assert.Contains(M.faceMaterials[1], p.skinRender.sharedMaterials);
			// Taken modulo 360 because eulerAngles.y lies in [0, 360). A start of 350 expects 15,
			// to 2 decimal places.
			Assert.Equal((y + 25) % 360, Main.ch[2].transform.eulerAngles.y, 2);
			Assert.Equal(10, M.env1.studentMax);
			Assert.Empty(Thrown(g, from));
			// The second run expects this look back, so it must be stored under DataPath once this
			// new game has run 5 s.
			g.Do("click /Canvas/TopMenu/Button12", "wait 5");
			data = g.DataPath;
		}
		using (Game g = new Game(data))
		{
			// The second run starts a game too before checking, so the look must survive the new
			// game's own setup.
			g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 5");
			Character p = Main.chcc[2];
			Assert.Equal(new[] { 2, 1, 1, 1, 1, 10 }, new[] { p.hairNo, p.hairColor, p.eyeColor, p.megane, p.hatNo, M.env1.studentMax });
			Assert.Equal("Hair002", p.myHair.name);
		}
	}

	// The model and sex button (Japanese menu) makes a new player from the next prefab, which then plays;
	// review mode hides the button once the boy is chosen.
	[Fact]
	public void ModelSwapMakesANewPlayer()
	{
		Game.InCulture("ja-JP", () =>
		{
			using (Game g = new Game())
			{
				g.Do("wait 3");
				int from = g.Log.Count;
				// Kept so the old player can be checked as destroyed: Unity's overloaded == makes
				// a destroyed object equal null, which Assert.Null would not detect.
				GameObject first = Main.ch[2];
				g.Do("click /Canvas/TopMenu/Button18", "wait 0.5");
				// The swap moves env1 to model 0 and sex 1 and builds a satosi model in slot 2.
				Assert.Equal(new[] { 0, 1 }, new[] { M.env1.model, M.env1.sex });
				Assert.True(first == null);
				Assert.StartsWith("m01_h_satosi", Main.ch[2].name);
				Assert.False(GameObject.Find("/Canvas/TopMenu").transform.Find("Button18").gameObject.activeSelf);
				// Button1 starts the game; the Vertical axis is held for 1 s so the new player is
				// driven while its CharacterController is checked.
				g.Do("click /Canvas/TopMenu/Button1", "wait 3", "axis Vertical 1", "wait 1");
				Assert.True(Main.chcc[2].cc.enabled);
				Assert.Contains("生徒51", g.Show("/Canvas/Game/StatusText"));
				Assert.Empty(Thrown(g, from));
			}
		});
	}

	[Fact]
	public void MoveMenuTeleportsSkipsTimeAndSetsTheWeather()
	{
		using (Game g = new Game())
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 5");
			int from = g.Log.Count;
			// Help must show a part of helpE: Show's text is searched for in helpE, not the
			// reverse.
			g.Do("click /Canvas/Game/Button6");
			Assert.Contains(g.Show("/Canvas/Game/Message"), M.helpE);
			// The waypoints are moved to known places so each teleport can be compared exactly.
			Vector3 roof = new Vector3(12, 20, -7), pool = new Vector3(-30, 0, 4);
			GameObject.Find("/WayPoint/way2").transform.position = roof;
			GameObject.Find("/WayPoint/pool").transform.position = pool;
			// Button10 opens the Move panel, and each Move button must close it again unpaused, as
			// the assert on pause checks.
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button4");
			Assert.Equal(roof, Main.ch[2].transform.position);
			Assert.False(Main.pause);
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button5");
			Assert.Equal(pool, Main.ch[2].transform.position);

			// Button28 jumps to state 16, shown as 11:30. Button19 then moves to day 1 at 07:00.
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button28", "wait 0.2");
			Assert.Equal(16, M.state);
			Assert.Contains("11:30", g.Show("/Canvas/Game/StatusText"));
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button19", "wait 0.2");
			Assert.Equal(1, M.day);
			Assert.Contains("07:00", g.Show("/Canvas/Game/StatusText"));

			// Weather must follow the player: the snow object is parented to ch[2], and RainInner
			// plays.
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button57", "wait 1");
			Assert.StartsWith("Snow Blizzard Parent Mobile", M.whether1.name);
			Assert.Same(Main.ch[2].transform, M.whether1.transform.parent);
			Assert.True(Main.RainInner.isPlaying);
			Assert.Equal("Custom/Snow2", M.snowMaterials[0].shader.name);
			// Button54 swaps only the snow shader and leaves the weather object on the player.
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button54", "wait 0.1");
			Assert.Same(Main.ch[2].transform, M.whether1.transform.parent);
			Assert.Equal("Mobile/Diffuse", M.snowMaterials[0].shader.name);
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button53", "wait 0.1");
			Assert.StartsWith("Rain Storm Parent Mobile", M.whether1.name);
			Assert.True(M.whether2);
			// Button52 clears the weather: whether is 0, and both objects test false through
			// Unity's bool conversion.
			g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button52", "wait 0.1");
			Assert.Equal(0, M.whether);
			Assert.False(M.whether1);
			Assert.False(M.whether2);
			Assert.Empty(Thrown(g, from));
		}
	}

	[Fact]
	public void RewardedVideoUnlocksTheCatEarsAndANewRunKeepsThem()
	{
		string data;
		using (Game g = new Game())
		{
			g.Do("wait 3");
			int from = g.Log.Count;
			// Tapping the locked cat ears opens the dialog in mode 2, and its Button1 plays the
			// rewarded video.
			g.Do("click /Canvas/TopMenu/ScrollView/Content/NekoMimi01/Button");
			Assert.Equal(2, M.KakuninMode);
			g.Do("click /Canvas/Kakunin/Button1", "wait 0.2");
			Assert.Contains("GameApi.postShowVedioMsg 观看广告可领取服饰一天！", g.Log);
			Assert.Contains("GameApi.postReShowBanner", g.Log);
			// The reward unlocks item 0 and shows the unlock sprite, and the ears go on under the
			// Head bone.
			Assert.Equal(1, M.env1.lockItem[0]);
			Assert.Same(M.UnLockSprite, M.LockItems[0].sprite);
			Assert.Equal(1, Main.chcc[2].nekoMimi);
			Assert.Equal("Head", Main.ch[2].GetComponentsInChildren<Transform>().First(t => t.name == "Neko01").parent.name);
			Assert.False(Main.pause);
			Assert.Empty(Thrown(g, from));
			data = g.DataPath;
		}
		using (Game g = new Game(data))
		{
			// The unlock, its sprite and the worn ears are all expected to come back from DataPath
			// without a new game.
			g.Do("wait 2");
			Assert.Equal(1, M.env1.lockItem[0]);
			Assert.Same(M.UnLockSprite, M.LockItems[0].sprite);
			Assert.Equal(1, Main.chcc[2].nekoMimi);
		}
	}

	[Fact]
	public void AVideoNotWatchedToTheEndGrantsNothing()
	{
		// Static, so it is restored in finally; tests run one at a time, and the next test expects
		// rewards to succeed.
		GameApi.RewardSucceeds = false;
		try
		{
			using (Game g = new Game())
			{
				g.Do("wait 3", "click /Canvas/TopMenu/ScrollView/Content/NekoMimi01/Button", "click /Canvas/Kakunin/Button1", "wait 0.2");
				Assert.Contains("GameApi video shown: onRewardFailed", g.Log);
				Assert.Equal(0, M.env1.lockItem[0]);
				Assert.Same(M.LockSprite, M.LockItems[0].sprite);
				Assert.Equal(0, Main.chcc[2].nekoMimi);
				Assert.False(Main.pause);
			}
		}
		finally { GameApi.RewardSucceeds = true; }
	}

	// With a video ready it plays before the new game; with none, the dialog (no "No" button) asks first.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AnAdComesBeforeANewGame(bool ready)
	{
		// Static like RewardSucceeds, so it is set back to true once the test ends.
		Advertisement.TestReady = ready;
		Main.AdFlag = false; // as in a new process: an earlier game in this one set it
		try
		{
			using (Game g = new Game())
			{
				g.Do("wait 3", "click /Canvas/TopMenu/Button12");
				// With no video ready, the dialog shows in mode 3 with only Button1; a missing
				// Button2 makes Find return null, which tests false.
				if (!ready)
				{
					Assert.Equal(3, M.KakuninMode);
					Assert.False(GameObject.Find("/Canvas/Kakunin/Button2"));
					g.Do("click /Canvas/Kakunin/Button1");
				}
				g.Do("wait 5");
				// The video plays only when ready, but the rateShowAds and banner removal lines
				// and the game panel are expected in both cases.
				Assert.Equal(ready, g.Log.Contains("Advertisement.Show video: Finished"));
				Assert.Contains("GameApi.rateShowAds 5", g.Log);
				Assert.Contains("GameApi.postRemoveBanner", g.Log);
				Assert.True(M.loadComplete3);
				Assert.True(GameObject.Find("/Canvas/Game"));
			}
		}
		finally { Advertisement.TestReady = true; }
	}

	[Fact]
	public void TheRewardedVideoLengthensTheGreenTimeAndRevivesAfterAGameOver()
	{
		using (Game g = new Game())
		{
			g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 5");
			int from = g.Log.Count;
			// Button39 is hidden by AMenu in this build; its tap is made in the next frame, before AMenu hides it.
			g.Do("click /Canvas/Game/Button1");
			GameObject b = EngineHost.FindAny("/Canvas/SetupMenu/Button39");
			b.SetActive(true);
			EngineHost.Tap(b);
			g.Do("wait 0.1");
			// The video sets about 1800 s of green time; the 10 s range covers the frames already
			// run.
			Assert.InRange(M.env1.greenTimer, 1790f, 1800f);
			g.Do("wait 1");
			// About 1799 s remain, shown as 29 whole minutes.
			Assert.Contains("29", M.GreenTimerText.text);
			// Over 600 s left, the button offers no second video.
			g.Do("click /Canvas/Game/Button1");
			b.SetActive(true);
			EngineHost.Tap(b);
			g.Do("wait 0.1", "click /Canvas/Game/Button1");
			// Both taps together log this request only once: with over 600 s left, the second tap
			// offers no video.
			Assert.Single(g.Log, l => l.Contains("ShowRewardedAd - 1"));

			Character p = Main.chcc[2];
			// Death is forced directly; JoystickButton1 on the game-over screen must then request
			// video 0 and revive the player at full hp.
			p.hp = 0;
			p.isDead = true;
			g.Do("wait 0.5", "key JoystickButton1", "wait 0.2");
			// Joined so the text matches wherever it sits in the log.
			Assert.Contains("ShowRewardedAd - 0", string.Join("\n", g.Log));
			Assert.False(p.isDead);
			Assert.Equal(p.hpMax, p.hp);
			Assert.False(Main.isGameOver);
			Assert.Empty(Thrown(g, from));
		}
	}
}
