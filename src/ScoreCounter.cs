/// <summary>
/// The current run's score and cash, written by gameplay and read by the result screen.
/// </summary>
public class ScoreCounter : Singleton<ScoreCounter>
{
    public int CurrentScore { get; set; }
    public int SessionCash { get; set; }
}
