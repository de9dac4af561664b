namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One player on the board, by the in-match id that the events use.
  /// </summary>
  [System.Serializable]
  public class PlayerState {
    public int Id { get; set; }

    public Location Cell { get; set; }

    public PlayerData Data { get; set; }
  }
}
