using System;
using System.Collections.Generic;
using System.Linq;

namespace BB2StatsLib.Views
{
    /// <summary>
    /// Used for pie charts in TopX lists in leagues
    /// </summary>
    [Serializable]
    public class LeagueCharts
    {
        /// <summary>
        /// Name of the league
        /// </summary>
        public string LeagueName { get; set; }
        /// <summary>
        /// Name of the competition
        /// </summary>
        public string CompetitionName { get; set; }
        /// <summary>
        /// ID of the league or the competition
        /// </summary>
        public string LeagueId { get; set; }

        /// <summary>
        /// The individual charts. Description of chart is stored in Description
        /// </summary>
        public List<Chart> Charts { get; set; }

        /// <summary>
        /// Empty constructor, used by Deserializer
        /// </summary>
        public LeagueCharts()
        {
            this.Charts = new List<Chart>();
        }

        /// <summary>
        /// Create a new league charts snapshot from the given team and player statistics.
        /// </summary>
        /// <param name="leagueName">Name of the league</param>
        /// <param name="compName">Name of the competition</param>
        /// <param name="leagueId">Id of the league or the competition</param>
        /// <param name="stats">Team stats for every team in the league in the requested timespan</param>
        /// <returns>League charts</returns>
        public static LeagueCharts CreateFromTeams(string leagueName, string compName, string leagueId, List<TeamStats> stats)
        {
            var playerStats = new List<Tuple<TeamStats, PlayerStats>>();
            foreach (var team in stats)
            {
                foreach (var player in team.PlayerStats)
                {
                    playerStats.Add(new Tuple<TeamStats, PlayerStats>(team, player));
                }
            }

            var charts = new LeagueCharts();
            // Each chart counts teams per key: race, number of active players, or games played.
            charts.AddChart("Races", ChartType.Pie, stats, delegate(TeamStats a) { return a.Race; });
            // Only players flagged IsActive are counted.
            charts.AddChart("Players/team", ChartType.Pie, stats, delegate(TeamStats a) { return a.PlayerStats.Where(b => b.IsActive).Count().ToString(); });
            charts.AddChart("Games played", ChartType.Pie, stats, delegate(TeamStats a) { return a.GamesPlayed.ToString(); });
            
            charts.LeagueName = leagueName;
            charts.CompetitionName = compName;
            charts.LeagueId = leagueId;
            return charts;
        }

        /// <summary>
        /// Returns the chart key for one team. A null return leaves that team out of the chart.
        /// </summary>
        private delegate string valueTeamFetcherDelegate(TeamStats stats);
        /// <summary>
        /// Add a chart that only uses team values, not player values.
        /// </summary>
        /// <param name="description">Description of the chart</param>
        /// <param name="aType">Pie or bar</param>
        /// <param name="stats">Team stats to use as source</param>
        /// <param name="valueFetcher">delegate to find the individual values for the chart</param>
        private void AddChart(string description, ChartType aType, List<TeamStats> stats, valueTeamFetcherDelegate valueFetcher)
        {
            var chart = new Chart(aType , description );
            foreach (var item in stats)
            {
                try
                {
                    // Only teams with at least one real game are charted. If the fetcher throws
                    // for a team, that team is skipped and the rest are still counted.
                    if (item.RealGamesPlayed > 0)
                    {
                        chart.AddItem(valueFetcher.Invoke(item));
                    }
                }
                catch
                {
                    continue;
                }
            }
            // The chart is added even when no team qualified, so the chart list always has all
            // three entries.
            this.Charts.Add(chart);
        }
    }
}
