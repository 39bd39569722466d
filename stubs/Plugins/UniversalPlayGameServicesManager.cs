// Stand-in of the Google Play Games services plug-in (Universal Play Game Services Manager): signs in on
// Authenticate, keeps the best score submitted in memory, prints what it was asked.
using System;

public class UniversalPlayGameServicesManager
{
    public static readonly UniversalPlayGameServicesManager instance = new UniversalPlayGameServicesManager();

    int bestScore;

    public bool isAuthenticated { get; private set; }

    public void Authenticate()
    {
        isAuthenticated = true;
        Console.WriteLine("Play Games: signed in");
    }

    public void SubmitScore(int score)
    {
        bestScore = Math.Max(bestScore, score);
        Console.WriteLine("Play Games: score " + score + " submitted");
    }

    public void ShowLeaderboard() { Console.WriteLine("Play Games: leaderboard, best score " + bestScore); }
}
