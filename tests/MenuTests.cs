/*
 * Drives the menu with simulated clicks and key presses from the boot scene. The tests check the
 * active screen, the GUI text drawn, scene loads, focus, time scale and cursor lock, and how the
 * workshop handles credits and weapon parts. Click, Key and Move pair an input with frame
 * stepping. ToStory and InLevel reach the story screen and a running first level by clicking fixed
 * screen coordinates, so they depend on the menu layout. Texts collects the non-empty text of
 * everything the GUI drew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu, playing a level, pause and the workshop, driven by clicks and keys from the boot scene.</summary>
public class MenuTests
{
	/// <summary>Clicks the middle of the active screen's button drawn with this style, then lets the slide finish.</summary>
	static void Click(GUIStyle style)
	{
		// Last picks the most recently drawn matching button, which belongs to the screen now
		// shown; it throws if none matches, failing the test.
		Rect r = GUI.drawn.Last(d => d.kind == "Button" && d.style == style).rect;
		Scenes.Click(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frames(60);
	}

	static void Key(string key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	/// <summary>Mouse to a point in GUI space, then one frame.</summary>
	static void Move(float x, float y)
	{
		// GUI y runs down from the top while mouse y runs up from the bottom, so y is flipped
		// against Screen.height.
		Input.MoveMouse(x, Screen.height - y);
		Engine.Frame();
	}

	static string[] Texts() { return GUI.drawn.Where(d => !string.IsNullOrEmpty(d.text)).Select(d => d.text).ToArray(); }

	/// <summary>From the boot scene: Play, the first level's tile, its story shown.</summary>
	static GameController ToStory()
	{
		GameController control = Scenes.Start();
		Engine.Frames(60);
		// (282, 601) is the title's Play button and (283, 315) the first level tile; 60 frames
		// after each let the slide finish.
		Scenes.Click(282, 601);
		Engine.Frames(60);
		Scenes.Click(283, 315);
		Engine.Frames(60);
		return control;
	}

	static GameController InLevel()
	{
		GameController control = ToStory();
		// Clicking at (300, 592) on the story screen starts the level, which has loaded three
		// frames later.
		Scenes.Click(300, 592);
		Engine.Frames(3);
		return control;
	}

	[Fact]
	public void TitleButtonsLeadToLevelSelectCreditsLegalAndQuit()
	{
		GameController control = Scenes.Start();
		MainMenu menu = control.menu;
		Engine.Frames(60);
		// The title screen draws exactly these three button texts.
		Assert.Equal(new[] { "Play", "Credits", "Quit" }, Texts());
		Scenes.Click(282, 601);
		Engine.Frames(60);
		Assert.Equal(MenuScreen.LevelSelect, menu.screen);
		Click(menu.backButtonStyle);
		Assert.Equal(MenuScreen.Title, menu.screen);
		Scenes.Click(512, 601);
		Engine.Frames(60);
		Assert.Equal(MenuScreen.Credits, menu.screen);
		Click(menu.legalButtonStyle);
		Assert.Equal(MenuScreen.Legal, menu.screen);
		Click(menu.backButtonStyle);
		Assert.Equal(MenuScreen.Credits, menu.screen);
		Click(menu.backButtonStyle);
		Assert.Equal(MenuScreen.Title, menu.screen);
		Assert.False(Application.hasQuit);
		// Quit takes effect at once, with no frames stepped.
		Scenes.Click(742, 601);
		Assert.True(Application.hasQuit);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MenuIgnoresTheSlidingOutScreenAndLockedTiles()
	{
		GameController control = Scenes.Start();
		Engine.Frames(60);
		// A second click during the slide-out lands on the outgoing screen and is ignored, so
		// level select stays.
		Scenes.Click(282, 601);
		Scenes.Click(512, 601);
		Engine.Frames(60);
		Assert.Equal(MenuScreen.LevelSelect, control.menu.screen);
		// One tile is unlocked and five are locked. Clicking the locked tile at (512, 315) changes
		// nothing.
		Assert.Equal(1, GUI.drawn.Count(d => d.style == control.menu.selectLevelButtonsStyle));
		Assert.Equal(5, GUI.drawn.Count(d => d.style == control.menu.selectLevelLockedStyle));
		Scenes.Click(512, 315);
		Engine.Frames(60);
		Assert.False(control.state.levelsUnlocked[1]);
		Assert.Equal(MenuScreen.LevelSelect, control.menu.screen);
		Assert.Equal(-1, control.currentLevel);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FirstLevelShowsStoryThenLoadsWithWeaponMusicAndTutorial()
	{
		GameController control = ToStory();
		Assert.Equal(MenuScreen.Story, control.menu.screen);
		Assert.Contains(control.story.stories[0].text, Texts());
		Assert.Equal(Scenes.Boot, Application.loadedLevel);
		Click(control.menu.skipStoryButtonStyle);
		Assert.Equal(Scenes.Level, Application.loadedLevel);
		Assert.Equal(GameFocus.Game, control.focus);
		// The loaded weapon has three parts. The tutorial text is still drawn after 220 frames and
		// gone by 260.
		Assert.Equal(3, ((CharacterWeapon)control.mainCharacter.GetComponent(typeof(CharacterWeapon))).weapon.parts.Length);
		AudioSource music = (AudioSource)Camera.main.GetComponent(typeof(AudioSource));
		Assert.Same(control.levels.levels[0].startingMusic, music.clip);
		Assert.True(music.isPlaying);
		string tutorial = control.tutorials.tutorials[0].text;
		Assert.Contains(tutorial, Texts());
		Engine.Frames(220);
		Assert.Contains(tutorial, Texts());
		Engine.Frames(40);
		Assert.DoesNotContain(tutorial, Texts());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EscapePausesResumeAndEscapeResumeQuitGoesToTitle()
	{
		GameController control = InLevel();
		MenuScript pause = (MenuScript)control.GetComponent(typeof(MenuScript));
		// q while paused doesn't open the workshop. Pausing stops time and unlocks the cursor.
		Key("escape");
		Key("q");
		Assert.Equal(GameFocus.Pause, control.focus);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Click(pause.resumeStyle);
		Assert.Equal(GameFocus.Game, control.focus);
		Assert.Equal(1, Time.timeScale);
		// One escape pauses and the next resumes.
		Key("escape");
		Key("escape");
		Assert.Equal(GameFocus.Game, control.focus);
		Key("escape");
		Click(pause.quitStyle);
		Assert.Equal(Scenes.Blank, Application.loadedLevel);
		Assert.Equal(GameFocus.Menu, control.focus);
		Assert.Equal(MenuScreen.Title, control.menu.screen);
		Assert.Equal(new[] { "Play", "Credits", "Quit" }, GUI.drawn.Where(d => d.kind == "Button" && d.rect.y == 566).Select(d => d.text));
		Assert.Same(control.menuMusic, ((AudioSource)Camera.main.GetComponent(typeof(AudioSource))).clip);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WorkshopBuysPartSnapsItAndRebuildsWeaponOnExit()
	{
		GameController control = InLevel();
		WorkshopScreen workshop = control.workshop;
		Key("q");
		Assert.Equal(GameFocus.Workshop, control.focus);
		Assert.Equal(0, Time.timeScale);
		// Pressing on the icon at (90, 50) buys part 3, taking credits down to 15, and starts
		// dragging it.
		Move(90, 50);
		Input.PressMouse(0);
		Engine.Frame();
		Assert.Equal(15, control.state.credits);
		Assert.Equal(3, workshop.draggingPart);
		Rect[] connectors = GUI.drawn.Where(d => d.texture == workshop.connectorTex).Select(d => d.rect).ToArray();
		// Marking part 2's second connector as taken stops the drag attaching over connector 5.
		// Once it is freed, the right end of connector 4 attaches.
		workshop.weaponParts[2].connected[1] = 0;
		Move(connectors[5].x + 5, connectors[5].y + connectors[5].height / 2);
		Engine.Frame();
		Assert.False(workshop.draggingAttached);
		workshop.weaponParts[2].connected[1] = -1;
		Rect connector = connectors[4];
		Move(connector.x + connector.width - 5, connector.y + connector.height / 2);
		Engine.Frame();
		Assert.True(workshop.draggingAttached);
		// Dropping onto a connector keeps the purchase: credits stay at 15 and weapon 0 has four
		// parts. Leaving with q rebuilds the character's weapon in that order.
		Input.ReleaseMouse(0);
		Engine.Frame();
		Assert.Equal(-1, workshop.draggingPart);
		Assert.Equal(15, control.state.credits);
		Assert.Equal(4, control.state.weapons[0].parts.Count);
		Key("q");
		Assert.Equal(GameFocus.Game, control.focus);
		Assert.Equal(1, Time.timeScale);
		WeaponSegment weapon = ((CharacterWeapon)control.mainCharacter.GetComponent(typeof(CharacterWeapon))).weapon;
		Assert.Equal(new[] { "Handle(Clone)", "Blade(Clone)", "Tesla Charger(Clone)", "Handle(Clone)" }, weapon.parts.Select(p => p.name));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WorkshopSellsPartDroppedOnNothingOrHeldOnExitAndWrapsConnectorChoice()
	{
		GameController control = InLevel();
		WorkshopScreen workshop = control.workshop;
		Key("q");
		// (90, 150) picks up a part for 5 credits. Dropping it at (700, 100), away from any
		// connector, sells it back.
		Move(90, 150);
		Input.PressMouse(0);
		Engine.Frame();
		Assert.Equal(15, control.state.credits);
		Move(700, 100);
		Input.ReleaseMouse(0);
		Engine.Frame();
		Assert.Equal(20, control.state.credits);
		Assert.Equal(3, workshop.weaponParts.Count);
		// Picking up again charges 5. Then a steps the chosen connector from 0 to 1 and d steps it
		// back; leaving while still holding sells the part back.
		Input.PressMouse(0);
		Move(90, 150);
		Assert.Equal(15, control.state.credits);
		Key("a");
		Assert.Equal(1, workshop.draggingConnector);
		Key("d");
		Assert.Equal(0, workshop.draggingConnector);
		Key("q");
		Assert.Equal(GameFocus.Game, control.focus);
		Assert.Equal(20, control.state.credits);
		Assert.Equal(3, control.state.weapons[0].parts.Count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void WorkshopIconsNamePartsAndSpendOnlyWhatCreditsAllowAndPromptsRebindAbilities()
	{
		GameController control = InLevel();
		WorkshopScreen workshop = control.workshop;
		Key("q");
		Move(90, 150);
		Assert.Contains("Blade", Texts());
		// (90, 450) unlocks part 4 only with enough credits: refused at 15, accepted at 30,
		// leaving 0.
		Scenes.Click(90, 450);
		Assert.False(control.state.partsUnlocked[4]);
		control.state.credits = 30;
		Scenes.Click(90, 450);
		Assert.True(control.state.partsUnlocked[4]);
		Assert.Equal(0, control.state.credits);
		// With no credits left, clicking a buyable icon starts no drag.
		Scenes.Click(90, 50);
		Assert.Equal(-1, workshop.draggingPart);
		Assert.Equal(3, workshop.weaponParts.Count);
		// Right-clicking the part drawn near (900, 166) and then leaving sets the rebuilt weapon's
		// third part to ability button 1.
		Input.MoveMouse(900, Screen.height - 166);
		Input.PressMouse(1);
		Engine.Frame();
		Input.ReleaseMouse(1);
		Key("q");
		Assert.Equal(1, ((CharacterWeapon)control.mainCharacter.GetComponent(typeof(CharacterWeapon))).weapon.parts[2].abilityButton);
		Assert.Empty(Engine.errors);
	}
}
