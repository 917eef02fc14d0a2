/*
 * Static wrappers over PlayerPrefs for saved state, scores, stars and level progress. Every read
 * uses GetInt without a default, so a missing key reads as 0.
 */
using UnityEngine;

public class GameSharePref
{
    public static void SetCurrentState(int state)
    {
        PlayerPrefs.SetInt("current_state", state);
    }

    public static int GetCurrentState()
    {
        return PlayerPrefs.GetInt("current_state");
    }

    public static void SetFirst()
    {
        PlayerPrefs.SetInt("first", 1);
    }

    /// <summary>
    /// Stays true until SetFirst stores 1, because the absent key reads as 0.
    /// </summary>
    public static bool IsFirst
    {
        get
        {
            return PlayerPrefs.GetInt("first") == 0;
        }
    }

    /// <summary>
    /// Keeps a best score per type under keys such as "score2"; lower or equal scores are ignored.
    /// </summary>
    public static void SaveScore(int type, int score)
    {
        int max = PlayerPrefs.GetInt("score" + type);
        if (max < score)
        {
            PlayerPrefs.SetInt("score" + type, score);
        }
    }
    public static int GetScore(int type)
    {
        return PlayerPrefs.GetInt("score" + type);
    }

    public static void SaveStar(int level, int star)
    {
        // Stars only ever rise; saving 2 over a stored 3 does nothing.
        if (star <= GetStar(level))
            return;
        PlayerPrefs.SetInt("star_" + level, star);
    }

    public static int GetStar(int level)
    {
        return PlayerPrefs.GetInt("star_" + level);
    }

    //cLevel
    public static void SetCurrentLevel(int level)
    {
            PlayerPrefs.SetInt("cLevel", level);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("cLevel");
    }

    //mlevel
    public static void SetMaxLevel(int level)
    {
        // Only a lower level is rejected; an equal level is rewritten.
        if (level < GetMaxLevel())
            return;

        PlayerPrefs.SetInt("mLevel", level);
    }

    public static int GetMaxLevel()
    {
        return PlayerPrefs.GetInt("mLevel");
    }
}
