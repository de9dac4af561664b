using System;

namespace BB2StatsLib
{
    /// <summary>
    /// Manual game entered by player against coach or coach against coach (not imported)
    /// </summary>
    [Serializable]
    public class ManualGame
    {
        /// <summary>
        /// Id of the game
        /// </summary>
        public string GameId { get; set; }
        /// <summary>
        /// Date of the game
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// Time of the game
        /// </summary>
        public string Time { get; set; }
        /// <summary>
        /// Name of the home team
        /// </summary>
        public string HomeTeamName { get; set; }
        /// <summary>
        /// Name of the away team
        /// </summary>
        public string AwayTeamName { get; set; }
        /// <summary>
        /// Score of the home team
        /// </summary>
        public int HomeTeamScore { get; set; }
        /// <summary>
        /// Score of the away team
        /// </summary>
        public int AwayTeamScore { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public ManualGame()
        {
        }
    }

}
