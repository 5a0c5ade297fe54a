/*
 * Keeps one settings holder that persists across scenes. The first instance to wake becomes the
 * static instance and survives scene loads, and later duplicates destroy themselves. getPref loads
 * the music, effect and level values from PlayerPrefs, or writes defaults when no level key
 * exists.
 */
using UnityEngine;

public class valueSave : MonoBehaviour {

    public static valueSave instance;
    public int level;
    public bool effectOff;
    public bool musicOff;
    // Use this for initialization
    void Awake () {
        // A value of -1 means no level has been reached, and it stays that way when getPref finds
        // no saved level.
        level = -1;
        if (instance == null)
        {
            //DontDestroy on load 
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // Returning here keeps the destroyed duplicate from reading prefs.
            return;
        }
        getPref();
    }
    public static valueSave getInstance()
    {
        return instance;
    }

    public void getPref() {
        // Only the level key decides whether saved data exists; a missing sound key would read as
        // 0, which means on.
        if (PlayerPrefs.HasKey(prefKey.level))
        {
            musicOff = PlayerPrefs.GetInt(prefKey.musicOff) == 1;
            effectOff = PlayerPrefs.GetInt(prefKey.soundOff) == 1;
            level = PlayerPrefs.GetInt(prefKey.level);
        }
        else
        {
            // On first run, writes defaults of sound on and level -1.
            PlayerPrefs.SetInt(prefKey.musicOff, 0);
            PlayerPrefs.SetInt(prefKey.soundOff, 0);
            PlayerPrefs.SetInt(prefKey.level, -1);
            musicOff = false;
            effectOff = false;
        }
    }
    public void setPrefSound()
    {
        // Does nothing when no SoundControll exists, and never updates this object's own musicOff
        // or effectOff fields.
        if (SoundControll.instance)
        {
            int music = SoundControll.instance.musicOff ? 1 : 0;
            int sound = SoundControll.instance.effectOff ? 1 : 0;
            PlayerPrefs.SetInt(prefKey.musicOff, music);
            PlayerPrefs.SetInt(prefKey.soundOff, sound);
        }
        
    }

    /// <summary>
    /// Writes the current level unconditionally, unlike setPref(int).
    /// </summary>
    public void setPref()
    {
        PlayerPrefs.SetInt(prefKey.level, level);
    }

    public void setPref(int lev)
    {
        Debug.Log(123);
        // Keeps the highest level reached: with level 3, setPref(2) changes nothing and setPref(4)
        // stores 4.
        if (lev > level)
        {
            level = lev;
            PlayerPrefs.SetInt(prefKey.level, level);
        }
    }
}
