using UnityEngine;

public class UserData
{
    private static int currentScore = 0;

    public static int getCurrentScore()
    {
        return currentScore;
    }

    public static int getUserBestScore()
    {
        return PlayerPrefs.GetInt("BestScore", 0);
    }

    // Also raises the best score.
    public static void setCurrentScore(int score)
    {
        currentScore = score;
        if (score > getUserBestScore())
            PlayerPrefs.SetInt("BestScore", score);
    }
}
