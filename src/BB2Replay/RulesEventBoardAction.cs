namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Replay event for one action of a player, with its order and results.
  /// </summary>
  [System.Serializable]
  public class RulesEventBoardAction {
    public int PlayerId { get; set; }

    public int ActionType { get; set; }

    public Order Order { get; set; }

    public Results Results { get; set; }
  }
}
