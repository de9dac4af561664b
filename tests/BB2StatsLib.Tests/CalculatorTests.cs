/*
 * Loads one small test game and checks what each calculator stores for both teams. Home is
 * TeamStats[0] and away is TeamStats[1]. Other tests check the static roll and block formulas with
 * worked values. xUnit creates a new class instance for each test, so every test reads a freshly
 * loaded game, and a change made in one test never reaches another.
 */
using BB2StatsLib;
using BB2StatsLib.Views.CalculatedStats;
using BB2StatsLib.Views.Replay;
using Xunit;

namespace BB2StatsLib.Tests
{
    public class CalculatorTests
    {
        private readonly GameStats game = TestData.LoadGame();
        private TeamStats Home => game.TeamStats[0];
        private TeamStats Away => game.TeamStats[1];

        [Fact]
        public void ReplayViewListsTheCountedEventsInOrder()
        {
            // Items keeps only the counted events, in replay order. The first EndTurn closes
            // home's turn of nine items, and the second closes away's turn of a move and a dodge.
            var types = game.Replay.Items.Select(i => (ReplayItemType)i.AID);
            Assert.Equal(new[] { ReplayItemType.Move, ReplayItemType.Pickup, ReplayItemType.Move, ReplayItemType.Dodge, ReplayItemType.Block,
                ReplayItemType.Armor, ReplayItemType.Injury, ReplayItemType.CasualtyRoll, ReplayItemType.EndTurn,
                ReplayItemType.Move, ReplayItemType.Dodge, ReplayItemType.EndTurn }, types);
            // Blocks, Casualties, Moves and EndTurns are typed views over the same items.
            ReplayBlockAction block = Assert.Single(game.Replay.Blocks);
            Assert.Equal((11, 4), (block.TID, block.Dice));
            Assert.Equal(new[] { 4, 2 }, block.Roll);
            Assert.Equal(4, game.Replay.Casualties[0].Cause);
            Assert.Equal(new[] { 7, 5 }, game.Replay.Moves[1].Steps.Last());
            // Home's turn ends with the ball held, which is why home's BallPossession is 100.
            Assert.Equal((1, true, 7), (game.Replay.EndTurns[0].Turn, game.Replay.EndTurns[0].IsBallHeld, game.Replay.EndTurns[0].BallPosition.X));
        }

        [Fact]
        public void LuckComparesSuccessesWithExpectedOnes()
        {
            // Luck is actual successes divided by expected successes, truncated. BlockLuck: 1 /
            // (5/9) = 180. MoveLuck: the pick-up and the dodge each have chance 2/3, so 2 / (4/3)
            // = 150. Luck: 3 / (2/3 + 2/3 + 5/9) = 158.8, stored as 158.
            Assert.Equal((158, 180, 150, 150), (Home.Luck, Home.BlockLuck, Home.MoveLuck, Home.PassLuck));
            // Victim's armour (needing 8 against Mighty Blow) and injury (needing 7) broke, Runner's dodge failed.
            Assert.Equal((0, 0, 0, 100), (Away.Luck, Away.BlockLuck, Away.MoveLuck, Away.PassLuck));
            Assert.Equal(new[] { ("Pickup", 1, 1), ("Dodge", 1, 1), ("Block", 1, 1) }, Home.Rolls.Select(r => (r.Action, r.Rolls, r.OK)));
            // With two dice and the attacker choosing, the block succeeds unless both dice fail: 1
            // - (2/3)^2 = 5/9.
            Assert.Equal(5.0 / 9.0 * 100, Home.Rolls[2].Chance, 6);

            // Against a stronger target the defender chooses the die.
            BB2Replay.Replay replay = TestData.LoadReplay();
            // When the defender chooses, both dice must succeed: (1/3)^2 = 1/9.
            replay.ReplayStep[4].RulesEventBoardAction[0].Results.BoardActionResult[0].Requirement = -1;
            Assert.Equal(100.0 / 9, GameStats.CreateFromReplay("g1", replay).TeamStats[0].Rolls[2].Chance, 6);
        }

        [Fact]
        public void BlockTalliesCountAKnockDownAsGood()
        {
            // The block knocked its target down, so it counts as good.
            Assert.Equal((1, 0, 0), (Home.BlocksGood, Home.BlocksNeutral, Home.BlocksFailed));
            Assert.Equal((0, 0, 0), (Away.BlocksGood, Away.BlocksNeutral, Away.BlocksFailed));
        }

        [Fact]
        public void BallPossessionIsTheShareOfTurnsEndedHoldingTheBall()
        {
            Assert.Equal(100, Home.BallPossession);
            Assert.Equal(0, Away.BallPossession);
        }

