using System;
using System.Collections.Generic;
using System.Linq;

namespace BB2StatsLib.Views
{
    [Serializable]
    /// <summary>
    /// View that handles player comparisons within a leagues
    /// </summary>
    public class LeaguePlayerCompare
    {
        /// <summary>
        /// League id of the players
        /// </summary>
        public string LeagueId { get; set; }
        /// <summary>
        /// Name of the league
        /// </summary>
        public string LeagueName { get; set; }
        /// <summary>
        /// Name of the competition
        /// </summary>
        public string CompetitionName { get; set; }
        /// <summary>
        /// List of players
        /// </summary>
        public List<PlayerStatsOverview> Players { get; set; }

        public LeaguePlayerCompare()
        {
        }

        /// <summary>
        /// Construct a list of the best player stats from the given teams & league
        /// </summary>
        /// <param name="aLeagueId">LeagueId of the league</param>
        /// <param name="aLeagueName">Name of the league</param>
        /// <param name="aCompetitionName">Name of the competition</param>
        /// <param name="teamStats">List of teams</param>
        public LeaguePlayerCompare(string aLeagueId, string aLeagueName, string aCompetitionName, List<TeamStats> teamStats)
        {
            this.LeagueId = aLeagueId;
            this.LeagueName = aLeagueName;
            this.CompetitionName = aCompetitionName;
            this.Players = new List<PlayerStatsOverview>();
            foreach (var team in teamStats)
            {
                foreach (var player in team.PlayerStats)
                {
                    // Every player of every team is included, with no filter on activity.
                    this.Players.Add(new PlayerStatsOverview(player, team.TeamId, team.TeamName));
                }
            }
            // Most games played first. List.Sort is unstable, so players with equal counts may
            // come out in any order.
            this.Players.Sort(
                delegate(PlayerStatsOverview a, PlayerStatsOverview b)
                {
                    if (a == null || b == null)
                        return -1;
                    return b.GamesPlayed.CompareTo(a.GamesPlayed);
                }
            );
            // Capped at 500 entries, dropping the players with the fewest games.
            while (this.Players.Count > 500)
            {
                this.Players.RemoveAt(this.Players.Count - 1);
            }
        }
    }
}
