using System;

namespace BB2StatsLib.Server {
  /// <summary>
  /// Games played, won and lost against one opponent race.
  /// </summary>
  [Serializable]
  public class RaceStatsGameResult {
    public string Race { get; set; }
    public int GamesPlayed { get; set; }
    public int GamesWon { get; set; }
    public int GamesLost { get; set; }

    public RaceStatsGameResult() {
    }

    public RaceStatsGameResult(string race) {
      Race = race;
    }
  }
}
