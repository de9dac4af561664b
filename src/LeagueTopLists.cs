/*
 * Builds ranked top-ten tables for a league from per-team statistics. CreateFromTeams pairs every
 * player with their team, then calls the player overload of AddList once per player statistic and
 * the team overload once per team statistic, each time with a lambda that picks the score. Each
 * AddList call re-sorts the list it is given in descending score order and copies its first ten
 * entries into a new TopList, which it appends to TopLists, so the tables keep the order of the
 * calls. League name, competition name and id are assigned after all lists are built.
 */
using System;
using System.Collections.Generic;

namespace BB2StatsLib
{
    [Serializable()]
    public class LeagueTopLists
    {
        public string LeagueName { get; set; }
        public string CompetitionName { get; set; }
        public string LeagueId { get; set; }
        public List<TopList> TopLists { get; set; }

        public LeagueTopLists()
        {
            // Starts with an empty list so that AddList can append to it without a null check.
            this.TopLists = new List<TopList>();
        }

        public static LeagueTopLists CreateFromTeams(string leagueName, string compName, string leagueId, List<TeamStats> stats)
        {
            // Each player is kept together with its owning team so that list rows can show the
            // team name and id. All player AddList calls reuse and re-sort this one list.
            List<Tuple<TeamStats, PlayerStats>> sortByPlayers = new List<Tuple<TeamStats, PlayerStats>>();
            foreach (TeamStats team in stats)
            {
                foreach (PlayerStats psiter in team.PlayerStats)
                {
                    sortByPlayers.Add(new Tuple<TeamStats, PlayerStats>(team, psiter));
                }
            }
            LeagueTopLists ltl = new LeagueTopLists();
            ltl.AddList("Top 10 Blockers", "Blocks", sortByPlayers, ((stat) => stat.Item2.Blocks));
            ltl.AddList("Top 10 Victims", "Blocks against", sortByPlayers, ((stat) => stat.Item2.BlocksAgainst));
            // A score of blocks against minus breaks against: 12 blocks against with 3 breaks
            // gives 9.
            ltl.AddList("Top 10 Toughest", "Failed breaks against", sortByPlayers, ((stat) => stat.Item2.BlocksAgainst - stat.Item2.BreaksAgainst));
            ltl.AddList("Top 10 Killers", "Kills", sortByPlayers, ((stat) => stat.Item2.Kills));
            ltl.AddList("Top 10 Most violent", "Casualties", sortByPlayers, ((stat) => stat.Item2.Casualties));
            ltl.AddList("Top 10 Passers", "Passes", sortByPlayers, ((stat) => stat.Item2.Passes));
            ltl.AddList("Top 10 Playmakers", "Meters passed", sortByPlayers, ((stat) => stat.Item2.MetersPassed));
            ltl.AddList("Top 10 Catchers", "Catches", sortByPlayers, ((stat) => stat.Item2.Catches));
            ltl.AddList("Top 10 Interceptors", "Interceptions", sortByPlayers, ((stat) => stat.Item2.Interceptions));
            ltl.AddList("Top 10 Runners", "Meters run", sortByPlayers, ((stat) => stat.Item2.MetersRun));
            ltl.AddList("Top 10 Most injured", "Casualties against", sortByPlayers, ((stat) => stat.Item2.CasualtiesAgainst));
            ltl.AddList("Top 10 Most fragile", "Breaks against", sortByPlayers, ((stat) => stat.Item2.BreaksAgainst));
            ltl.AddList("Top 10 Scorers", "Touchdowns", sortByPlayers, ((stat) => stat.Item2.Touchdowns));
            ltl.AddList("Top 10 Most experienced", "SPP", sortByPlayers, ((stat) => stat.Item2.XP));
            ltl.AddList("Top 10 Most dodgy", "Dodges", sortByPlayers, ((stat) => stat.Item2.Dodges));
            ltl.AddList("Top 10 Most eager", "GFIs", sortByPlayers, ((stat) => stat.Item2.GFIs));
            ltl.AddList("Top 10 Ballcarrier", "Pickups", sortByPlayers, ((stat) => stat.Item2.Pickups));

            // A separate list, so the team sorts below reorder this copy and not the caller's
            // stats list.
            List<TeamStats> sortByTeams = new List<TeamStats>();
            foreach (TeamStats team in stats)
            {
                sortByTeams.Add(team);
            }
            // Teams
            ltl.AddList("Top 10 Risky teams", "Risk", sortByTeams, ((stat) => stat.Risk));
            // Inverts Risk, so a team with Risk 30 scores 70 and the ranking runs opposite to the
            // risky-teams list.
            ltl.AddList("Top 10 Safe teams", "Safety", sortByTeams, ((stat) => 100 - stat.Risk));
            ltl.AddList("Top 10 Scoring teams", "TD", sortByTeams, ((stat) => stat.Touchdowns));
            ltl.AddList("Top 10 Defenseless teams", "TD against", sortByTeams, ((stat) => stat.TouchdownsAgainst));
            ltl.AddList("Top 10 Violent teams", "Casualties", sortByTeams, ((stat) => stat.Casualties));
            ltl.AddList("Top 10 Valuable teams", "Team value", sortByTeams, ((stat) => stat.Value));

            ltl.LeagueName = leagueName;
            ltl.CompetitionName = compName;
            ltl.LeagueId = leagueId;

            return ltl;
        }

        /// <summary>
        /// The signature the player lambdas fit: it takes a team/player pair and returns its
        /// integer score.
        /// </summary>
        private delegate int valueFetcherDelegate(Tuple<TeamStats, PlayerStats> stats);

        private void AddList(string description, string scoreName, List<Tuple<TeamStats, PlayerStats>> stats, valueFetcherDelegate valueFetcher)
        {
            TopList topList = new TopList()
            {
                ScoreName = scoreName,
                TopListName = description
            };
            // The comparison subtracts a's score from b's, so higher scores sort first. List.Sort
            // is not stable, so the order of tied entries is not fixed.
            stats.Sort((a, b) => valueFetcher(b) - valueFetcher(a));
            // With fewer than ten entries the table is shorter. With no entries an empty TopList
            // is still added.
            for (int i = 0; i < 10 && i < stats.Count; i++)
            {
                var item = stats[i];
                // The score is computed again through the same fetcher so the row shows the value
                // it was ranked by.
                topList.AddPlayer(item.Item1.TeamName, item.Item1.TeamId, item.Item2.Name, item.Item2.PlayerType, item.Item2.PlayerId, valueFetcher(item));
            }
            this.TopLists.Add(topList);
        }

        /// <summary>
        /// The team-level counterpart of the pair delegate, taking one TeamStats.
        /// </summary>
        private delegate int valueTeamFetcherDelegate(TeamStats stats);

        private void AddList(string description, string scoreName, List<TeamStats> stats, valueTeamFetcherDelegate valueFetcher)
        {
            TopList topList = new TopList()
            {
                ScoreName = scoreName,
                TopListName = description
            };
            stats.Sort((a, b) => valueFetcher(b) - valueFetcher(a));
            for (int i = 0; i < 10 && i < stats.Count; i++)
            {
                var item = stats[i];
                // Team rows reuse the player-row method, passing empty name and type strings and
                // id 0.
                topList.AddPlayer(item.TeamName, item.TeamId, "", "", 0, valueFetcher(item));
            }
            this.TopLists.Add(topList);
        }
    }
}
