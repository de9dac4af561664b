/*
 * Reads the shared test replay and checks that steps, game infos, board state, board actions with
 * their dice results, end turn and the final match result are parsed into the BB2Replay types. Its
 * assertions give the step indexes that the other tests use when they remove parts of this replay.
 */
using BB2StatsLib.BB2Replay;
using Xunit;

namespace BB2StatsLib.Tests
{
    public class ReplayTests
    {
        [Fact]
        public void ReplayReadsStepsEventsBoardsAndResult()
        {
            Replay replay = TestData.LoadReplay();

            // Step 0 holds the game infos and the first board, step 4 the block, step 5 an end
            // turn and step 7 the finished game.
            Assert.Equal(8, replay.ReplayStep.Count);
            GameInfos infos = replay.ReplayStep[0].GameInfos;
            Assert.Equal(new[] { "HomeCoach", "AwayCoach" }, infos.CoachesInfos.Select(c => c.Login));
            Assert.Equal(1, infos.CoachesInfos[1].Slot);
            // Slot is nullable: the first coach's info has no slot and reads as null.
            Assert.Null(infos.CoachesInfos[0].Slot);
            Assert.Equal("Test League", infos.RowLeague.Name);
            Assert.Equal("C-1", infos.RowCompetition.Id.Value);
            Assert.Equal(5, infos.RowCompetition.NbRounds);
            Assert.NotNull(replay.ReplayStep[0].RulesEventWaitingRequest);

            TeamState away = replay.ReplayStep[0].BoardState.ListTeams[1];
            Assert.Equal("Away Team", away.Data.Name);
            PlayerState victim = away.ListPitchPlayers[0];
            Assert.Equal(11, victim.Id);
            Assert.Equal(11, victim.Cell.X);
            Assert.Equal(7, victim.Cell.Y);
            // IsHeld is read as a number, with 0 when the ball is loose.
            Assert.Equal(0, replay.ReplayStep[0].BoardState.Ball.IsHeld);

            // Step 4 holds two actions, the block and then the knock-down with its armour roll.
            List<RulesEventBoardAction> blockAndKnockDown = replay.ReplayStep[4].RulesEventBoardAction;
            Assert.Equal(2, blockAndKnockDown.Count);
            Assert.Equal(1, blockAndKnockDown[0].ActionType);
            Assert.Equal(10, blockAndKnockDown[0].Order.CellFrom.X);
            BoardActionResult armour = blockAndKnockDown[1].Results.BoardActionResult[0];
            // The dice stay one raw string, "(5,6)", not a list of numbers.
            Assert.Equal((3, 9, 1, "(5,6)"), (armour.RollType, armour.Requirement, armour.IsOrderCompleted, armour.CoachChoices.ListDices));
            Assert.Equal(3, blockAndKnockDown[1].Results.BoardActionResult.Count);
            Assert.NotNull(replay.ReplayStep[5].RulesEventEndTurn);
            Assert.Equal(1, replay.ReplayStep[5].BoardState.ActiveTeam);

            MatchResult result = replay.ReplayStep[7].RulesEventGameFinished.MatchResult;
            // Finished is a single timestamp string; GameStats splits it into "2024-03-01" and
            // "20:15:30".
            Assert.Equal("2024-03-01 20:15:30.000000", result.Row.Finished);
            Assert.Equal((1, 0), (result.Row.HomeScore, result.Row.AwayScore));
            Assert.Equal("5002", result.CoachResults[1].TeamResult.IdTeam);
            // PlayerResults[1] of the home coach is Basher, whose one kill shows as InflictedDead.
            PlayerResult basher = result.CoachResults[0].TeamResult.PlayerResults[1];
            Assert.Equal((2, "Basher", 1), (basher.Xp, basher.PlayerData.Name, basher.Statistics.InflictedDead));
        }
    }
}
