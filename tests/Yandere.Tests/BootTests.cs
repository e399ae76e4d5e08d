using UnityEngine;
using Xunit;
using Yandere;

public class BootTests
{
	[Fact]
	public void BootsToTheTopMenu()
	{
		using (Game g = new Game())
		{
			g.Do("wait 2");
			Main main = Game.Find<Main>("/Main");
			Assert.True(main.loadComplete);
			Assert.DoesNotContain(g.Log, l => l.StartsWith("Exception"));
		}
	}
}
