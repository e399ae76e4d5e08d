using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Yandere;

// The school world: clock and timetable, character routines, needs and eating, relationships.
public class WorldTests
{
	static readonly string[] Hour = { "click /Canvas/Game/Button10", "click /Canvas/Move/Button16", "click /Canvas/Game/Button10" };

	static Main NewGame(Game g)
	{
		Main.speed4 = 1;
		g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 2");
		return Game.Find<Main>("/Main");
	}

	static bool Clean(Game g) { return !g.Log.Any(l => l.StartsWith("Exception") && !l.Contains("myHairMeganeSetup")); }

	[Fact]
	public void ClockRunsTheSchoolDay()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			g.Do("click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button43", "click /Canvas/Game/Button1");
			float d0 = m.datetime;
			g.Do("wait 1");
			Assert.InRange(m.datetime - d0, 8f, 30f);
			Assert.Contains("1st 天(Mon) 早上 07:0", g.Show("/Canvas/Game/StatusText"));
			var states = new List<int>();
			string prefs = Path.Combine(g.DataPath, "playerprefs.json");
			bool noon = false, night = false;
			for (int h = 0; h < 40 && !(m.day == 1 && m.state == 12); h++)
			{
				g.Do(Hour).Do("wait 0.2");
				if (m.state != 0 && (states.Count == 0 || states[states.Count - 1] != m.state)) states.Add(m.state);
				if (m.datetime >= 43200 && m.datetime < 46800) { noon = true; Assert.Equal(1f, m.sun.intensity); Assert.False(m.lights[0].GetComponent<Light>().enabled); }
				if (m.datetime >= 79200) { night = true; Assert.True(m.sun.intensity < 0.2f); Assert.True(m.lights[0].GetComponent<Light>().enabled); Assert.Same(m.skyboxNight, RenderSettings.skybox); File.Delete(prefs); }
			}
			Assert.True(noon && night);
			// Hour by hour: class, lunch, free time, cleaning, club, home; then the next morning.
			Assert.Equal(new[] { 11, 16, 14, 50, 15, 13, 12 }, states);
			Assert.Equal(1, m.day);
			Assert.Contains("env1", File.ReadAllText(prefs));
			string status = g.Show("/Canvas/Game/StatusText");
			Assert.Contains("2nd 天(Tue)", status);
			Assert.Contains("07:0", status);
			Assert.Equal(7 * 30f, m.ClockShort.transform.localRotation.eulerAngles.z, 0);
			Assert.Same(m.se19, m.audioSource.clip);
			Assert.True(Clean(g));
		}
	}

	// Runs the given game seconds and adds each character's state to its kind (type, club for students).
	static void Sample(Game g, float seconds, Dictionary<string, SortedSet<int>> seen)
	{
		for (float t = 0; t < seconds; t += 0.5f)
		{
			g.Do("wait 0.5");
			for (int i = 0; i < Main.ch.Count; i++)
			{
				Character c = Main.chcc[i];
				if (Main.ch[i] == null || i == 2) continue;
				string key = c.type == 0 ? "club" + c.clubNo : "type" + c.type;
				if (!seen.ContainsKey(key)) seen[key] = new SortedSet<int>();
				seen[key].Add(c.state);
			}
		}
	}

	[Fact]
	public void CharactersLiveTheirRoutines()
	{
		using (Game g = new Game())
		try
		{
			Main m = FastGame(g);
			Assert.Equal(7f, Main.speed4);
			var seen = new Dictionary<string, SortedSet<int>>();
			Sample(g, 1.5f, seen);
			g.Do(Hour);
			Sample(g, 2, seen);
			for (int h = 0; h < 4; h++) g.Do(Hour);
			Sample(g, 2, seen);
			for (int h = 0; h < 3; h++) g.Do(Hour);
			Sample(g, 1, seen);
			g.Do(Hour);
			Sample(g, 3, seen);
			// Students: gate, class, cleaning, club, the locker before a sport club; at lunch who is hungry goes to the shop or café (16, 34).
			foreach (string club in new[] { "club1", "club2", "club4", "club5", "club9" }) Assert.Subset(seen[club], new SortedSet<int> { 5, 7, 11, 50 });
			Assert.Contains(16, seen.Values.SelectMany(v => v));
			// Clubs: tennis 9, swimming 10, games 23, karate 25, basketball 29, gardening 46, music 43, cooking 45, soccer 44.
			int[] clubState = { 0, 9, 10, 23, 25, 29, 46, 43, 45, 44 };
			Assert.InRange(Enumerable.Range(1, 9).Count(c => seen["club" + c].Contains(clubState[c])), 5, 9);
			Assert.Contains(34, seen.Values.SelectMany(v => v));
			// Teachers teach; the shopkeeper keeps the shop; the nurse and her helpers stay in the infirmary; the guard at the gate.
			Assert.Subset(seen["type1"], new SortedSet<int> { 7, 11 });
			Assert.Contains(11, seen["type2"]);
			Assert.Contains(41, seen["type46"]);
			Assert.Contains(42, seen["type49"]);
			Assert.Contains(54, seen["type44"]);
			Assert.True(Clean(g));
		}
		finally { Main.speed4 = 1; }
	}

	static Main FastGame(Game g)
	{
		Main m = NewGame(g);
		g.Do("click /Canvas/Game/Button1").Do(Enumerable.Repeat("click /Canvas/SetupMenu/Button14", 6).ToArray()).Do("click /Canvas/Game/Button1");
		return m;
	}

	static float[] Of(Func<Character, float> f) { return Main.chcc.Select(c => c == null ? 0 : f(c)).ToArray(); }

	[Fact]
	public void HungryStudentsBuyAtLunch()
	{
		using (Game g = new Game())
		try
		{
			Main m = FastGame(g);
			for (int h = 0; h < 4; h++) g.Do(Hour);
			float[] hungry = Of(c => c.hungry), urine = Of(c => c.urine), money = Of(c => c.money);
			g.Do(Hour).Do("wait 4");
			Assert.Equal(16, m.state);
			var students = Enumerable.Range(0, 48).Where(i => i != 2).ToList();
			// The shop sells one food at 120 to the shopkeeper; who is not hungry keeps the money.
			var bought = students.Where(i => Main.chcc[i].money < money[i]).ToList();
			Assert.NotEmpty(bought);
			Assert.All(bought, i => Assert.True(money[i] - Main.chcc[i].money == 120 && hungry[i] >= 15 && Main.chcc[i].isFoods(Main.chcc[i].holdItem)));
			Assert.Equal(money[Main.shopperNo] + 120 * Enumerable.Range(0, Main.ch.Count).Count(i => money[i] - Main.chcc[i].money == 120), Main.chcc[Main.shopperNo].money);
			Assert.All(students.Where(i => hungry[i] < 14), i => Assert.Equal(money[i], Main.chcc[i].money));
			// Needs grow with time (urine till 80 sends to the toilet, which empties it); the player's hunger.
			Assert.All(students.Where(i => !new[] { 13, 24 }.Contains(Main.chcc[i].state)), i => Assert.True(Main.chcc[i].urine > urine[i] || urine[i] >= 79));
			Assert.True(Main.chcc[2].hungry > hungry[2] && Main.chcc[2].urine > urine[2]);
			Assert.All(students, i => Assert.Equal(100f, Main.chcc[i].o2));
			Assert.True(Clean(g));
		}
		finally { Main.speed4 = 1; }
	}

	// Past 80 hunger a character eats the food it holds; without food it goes to buy some if it has 120.
	[Fact]
	public void VeryHungryCharacterEatsOrGoesToBuy()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			Character[] free = Main.chcc.Take(48).Where(c => c.no != 2 && c.state == 7).Take(3).ToArray();
			GameObject cake = UnityEngine.Object.Instantiate((GameObject)Resources.Load("foods/Cake"));
			cake.name = "Cake";
			free[0].itemEquipRightHand(cake);
			free[0].holdItem = cake;
			free[1].money = 1000;
			free[2].money = 100;
			foreach (Character c in free) { c.hungry = 90; c.hp = c.hpMax / 2; }
			g.Do("wait 1.5");
			Assert.True(free[0].hungry < 41 && free[0].hp > free[0].hpMax / 2, free[0].hungry + " " + free[0].hp);
			Assert.Contains(free[1].state, new[] { 16, 34 });
			Assert.DoesNotContain(free[2].state, new[] { 16, 26, 34 });
			g.Do("wait 2.5");
			Assert.True(cake == null);
			Assert.True(Clean(g));
		}
	}

	[Fact]
	public void StudentsTalkAndJudgeEachOther()
	{
		using (Game g = new Game())
		try
		{
			Main m = FastGame(g);
			for (int h = 0; h < 10 && m.state != 14; h++) g.Do(Hour);
			int marks = 0, talks = 0;
			Func<bool> judged = () => Enumerable.Range(0, 48).Any(i => Enumerable.Range(0, 48).Any(j => j != i && Main.chcc[i].reputation[j] != 0));
			for (int k = 0; k < 80 && (marks == 0 || talks == 0 || !judged()); k++)
			{
				g.Do("wait 0.5");
				marks += Main.chcc.Count(c => c != null && new[] { "SmileImage", "NamidaImage", "WarnImage" }.Any(n => P<SpriteRenderer>(c, n) is SpriteRenderer r && r && r.enabled));
				talks += Main.chcc.Count(c => c != null && c.state == 19);
			}
			Assert.True(talks > 0 && marks > 0, talks + " talks, " + marks + " marks");
			// Evaluations between students: some now like or dislike another one.
			Assert.True(judged());
			Assert.True(Clean(g));
		}
		finally { Main.speed4 = 1; }
	}

	// A kind remark in a talk cheers the listener: it answers with a thank-you and gains 5 to 15 emotion.
	[Fact]
	public void KindRemarkCheersTheListener()
	{
		using (Game g = new Game())
		try
		{
			FastGame(g);
			Character a = Main.chcc[0], b = Main.chcc[1];
			float before = 0;
			for (int k = 0; k < 40 && !a.good2E.Contains(P<string>(a, "preTalkText")); k++)
			{
				a.reputation[1] = b.reputation[0] = 100;
				before = b.emotion;
				a.startTalk(1, "");
				b.startTalk2(0, "");
				g.Do("wait 1.2");
			}
			Assert.Contains(P<string>(a, "preTalkText"), a.good2E);
			Assert.Contains(P<string>(b, "preTalkText"), a.goodE);
			Assert.InRange(b.emotion - before, 4f, 16f);
			Assert.True(Clean(g));
		}
		finally { Main.speed4 = 1; }
	}

	static T P<T>(object o, string n) { return (T)o.GetType().GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(o); }

	// Saturday and Sunday run the holiday timetable: at 7:00 students go to their club, the bookstore, bowling, the arcade or town.
	[Fact]
	public void WeekendRunsTheHolidayTimetable()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			for (int h = 0; h < 16; h++) g.Do(Hour);
			m.day = 4;
			for (int h = 0; h < 12 && (m.day == 4 || m.datetime < 25200); h++) g.Do(Hour).Do("wait 0.1");
			g.Do("wait 1");
			Assert.Equal(5, m.day);
			Assert.Equal(1f, m.timeSchedule);
			Assert.Contains("6th 天(Sat) 休息日", g.Show("/Canvas/Game/StatusText"));
			var states = Main.chcc.Take(48).Where(c => c.no != 2 && c.state != 13 && !c.isExit).Select(c => c.state).ToList();
			Assert.NotEmpty(states);
			Assert.DoesNotContain(states, s => s == 7 || s == 11 || s == 12);
			Assert.Contains(states, s => s == 52 || s == 34 || s == 38 || s == 40);
			Assert.True(Clean(g));
		}
	}

	// Each hour feelings fade: toward the player by 0.945 (0.955 for a lover), toward others by 0.99; zombies spawn by the hour up to 5 + 3 a day.
	[Fact]
	public void HourlyDecayAndZombieWave()
	{
		using (Game g = new Game())
		{
			Main m = NewGame(g);
			Character a = Main.chcc[0], b = Main.chcc[1];
			a.reputation[2] = 100; b.reputation[2] = -100; a.reputation[1] = 50; b.lover = 2;
			m.noZombie = false; m.ZombieSpawn = 4;
			g.Do(Hour).Do("wait 0.1");
			Assert.Equal(94.5f, a.reputation[2], 2);
			Assert.Equal(-95.5f, b.reputation[2], 2);
			Assert.Equal(49.5f, a.reputation[1], 2);
			Assert.Equal(4, Main.chcc.Count(c => c != null && c.type >= 50));
			g.Do(Hour).Do("wait 0.1");
			Assert.Equal(5, Main.chcc.Count(c => c != null && c.type >= 50));
			Assert.True(Clean(g));
		}
	}

	// In a talk between students, one who thinks 140 or more of the other confesses; the other accepts only from 140 up.
	[Theory]
	[InlineData(150f, true)]
	[InlineData(60f, false)]
	public void ConfessionPairsLovers(float answer, bool pair)
	{
		using (Game g = new Game())
		try
		{
			Main m = FastGame(g);
			Character a = Main.chcc[0], b = Main.chcc[1];
			a.reputation[1] = 150; b.reputation[0] = answer;
			for (int k = 0; k < 40 && P<string>(a, "preTalkText") != "我爱你"; k++)
			{
				a.startTalk(1, "");
				b.startTalk2(0, "");
				g.Do("wait 1.2");
			}
			Assert.Equal("我爱你", P<string>(a, "preTalkText"));
			Assert.Equal(pair ? "当然!" : "我很抱歉", P<string>(b, "preTalkText"));
			Assert.Equal(pair ? 1 : -1, a.lover);
			Assert.Equal(pair ? 0 : -1, b.lover);
			Assert.True(Clean(g));
		}
		finally { Main.speed4 = 1; }
	}
}
