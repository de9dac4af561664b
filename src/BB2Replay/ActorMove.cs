namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Something standing on a cell of the board.
  /// </summary>
  [System.Serializable]
  public class ActorMove {
    public Location Cell { get; set; }
  }
}
