using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

// The talk window and the smartphone.
public class TalkTests
{
	// A new game with "students come to talk" on (SetupMenu Button42), the player warped (as the Move menu does) to an
	// open spot, student 0 (whose talk cooldown starts at 0) a few steps away and on the player's e-mail contacts.
	static Main Start(Game g)
	{
		g.Do("wait 3", "click /Canvas/TopMenu/Button12", "wait 4", "click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button42", "click /Canvas/Game/Button1");
		Main main = Game.Find<Main>("/Main");
		main.warp(Main.chcc[2], new Vector3(50, 0, 50));
		main.warp(Main.chcc[0], new Vector3(51.5f, 0, 51.5f));
		main.env1.email[0] = 1;
		return main;
	}

	// Game/Button7 (the phone) is hidden every frame in review mode (AMenu); its own listener opens the phone.
	static void Phone(Game g) { Game.Find<Button>("/Canvas/Game/Button7").onClick.Invoke(); g.Do("wait 0.1"); }

	static string Texts(Main main) { return string.Join("|", main.MobileView.GetComponentsInChildren<Text>().Select(t => t.text)); }

	// Calls student 0 from the contacts list; it comes, the player steps back from it and it starts talking.
	static Main Talk(Game g)
	{
		Main main = Start(g);
		Phone(g);
		g.Do("click /Canvas/SmartPhone/Button2");
		EngineHost.Tap(main.MobileView.transform.GetChild(0).Find("Button0").gameObject);
		g.Do("wait 3", "axis Vertical -1", "wait 0.15", "axis Vertical 0");
		for (int k = 0; k < 10 && !main.talkWindow.activeSelf; k++) g.Do("wait 0.5");
		return main;
	}

	[Fact]
	public void PraiseInTheTalkWindowRaisesReputationBothWays()
	{
		using (Game g = new Game())
		{
			Main main = Talk(g);
			Character p = Main.chcc[2], s = Main.chcc[0];
			Assert.True(main.talkWindow.activeSelf);
			Assert.Equal(0, p.talkingNo);
			g.Do("click /Canvas/Talk/Button1", "wait 0.5");
			Assert.False(main.talkWindow.activeSelf);
			Assert.False(p.isCommunicate);
			Assert.InRange(s.reputation[2], 15f, 34f);
			Assert.InRange(p.reputation[0], 15f, 34f);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	[Fact]
	public void PhoneListsContactsSummonsAStudentAndKeepsTimelines()
	{
		using (Game g = new Game())
		{
			Main main = Start(g);
			Character p = Main.chcc[2], s = Main.chcc[0];
			Phone(g);
			g.Do("click /Canvas/SmartPhone/Button2");
			Assert.Equal(1, main.MobileView.transform.childCount);
			Assert.Contains(" Class1 #1 Tennis", Texts(main));
			EngineHost.Tap(main.MobileView.transform.GetChild(0).Find("Button0").gameObject);
			g.Do("wait 0.1");
			Assert.Equal(21, s.state);
			Assert.Contains("\"我来啦\"", g.Show("/Canvas/Game/Message"));
			g.Do("wait 3");
			Assert.True(Vector3.Distance(p.transform.position, s.transform.position) < 0.5f);
			Phone(g);
			g.Do("click /Canvas/SmartPhone/Button3");
			Assert.Matches("来这里 to:.* 07:\\d\\d", Texts(main));
			Assert.StartsWith("我来啦 to:", main.timeLine[0, 0]);
			// Deleting the contact (its e-mail button) empties the list.
			g.Do("click /Canvas/SmartPhone/Button2");
			EngineHost.Tap(main.MobileView.transform.GetChild(0).Find("Button1").gameObject);
			g.Do("wait 0.1");
			Assert.Equal(0, main.env1.email[0]);
			Assert.Equal(0, main.MobileView.transform.childCount);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}

	// The other talk buttons, each by its rule: rock-paper-scissors (9, rock) moves money between the two by the result
	// (win +300, loss -100, draw 0); joining a club (5) takes the club the partner leads (0 if none); a hug (12) holds
	// the player 3 s and gives 10 emotion unless refused (kiss wait 15); asking for the e-mail (6) of a contact completes mission 18 and keeps it.
	[Theory]
	[InlineData(9)]
	[InlineData(5)]
	[InlineData(12)]
	[InlineData(6)]
	public void TalkButtonsGiveTheirResults(int button)
	{
		using (Game g = new Game())
		{
			Main main = Talk(g);
			Character p = Main.chcc[2], s = Main.chcc[0];
			Assert.True(main.talkWindow.activeSelf);
			int money = p.money, sum = p.money + s.money;
			float emotion = s.emotion;
			int club = Enumerable.Range(1, 9).LastOrDefault(c => main.leaders[c] == 0);
			g.Do("click /Canvas/Talk/Button" + button, "wait 0.1");
			Assert.False(main.talkWindow.activeSelf);
			if (button == 9)
			{
				g.Do("wait 3.5");
				Assert.Contains(p.money - money, new[] { 300, 0, -100 });
				Assert.Equal(sum, p.money + s.money);
			}
			if (button == 5) Assert.Equal(club, p.clubNo);
			if (button == 12)
			{
				if (s.kissTimer > 100) { Assert.True(p.freeze); Assert.True(s.emotion >= emotion + 10f); g.Do("wait 3.2"); Assert.False(p.freeze); }
				else Assert.InRange(s.kissTimer, 14f, 15f);
			}
			if (button == 6)
			{
				g.Do("wait 2.5");
				Assert.Equal(1, main.mis1.locked[18]);
				Assert.Equal(1, main.env1.email[0]);
				Assert.False(p.freeze || s.freeze);
			}
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}
}
