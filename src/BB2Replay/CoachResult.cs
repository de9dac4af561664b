namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One coach's result of a finished game.
  /// </summary>
  [System.Serializable]
  public class CoachResult {
    public string IdCoach { get; set; }

    public TeamResult TeamResult { get; set; }
  }
}
