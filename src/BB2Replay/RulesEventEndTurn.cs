using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Replay event ending the active team's turn.
  /// </summary>
  [System.Serializable]
  public class RulesEventEndTurn {
    public List<TeamInfo> ListTeamInfos { get; set; }
  }
}
