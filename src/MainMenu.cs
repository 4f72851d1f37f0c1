/*
 * Draws the main menu while the game focus is Menu, animating each screen change by sliding the
 * previous and new screens upward. ChangeScreen records the outgoing screen and resets two
 * transition timers; Update moves those timers back to 1, and OnGUI uses them to place a
 * background layer and a stack of three 1024 by 768 panels. ShowScreen dispatches each panel to a
 * per-screen routine whose buttons call ChangeScreen, GameController.PlayLevel or FinishedStory,
 * or quit the application.
 */
using System;

//Types of screens the menu will have
[Serializable]
public enum MenuScreen : int
{
    /// <summary>
    /// Enum values index backgrounds and underlays, so both arrays need an entry for each screen in
    /// this order.
    /// </summary>
    Title,
    LevelSelect,
    Story,
    Credits,
    Legal
}

public class MainMenu : UnityEngine.MonoBehaviour
{
    //textures that will be used for the backgrounds
    public UnityEngine.Texture[] backgrounds;
    public UnityEngine.Texture[] underlays;
    public UnityEngine.Texture defaultUnderlay;

    public MenuScreen screen;
    /// <summary>
    /// A negative value means there is no previous screen; OnGUI then draws no old background and
    /// uses the default underlay for the old panel.
    /// </summary>
    public MenuScreen oldScreen;

    //variables for transition timings and types
    private float screenTransition;
    /// <summary>
    /// Both timers run from 0 at a screen change to 1 when the slide is done.
    /// </summary>
    private float backgroundTransition;

    //the text for the different button on the menu
    public System.String[] titleButtonsText;

    //Gui.Styles to allow us to attach individual styles to each button
    public UnityEngine.GUIStyle[] titleButtonsStyle;
    public UnityEngine.GUIStyle selectLevelButtonsStyle;
    public UnityEngine.GUIStyle selectLevelLockedStyle;
    public UnityEngine.GUIStyle skipStoryButtonStyle;
    public UnityEngine.GUIStyle backButtonStyle;
    public UnityEngine.GUIStyle legalButtonStyle;
    public UnityEngine.GUIStyle storyTextStyle;

    //thumbnail used for lock levels on level select screen
    public UnityEngine.Texture levelLockedThumbnail;

    public UnityEngine.Vector2 nativeSize;
    public float scale;
    /// <summary>
    /// Index into the GameController's stories, read by the story screen.
    /// </summary>
    public int currentStory;

    //reference to the game Scripts
    private GameController control;

    public MainMenu ()
    {
        this.screen = MenuScreen.Title;
        this.oldScreen = (MenuScreen) (-1);
        // Starting at 1 shows the first screen already in place.
        this.screenTransition = 1f;
        this.backgroundTransition = 1f;

        this.nativeSize = new UnityEngine.Vector2 (1028, 750);
        this.scale = 1f;
    }

    public void Awake ()
    {
        // Expects GameController on the same GameObject; OnGUI and the screen routines read it.
        this.control = (GameController) this.GetComponent (typeof(GameController));
    }

    public void Update ()
    {
        // At these rates a screen slide takes about 0.67 seconds and a background slide about 0.77
        // seconds.
        this.screenTransition = UnityEngine.Mathf.MoveTowards (this.screenTransition, 1f, UnityEngine.Time.deltaTime * 1.5f);
        this.backgroundTransition = UnityEngine.Mathf.MoveTowards (this.backgroundTransition, 1f, UnityEngine.Time.deltaTime * 1.3f);
    }

