using System;
using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.CalculatedStats;
using BB2StatsLib.Views.Replay;

namespace BB2StatsLib
{
    /// <summary>
    /// Statistics of one team in one game, with its players
    /// </summary>
    [Serializable]
    public class TeamStats
    {
        public bool IsHome { get; set; }
        public string TeamName { get; set; }
        /// <summary>
        /// The team name until a coach result gives the team's id
        /// </summary>
        public string TeamId { get; set; }
        public string Race { get; set; }
        public int Value { get; set; }
        public string CoachId { get; set; }
        public string CoachName { get; set; }
        public string LeagueName { get; set; }
        public string CompetitionName { get; set; }
        public int GamesPlayed { get; set; }
        /// <summary>
        /// Games read from a replay, not entered by hand
        /// </summary>
        public int RealGamesPlayed { get; set; }
        public int Score { get; set; }
        public int ScoreAgainst { get; set; }
        public int Touchdowns { get; set; }
        public int TouchdownsAgainst { get; set; }
        public int Casualties { get; set; }
        /// <summary>
        /// Average chance in percent (0 to 100) that a turn's rolls failed somewhere
        /// </summary>
        public int Risk { get; set; }
        /// <summary>
        /// Share of turns in percent that ended with the ball held by the team
        /// </summary>
        public int BallPossession { get; set; }
        public int Luck { get; set; }
        public int BlockLuck { get; set; }
        public int MoveLuck { get; set; }
        public int PassLuck { get; set; }
        public int BlocksFailed { get; set; }
        public int BlocksNeutral { get; set; }
        public int BlocksGood { get; set; }
        public int DodgesFailed { get; set; }
        public int GFIsFailed { get; set; }
        public int PickupsFailed { get; set; }
        public List<RollStats> Rolls { get; set; }
        public List<PlayerStats> PlayerStats { get; set; }

        public TeamStats()
        {
            this.PlayerStats = new List<PlayerStats>();
        }

        /// <summary>
        /// Reads the team from one board state; runs for every board state of a replay, so it updates in place.
        /// </summary>
        public void ParseTeamState(BB2Replay.TeamState teamState)
        {
            if (teamState.Data != null)
            {
                this.TeamName = teamState.Data.Name;
                this.Race = BB2StatsLib.Race.CreateFromID(teamState.Data.IdRace);
                this.Value = teamState.Data.Value;
                if (this.TeamId == null)
                {
                    this.TeamId = this.TeamName;
                }
            }
            if (teamState.ListPitchPlayers == null)
            {
                return;
            }
            foreach (BB2Replay.PlayerState playerState in teamState.ListPitchPlayers)
            {
                ParsePlayer(playerState.Id, playerState.Data);
            }
        }

        /// <summary>
        /// Reads the coach, the team id and each player's statistics from the game's result.
        /// </summary>
        public void ParseCoachResult(string leagueId, BB2Replay.CoachResult coachResult, BB2Replay.CoachInfos coachInfos)
        {
            this.CoachId = coachInfos != null ? coachInfos.UserId : coachResult.IdCoach;
            this.CoachName = coachInfos != null ? coachInfos.Login : coachResult.IdCoach;
            if (coachResult.TeamResult == null)
            {
                return;
            }
            this.TeamId = coachResult.TeamResult.IdTeam;
            if (coachResult.TeamResult.PlayerResults == null)
            {
                return;
            }
            foreach (BB2Replay.PlayerResult result in coachResult.TeamResult.PlayerResults)
            {
                PlayerStats player = ParsePlayer(result.PlayerData.Id, result.PlayerData);
                player.XP = result.Xp;
                var stats = result.Statistics;
                if (stats == null)
                {
                    continue;
                }
                player.GamesPlayed = stats.MatchPlayed;
                player.IsActive = stats.MatchPlayed > 0;
                player.Blocks = stats.InflictedTackles;
                player.BlocksAgainst = stats.SustainedTackles;
                player.BreaksAgainst = stats.SustainedInjuries;
                player.Casualties = stats.InflictedCasualties;
                player.CasualtiesAgainst = stats.SustainedCasualties;
                player.Kills = stats.InflictedDead;
                player.Passes = stats.InflictedPasses;
                player.MetersPassed = stats.InflictedMetersPassing;
                player.Catches = stats.InflictedCatches;
                player.Interceptions = stats.InflictedInterceptions;
                player.MetersRun = stats.InflictedMetersRunning;
                player.Touchdowns = stats.InflictedTouchdowns;
            }
            this.Touchdowns = this.PlayerStats.Sum(p => p.Touchdowns);
        }

        /// <summary>
        /// Runs the replay view of the game through the calculators, as IStatCalculator describes.
        /// </summary>
        public void CalculateAdvancedStats(GameStats game, TeamStats otherTeam)
        {
            var calculators = new List<IStatCalculator>();
            foreach (LuckCalculatorType luckType in Enum.GetValues(typeof(LuckCalculatorType)))
            {
                calculators.Add(new LuckCalculator(luckType));
            }
            calculators.Add(new BallPossessionCalculator());
            calculators.Add(new KillCalculator());
            calculators.Add(new RiskCalculator());
            calculators.Add(new SimpleActionCalculator(ReplayItemType.Dodge, "Dodges"));
            calculators.Add(new SimpleActionCalculator(ReplayItemType.GFI, "GFIs"));
            calculators.Add(new SimpleActionCalculator(ReplayItemType.Pickup, "Pickups"));

            calculators.ForEach(c => c.TurnStarted(game.Replay));
            for (int i = 0; i < game.Replay.Items.Count; i++)
            {
                ReplayItem item = game.Replay.Items[i];
                calculators.ForEach(c => c.AddFromReplayItem(item, i, this, otherTeam));
                if (item.AID == (int)ReplayItemType.EndTurn)
                {
                    calculators.ForEach(c => c.TurnStarted(game.Replay));
                }
            }
            calculators.ForEach(c => c.StoreResults(game, this, otherTeam));

            foreach (PlayerStats player in this.PlayerStats)
            {
                player.Games.Add(game.GameId);
            }
        }

        /// <summary>
        /// Sums the team totals from the players; a replay also counts the game as a real one.
        /// </summary>
        public void SumStatsFromPlayers(bool isReplay)
        {
            this.Casualties = this.PlayerStats.Sum(p => p.Casualties);
            if (isReplay)
            {
                this.GamesPlayed = 1;
                this.RealGamesPlayed = 1;
            }
        }

        public PlayerStats FindUniquePlayer(int id)
        {
            return this.PlayerStats.Find(p => p.PlayerId == id);
        }

        /// <summary>
        /// Finds or adds the player with the given id and takes its name, type and skills.
        /// </summary>
        private PlayerStats ParsePlayer(int id, BB2Replay.PlayerData data)
        {
            PlayerStats player = FindUniquePlayer(id);
            if (player == null)
            {
                player = new PlayerStats() { PlayerId = id };
                this.PlayerStats.Add(player);
            }
            if (data != null)
            {
                player.Name = data.Name;
                player.PlayerType = BB2StatsLib.PlayerType.CreateFromID(data.IdPlayerTypes);
                player.Skills = (data.ListSkills ?? "").Trim('(', ')').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Skill.CreateFromID(s)).ToList();
            }
            return player;
        }
    }
}
