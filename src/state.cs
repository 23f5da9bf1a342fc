namespace Censored
{
    /// <summary>
    /// MIROVIA, the games catalogue, is a separate screen state from Splash.
    /// </summary>
    enum state
    {
        Load,
        Title,
        Play,
        MIROVIA,
        Splash,
        Highscores,
        Awards,
        Choose,
    }
}
