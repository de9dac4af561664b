using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Result of a finished game: the match row and each coach's result.
  /// </summary>
  [System.Serializable]
  public class MatchResult {
    public BB2ReplayIndex.MatchRecord Row { get; set; }

    public List<CoachResult> CoachResults { get; set; }
  }
}
