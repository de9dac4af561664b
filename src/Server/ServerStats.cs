/*
 * Aggregates league data into server-wide counts and per-race results. AddFromLeague is called
 * once per league: it bumps the league and team counters and collects game and team stats into
 * private lists. CalculateStats must run afterwards to set Games and to feed every collected game
 * into the RaceStats entries, once from each team's side. The constructor gives each race one
 * RaceStats entry with a value range of 0 to 10000.
 */
using System;
using System.Collections.Generic;
using BB2StatsLib.Helpers;

namespace BB2StatsLib.Server {
  [Serializable]
  public class ServerStats {
    public string Date { get; set; }
    public int Leagues { get; set; }
    public int Teams { get; set; }
    public int Games { get; set; }
    public List<RaceStats> RaceStats { get; set; }

    private List<string> _teamNames = new List<string>();
    private List<GameStats> _gstatList = new List<GameStats>();
    private List<TeamStats> _tstatList = new List<TeamStats>();

    public ServerStats() {
      // Date is overwritten with today's date on each AddFromLeague call, even when that league is
      // then skipped for lacking a name.
      this.Date = DateTime.MinValue.ToString("yyyy-MM-dd");
      RaceStats = new List<RaceStats>();
      foreach (var type in Enum.GetNames(typeof(RaceEnum))) {
        if (!type.Equals(RaceEnum.Extra.ToString()))
          if (!type.Equals(RaceEnum.Common.ToString()))
            if (!type.Equals(RaceEnum.StarPlayer.ToString()))
              RaceStats.Add(new RaceStats(type, 0, 10000));
      }
    }

    public void AddFromLeague(LeagueStats ls, List<GameStats> gstats, List<TeamStats> tstats) {
      Date = DateTime.Now.ToString("yyyy-MM-dd");

      if (String.IsNullOrWhiteSpace(ls.CompetitionName))
        return; // league name missing

      Leagues++;

      // count teams
      foreach (var lgo in ls.Matches) {
        if (lgo.IsDisabled)
          continue;

        // _teamNames removes duplicates across all leagues, so a team that appears in several
        // matches or leagues is counted once; disabled matches are not counted.
        if (!_teamNames.Contains(lgo.HomeTeam)) {
          _teamNames.Add(lgo.HomeTeam);
          Teams++;
        }
        if (!_teamNames.Contains(lgo.AwayTeam)) {
          _teamNames.Add(lgo.AwayTeam);
          Teams++;
        }
      }

      _gstatList.AddRange(gstats);

      if (tstats != null)
        _tstatList.AddRange(tstats);
    }

    public void CalculateStats() {
      Games = _gstatList.Count;
      foreach (var gs in _gstatList) {
        // Each game is tallied from both teams' viewpoints, so TeamStats must hold at least two
        // entries. Calling this method again adds every game to the tallies a second time.
        AddTeamGame(gs, gs.TeamStats[0], gs.TeamStats[1]);
        AddTeamGame(gs, gs.TeamStats[1], gs.TeamStats[0]);
      }
    }

    void AddTeamGame(GameStats gs, TeamStats ts, TeamStats tsAgainst) {
      // ignore manually recorded results
      if (gs.IsManual)
        return;

      foreach (var rs in RaceStats) {
        // A game counts in every RaceStats whose race matches and whose inclusive range contains
        // ts.Value. With the constructor's entries, that is the single entry for the team's race
        // whenever the value is between 0 and 10000.
        if (rs.Race.Equals(ts.Race) && ts.Value >= rs.MinValue && ts.Value <= rs.MaxValue) {
          rs.AddTeamGame(gs, ts, tsAgainst);
        }
      }
    }



  }
}
