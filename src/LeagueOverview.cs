using System;

namespace BB2StatsLib
{
    /// <summary>
    /// Contains a summary of a league without any other stats, just the basic information of a league needed for choosing the league to look at.
    /// </summary>
    [Serializable]
    public class LeagueOverview
    {
        /// <summary>
        /// Name of the league. May include competition after a dash
        /// </summary>
        public string LeagueName { get; set; }
        /// <summary>
        /// Name of the competition. Or league if there is no league.
        /// </summary>
        public string CompetitionName { get; set; }
        /// <summary>
        /// Id of the league or the competition.
        /// </summary>
        public string LeagueId { get; set; }
        /// <summary>
        /// Combination date and time, when the last match was played
        /// </summary>
        public string LastGamePlayed { get; set; }
        /// <summary>
        /// How many games have been played
        /// </summary>
        public int NumGamesPlayed { get; set; }
        /// <summary>
        /// How many teams are in the league
        /// </summary>
        public int NumTeams { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public LeagueOverview()
        {
            //only used for serialisation...
        }
        /// <summary>
        /// Construct a new unset LeagueOverview with a pre-set name and id
        /// </summary>
        /// <param name="name">Name of the league</param>
        public LeagueOverview(string name)
        {
            // The id is the safe-path form of the name, so two names reducing to the same path
            // share an id. All other fields keep their defaults.
            this.LeagueId = BB2StatsLib.Helpers.SaneFilePath.CreateSafePath(name);
            this.LeagueName = name;
        }
    }
}
