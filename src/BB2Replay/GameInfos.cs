using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Game information of the first step: league, competition and coaches.
  /// </summary>
  [System.Serializable]
  public class GameInfos {
    public RowLeague RowLeague { get; set; }

    public RowCompetition RowCompetition { get; set; }

    public List<CoachInfos> CoachesInfos { get; set; }
  }
}
