/*
 * Holds the PlayerPrefs key strings for the music, sound and level settings.
 */
using UnityEngine;

public class prefKey {

    public const string musicOff = "music";
    public const string soundOff  = "sound";
    public const string  level  = "level";

}
