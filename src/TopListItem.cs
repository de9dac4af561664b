using System;

namespace BB2StatsLib
{
    /// <summary>
    /// Used in the TopX lists within a leagues, shows a statistics in a natural order
    /// </summary>
    [Serializable]
    public class TopListItem
    {
        /// <summary>
        /// Number of the item in the TopX list
        /// </summary>
        public int Num { get; set; }
        /// <summary>
        /// Name of the player at this rank.
        /// </summary>
        public string PlayerName { get; set; }
        /// <summary>
        /// Score associated with this rank.
        /// </summary>
        public double Score { get; set; }

        /// <summary>
        /// Id of the player at this rank.
        /// </summary>
        public int PlayerId { get; set; }
        /// <summary>
        /// Name of the team at this rank.
        /// </summary>
        public string TeamName { get; set; }
        /// <summary>
        /// Id of the team at this rank.
        /// </summary>
        public string TeamId { get; set; }
        /// <summary>
        /// Player type (string, ex.  "Thrower" or "Unknown_6")
        /// </summary>
        public string PlayerType { get; set; }

        /// <summary>
        /// League or competition that both the team and player have played in.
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
        /// Empty constructor
        /// </summary>
        public TopListItem()
        {
        }
    }
}
