/*
 * Game-wide UI states; MainMenu draws only while focus is Menu.
 */
using System;

[Serializable]
public enum GameFocus : int
{
    Menu,
    Game,
    Workshop,
    Pause,
    Loading,
    Notice
}
