namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One player's result of a finished game: experience earned and statistics.
  /// </summary>
  [System.Serializable]
  public class PlayerResult {
    public int Xp { get; set; }

    public PlayerData PlayerData { get; set; }

    public PlayerResultStatistics Statistics { get; set; }
  }
}
