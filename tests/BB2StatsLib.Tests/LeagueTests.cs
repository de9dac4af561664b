/*
 * Builds a small league from the test replay and two manual results, then checks the league table,
 * the match list, top lists, charts, team and player compares, server-wide race stats and JSON and
 * XML export. xUnit creates a new instance for each test, so every test starts from its own three
 * games and settings, and the games added in one test stay in that test. Teams() flattens the two
 * TeamStats of every game without merging, so a team shows up once per game it played, the
 * disabled one included.
 */
using System.Xml.Linq;
using BB2StatsLib;
using BB2StatsLib.Server;
using BB2StatsLib.Views;
using Xunit;

namespace BB2StatsLib.Tests
{
    /// <summary>
    /// A league of the test replay (Home 1-0 Away, 2024-03-01), a manual Away 2-0 Third (03-02) and a disabled
    /// manual Third 3-0 Home (03-03) in another competition.
    /// </summary>
    public class LeagueTests
    {
        /// <summary>
        /// Order matters: each manual game looks up team ids in the games added before it.
        /// </summary>
        private readonly List<GameStats> games = new List<GameStats>();
        private readonly LeagueServerSettings settings = new LeagueServerSettings();

        public LeagueTests()
        {
            games.Add(TestData.LoadGame());
            // m1 gives "Away Team" id 5002 from g1, and Third Team a path-safe name as id.
            games.Add(GameStats.CreateFromManual(games, "Test League", "Test Cup", "lid", "m1", new ManualGame()
                { Date = "2024-03-02", Time = "10:00:00", HomeTeamName = "Away Team", AwayTeamName = "Third Team", HomeTeamScore = 2 }));
            // m2 is in "Second Cup", not in the league's "Test Cup".
            games.Add(GameStats.CreateFromManual(games, "Test League", "Second Cup", "lid", "m2", new ManualGame()
                { Date = "2024-03-03", Time = "09:00:00", HomeTeamName = "Third Team", AwayTeamName = "Home Team", HomeTeamScore = 3 }));
            // Disabling goes through the settings; the game stays in the list.
            settings.DisabledGames.Add("m2");
        }

        /// <summary>
        /// Passes the whole games list, so filtering by competition and disabled games happens
        /// inside CreateFromGames.
        /// </summary>
        private LeagueStats League() => LeagueStats.CreateFromGames("Test League", "Test Cup", "lid", "pid", games, settings);

        private List<TeamStats> Teams() => games.SelectMany(g => g.TeamStats).ToList();

        [Fact]
        public void StandingsMatchesAndSubLeagues()
        {
            LeagueStats league = League();

            // Away and Home both have a win and +1; Away scored more.
            Assert.Equal(new[] { "Away Team", "Home Team", "Third Team" }, league.Teams.Select(t => t.TeamName));
            Assert.Equal((3, 1, 1, 2, 1), (league.Teams[0].Points, league.Teams[0].Wins, league.Teams[0].Losses, league.Teams[0].Score, league.Teams[0].ScoreAgainst));
            // Home Team's history holds only the g1 win because m2 is left out.
            Assert.Equal(new[] { "Win" }, league.Teams[1].ResultHistory);
            Assert.Equal(("AwayCoach", "5002"), (league.Teams[0].CoachName, league.Teams[0].TeamId));
            // The last match date is m1's; m2 of 03-03 does not set it.
            Assert.Equal((3, 1, "2024-03-02"), (league.NumTeams, league.MatchCount, league.LastMatchDate));

            // Matches are listed newest first, and the disabled m2 is still listed with its flag
            // set.
            Assert.Equal(new[] { "m2", "m1", "g1" }, league.Matches.Select(m => m.GameId));
            Assert.Equal(new[] { true, false, false }, league.Matches.Select(m => m.IsDisabled));
            // "Second Cup" from m2 gives no sub-league here.
            Assert.Equal(new[] { "Test Cup" }, league.SubLeagues.Select(s => s.Key));

            LeagueGameOverview overview = LeagueGameOverview.CreateFromGame(games.Single(g => g.GameId == "g1"), settings);
            Assert.Equal(("Home Team", 1, "Away Team", 0, "HomeCoach", "20:15:30", false), (overview.HomeTeam, overview.HomeTeamScore, overview.AwayTeam, overview.AwayTeamScore, overview.HomeCoachName, overview.Time, overview.IsManual));
        }

        [Fact]
        public void TopListsRankAtMostTenEntries()
        {
            // Two more copies of the replay give twelve players from replays, enough to fill a
            // top-10 list.
            games.Add(TestData.LoadGame("g2"));
            games.Add(TestData.LoadGame("g3"));

            LeagueTopLists lists = LeagueTopLists.CreateFromTeams("Test League", "Test Cup", "lid", Teams());

            // 23 lists, each holding 1 to 10 entries, numbered from 1 and sorted by descending
            // score.
            Assert.Equal(23, lists.TopLists.Count);
            Assert.All(lists.TopLists, l =>
            {
                Assert.InRange(l.Items.Count, 1, 10);
                Assert.Equal(Enumerable.Range(1, l.Items.Count), l.Items.Select(i => i.Num));
                Assert.Equal(l.Items.Select(i => i.Score).OrderByDescending(s => s), l.Items.Select(i => i.Score));
            });
            TopList killers = lists.TopLists.Single(l => l.TopListName == "Top 10 Killers");
            Assert.Equal(10, killers.Items.Count);
            Assert.Equal(("Basher", "Home Team", "5001", 2, 1.0), (killers.Items[0].PlayerName, killers.Items[0].TeamName, killers.Items[0].TeamId, killers.Items[0].PlayerId, killers.Items[0].Score));
            // Third Team leads TD with 3 from m2: these lists are built from Teams(), which does
            // not filter out disabled games.
            Assert.Equal(("Third Team", 3.0), (lists.TopLists.Single(l => l.ScoreName == "TD").Items[0].TeamName, lists.TopLists.Single(l => l.ScoreName == "TD").Items[0].Score));
            Assert.Equal("lid", lists.LeagueId);
        }

