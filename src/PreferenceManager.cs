/*
 * Reads the cleared level and two tutorial step numbers from PlayerPrefs and writes back the
 * tutorial steps; a key never set reads as 0, GetInt's default, so a fresh player reads 0 for
 * each.
 */
using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs.
/// </summary>
public class PreferenceManager
{
    public static int getClearedLevel()
    {
        return PlayerPrefs.GetInt("ClearedLevel");
    }

    public static int getTutorial2Number()
    {
        return PlayerPrefs.GetInt("Tutorial2Number");
    }

    public static void setTutorial2Number(int number)
    {
        PlayerPrefs.SetInt("Tutorial2Number", number);
    }

    public static int getTutorial3Number()
    {
        return PlayerPrefs.GetInt("Tutorial3Number");
    }

    public static void setTutorial3Number(int number)
    {
        PlayerPrefs.SetInt("Tutorial3Number", number);
    }
}
