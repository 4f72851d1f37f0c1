/*
 * Runs the game flow from one object that survives scene loads and gathers its sibling components
 * in Awake. A focus value (game, pause, workshop, menu, loading, notice) decides how Update reacts
 * to Escape and Q, and each switch also sets Time.timeScale and the cursor lock. A level starts
 * with PlayLevel, which may show a story screen first and resume through FinishedStory. StartLevel
 * then loads the checkpoint and the scene, and OnLevelWasLoaded binds the character and crossfades
 * music. PlayerDeath and LevelCompleted only set flags; Update waits levelResetWait seconds, then
 * calls RestartLevel or PlayNextLevel. Lumos events record timings and credit use along the way.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using BooLang = Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Gates all key handling in Update except the n key; set by SceneSetup when a character is
	/// found, by the n key, and cleared by QuitToMainMenu.
	/// </summary>
	public bool inGame;
	
	//Player
	
	public GameObject mainCharacter;
	/// <summary>
	/// Cleared by PlayerDeath and set again by StartLevel; while false, Update counts toward a
	/// restart.
	/// </summary>
	public bool playerAlive=true;
	
	//Level
	
	public bool levelCompleted;
	
	//Components
	
	public CurrencySystem currency;
	/// <summary>
	/// Found anywhere in the loaded scenes, unlike the other components, which must sit on this
	/// same object.
	/// </summary>
	public AiController ai;
	public WeaponPartsManager parts;
	public PlayerState state;
	public WeaponAssembler assembler;
	public WorkshopScreen workshop;
	public LevelManager levels;
	public StoryManager story;
	public MainMenu menu;
	public TutorialManager tutorials;
	public GameGUI gui;
	public EffectsManager effects;
	public MusicPlayer music;
	
	/// <summary>
	/// Current input mode; Update, PauseGame, ResumeGame and the level methods all read or replace
	/// it.
	/// </summary>
	public GameFocus focus=GameFocus.Game;
	/// <summary>
	/// Index into levels.levels; -1 means no level is chosen, as QuitToMainMenu leaves it.
	/// </summary>
	public int currentLevel=-1;
	public int loadedLevel=-1;
	/// <summary>
	/// Scene index loaded by QuitToMainMenu; OnLevelWasLoaded skips setup for it.
	/// </summary>
	public int blankLevel;
	/// <summary>
	/// Seconds between death or completion and the automatic restart or advance.
	/// </summary>
	public float levelResetWait=4.0f;
	float levelResetTimer;
	
	//BGm
	
	public AudioClip menuMusic;
	
	//Analytics
	
	public float levelLoadTime;
	public float storyStartTime;
	/// <summary>
	/// Credits on entering the workshop, kept so the exit events can report how much was spent.
	/// </summary>
	public int workshopStartCredit;
	
	//Event Methods
	
	public virtual void Awake ()
	{
		// Keeps the controller and its components alive across Application.LoadLevel, so player
		// state, credits and focus carry from level to level.
		UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
		this.currency=(CurrencySystem)this.GetComponent(typeof(CurrencySystem));
		this.state=(PlayerState)this.GetComponent(typeof(PlayerState));
		this.ai=(AiController)UnityEngine.Object.FindObjectOfType(typeof(AiController));
		this.parts=(WeaponPartsManager)this.GetComponent(typeof(WeaponPartsManager));
		this.assembler=(WeaponAssembler)this.GetComponent(typeof(WeaponAssembler));
		this.workshop=(WorkshopScreen)this.GetComponent(typeof(WorkshopScreen));
		this.levels=(LevelManager)this.GetComponent(typeof(LevelManager));
		this.story=(StoryManager)this.GetComponent(typeof(StoryManager));
		this.menu=(MainMenu)this.GetComponent(typeof(MainMenu));
		this.tutorials=(TutorialManager)this.GetComponent(typeof(TutorialManager));
		this.gui=(GameGUI)this.GetComponent(typeof(GameGUI));
		this.effects=(EffectsManager)this.GetComponent(typeof(EffectsManager));
		this.music=(MusicPlayer)this.GetComponent(typeof(MusicPlayer));
		// If inGame is ticked in the inspector, the scene already holds a character, and it is
		// bound at once rather than after a level load.
		if (this.inGame)
		{
			this.SceneSetup();
		}
	}
	
	public virtual void Start ()
	{
		// Runs after every Awake, so state and music have been fetched by now.
		this.state.ResetState();
		this.music.CrossFade(this.menuMusic);
	}
	
	public virtual void Update ()
	{
		
		if (Input.GetKeyDown("n"))
		{
			// Jumps to the next build index with no checkpoint, level bookkeeping or music change;
			// OnLevelWasLoaded still binds the character there.
			Application.LoadLevel(Application.loadedLevel + 1);
			this.inGame=true;
		}
		
		if (this.inGame)
		{
			// Escape only toggles between Pause and Game; in the workshop, menu, loading or notice
			// focus it does nothing.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (this.focus == GameFocus.Pause)
				{
					this.ResumeGame();
				}
				else
				{
					if (this.focus == GameFocus.Game)
					{
						this.PauseGame();
					}
				}
			}
			
			// Q toggles the workshop, but only once a character has been bound.
			if (Input.GetKeyDown("q") && this.mainCharacter != null)
			{
				if (this.focus == GameFocus.Game)
				{
					Lumos.Event("Accessing workshop",false);
					
					Lumos.Event("Accessing workshop with credit",this.state.credits);
					
					this.workshopStartCredit=this.state.credits;
					
					this.workshop.Enter();
					
					this.focus=GameFocus.Workshop;
					
					Screen.lockCursor=false;
					
					// A time scale of zero freezes scaled-time gameplay while the workshop is
					// open.
					Time.timeScale=0.0f;
					
				}
				else if (this.focus == GameFocus.Workshop)
				{
					Lumos.Event("Exiting workshop",false);
					
					Lumos.Event("Credit spent at workshop",this.workshopStartCredit - this.state.credits,true);
					// Spent credit divided by starting credit; zero starting credit gives NaN
					// or infinity.
					Lumos.Event("Percent of credit spent",((this.workshopStartCredit - this.state.credits) * 1.0f) / (this.workshopStartCredit * 1.0f),true);
					
					this.workshop.Exit();
					
					this.focus=GameFocus.Game;
					
					Screen.lockCursor=true;
					
					// After restoring time, the character is handed state.weapons[0], the weapon
					// the workshop edits after ResetState picks weapon 0, so the changes take
					// effect.
					Time.timeScale=1.0f;
					
					((CharacterWeapon)(this.mainCharacter.GetComponent(typeof(CharacterWeapon)))).SwapWeapon(this.state.weapons[0]);
				}
			}
			
			// The timer adds scaled frame time, so a paused game stops the countdown. At 60 fps
			// each frame adds about 0.0167, and the default 4-second wait fires after roughly 240
			// frames.
			if (!this.playerAlive || this.levelCompleted)
			{
				(this.levelResetTimer)+=Time.deltaTime;
				
				if (this.levelResetTimer >= this.levelResetWait)
				{
					// If death and completion are both set, death wins and the level restarts.
					if (!this.playerAlive)
					{
						this.RestartLevel();
					}
					else
					{
						this.PlayNextLevel();
					}
					
					// Reset after acting, so the next death or completion waits the full time
					// again.
					this.levelResetTimer=(0);
				}
			}
		}
	}
	
	public virtual void PauseGame ()
	{
		this.focus=GameFocus.Pause;
		Time.timeScale=0.0f;
		Screen.lockCursor=false;
	}
	
	public virtual void ResumeGame ()
	{
		this.focus=GameFocus.Game;
		Time.timeScale=1;
		Screen.lockCursor=true;
	}
	
	/// <summary>
	/// Runs as a coroutine and waits one frame before it searches the new scene for the character.
	/// </summary>
	public virtual System.Collections.IEnumerator OnLevelWasLoaded (int level)
	{
		
		yield return null;
		
		// Scene 0 and the blank scene hold no character, so they get no setup or load-time event.
		if (Application.loadedLevel != this.blankLevel && Application.loadedLevel != 0)
		{
			this.SceneSetup();
			
			// Load time is measured from the timestamp StartLevel records when it requests the
			// scene.
			Lumos.Event("Time to load level (" + level + ")",Time.time - this.levelLoadTime);
			
			// Key n can load a scene before any level was chosen; then the music stays.
			if (this.currentLevel >= 0)
			{
				this.music.CrossFade(this.levels.levels[this.currentLevel].startingMusic);
			}
		}
	}
	
	/// <summary>
	/// Binds the first CharacterScript found, equips weapon 0 and puts focus back on Game. If no
	/// character exists, nothing changes, and focus stays as it was (for example Loading).
	/// </summary>
	public virtual void SceneSetup ()
	{
		CharacterScript mainCharacterScript=(CharacterScript)UnityEngine.Object.FindObjectOfType(typeof(CharacterScript));
		if (mainCharacterScript != null)
		{
			this.mainCharacter=mainCharacterScript.gameObject;
			((CharacterWeapon)(this.mainCharacter.GetComponent(typeof(CharacterWeapon)))).SwapWeapon(this.state.weapons[0]);
			this.inGame=true;
			this.focus=GameFocus.Game;
		}
	}
	
	/// <summary>
	/// Shows the level's story first when beforeStory is 0 or more; the story screen then calls
	/// FinishedStory to continue. Otherwise the level loads at once.
	/// </summary>
	public virtual void PlayLevel (int index)
	{
		this.currentLevel=index;
		this.levelCompleted=false;
		
		this.focus=GameFocus.Menu;
		
		if (this.levels.levels[this.currentLevel].beforeStory >= 0)
		{
			this.menu.currentStory=(this.levels.levels[this.currentLevel].beforeStory);
			this.menu.ChangeScreen(MenuScreen.Story);
			this.storyStartTime=Time.time;
		}
		else
		{
			this.StartLevel();
		}
	}
	
	/// <summary>
	/// Continues after the story screen that PlayLevel opened, and logs how long the player spent
	/// on it.
	/// </summary>
	public virtual void FinishedStory ()
	{
		this.menu.ChangeScreen(MenuScreen.Title);
		this.focus=GameFocus.Game;
		
		Lumos.Event("Time spent on story screen for level " + this.currentLevel,Time.time - this.storyStartTime);
		
		this.StartLevel();
	}
	
	/// <summary>
	/// Restores the last checkpoint, so progress since the previous SaveCheckpoint is dropped.
	/// Focus stays Loading until SceneSetup runs in the new scene.
	/// </summary>
	public virtual void StartLevel ()
	{
		//Load state checkpoint.
		this.state.LoadCheckpoint();
		
		Lumos.Event("Starting Level",true);
		
		Debug.Log("Playing level " + this.currentLevel.ToString());
		
		Application.LoadLevel(this.levels.levels[this.currentLevel].levelIndex);
		
		this.levelLoadTime=Time.time;
		
		this.focus=GameFocus.Loading;
		this.playerAlive=true;
		this.levelCompleted=false;
		
		// Level 0 also shows tutorial 0.
		if (this.currentLevel == 0)
		{
			this.tutorials.ShowTutorial(0);
		}
	}
	
	/// <summary>
	/// QuitToMainMenu resets currentLevel to -1, so the index is saved first and put back before
	/// StartLevel reloads from the checkpoint.
	/// </summary>
	public virtual void RestartLevel ()
	{
		int lastLevel=this.currentLevel;
		this.QuitToMainMenu();
		this.currentLevel=lastLevel;
		this.StartLevel();
	}
	
	/// <summary>
	/// Saves the checkpoint first, so a later restart resumes from the start of the next level.
	/// </summary>
	public virtual void PlayNextLevel ()
	{
		//Save state checkpoint.
		this.state.SaveCheckpoint();
		
		Lumos.Event("Completed level " + this.currentLevel,true);
		Lumos.Event("Time to complete level " + this.currentLevel,Time.timeSinceLevelLoad);
		Lumos.Event("Credit after level " + this.currentLevel);
		Lumos.Event("Number of uncollected coins after " + this.currentLevel,UnityEngine.Object.FindObjectsOfType(typeof(CreditObject)).Length);
		
		// Only level 0 goes on to another level; any later level returns to the main menu.
		if (this.currentLevel < 1)
		{
			LevelData levelData=this.levels.levels[this.currentLevel];
			
			// Position i in unlockOnClear maps to levelsUnlocked[i]; for example, {false, true} on
			// level 0 unlocks level 1 and leaves level 0 unchanged.
			for (int i=0; i < levelData.unlockOnClear.Length; ++i)
			{
				if (levelData.unlockOnClear[i])
				{
					this.state.levelsUnlocked[i]=true;
				}
			}
			
			this.PlayLevel(this.currentLevel + 1);
		}
		else
		{
			this.QuitToMainMenu();
		}
	}
	
	/// <summary>
	/// Restores time scale and cursor, because pause or the workshop may have set them, then loads
	/// the blank scene and plays the menu music.
	/// </summary>
	public virtual void QuitToMainMenu ()
	{
		
		Time.timeScale=1.0f;
		
		this.currentLevel=(-1);
		Application.LoadLevel(this.blankLevel);
		this.loadedLevel=(-1);
		this.inGame=false;
		this.focus=GameFocus.Menu;
		this.menu.ChangeScreen(MenuScreen.Title);
		
		Screen.lockCursor=false;
		
		this.music.CrossFade(this.menuMusic);
	}
	
	/// <summary>
	/// Notice focus blocks the Escape and Q handling while the timer in Update counts toward a
	/// restart.
	/// </summary>
	public virtual void PlayerDeath ()
	{
		this.focus=GameFocus.Notice;
		this.playerAlive=false;
	}
	
	/// <summary>
	/// Like PlayerDeath, but Update later advances with PlayNextLevel instead of restarting.
	/// </summary>
	public virtual void LevelCompleted ()
	{
		this.focus=GameFocus.Notice;
		this.levelCompleted=true;
	}
}
