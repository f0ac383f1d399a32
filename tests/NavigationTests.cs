using UnityEngine;
using Xunit;

public class NavigationTests
{
	[Fact]
	public void Explore()
	{
		GameSession game = new GameSession();
		game.SignIn();
		game.Frames(5);
		System.Console.WriteLine(game.Screen());
		foreach (var e in EngineHost.Exceptions) System.Console.WriteLine("EXC " + e);
	}
}
