/*
 * Serializable snapshot of the board that groups the ball, the active team number,
 * campaign-specific data, statistics and a list of team states.
 */
using System;
using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class BoardState {
    public BallData Ball { get; set; }

    public int ActiveTeam { get; set; }

    public CampaignSpecifics CampaignSpecifics { get; set; }

    public BoardStateStatistics
        Statistics { get; set; }

    public List<TeamState>
            ListTeams
    { get; set; }

  }
}
