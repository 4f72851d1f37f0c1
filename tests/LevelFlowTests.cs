/*
 * Exercises whole-level flow through the game controller in the simulated engine: finishing a
 * level at an end trigger, picking up coins, dying and restarting, music carried across scene
 * loads, and the analytics events logged along the way. Each test starts from Play.Level() and
 * builds extra objects inside Engine.Build so they exist before the next frame. It then steps
 * frames and checks the controller's focus, current level, saved state, loaded scene and camera
 * audio. Each test ends by asserting the engine recorded no errors. The private helpers here are
 * shared between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelFlowTests
{
	/// <summary>Runs out a level's reset wait (4 s) in frames of 0.1 s.</summary>
	static void Wait() { Engine.Frames(41, 0.1f); }

	/// <summary>
	/// Deals 200 damage through the main character's CharacterEffectable, which the death test
	/// treats as fatal, then steps one frame so the controller shows its notice and drops the
	/// character before the caller asserts.
	/// </summary>
	static void Die(GameController control)
	{
		((CharacterEffectable)control.mainCharacter.GetComponent(typeof(CharacterEffectable))).DoDamage(200);
		Engine.Frame();
	}

	/// <summary>
	/// The sphere collider is a trigger, so the player overlaps the coin and registers a touch
	/// instead of being blocked by it. The CreditObject carries the value paid on pickup.
	/// </summary>
	static CreditObject Coin(Vector3 position, int value)
	{
		GameObject coin = new GameObject("Coin");
		coin.transform.position = position;
		((SphereCollider)coin.AddComponent(typeof(SphereCollider))).isTrigger = true;
		CreditObject credit = (CreditObject)coin.AddComponent(typeof(CreditObject));
		credit.value = value;
		return credit;
	}

	/// <summary>
	/// Returns the value of the most recent analytics event with this name. Last throws when no
	/// event matches, which fails the calling test.
	/// </summary>
	static object Logged(string name) { return Lumos.events.Last(e => e.Key == name).Value; }

	/// <summary>
	/// Completing level 0 unlocks level 1 only once the reset wait has run out. Completing level 1
	/// goes back to the menu scene and music.
	/// </summary>
	[Fact]
	public void EndTriggerCompletesLevelZeroThenALaterLevelReturnsToMenu()
	{
		GameController control = Play.Level();
		control.levels.levels[1].beforeStory = 0;
		Transform player = control.mainCharacter.transform;
		// The end trigger sits on the player and runs EndLevelAction only on a forward exit, so
		// the player must leave it going forwards.
		Engine.Build(() =>
		{
			GameObject end = new GameObject("End");
			end.transform.position = player.position;
			((BoxCollider)end.AddComponent(typeof(BoxCollider))).isTrigger = true;
			Trigger trigger = (Trigger)end.AddComponent(typeof(Trigger));
			trigger.triggerors = new Transform[] { player };
			trigger.forwardExitActions = new Action[] { (EndLevelAction)end.AddComponent(typeof(EndLevelAction)) };
		});
		Engine.Frame();
		// A 3-unit shift along z plus a 5 units/s forward velocity carries the player out of the
		// trigger's forward side.
		player.position += new Vector3(0, 0, 3);
		player.rigidbody.velocity = new Vector3(0, 0, 5);
		// 39 frames of 0.1 s is 3.9 s, short of the 4 s reset wait, so the notice still shows and
		// level 1 is still locked. Two more frames reach 4.1 s, which switches to level 1 and
		// unlocks it.
		Engine.Frames(39, 0.1f);
		Assert.Equal(GameFocus.Notice, control.focus);
		Assert.False(control.state.levelsUnlocked[1]);
		Engine.Frames(2, 0.1f);
		Assert.Equal(1, control.currentLevel);
		Assert.True(control.state.levelsUnlocked[1]);
		// After another full wait the level stays at 1 with the story screen up. FinishedStory
		// then loads the level scene within three frames, with level 1's starting music on the
		// main camera.
		Wait();
		Assert.Equal(1, control.currentLevel);
		Assert.Equal(MenuScreen.Story, control.menu.screen);
		control.FinishedStory();
		Engine.Frames(3);
		Assert.Equal(Scenes.Level, Application.loadedLevel);
		Assert.Equal(GameFocus.Game, control.focus);
		Assert.Same(control.levels.levels[1].startingMusic, Camera.main.audio.clip);

		// Completing level 1 and waiting returns to the blank scene with menu focus, currentLevel
		// -1 and the menu music.
		control.LevelCompleted();
		Wait();
		Engine.Frame();
		Assert.Equal(Scenes.Blank, Application.loadedLevel);
		Assert.Equal(GameFocus.Menu, control.focus);
		Assert.Equal(-1, control.currentLevel);
		Assert.Same(control.menuMusic, Camera.main.audio.clip);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TouchedCoinPaysAndGoesAndCoinsLeftAreCounted()
	{
		GameController control = Play.Level();
		Transform player = control.mainCharacter.transform;
		CreditObject near = null, far = null;
		Engine.Build(() =>
		{
			// Both coins are worth 5. The near one is 5 units ahead on z, where the player is then
			// moved; the far one is 20 units to the side, out of reach.
			near = Coin(player.position + new Vector3(0, 0, 5), 5);
			far = Coin(player.position + new Vector3(20, 0, 0), 5);
		});
		Engine.Frame();
		player.position += new Vector3(0, 0, 5);
		Engine.Frames(2);
		// 25 is one coin's 5 on top of the 20 credits the level starts with, the same 20 the
		// analytics test logs on entering the workshop.
		Assert.Equal(25, control.state.credits);
		// A Unity object converts to false once destroyed, so these check that only the touched
		// coin was removed.
		Assert.False(near);
		Assert.True(far);
		control.LevelCompleted();
		Wait();
		// The uncollected-coin count is logged as a float on completion; only the far coin
		// remains, giving 1.
		Assert.Equal(1f, Logged("Number of uncollected coins after 0"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DeathRestartsFromLastCheckpointOrFreshState()
	{
		GameController control = Play.Level();
		// The 35 credits set during level 0 aren't kept; with no completed level to restore from,
		// the restart comes back with 20.
		control.state.credits = 35;
		Die(control);
		Assert.Equal(GameFocus.Notice, control.focus);
		Assert.False(control.mainCharacter);
		Wait();
		Engine.Frames(3);
		Assert.Equal(0, control.currentLevel);
		Assert.Equal(20, control.state.credits);
		Assert.True(control.mainCharacter);
		Assert.Equal(GameFocus.Game, control.focus);

		// Completing level 0 while holding 35 credits makes that the state level 1 restarts from.
		control.state.credits = 35;
		control.LevelCompleted();
		Wait();
		Engine.Frames(3);
		// Two deaths in a row show the restore is repeatable. Credits and weapon 0's second part
		// (its position and first connection) are altered before each death and return to 35, (0,
		// 2.15) and -1.
		for (int death = 0; death < 2; death++)
		{
			control.state.credits = 3;
			control.state.weapons[0].parts[1].pos = new Vector2(9, 9);
			control.state.weapons[0].parts[1].connected[0] = 2;
			Die(control);
			Wait();
			Engine.Frames(3);
			Assert.Equal(1, control.currentLevel);
			Assert.Equal(35, control.state.credits);
			Assert.Equal(new Vector2(0, 2.15f), control.state.weapons[0].parts[1].pos);
			Assert.Equal(-1, control.state.weapons[0].parts[1].connected[0]);
		}
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MusicFollowsCrossFadesAcrossSceneLoadsAndFadeDoodad()
	{
		GameController control = Play.Level();
		BooleanValueTerminal signal = null;
		AudioClip boss = new AudioClip { name = "boss" };
		// Scene 3 carries its own camera with an AudioSource, plus a FadeMusicDoodad driven by a
		// boolean signal. This checks that music moves onto the new camera's source.
		Engine.AddScene(3, () =>
		{
			new GameObject("Camera").AddComponent(typeof(Camera)).gameObject.AddComponent(typeof(AudioSource));
			signal = (BooleanValueTerminal)new GameObject("Signal").AddComponent(typeof(BooleanValueTerminal));
			FadeMusicDoodad fade = (FadeMusicDoodad)new GameObject("Fade").AddComponent(typeof(FadeMusicDoodad));
			fade.input.terminal = signal;
			fade.clip = boss;
		});
		AudioSource first = Camera.main.audio;
		Assert.Same(control.levels.levels[0].startingMusic, first.clip);
		Assert.True(first.isPlaying && first.loop);

		// Pressing n loads scene 3 within three frames. Its audio source is a different object,
		// yet it keeps playing the level's starting music in a loop.
		Input.PressKey("n");
		Engine.Frames(3);
		Assert.Equal(3, Application.loadedLevel);
		AudioSource source = Camera.main.audio;
		Assert.NotSame(first, source);
		Assert.Same(control.levels.levels[0].startingMusic, source.clip);
		Assert.True(source.isPlaying && source.loop);

		// Raising the signal makes the doodad cross-fade to the boss clip within two frames. A
		// later CrossFade(null) leaves the boss clip on and playing.
		signal.val = true;
		Engine.Frames(2);
		Assert.Same(boss, source.clip);
		control.music.CrossFade(null);
		Engine.Frame();
		Assert.Same(boss, source.clip);
		Assert.True(source.isPlaying);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnalyticsGetTheGamesEventsInOrder()
	{
		GameController control = Play.Level();
		// Two q presses open and close the workshop, producing the four workshop events with 0
		// credit spent. The 60 damage that follows is logged as the two health-band events, in the
		// order listed.
		Input.PressKey("q");
		Engine.Frame();
		Input.PressKey("q");
		Engine.Frame();
		((CharacterEffectable)control.mainCharacter.GetComponent(typeof(CharacterEffectable))).DoDamage(60);
		Engine.Frame();
		// Completing the level and waiting logs its four completion events. The next level start
		// and the death then follow.
		control.LevelCompleted();
		Wait();
		Engine.Frames(3);
		Die(control);
		Assert.Equal(new[] {
			"Time spent on story screen for level 0", "Starting Level", "Time to load level (2)",
			"Accessing workshop", "Accessing workshop with credit", "Exiting workshop", "Credit spent at workshop", "Percent of credit spent",
			"Player is between 25% and 50% health", "Player is between 50% and 75% health",
			"Completed level 0", "Time to complete level 0", "Credit after level 0", "Number of uncollected coins after 0",
			"Starting Level", "Time to load level (2)", "Player died" }, Lumos.events.Select(e => e.Key));
		// Workshop events log the 20 credits held and 0 spent. Completion time falls within 4–4.5
		// s, and the death time is small because it comes only three frames after the restart.
		Assert.Equal(20f, Logged("Accessing workshop with credit"));
		Assert.Equal(0f, Logged("Credit spent at workshop"));
		Assert.Equal(0f, Logged("Percent of credit spent"));
		Assert.InRange((float)Logged("Time to complete level 0"), 4f, 4.5f);
		Assert.InRange((float)Logged("Player died"), 0.01f, 0.2f);
		Assert.Empty(Engine.errors);
	}
}
