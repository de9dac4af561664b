/*
 * Holds one player's counters for a finished game. TeamStats.ParseCoachResult copies each counter
 * into a PlayerStats field under another name, for example InflictedTackles into Blocks.
 */
namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Statistics of a player over a finished game.
  /// </summary>
  [System.Serializable]
  public class PlayerResultStatistics {
    /// <summary>
    /// A value above zero marks the player as active in that game.
    /// </summary>
    public int MatchPlayed { get; set; }
    public int InflictedTackles { get; set; }
    public int SustainedTackles { get; set; }
    public int SustainedInjuries { get; set; }
    public int InflictedCasualties { get; set; }
    public int SustainedCasualties { get; set; }
    public int InflictedDead { get; set; }
    public int InflictedPasses { get; set; }
    public int InflictedMetersPassing { get; set; }
    public int InflictedCatches { get; set; }
    public int InflictedInterceptions { get; set; }
    public int InflictedMetersRunning { get; set; }
    public int InflictedTouchdowns { get; set; }
  }
}
