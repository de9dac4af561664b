using System;
using System.Collections.Generic;

namespace BB2StatsLib
{
    /// <summary>
    /// Contains a teams snapshot of all team stats in a league
    /// </summary>
    [Serializable]
    public class LeagueTeamStats
    {
        /// <summary>
        /// Id of the coach
        /// </summary>
        public string CoachId { get; set; }
        /// <summary>
        /// Name of the coach
        /// </summary>
        public string CoachName { get; set; }
        /// <summary>
        /// Name of the team.
        /// </summary>
        public string TeamName { get; set; }
        /// <summary>
        /// ID of the team
        /// </summary>
        public string TeamId { get; set; }
        /// <summary>
        /// League or competition that this team has played in
        /// </summary>
        public string LeagueId { get; set; }
        /// <summary>
        /// Wins
        /// </summary>
        public int Wins { get; set; }
        /// <summary>
        /// Draws
        /// </summary>
        public int Draws { get; set; }
        /// <summary>
        /// Losses
        /// </summary>
        public int Losses { get; set; }
        /// <summary>
        /// Points (3 for a win, 1 for a draw)
        /// </summary>
        public int Points { get; set; }
        /// <summary>
        /// How many games this team has played
        /// </summary>
        public int GamesPlayed { get; set; }
        /// <summary>
        /// Sum of touchdowns scored by this team.
        /// </summary>
        public int Score { get; set; }
        /// <summary>
        /// Sum of touchdowns scored against this team.
        /// </summary>
        public int ScoreAgainst { get; set; }
        /// <summary>
        /// List of last 5 game results (Win/Draw/Loss)
        /// </summary>
        public List<string> ResultHistory { get; set; }


        /// <summary>
        /// What round the last parsed match was played at
        /// </summary>
        public int Round { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public LeagueTeamStats()
        {
            this.Wins = 0;
            this.Draws = 0;
            this.Losses = 0;
            this.Points = 0;
            this.GamesPlayed = 0;
            this.Score = 0;
            this.ScoreAgainst = 0;
            this.ResultHistory = new List<string>();
        }

        /// <summary>
        /// Apply the given stats to this match
        /// </summary>
        /// <param name="stats">Team to look into</param>
        public void ParseTeam(string leagueId, int round, BB2StatsLib.TeamStats stats, int touchdownsFor, int touchdownsAgainst)
        {
            // These fields are overwritten on every game, so they reflect the last game parsed.
            this.Round = round;
            this.LeagueId = leagueId;
            this.TeamName = stats.TeamName;
            this.TeamId = stats.TeamId;
            // Coach details are only taken when both id and name are non-empty, so a game without
            // coach info keeps the earlier coach.
            if (stats.CoachId != null && stats.CoachName != null && stats.CoachId != "" && stats.CoachName != "")
            {
                this.CoachId = stats.CoachId;
                this.CoachName = stats.CoachName;
            }

            // The result comes from the score arguments, not from stats. Equal scores, including
            // 0-0, count as a draw.
            if (touchdownsFor > touchdownsAgainst)
            {
                this.Wins++;
                this.ResultHistory.Add("Win");
            }
            else if (touchdownsFor == touchdownsAgainst)
            {
                this.Draws++;
                this.ResultHistory.Add("Draw");
            }
            else
            {
                this.Losses++;
                this.ResultHistory.Add("Loss");
            }
            // Only the five most recent results are kept, oldest dropped first. "Recent" follows
            // the order of the ParseTeam calls.
            if (this.ResultHistory.Count > 5)
            {
                this.ResultHistory.RemoveAt(0);
            }

            this.GamesPlayed++;
            this.Score += touchdownsFor;
            this.ScoreAgainst += touchdownsAgainst;
            // Points are recomputed from the totals each time, e.g. 4 wins and 2 draws give 14.
            this.Points = this.Wins * 3 + this.Draws;
        }
    }
}
