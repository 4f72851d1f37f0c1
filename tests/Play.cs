using UnityEngine;

/// <summary>Test driving shared by the tests: the game started and a level reached as the menu would.</summary>
public static class Play
{
	/// <summary>Starts the game and plays level 0 through its story; returns with the level loaded and set up.</summary>
	public static GameController Level()
	{
		GameController control = Scenes.Start();
		Engine.Frame();
		control.PlayLevel(0);
		control.FinishedStory();
		Engine.Frames(3);
		return control;
	}
}
