namespace Censored
{
    /// <summary>
    /// SDG is a separate screen state from Splash.
    /// </summary>
    enum state
    {
        Load,
        Title,
        Play,
        SDG,
        Splash,
        Highscores,
        Awards,
        Choose,
    }
}
