/*
 * Checks how GameStats is built from the shared test replay and from a manual result, asserting
 * the league, team and player figures of a full replay and the fallbacks used when parts of the
 * replay are removed. Every test loads a fresh replay through TestData, so removing steps or infos
 * in one test does not reach the others. The manual test passes earlier reports in, and GameStats
 * looks up known team ids there.
 */
using BB2StatsLib;
using BB2StatsLib.BB2Replay;
using Xunit;

namespace BB2StatsLib.Tests
{
    public class GameStatsTests
    {
        [Fact]
        public void ReplayGivesGameTeamsAndPlayers()
        {
            // Builds game "g1" from the test replay, in which Home Team wins 1-0 and Basher kills
            // Victim.
            GameStats game = TestData.LoadGame();

            Assert.Equal(("Test League", "Test Cup", "2024-03-01", "20:15:30"), (game.LeagueName, game.CompetitionName, game.Date, game.Time));
            Assert.Equal((2, 5, 1, 3), (game.Round, game.MaxRounds, game.LeaguePhase, game.LeagueEdition));
            // TeamStats holds two entries: index 0 is the home team and index 1 the away team.
            TeamStats home = game.TeamStats[0], away = game.TeamStats[1];
            Assert.Equal(("Home Team", "5001", "Orc", 1000, "hc", "HomeCoach"), (home.TeamName, home.TeamId, home.Race, home.Value, home.CoachId, home.CoachName));
            Assert.Equal(("Away Team", "5002", "Human", 900, "ac", "AwayCoach"), (away.TeamName, away.TeamId, away.Race, away.Value, away.CoachId, away.CoachName));
            Assert.Equal((1, 0, 1, 0), (home.Score, home.ScoreAgainst, home.Touchdowns, home.TouchdownsAgainst));
            Assert.Equal((0, 1, 0, 1), (away.Score, away.ScoreAgainst, away.Touchdowns, away.TouchdownsAgainst));
            Assert.Equal((1, 1, 1), (home.Casualties, home.GamesPlayed, home.RealGamesPlayed));
            // The away team carries the league name from the game infos as well.
            Assert.Equal("Test League", away.LeagueName);

            PlayerStats basher = home.FindUniquePlayer(2);
            Assert.Equal(("Basher", "Black_Orc_Blocker", 2), (basher.Name, basher.PlayerType, basher.XP));
            Assert.Equal(new[] { "MightyBlow" }, basher.Skills);
            Assert.Equal((1, 1, 1, true), (basher.Blocks, basher.Kills, basher.Casualties, basher.IsActive));
            Assert.Equal(new[] { "g1" }, basher.Games);
            PlayerStats victim = away.FindUniquePlayer(11);
            Assert.Equal((1, 1, 1), (victim.BlocksAgainst, victim.BreaksAgainst, victim.CasualtiesAgainst));
            Assert.Empty(victim.Skills);
            // Hopper, id 1, carries the touchdown and runs 2 meters.
            Assert.Equal((1, 2), (home.FindUniquePlayer(1).Touchdowns, home.FindUniquePlayer(1).MetersRun));
            Assert.Null(home.FindUniquePlayer(11));
        }

        [Fact]
        public void ManualResultTakesTeamIdsFromEarlierReports()
        {
            var earlier = new List<GameStats>() { TestData.LoadGame() };
            // "Away Team" is in the earlier report with id 5002, while "Third Team" appears in no
            // earlier game.
            var manual = new ManualGame() { GameId = "m1", Date = "2024-03-02", Time = "10:00:00", HomeTeamName = "Away Team", AwayTeamName = "Third Team", HomeTeamScore = 2, AwayTeamScore = 0 };

            // A null competition name ends up as an empty string.
            GameStats game = GameStats.CreateFromManual(earlier, "Test League", null, "lid", "m1", manual);

            Assert.True(game.IsManual);
            Assert.Equal(("", "2024-03-02", "m1"), (game.CompetitionName, game.Date, game.GameId));
            TeamStats home = game.TeamStats[0], away = game.TeamStats[1];
            Assert.Equal(("Away Team", "5002", 2, 0, 2, 1), (home.TeamName, home.TeamId, home.Score, home.ScoreAgainst, home.Touchdowns, home.GamesPlayed));
            // With no earlier match to look up, the team id is the team name made path-safe.
            Assert.Equal(("Third Team", Helpers.SaneFilePath.CreateSafePath("Third Team"), 0, 2, 0, 1), (away.TeamName, away.TeamId, away.Score, away.ScoreAgainst, away.Touchdowns, away.GamesPlayed));
            // A manual result counts as a game played (1) but not as a real game (0).
            Assert.Equal(0, home.RealGamesPlayed);
        }

        [Fact]
        public void WithoutGameFinishedTheTeamNameStaysTheTeamId()
        {
            Replay replay = TestData.LoadReplay();
            // Without the match result there is nothing to read ids, coaches or date from.
            replay.ReplayStep.RemoveAll(s => s.RulesEventGameFinished != null);
            // The kill is left out too: KillCalculator reads team ids as numbers.
            replay.ReplayStep[4].RulesEventBoardAction.RemoveAt(1);

            GameStats game = GameStats.CreateFromReplay("g1", replay);

            // The team id falls back to the team name read from the board.
            Assert.Equal("Home Team", game.TeamStats[0].TeamId);
            Assert.Equal("Away Team", game.TeamStats[1].TeamId);
            Assert.Null(game.TeamStats[0].CoachName);
            Assert.Null(game.Date);
        }

        [Fact]
        public void MissingCoachInfoFallsBackToTheResultsCoachId()
        {
            Replay replay = TestData.LoadReplay();
            // Drops the away coach's info, so only the result is left to name that coach.
            replay.ReplayStep[0].GameInfos.CoachesInfos.RemoveAt(1);

            GameStats game = GameStats.CreateFromReplay("g1", replay);

            Assert.Equal(("hc", "HomeCoach"), (game.TeamStats[0].CoachId, game.TeamStats[0].CoachName));
            // Both the id and the name fall back to the coach id found in the match result.
            Assert.Equal(("102", "102"), (game.TeamStats[1].CoachId, game.TeamStats[1].CoachName));
        }

        [Fact]
        public void WithoutGameInfosTheLeagueIsUnknown()
        {
            Replay replay = TestData.LoadReplay();
            // With no game infos there is no league or competition row to read.
            replay.ReplayStep[0].GameInfos = null;

            GameStats game = GameStats.CreateFromReplay("g1", replay);

            Assert.Equal(("UnknownLeague", ""), (game.TeamStats[0].LeagueName, game.TeamStats[1].CompetitionName));
            // The league id is the path-safe form of league name, " - " and the empty competition.
            Assert.Equal(Helpers.SaneFilePath.CreateSafePath("UnknownLeague - "), game.LeagueId);
        }
    }
}
