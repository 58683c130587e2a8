/*
 * Lazily created single instance that reads and writes the music setting in PlayerPrefs under
 * musicKey. It returns 0 when nothing is saved yet.
 */
using UnityEngine;

public class SaveData
{

    private static SaveData instance = null;

    string musicKey = "MUSIC_KEY_TEST_1";
    public static SaveData GetIns()
    {
        if (instance == null)
        {
            instance = new SaveData();
        }

        return instance;
    }

    public int getMusicTag()
    {
        return PlayerPrefs.GetInt(musicKey, 0);
    }

    public void setMusicTag(int tag)
    {
        PlayerPrefs.SetInt(musicKey, tag);
    }

}
