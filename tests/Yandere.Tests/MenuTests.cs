/*
 * Checks the top menu, a new game's cast, missions, save slots, settings and culture-dependent
 * labels by clicking panel buttons through Game and reading Main back. Most tests go through
 * NewGame, which waits 2 s, clicks a top-menu button (Button12 unless told otherwise) and waits 4
 * s. Tests about saving open a second Game on the first one's DataPath and check what it read
 * back. Clean rejects any logged exception over the whole run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yandere;

public class MenuTests
{
	/// <summary>
	/// Looked up on each access, so once a later Game has reset the engine it returns that run's
	/// Main.
	/// </summary>
	static Main M { get { return Game.Find<Main>("/Main"); } }

	// A mission's line in the Mission panel, where the game writes it.
	static string Label(int i) { return M.mission[i].transform.Find("Text").GetComponent<Text>().text; }

	/// <summary>
	/// Checks the whole log, including loading, unlike Thrown in the customiser tests, which starts
	/// from a mark.
	/// </summary>
	static void Clean(Game g) { Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception")); }

	/// <summary>
	/// Pass the DataPath of an earlier run to load its saves, and a top-menu button name to start
	/// another way, such as a load slot.
	/// </summary>
	static Game NewGame(string dataPath = null, string button = "Button12")
	{
		return new Game(dataPath).Do("wait 2", "click /Canvas/TopMenu/" + button, "wait 4");
	}

	[Fact]
	public void BootsToTheTopMenuWithItsButtonsWired()
	{
		using (Game g = new Game())
		{
			g.Do("wait 2");
			// Two seconds are enough for loadComplete; the two clicks after it need no new game.
			Assert.True(M.loadComplete);
			Quaternion turn = Main.ch[2].transform.rotation;
			int hairColor = Main.chcc[2].hairColor;
			g.Do("click /Canvas/TopMenu/Button13", "click /Canvas/TopMenu/Button5");
			// Each of the two clicks is expected to change something: the model's rotation and the
			// hair colour.
			Assert.NotEqual(turn, Main.ch[2].transform.rotation);
			Assert.NotEqual(hairColor, Main.chcc[2].hairColor);
			Assert.Equal("", g.Out.ToString());
			Clean(g);
		}
	}

	// Japanese offers New game (Button1, zombies per the settings); English's review mode only Button12, without zombies.
	[Theory]
	[InlineData("ja-JP", "Button1", false, "生徒51 教10")]
	[InlineData("en-US", "Button12", true, "学生51 老师10")]
	public void NewGameBringsTheCastToSchool(string culture, string button, bool noZombie, string counts)
	{
		Game.InCulture(culture, () =>
		{
			using (Game g = NewGame(null, button))
			{
				Assert.True(M.loadComplete3);
				Assert.Equal(noZombie, M.noZombie);
				// The cast a new game expects: 48 of type 0, 6 of type 1, at least one of type 4
				// and none of type 50 or above, with ch and chcc kept the same length.
				Assert.Equal(48, Main.chcc.Count(c => c != null && c.type == 0));
				Assert.Equal(6, Main.chcc.Count(c => c != null && c.type == 1));
				Assert.Contains(Main.chcc, c => c != null && c.type == 4);
				Assert.DoesNotContain(Main.chcc, c => c != null && c.type >= 50);
				Assert.Equal(Main.ch.Count, Main.chcc.Count);
				Assert.Contains(counts, g.Show("/Canvas/Game/StatusText"));
				Clean(g);
			}
		});
	}

	[Fact]
	public void MissionRewardIsPaidOnceAndKept()
	{
		string data;
		using (Game g = NewGame())
		{
			Main m = M;
			int money = Main.chcc[2].money;
			// Button4 opens the Mission panel. A first RewardButton press with nothing complete
			// leaves GP at 50.
			g.Do("click /Canvas/Game/Button4", "click /Canvas/Mission/RewardButton");
			Assert.Equal(50, m.mis1.GP);
			m.SetMissionComplete(3);
			m.SetMissionComplete(m.missionMax);
			Assert.Equal(1, m.mis1.locked[3]);
			// Two presses after two completions pay once in all: GP goes from 50 to 60 and money
			// rises by exactly 1000.
			g.Do("click /Canvas/Mission/RewardButton", "click /Canvas/Mission/RewardButton");
			Assert.Equal(60, m.mis1.GP);
			Assert.Equal(money + 1000, Main.chcc[2].money);
			Assert.Contains("[完成]", Label(3));
			Clean(g);
			data = g.DataPath;
		}
		using (Game g = new Game(data))
		{
			g.Do("wait 1");
			// The next run reads the mission back with locked[3] at 2, not 1, and labels it as
			// done while mission 4 stays open.
			Assert.Equal(2, M.mis1.locked[3]);
			Assert.Equal(60, M.mis1.GP);
			Assert.Contains("#4. Mission4 [完成]", Label(3));
			Assert.Contains("[还未完成]", Label(4));
		}
	}

	[Fact]
	public void SavedSlotsLoadTheirOwnDayAndCharacters()
	{
		string data;
		using (Game g = NewGame())
		{
			// Each pass advances one day with Move's Button19 and then saves to a slot: slot 1 on
			// day 1, slot 40 on day 2. Character 5 gets money 3000 + slot, reputation[2] = slot,
			// and hat 3 only in slot 1.
			foreach (int slot in new[] { 1, 40 })
			{
				g.Do("click /Canvas/Game/Button10", "click /Canvas/Move/Button19", "wait 1");
				Main.chcc[5].money = 3000 + slot;
				Main.chcc[5].reputation[2] = slot;
				Main.chcc[5].hatNo = slot == 1 ? 3 : 0;
				g.Do("click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button" + slot);
			}
			Clean(g);
			data = g.DataPath;
		}
		// Each tuple holds the top-menu load button, the day expected and the slot it reads.
		foreach (var load in new[] { ("Button2", 1, 1), ("Button16", 2, 40) })
			using (Game g = NewGame(data, load.Item1))
			{
				Assert.True(M.loadComplete3);
				Assert.Equal(load.Item2, M.day);
				Assert.Equal(3000 + load.Item3, Main.chcc[5].money);
				// Reputation may fall by up to 5 after loading; for slot 40 any value from 35 to
				// 40 passes.
				Assert.InRange(Main.chcc[5].reputation[2], load.Item3 - 5f, load.Item3);
				Assert.Equal(load.Item3 == 1 ? 3 : 0, Main.chcc[5].hatNo);
				// Day 1 shows as "2nd" and day 2 as "3rd".
				Assert.StartsWith(load.Item2 == 1 ? "2nd" : "3rd", g.Show("/Canvas/Game/StatusText"));
				Clean(g);
			}
	}

	// A slot never saved loads as a fresh first day (its record's defaults: zombies 1 an hour, whose wave is not this job's).
	[Fact]
	public void LoadingAnEmptySlotStartsTheFirstDay()
	{
		// Button16 on a fresh DataPath loads slot 40, which was never saved.
		using (Game g = NewGame(null, "Button16"))
		{
			Assert.True(M.loadComplete3);
			Assert.Equal(0, M.day);
			Assert.Equal(1, M.ZombieSpawn);
			Assert.Equal(1500, Main.chcc[5].money);
			// Only exceptions from Yandere.Main count as failures here.
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception") && l.Contains("Yandere.Main."));
		}
	}

	[Fact]
	public void SettingsKeepTheirValuesAndLabelsInTheNextRun()
	{
		// Each of these seven SetupMenu buttons changes its own label when clicked, and the next
		// run must show the same labels again.
		string[] buttons = { "Button43", "Button56", "Button17", "Button25", "Button58", "Button54", "Button42" };
		string[] labels;
		string data;
		using (Game g = NewGame())
		{
			g.Do("click /Canvas/Game/Button1");
			string[] before = buttons.Select(b => g.Show("/Canvas/SetupMenu/" + b)).ToArray();
			foreach (string b in buttons) g.Do("click /Canvas/SetupMenu/" + b);
			labels = buttons.Select(b => g.Show("/Canvas/SetupMenu/" + b)).ToArray();
			for (int i = 0; i < buttons.Length; i++) Assert.NotEqual(before[i], labels[i]);
			Assert.Equal("汽车 7", labels[1]);
			// The next run expects every changed setting back, shown below as env1 values and the
			// static axis.
			g.Do("click /Canvas/SetupMenu/Button18");
			Clean(g);
			data = g.DataPath;
		}
		using (Game g = NewGame(data))
		{
			Main m = M;
			Assert.Equal(1, m.env1.quality);
			Assert.Equal(7, m.env1.cars);
			Assert.Equal(0.7f, m.env1.vol1);
			Assert.Equal(1, Main.axis);
			Assert.False(m.env1.hairPsysics);
			Assert.Equal(1, m.env1.uniform);
			Assert.True(m.env1.autoTalk);
			g.Do("click /Canvas/Game/Button1");
			// Labels are compared only after the panel is open again, because they are read from
			// its buttons.
			Assert.Equal(labels, buttons.Select(b => g.Show("/Canvas/SetupMenu/" + b)).ToArray());
			Clean(g);
		}
	}

	[Theory]
	[InlineData("ja-JP", "(B)New Game\n(ゾンビなし)", "帽子")]
	[InlineData("en-US", "新游戏", "帽子")]
	[InlineData("es-ES", "Nueva partida", "Sombrero")]
	public void TheCultureSetsTheLabels(string culture, string newGame, string hat)
	{
		Game.InCulture(culture, () =>
		{
			using (Game g = new Game())
			{
				g.Do("wait 1");
				Assert.Equal(newGame, g.Show("/Canvas/TopMenu/Button12"));
				Assert.Equal(hat, g.Show("/Canvas/TopMenu/Button19"));
				Clean(g);
			}
		});
	}

	// Spanish → English → Japanese → Spanish, relabelling also the buttons that review mode hides.
	[Fact]
	public void TheLanguageButtonSwitchesTheLabels()
	{
		Game.InCulture("es-ES", () =>
		{
			using (Game g = NewGame())
			{
				g.Do("click /Canvas/Game/Button1");
				Assert.Equal("Guardar partida 1", g.Show("/Canvas/SetupMenu/Button1"));
				// Each tuple holds the language button's label after a click, the Button1 label,
				// and the start of Button39's text. Button39 is read through its transform,
				// because GameObject.Find cannot see a hidden button.
				foreach (var step in new[] { ("English", "保存游戏1", "谈话等候"), ("Japanese", "セーブゲーム1", "待ち時間減少"), ("Spanish", "Guardar partida 1", "谈话等候") })
				{
					g.Do("click /Canvas/SetupMenu/Button23");
					Assert.Equal(step.Item1, g.Show("/Canvas/SetupMenu/Button23"));
					Assert.Equal(step.Item2, g.Show("/Canvas/SetupMenu/Button1"));
					Assert.StartsWith(step.Item3, Main.canvas.transform.Find("SetupMenu/Button39/Text").GetComponent<Text>().text);
				}
				Clean(g);
			}
		});
	}
}