    //Show gui elements when in menu
    public void OnGUI ()
    {
        if (this.control.focus == GameFocus.Menu) {
            for (int i = 0; i < 2; i++) {
                // Pass 0 draws the old background and pass 1 the new one; the old pass is skipped
                // when there is no previous screen.
                if (i == 0 && ((int) this.oldScreen) < 0)
                    continue;
                float transition = UnityEngine.Mathf.SmoothStep (0, 1f, this.backgroundTransition);
                float scaledHeight = UnityEngine.Mathf.Min (UnityEngine.Screen.height, 800);
                // With screen height H, the old layer moves from y 0 to -H and the new one from H
                // to 0 as the smoothed timer goes from 0 to 1; image height is capped at 800 and
                // centred vertically, and the 944-wide image is centred horizontally.
                UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (UnityEngine.Screen.width / 2 - 472, i * UnityEngine.Screen.height - transition * UnityEngine.Screen.height + (UnityEngine.Screen.height - scaledHeight) / 2, 944, scaledHeight), this.backgrounds[(int) ((1 == i) ? this.screen : this.oldScreen)], UnityEngine.ScaleMode.ScaleAndCrop);
            }
            for (int i = 0; i < 3; i++) {
                float transition = UnityEngine.Mathf.SmoothStep (0, 1f, this.screenTransition);
                // Panels sit 768 apart, old, new, then a spare default underlay below, and all
                // shift up by 768 over the transition so the new panel ends centred.
                UnityEngine.GUI.BeginGroup (new UnityEngine.Rect (UnityEngine.Screen.width / 2 - 512, UnityEngine.Screen.height / 2 - 384 + i * 768 - transition * 768, 1024, 768));
                if (i == 0) {
                    if (((int) this.oldScreen) >= 0) {
                        UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (0, 0, 1024, 768), this.underlays[(int) this.oldScreen], UnityEngine.ScaleMode.ScaleToFit);
                        // The outgoing screen keeps rendering while it slides away; the title
                        // buttons, level tiles and story screen check this.screen, so those do
                        // nothing then.
                        this.ShowScreen (this.oldScreen);
                    } else {
                        UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (0, 0, 1024, 768), this.defaultUnderlay, UnityEngine.ScaleMode.ScaleToFit);
                    }
                } else if (i == 1) {
                    UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (0, 0, 1024, 768), this.underlays[(int) this.screen], UnityEngine.ScaleMode.ScaleToFit);
                    this.ShowScreen (this.screen);
                } else {
                    UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (0, 0, 1024, 768), this.defaultUnderlay, UnityEngine.ScaleMode.ScaleToFit);
                }
                UnityEngine.GUI.EndGroup ();
            }
        }
    }
    //Depending on screen call the corresponding function to render the correct gui elements
    public void ShowScreen (MenuScreen screen)
    {
        if (screen == MenuScreen.Title) {
            this.ShowTitleScreen (1024, 768);
        } else if (screen == MenuScreen.LevelSelect) {
            this.ShowLevelSelectScreen (1024, 768);
        } else if (screen == MenuScreen.Story) {
            this.ShowStoryScreen (1024, 768);
        } else if (screen == MenuScreen.Credits) {
            this.ShowCreditsScreen (1024, 768);
        } else if (screen == MenuScreen.Legal) {
            this.ShowLegalScreen (1024, 768);
        }
    }

    public void ShowTitleScreen (int width, int height)
    {
        int buttonWidth = 220;
        int buttonHeight = 70;
        int buttonMargin = 10;
        int buttonOffset = 132;
        int titleButtons = 3;

        int buttonClicked = -1;
        // Three 220-wide buttons with two 10-pixel gaps give 680, so the row starts at 512 - 340 =
        // 172 and sits at 768 - 70 - 132 = 566.
        int totalWidth = buttonWidth * titleButtons + buttonMargin * (titleButtons - 1);
        UnityEngine.GUI.BeginGroup (new UnityEngine.Rect (width / 2 - totalWidth / 2, height - buttonHeight - buttonOffset, totalWidth, buttonHeight));
        for (int i = 0; i < titleButtons; i++)
            if (UnityEngine.GUI.Button (new UnityEngine.Rect (i * buttonWidth + i * buttonMargin, 0, buttonWidth, buttonHeight), titleButtonsText[i], titleButtonsStyle[i]))
                buttonClicked = i;
        UnityEngine.GUI.EndGroup ();
        if (this.screen == MenuScreen.Title) {
            if (buttonClicked == 0) {
                this.ChangeScreen (MenuScreen.LevelSelect);
            } else if (buttonClicked == 1) {
                this.ChangeScreen (MenuScreen.Credits);
            } else if (buttonClicked == 2) {
                UnityEngine.Debug.Log ("Quitting Game...");
                UnityEngine.Application.Quit ();
            }
        }
    }
    //renders the buttons on the credits page
    public void ShowCreditsScreen (int width, int height)
    {
        if (UnityEngine.GUI.Button (new UnityEngine.Rect (32, 100, 146, 49), "", this.backButtonStyle))
            this.ChangeScreen (MenuScreen.Title);
        if (UnityEngine.GUI.Button (new UnityEngine.Rect (32, 143, 146, 49), "", this.legalButtonStyle))
            this.ChangeScreen (MenuScreen.Legal);
    }

    public void ShowLegalScreen (int width, int height)
    {
        if (UnityEngine.GUI.Button (new UnityEngine.Rect (32, 110, 146, 49), "", this.backButtonStyle))
            this.ChangeScreen (MenuScreen.Credits);
    }
    //renders the buttons on the level select page and selects the level to be played
    public void ShowLevelSelectScreen (int width, int height)
    {
        LevelData[] levels = this.control.levels.levels;
        UnityEngine.Vector2 buttonSize = new UnityEngine.Vector2 (214, 142);
        UnityEngine.Vector2 buttonMargin = new UnityEngine.Vector2 (15, 15);

        // The 3 by 2 grid is 3 * 214 + 2 * 15 = 672 wide and 2 * 142 + 15 = 299 high, centred and
        // moved down 10.
        UnityEngine.Vector2 totalSize = new UnityEngine.Vector2 (3 * buttonSize.x + 2 * buttonMargin.x, 2 * buttonSize.y + buttonMargin.y);
        UnityEngine.Vector2 offset = new UnityEngine.Vector2 (0, 10);
        UnityEngine.Vector2 mid = new UnityEngine.Vector2 (width, height) * 0.5f;
        UnityEngine.GUI.BeginGroup (new UnityEngine.Rect (mid.x - totalSize.x / 2 + offset.x, mid.y - totalSize.y / 2 + offset.y, totalSize.x, totalSize.y));
        for (int i = 0; i < 6; i++) {
            int column = i % 3;
            int row = i / 3;
            UnityEngine.Rect position = new UnityEngine.Rect (column * (buttonSize.x + buttonMargin.x), row * (buttonSize.y + buttonMargin.y), buttonSize.x, buttonSize.y);
            // Slots past the end of levels show the locked thumbnail; the short-circuit means
            // levelsUnlocked is read only for indexes inside levels.
            if (i < levels.Length && this.control.state.levelsUnlocked[i]) {
                // The thumbnail is inset 3 pixels on each side inside its button frame.
                UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (position.x + 3, position.y + 3, position.width - 6, position.height - 6), levels[i].thumbnail);
                if (UnityEngine.GUI.Button (position, "", this.selectLevelButtonsStyle) && this.screen == MenuScreen.LevelSelect)
                    this.control.PlayLevel (i);
            } else {
                UnityEngine.GUI.DrawTexture (new UnityEngine.Rect (position.x + 3, position.y + 3, position.width - 6, position.height - 6), this.levelLockedThumbnail);
                // Locked slots draw a button whose click is ignored.
                UnityEngine.GUI.Button (position, "", this.selectLevelLockedStyle);
            }
        }
        UnityEngine.GUI.EndGroup ();
        if (UnityEngine.GUI.Button (new UnityEngine.Rect (32, 110, 146, 49), "", this.backButtonStyle))
            this.ChangeScreen (MenuScreen.Title);
    }
    //renders the story screen on gui
    public void ShowStoryScreen (int width, int height)
    {
        if (this.screen == MenuScreen.Story) {
            StoryData story = this.control.story.stories[this.currentStory];
            UnityEngine.Vector2 storySize = new UnityEngine.Vector2 (400, 500);
            UnityEngine.Vector2 storyMargin = new UnityEngine.Vector2 (0, 0) * this.scale;
            UnityEngine.GUI.Label (new UnityEngine.Rect (width / 2 - storySize.x / 2 - 0, 200 + 0, storySize.x, storySize.y), story.text, this.storyTextStyle);
            // With a 400-wide text block the skip button lands at x = 512 - 200 - 85 = 227, y =
            // 768 - 200 = 568.
            if (UnityEngine.GUI.Button (new UnityEngine.Rect (width / 2 - storySize.x / 2 - 85, height - 200, 146, 49), "", this.skipStoryButtonStyle)) {
                this.control.FinishedStory ();
                UnityEngine.Debug.Log ("Finished Story.");
            }
        }
    }

    public void ChangeScreen (MenuScreen newSceen)
    {
        this.oldScreen = this.screen;
        this.screen = newSceen;
        // Resetting both timers to 0 starts the slide; a change during a running slide restarts it
        // with the current screen as the outgoing one.
        this.screenTransition = 0;
        this.backgroundTransition = 0;
    }
}
