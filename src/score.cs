namespace Censored
{
    /// <summary>
    /// One row of the high-score table. Public with a parameterless constructor, because
    /// XmlSerializer writes SaveGameData.Scores.
    /// </summary>
    public class score
    {
        public string Name;
        public int Score1;
        public int Score2;
    }
}
