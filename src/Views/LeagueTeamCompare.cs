using System;
using System.Collections.Generic;

namespace BB2StatsLib.Views
{
    /// <summary>
    /// View that handles team comparisons within a leagues
    /// </summary>
    [Serializable]
    public class LeagueTeamCompare
    {
        /// <summary>
        /// League id of the teams
        /// </summary>
        public string LeagueId { get; set; }
        /// <summary>
        /// Name of the league
        /// </summary>
        public string LeagueName { get; set; }
        /// <summary>
        /// Name of the competition within the league
        /// </summary>
        public string CompetitionName { get; set; }
        /// <summary>
        /// List of teams
        /// </summary>
        public List<TeamStats> Teams { get; set; }

        public LeagueTeamCompare()
        {
        }

        /// <summary>
        /// Construct a new collective teams view
        /// </summary>
        /// <param name="aLeagueId">Id of the league</param>
        /// <param name="aLeagueName">Name of the league</param>
        /// <param name="aCompetitionName">Name of the competition</param>
        /// <param name="aTeamStatsList">Team stats</param>
        public LeagueTeamCompare(string aLeagueId, string aLeagueName, string aCompetitionName, List<TeamStats> aTeamStatsList)
        {
            this.CompetitionName = aCompetitionName;
            this.LeagueId = aLeagueId;
            this.LeagueName = aLeagueName;

            this.Teams = new List<TeamStats>();
            foreach (var team in aTeamStatsList)
            {
                // The JSON round trip produces a separate TeamStats, so clearing PlayerStats
                // leaves the caller's team untouched. Only members that survive SimpleJson
                // serialization are kept.
                var temp = (TeamStats)SimpleJson.SimpleJson.DeserializeObject(SimpleJson.SimpleJson.SerializeObject(team), typeof(TeamStats));
                temp.PlayerStats = null; //Hack to reduce xml-output-file-size
                this.Teams.Add(temp);
            }
            // Most games played first, then capped at 500 teams, dropping those with the fewest
            // games.
            this.Teams.Sort(delegate(TeamStats a, TeamStats b)
            {
                return (b.GamesPlayed.CompareTo(a.GamesPlayed));
            });
            while (this.Teams.Count > 500)
            {
                this.Teams.RemoveAt(this.Teams.Count - 1);
            }
        }
    }
}
