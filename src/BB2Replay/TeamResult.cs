using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One team's result of a finished game, with its players' results.
  /// </summary>
  [System.Serializable]
  public class TeamResult {
    public string IdTeam { get; set; }

    public List<PlayerResult> PlayerResults { get; set; }
  }
}
