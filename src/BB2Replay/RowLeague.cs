namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// The league a replayed game belongs to.
  /// </summary>
  [System.Serializable]
  public class RowLeague {
    public Id Id { get; set; }

    public string Name { get; set; }
  }
}