        [Fact]
        public void KillGoesToTheKillersListAndTheVictimsKilledBy()
        {
            // The kill is recorded on both sides. The killer's KillList names the victim, and the
            // victim's KilledBy names the killer. Away player 12 was never killed.
            var kill = Assert.Single(Home.FindUniquePlayer(2).KillList);
            Assert.Equal((11, "Victim", 5002, "g1", (int)ReplayItemType.Block), (kill.KillPlayerId, kill.KillPlayerName, kill.KillTeamId, kill.KillGameId, kill.KillCausedBy));
            var killedBy = Away.FindUniquePlayer(11).KilledBy;
            Assert.Equal((2, "Basher", 5001, "2024-03-01"), (killedBy.KillPlayerId, killedBy.KillPlayerName, killedBy.KillTeamId, killedBy.KillTime));
            Assert.Null(Away.FindUniquePlayer(12).KilledBy);
        }

        [Fact]
        public void RiskIsTheChanceThatATurnsRollsFailed()
        {
            // Home's turn: a pick-up and a dodge, each needing 3+: 1 - (4/6)^2.
            Assert.Equal(55, Home.Risk);
            // Away's turn has only its failed dodge, and 50 equals GetRollRisk(4). Home's 1 -
            // (4/6)^2 = 55.6 is stored as 55, because the value is truncated.
            Assert.Equal(50, Away.Risk);
        }

        [Fact]
        public void DodgesCountForThePlayerAndFailuresForTheTeam()
        {
            // Away player 12's failed dodge doesn't count in the player's Dodges, only in the
            // team's DodgesFailed.
            Assert.Equal((1, 1), (Home.FindUniquePlayer(1).Dodges, Home.FindUniquePlayer(1).Pickups));
            Assert.Equal((0, 0), (Home.DodgesFailed, Home.PickupsFailed));
            Assert.Equal(0, Away.FindUniquePlayer(12).Dodges);
            Assert.Equal(1, Away.DodgesFailed);
        }

        [Fact]
        public void RollRules()
        {
            // These pairs test the edges: equal values pass except 1 against 1, and 6 passes
            // against 7.
            Assert.False(LuckCalculator.IsRollSuccessful(1, 1));
            Assert.True(LuckCalculator.IsRollSuccessful(6, 7));
            Assert.True(LuckCalculator.IsRollSuccessful(4, 4));
            // Risk is (n-1)/6 as a percent: 1 gives 1/6, 4 gives 3/6, and 7 gives 5/6, the same as
            // 6.
            Assert.Equal(100.0 / 6, RiskCalculator.GetRollRisk(1), 6);
            Assert.Equal(50, RiskCalculator.GetRollRisk(4), 6);
            Assert.Equal(500.0 / 6, RiskCalculator.GetRollRisk(7), 6);
            Assert.Equal(50, LuckCalculator.GetRollChance(4), 6);
            // The values are compared exactly, so each result's rounding is part of what the test
            // fixes.
            Assert.Equal(91.67, LuckCalculator.GetChanceOfArmourBreak(2));
            Assert.Equal(41.6667, LuckCalculator.GetChanceOfArmourBreak(8));
            Assert.Equal(3.0, LuckCalculator.GetChanceOfArmourBreak(20));
        }

        [Fact]
        public void BlockChanceDependsOnBlockDodgeAndTackle()
        {
            // The skill names are the ones Skill.CreateFromID returns. One die succeeds 2/6, or
            // 3/6 with Block, and the defender's Block cancels that. -2 means (1/3)^2. Dodge
            // lowers two dice to 30.6, and Tackle cancels Dodge back to 5/9. Three dice with Block
            // give 1 - (1/2)^3 = 7/8.
            var none = new List<string>();
            var block = new List<string>() { "Block" };
            var dodge = new List<string>() { "DodgeSkill" };
            var tackle = new List<string>() { "Tackle" };
            Assert.Equal(100.0 / 3, LuckCalculator.GetBlockChance(1, none, none), 6);
            Assert.Equal(50, LuckCalculator.GetBlockChance(1, block, none), 6);
            Assert.Equal(100.0 / 3, LuckCalculator.GetBlockChance(1, block, block), 6);
            Assert.Equal(100.0 / 9, LuckCalculator.GetBlockChance(-2, none, none), 6);
            Assert.Equal(30.6, LuckCalculator.GetBlockChance(2, none, dodge));
            Assert.Equal(5.0 / 9 * 100, LuckCalculator.GetBlockChance(2, tackle, dodge), 6);
            Assert.Equal(7.0 / 8 * 100, LuckCalculator.GetBlockChance(3, block, none), 6);
        }
    }
}
