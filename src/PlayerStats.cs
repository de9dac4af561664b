/*
 * Holds one player's identity and counters for a team. TeamStats.ParsePlayer creates the player
 * the first time an id appears and sets its name, type and skills. ParseCoachResult fills the
 * counters from the game's result. CalculateAdvancedStats then appends the game id, and the
 * calculator tests check the dodge, pickup and kill values it sets.
 */
using System;
using System.Collections.Generic;
using BB2StatsLib.Views;

namespace BB2StatsLib
{
    /// <summary>
    /// Statistics of one player, by the in-match id that the replay events use
    /// </summary>
    [Serializable]
    public class PlayerStats
    {
        /// <summary>
        /// Must be unique within one TeamStats, because FindUniquePlayer returns the first match.
        /// </summary>
        public int PlayerId { get; set; }
        public string Name { get; set; }
        public string PlayerType { get; set; }
        public List<string> Skills { get; set; }
        /// <summary>
        /// Played in this match
        /// </summary>
        public bool IsActive { get; set; }
        public int GamesPlayed { get; set; }
        /// <summary>
        /// Ids of the games played
        /// </summary>
        public List<string> Games { get; set; }
        public List<KilledVictimView> KillList { get; set; }
        public KilledVictimView KilledBy { get; set; }

        public int Blocks { get; set; }
        public int BlocksAgainst { get; set; }
        public int BreaksAgainst { get; set; }
        public int Kills { get; set; }
        public int Casualties { get; set; }
        public int CasualtiesAgainst { get; set; }
        public int Passes { get; set; }
        public int MetersPassed { get; set; }
        public int Catches { get; set; }
        public int Interceptions { get; set; }
        public int MetersRun { get; set; }
        public int Touchdowns { get; set; }
        public int XP { get; set; }
        public int Dodges { get; set; }
        public int GFIs { get; set; }
        public int Pickups { get; set; }

        /// <summary>
        /// Skills and Games start empty, so Games.Add works at once. KillList and KilledBy stay
        /// null until a kill sets them; the tests expect a player who was never killed to keep
        /// KilledBy null.
        /// </summary>
        public PlayerStats()
        {
            this.Skills = new List<string>();
            this.Games = new List<string>();
        }
    }
}
