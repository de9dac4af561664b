/*
 * Tallies one race's results against each opposing race, for teams whose value lies between
 * MinValue and MaxValue. The parameterless constructor seeds one RaceStatsGameResult for each
 * RaceEnum name except Extra, Common and StarPlayer. AddTeamGame then finds the entry whose race
 * matches the opponent's race and counts a game, plus a win or a loss.
 */
using System;

namespace BB2StatsLib.Server {
  [Serializable]
  public class RaceStats {
    public string Race { get; set; }
    public int MinValue { get; set; }
    public int MaxValue { get; set; }

    public System.Collections.Generic.List<RaceStatsGameResult> Results { get; set; }
    public RaceStats() {
      Results = new System.Collections.Generic.List<RaceStatsGameResult>();
      foreach (var type in Enum.GetNames(typeof(RaceEnum))) {
        if (!type.Equals(RaceEnum.Extra.ToString()))
          if (!type.Equals(RaceEnum.Common.ToString()))
            if (!type.Equals(RaceEnum.StarPlayer.ToString()))
              Results.Add(new RaceStatsGameResult(type));
      }
    }

    public RaceStats(string aRace, int aMin, int aMax)
      : this() {
      Race = aRace;
      MinValue = aMin;
      MaxValue = aMax;
    }

    public void AddTeamGame(GameStats gs, TeamStats ts, TeamStats tsAgainst) {
      foreach (RaceStatsGameResult rsgr in Results) {
        // The opponent's race is matched with Equals against the enum names used to seed Results,
        // so a race with no matching entry counts nothing.
        if (rsgr.Race.Equals(tsAgainst.Race)) {
          rsgr.GamesPlayed++;
          // Score decides the result when either side has a nonzero score, and touchdowns decide
          // it only when both scores are 0. Example: scores of 0-0 with touchdowns of 2-1 count as
          // a win. Equal values add neither a win nor a loss, so a draw only raises GamesPlayed.
          if (ts.Score != 0 || ts.ScoreAgainst != 0) {
            if (ts.Score > ts.ScoreAgainst) {
              rsgr.GamesWon++;
            }

            if (ts.Score < ts.ScoreAgainst) {
              rsgr.GamesLost++;
            }
          } else {
            if (ts.Touchdowns > ts.TouchdownsAgainst) {
              rsgr.GamesWon++;
            }

            if (ts.Touchdowns < ts.TouchdownsAgainst) {
              rsgr.GamesLost++;
            }
          }

        }
      }
    }
  }

}