        [Fact]
        public void ChartsLeaveOutTeamsWithNoRealGame()
        {
            // Teams() here holds the six team entries of g1, m1 and m2.
            LeagueCharts charts = LeagueCharts.CreateFromTeams("Test League", "Test Cup", "lid", Teams());

            Assert.Equal(new[] { "Races", "Players/team", "Games played" }, charts.Charts.Select(c => c.Description));
            // Only the two g1 teams are counted: the manual teams have no real game.
            Assert.Equal(new[] { ("Orc", 1), ("Human", 1) }, charts.Charts[0].Items.Select(i => (i.Key, i.Count)));
            // The key is the count as text: both counted teams have 2 players.
            Assert.Equal(new[] { ("2", 2) }, charts.Charts[1].Items.Select(i => (i.Key, i.Count)));
            Assert.Equal(new[] { ("1", 2) }, charts.Charts[2].Items.Select(i => (i.Key, i.Count)));
        }

        [Fact]
        public void ComparesSortByGamesPlayedAndCopyTheTeams()
        {
            // Index 0-1 are g1 home and away, 2-3 m1, 4-5 m2.
            List<TeamStats> teams = Teams();
            // teams[3] is Third Team from m1, and teams[1] is the g1 away team, whose player 12 is
            // Runner.
            teams[3].GamesPlayed = 5;
            teams[1].FindUniquePlayer(12).GamesPlayed = 3;

            var teamCompare = new LeagueTeamCompare("lid", "Test League", "Test Cup", teams);
            var playerCompare = new LeaguePlayerCompare("lid", "Test League", "Test Cup", teams);

            // All six entries are kept, one per team per game, and the highest GamesPlayed comes
            // first.
            Assert.Equal(6, teamCompare.Teams.Count);
            Assert.Equal(("Third Team", 5), (teamCompare.Teams[0].TeamName, teamCompare.Teams[0].GamesPlayed));
            Assert.All(teamCompare.Teams, t => Assert.Null(t.PlayerStats));
            Assert.Equal(2, teams[0].PlayerStats.Count);
            // Only the two g1 teams have players, 2 each.
            Assert.Equal(4, playerCompare.Players.Count);
            Assert.Equal(("Runner", "5002", "Away Team"), (playerCompare.Players[0].Name, playerCompare.Players[0].TeamId, playerCompare.Players[0].TeamName));
            Assert.Null(playerCompare.Players[0].Games);
        }

        [Fact]
        public void ServerStatsCountRaceResultsOfReplayedGames()
        {
            var server = new ServerStats();
            server.AddFromLeague(League(), games, Teams());
            // CalculateStats runs after every AddFromLeague, so the race stats are built from what
            // was added.
            server.CalculateStats();

            // Three games are counted, the disabled m2 among them.
            Assert.Equal((1, 3, 3), (server.Leagues, server.Teams, server.Games));
            RaceStatsGameResult orcVsHuman = server.RaceStats.Single(r => r.Race == "Orc").Results.Single(r => r.Race == "Human");
            Assert.Equal((1, 1, 0), (orcVsHuman.GamesPlayed, orcVsHuman.GamesWon, orcVsHuman.GamesLost));
            RaceStatsGameResult humanVsOrc = server.RaceStats.Single(r => r.Race == "Human").Results.Single(r => r.Race == "Orc");
            Assert.Equal((1, 0, 1), (humanVsOrc.GamesPlayed, humanVsOrc.GamesWon, humanVsOrc.GamesLost));
            // g1 is counted once from each side; the manual games add no race results.
            Assert.Equal(2, server.RaceStats.Sum(r => r.Results.Sum(x => x.GamesPlayed)));
        }

        [Fact]
        public void LeagueObjectsExportAsJsonAndXml()
        {
            var server = new ServerStats();
            server.AddFromLeague(League(), games, Teams());
            server.CalculateStats();
            var objects = new object[]
            {
                League(), LeagueTopLists.CreateFromTeams("Test League", "Test Cup", "lid", Teams()),
                LeagueCharts.CreateFromTeams("Test League", "Test Cup", "lid", Teams()),
                new LeaguePlayerCompare("lid", "Test League", "Test Cup", Teams()),
                new LeagueTeamCompare("lid", "Test League", "Test Cup", Teams()), server
            };

            foreach (object o in objects)
            {
                Assert.StartsWith("{", Exporter.Export(o, "json"));
                // Strips a leading U+FEFF byte order mark, if there is one, before parsing; the
                // root element is named after the exported type.
                Assert.Equal(o.GetType().Name, XDocument.Parse(Exporter.Export(o, "xml").TrimStart('\uFEFF')).Root.Name.LocalName);
            }
        }
    }
}
