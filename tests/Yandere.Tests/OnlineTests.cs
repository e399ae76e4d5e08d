// The online jobs against the game-server stand-in, started here on a free port; http_proxy points the game's WWW at it.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Yandere;

public class OnlineTests
{
	static ShareServer Server;
	static string Url;

	// Before any test of the assembly: the engine's WWW reads http_proxy once, at the first request of the process.
	[ModuleInitializer]
	internal static void StartServer()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		Server = ShareServer.Start(port);
		Url = "http://127.0.0.1:" + port + "/";
		Environment.SetEnvironmentVariable("http_proxy", Url);
	}

	// Another player's request, straight to the server.
	static void Send(string query) { new HttpClient().GetStringAsync(Url + query).Wait(); }

	// The start's "click", for paths with spaces too.
	static void Click(string path) { Assert.True(EngineHost.Tap(EngineHost.FindAny(path)), path); EngineHost.RunFrames(1); }

	static Main NewGame(Game g)
	{
		g.Do("wait 2", "click /Canvas/TopMenu/Button12", "wait 3");
		return Game.Find<Main>("/Main");
	}

	static void NoException(Game g) { Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception")); }

	[Fact]
	public void ChatLineIsSentAndReadBackInTheChatText()
	{
		using (Game g = new Game())
		{
			Main main = NewGame(g);
			g.Do("click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button51", "click /Canvas/Game/Button1");
			Assert.True(main.env1.chatOnOff);
			// AMenu hides the Game panel's chat button every frame: its handler opens the chat.
			MethodInfo click = typeof(Main).GetMethod("onButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
			click.Invoke(main, new object[] { 0, 8 });
			g.Do("wait 1", "type /Canvas/Chat/NameField Alice", "type /Canvas/Chat/TextField hello there", "click /Canvas/Chat/Button", "wait 1");
			click.Invoke(main, new object[] { 0, 8 });
			g.Do("wait 4");
			Assert.Contains("Alice:hello there", g.Show("/Canvas/Chat/Text"));
			g.Do("click /Canvas/Game/Button1", "click /Canvas/SetupMenu/Button51");
			Assert.False(main.env1.chatOnOff);
			NoException(g);
		}
	}

	[Fact]
	public void GhostsShowOtherPlayersAndACommandForThisPlayerIsActedOn()
	{
		Send("share.cgi?act=pos&no=0&val=" + WWW.EscapeURL("Bob:b1") + "<>" + WWW.EscapeURL("10.0,0.0,20.0,90.0,1,1,1,0,-1,0.0"));
		using (Game g = new Game())
		{
			Main main = NewGame(g);
			main.env1.ghostMax = 5; // review mode (AMenu.is_review, always true here) keeps it 0, so no ghost would be made
			g.Do("click /Canvas/Game/Button9", "type /Canvas/Ghost/NameField Alice", "click /Canvas/Ghost/Button", "wait 1");
			int bob = Array.FindIndex(main.netGhostName, t => t != null && t.text == "Bob"); // other tests' players are in the room too
			Assert.Equal(new Vector3(10, 0, 20), main.netGhost[bob].transform.position);
			Click("/Canvas/Ghost/Button (1)"); // room 2: commands are polled in a room only
			// An item command (number^x^y^z) drops that item alone, 10 above the point; each command counts one order.
			GameObject[] items = { new GameObject("item0"), new GameObject("item1") };
			foreach (GameObject item in items) { item.SetActive(false); Character.itemObj.Add(item); }
			try
			{
				foreach (string text in new[] { "hello", "x^1^5^0^5" })
					Send("share.cgi?act=set&val=" + WWW.EscapeURL("Carol:c1") + "<>" + WWW.EscapeURL(main.env1.userName + ":" + main.env1.uuid) + "<>" + text);
				g.Do("wait 16");
			}
			finally { Character.itemObj.Clear(); }
			Assert.Equal(2, Game.Find<Matrix>("マトリックス").matrix[0]);
			Assert.Equal(new Vector3(5, 10, 5), items[1].transform.position);
			Assert.True(items[1].activeSelf);
			Assert.False(items[0].activeSelf);
			NoException(g);
		}
	}

	[Fact]
	public void LotteryPickIsBoughtAndTheCooldownSaved()
	{
		Server.KujiNumber = 5000;
		string data;
		long now = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
		using (Game g = new Game())
		{
			Main main = NewGame(g);
			g.Do("click /Canvas/Game/Kuji", "wait 1");
			Assert.Equal(5000, main.kujiNumber);
			int money = Main.chcc[2].money;
			Click("/Canvas/Kuji/Button (1)");
			Click("/Canvas/Kuji/Button (1)");
			Assert.Equal("2000", EngineHost.ReadText(EngineHost.FindAny("/Canvas/Kuji/Text (1)")));
			g.Do("click /Canvas/Kuji/Button2", "wait 1");
			Assert.Equal(money - 500, Main.chcc[2].money);
			NoException(g);
			data = g.DataPath;
		}
		using (Game g = new Game(data))
		{
			g.Do("wait 1");
			Assert.InRange(Game.Find<Main>("/Main").env1.kujiTimer2, now + 3600, now + 3700);
		}
	}

	// The answer decides the money: above the number "lower" (-500), the number itself the win token (+2000).
	[Theory]
	[InlineData(9, -500)]
	[InlineData(5, 2000)]
	public void LotteryAnswerDecidesTheMoney(int firstDigit, int change)
	{
		Server.KujiNumber = 5000;
		using (Game g = new Game())
		{
			Main main = NewGame(g);
			g.Do("click /Canvas/Game/Kuji", "wait 1");
			int money = Main.chcc[2].money;
			for (int i = 0; i < firstDigit; i++) Click("/Canvas/Kuji/Button (1)");
			g.Do("click /Canvas/Kuji/Button2", "wait 1");
			Assert.Equal(money + change, Main.chcc[2].money);
		}
	}
}
