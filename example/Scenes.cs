// The host's part: what the game's scenes would hold, built on the engine stand-in since scenes are not
// written. Scene 0 is the boot scene, 1 the blank menu scene, 2 the one small level.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Boot must be 0, because Engine.Start loads scene 0. Both LevelData entries load the Level
	/// scene.
	/// </summary>
	public const int Boot = 0, Blank = 1, Level = 2;

	/// <summary>Resets the engine and registers every scene's builder.</summary>
	public static void Register()
	{
		// Reset clears the engine's scene, builders and static state, so a session can be started
		// again from nothing. Lumos.Reset drops recorded events.
		Engine.Reset();
		Lumos.Reset();
		Engine.AddScene(Boot, BuildBoot);
		// The blank scene holds only a camera. The lambda drops BuildCamera's return value because
		// builders are plain actions.
		Engine.AddScene(Blank, () => BuildCamera());
		Engine.AddScene(Level, BuildLevel);
	}

	/// <summary>Registers the scenes and starts the game in the boot scene.</summary>
	public static GameController Start()
	{
		Register();
		// Start loads scene 0 at once, so the GameController built by BuildBoot already exists
		// when it is looked up.
		Engine.Start();
		return (GameController)Object.FindObjectOfType(typeof(GameController));
	}

	/// <summary>A left click at a point in GUI space (origin top-left), pressed on one frame and released on the next.</summary>
	public static void Click(float x, float y)
	{
		// GUI y grows downward and mouse y upward, so y is flipped. On a screen 768 high, GUI y
		// 601 becomes mouse y 167.
		Input.MoveMouse(x, Screen.height - y);
		Input.PressMouse(0);
		// The press and the release each get their own frame, so scripts see the button down in
		// one frame and up in the next.
		Engine.Frame();
		Input.ReleaseMouse(0);
		Engine.Frame();
	}

	static Texture Blank2D() { return new Texture2D(64, 64); }

	/// <summary>
	/// Each slot gets its own new texture, not one texture shared by all slots.
	/// </summary>
	static Texture[] Blanks(int count)
	{
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++) textures[i] = Blank2D();
		return textures;
	}

	static Camera BuildCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 10, -12);
		// A forward of (0, -10, 12) from (0, 10, -12) points straight at the origin.
		cam.transform.forward = new Vector3(0, -10, 12);
		return (Camera)cam.AddComponent(typeof(Camera));
	}

	/// <summary>
	/// Every manager is added to one GameObject, so a sibling found with
	/// GetComponent(typeof(GameController)) is always this object's. The builder runs inside
	/// Engine.Load with building raised, and there Engine.Wake defers Awake until the builder
	/// returns. That is why the fields set below are in place before any Awake runs.
	/// </summary>
	static void BuildBoot()
	{
		BuildCamera();
		GameObject boot = new GameObject("GameController");
		GameController control = (GameController)boot.AddComponent(typeof(GameController));
		PlayerState state = (PlayerState)boot.AddComponent(typeof(PlayerState));
		WeaponPartsManager parts = (WeaponPartsManager)boot.AddComponent(typeof(WeaponPartsManager));
		WeaponAssembler assembler = (WeaponAssembler)boot.AddComponent(typeof(WeaponAssembler));
		WorkshopScreen workshop = (WorkshopScreen)boot.AddComponent(typeof(WorkshopScreen));
		LevelManager levels = (LevelManager)boot.AddComponent(typeof(LevelManager));
		StoryManager story = (StoryManager)boot.AddComponent(typeof(StoryManager));
		MainMenu menu = (MainMenu)boot.AddComponent(typeof(MainMenu));
		MenuScript pause = (MenuScript)boot.AddComponent(typeof(MenuScript));
		TutorialManager tutorials = (TutorialManager)boot.AddComponent(typeof(TutorialManager));
		boot.AddComponent(typeof(GameGUI));
		EffectsManager effects = (EffectsManager)boot.AddComponent(typeof(EffectsManager));
		boot.AddComponent(typeof(MusicPlayer));
		boot.AddComponent(typeof(CurrencySystem));

		control.focus = GameFocus.Menu;
		control.blankLevel = Blank;
		control.menuMusic = new AudioClip { name = "menu music" };

		// Array order fixes the part type indexes: Handle 0, Blade 1, Booster 2, Tesla Charger 3,
		// Bombing Bay 4. Only Bombing Bay starts locked.
		parts.parts = new WeaponPartInfo[] {
			Part("Handle", "Holds the weapon together.", typeof(WeaponPart), 5, false),
			Part("Blade", "A sharp edge.", typeof(WeaponPart), 5, false),
			Part("Booster", "Thrusts the weapon.", typeof(BoosterWeaponPart), 10, false),
			Part("Tesla Charger", "Shocks the next thing hit.", typeof(TeslaChargerPart), 10, false),
			Part("Bombing Bay", "Drops bombs.", typeof(BombingBayWeaponPart), 15, true),
		};
		GameObject segment = Engine.Prefab("Weapon");
		// Engine.Prefab takes the object out of the scene, so the segment serves only as an
		// original to copy.
		assembler.segmentPrefab = (WeaponSegment)segment.AddComponent(typeof(WeaponSegment));

		// Training's unlockOnClear is true at index 1, which is The Yard, the only entry with
		// defaultUnlocked false. Training's beforeStory is 0, the index of the only story.
		levels.levels = new LevelData[] {
			new LevelData { levelName = "Training", levelIndex = Level, thumbnail = Blank2D(), beforeStory = 0, unlockOnClear = new bool[] { false, true }, startingMusic = new AudioClip { name = "level music" } },
			new LevelData { levelName = "The Yard", levelIndex = Level, thumbnail = Blank2D(), defaultUnlocked = false, unlockOnClear = new bool[0], startingMusic = new AudioClip { name = "yard music" } },
		};
		story.stories = new StoryData[] { new StoryData { text = "The workshop is quiet. Time to build a weapon." } };
		tutorials.tutorials = new TutorialData[] { new TutorialData { text = "Move with the arrow keys, swing with the mouse.", minActiveTime = 5 } };

		menu.backgrounds = Blanks(5);
		menu.underlays = Blanks(5);
		menu.defaultUnderlay = Blank2D();
		menu.levelLockedThumbnail = Blank2D();
		// The button texts and styles line up by index, so both arrays hold three entries.
		menu.titleButtonsText = new string[] { "Play", "Credits", "Quit" };
		menu.titleButtonsStyle = new GUIStyle[] { new GUIStyle(), new GUIStyle(), new GUIStyle() };
		pause.backgroundTex = new Texture2D(300, 200);
		workshop.mouseButtonTextures = Blanks(2);
		workshop.assemblyBackground = Blank2D();
		workshop.connectorTex = Blank2D();

		// Both effect prefabs sit outside the scene. Fire carries a ParticleSystem and Shock a
		// VisualEffect.
		GameObject fire = Engine.Prefab("Fire");
		fire.AddComponent(typeof(ParticleSystem));
		effects.fireDamageEffect = fire.transform;
		GameObject shock = Engine.Prefab("Shock");
		shock.AddComponent(typeof(VisualEffect));
		effects.shockDamageEffect = shock.transform;
	}

	/// <summary>A part type: its prefab (a trigger box with a body) and two connectors along its sides.</summary>
	static WeaponPartInfo Part(string name, string description, System.Type script, int cost, bool locked)
	{
		GameObject prefab = Engine.Prefab(name);
		Rigidbody body = (Rigidbody)prefab.AddComponent(typeof(Rigidbody));
		body.useGravity = false;
		BoxCollider box = (BoxCollider)prefab.AddComponent(typeof(BoxCollider));
		box.isTrigger = true;
		// The cast throws unless the given script type derives from WeaponPart.
		WeaponPart part = (WeaponPart)prefab.AddComponent(script);
		// Only these two subclasses get extra parts: the booster gets a particle system, and the
		// bombing bay gets a bomb prefab with a body, sphere collider, Effectable, Explosive and
		// BBbomb.
		if (part is BoosterWeaponPart) ((BoosterWeaponPart)part).particals = (ParticleSystem)prefab.AddComponent(typeof(ParticleSystem));
		if (part is BombingBayWeaponPart)
		{
			GameObject bomb = Engine.Prefab("Bomb");
			((BombingBayWeaponPart)part).bombPrefab = (Rigidbody)bomb.AddComponent(typeof(Rigidbody));
			bomb.AddComponent(typeof(SphereCollider));
			bomb.AddComponent(typeof(Effectable));
			bomb.AddComponent(typeof(Explosive));
			bomb.AddComponent(typeof(BBbomb));
		}
		// unlockCost is double the cost, so the Booster costs 10 and unlocks for 20.
		WeaponPartInfo info = new WeaponPartInfo { name = name, description = description, image = Blank2D(), cost = cost, unlockCost = cost * 2, prefab = part, defaultLocked = locked };
		// hasAbility is true for the Booster, Tesla Charger and Bombing Bay, whose scripts are
		// subclasses, and false for the Handle and Blade.
		info.hasAbility = script != typeof(WeaponPart);
		info.abilityName = name;
		// The connectors run along the left and right edges of a unit square. The left one runs
		// from bottom to top and the right one from top to bottom.
		info.connectors = new WeaponPartConnector[] {
			new WeaponPartConnector { posA = new Vector2(-0.5f, -0.5f), posB = new Vector2(-0.5f, 0.5f) },
			new WeaponPartConnector { posA = new Vector2(0.5f, 0.5f), posB = new Vector2(0.5f, -0.5f) },
		};
		return info;
	}

	public static void BuildLevel()
	{
		BuildCamera();
		GameObject ground = new GameObject("Ground");
		// A box 1 high centred at y -0.5 puts the ground's top face at y 0, and it spans 60 by 60.
		ground.transform.position = new Vector3(0, -0.5f, 0);
		((BoxCollider)ground.AddComponent(typeof(BoxCollider))).size = new Vector3(60, 1, 60);
		new GameObject("AI").AddComponent(typeof(AiController));

		GameObject hand = Engine.Prefab("Hand");
		hand.AddComponent(typeof(Rigidbody));
		ConfigurableJoint grip = (ConfigurableJoint)hand.AddComponent(typeof(ConfigurableJoint));
		// Locking all three linear axes leaves the hand joint free only to rotate.
		grip.xMotion = grip.yMotion = grip.zMotion = ConfigurableJointMotion.Locked;

		GameObject player = new GameObject("Player");
		// With radius 1 at y 2.5, the player's sphere starts with its bottom 1.5 above the
		// ground's top face.
		player.transform.position = new Vector3(0, 2.5f, 0);
		player.AddComponent(typeof(Rigidbody));
		((SphereCollider)player.AddComponent(typeof(SphereCollider))).radius = 1;
		player.AddComponent(typeof(AudioSource));
		player.AddComponent(typeof(CharacterScript));
		CharacterEffectable health = (CharacterEffectable)player.AddComponent(typeof(CharacterEffectable));
		health.maxHealth = health.health = 100;
		player.AddComponent(typeof(LandMovement));
		((CharacterControl)player.AddComponent(typeof(CharacterControl))).handPrefab = (Rigidbody)hand.GetComponent(typeof(Rigidbody));
		player.AddComponent(typeof(CharacterWeapon));
		player.AddComponent(typeof(CharacterAnimate));
		foreach (string model in new string[] { "LegsModel", "BodyModel" })
		{
			GameObject child = new GameObject(model);
			// The models are parented to the player, so they move with it and are destroyed along
			// with it.
			child.transform.parent = player.transform;
			child.AddComponent(typeof(Animation));
		}
	}
}
