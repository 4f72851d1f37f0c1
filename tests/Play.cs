using UnityEngine;

/// <summary>Test driving shared by the tests: the game started and a level reached as the menu would.</summary>
public static class Play
{
	/// <summary>Starts the game and plays level 0 through its story; returns with the level loaded and set up.
	/// <paramref name="extra"/>, if any, adds to what the level's scene holds.</summary>
	public static GameController Level(System.Action extra = null)
	{
		GameController control = Scenes.Start();
		if (extra != null) Engine.AddScene(Scenes.Level, () => { Scenes.BuildLevel(); extra(); });
		Engine.Frame();
		control.PlayLevel(0);
		control.FinishedStory();
		Engine.Frames(3);
		return control;
	}
}
