using System;
using System.Linq;
using System.Xml.Serialization;

namespace BB2StatsLib
{
    /// <summary>
    /// Contains a general overview of a game, including minimal information on the two teams, but focused on date and time as well as score. Disabled games are also marked.
    /// </summary>
    [Serializable]
    public class LeagueGameOverview
    {
        /// <summary>
        /// Coach id of the home team
        /// </summary>
        public string HomeCoachId { get; set; }
        /// <summary>
        /// Coach name of the home team
        /// </summary>
        public string HomeCoachName { get; set; }
        /// <summary>
        /// Name of the home team
        /// </summary>
        public string HomeTeam { get; set; }
        /// <summary>
        /// Score of the home team
        /// </summary>
        public int HomeTeamScore { get; set; }
        /// <summary>
        /// Name of the away team
        /// </summary>
        public string AwayTeam { get; set; }
        /// <summary>
        /// Score of the away team
        /// </summary>
        public int AwayTeamScore { get; set; }
        /// <summary>
        /// Coach id of the away team
        /// </summary>
        public string AwayCoachId { get; set; }
        /// <summary>
        /// Coach name of the away team
        /// </summary>
        public string AwayCoachName { get; set; }
        /// <summary>
        /// Date of the match
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// Time of the match
        /// </summary>
        public string Time { get; set; }
        /// <summary>
        /// Id of the match
        /// </summary>
        public string GameId { get; set; }
        /// <summary>
        /// League or competition that this game was played in.
        /// </summary>
        public string LeagueId { get; set; }

        /// <summary>
        /// Round the play was played on. If this number is large, then this has been submitted after the match, and thus inaccurate.
        /// </summary>
        public int Round { get; set; }

        /// <summary>
        /// Manual match (score was manually added and not played)
        /// </summary>
        public bool IsManual { get; set; }
        /// <summary>
        /// Disabled match (invisible, but still counts towards other matches)
        /// </summary>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public LeagueGameOverview()
        {
            IsManual = false;
            IsDisabled = false;
        }

        /// <summary>
        /// Constructor for appending the given match to the league overview. Also checks if this game has been disabled.
        /// </summary>
        /// <param name="stats">Game to parse</param>
        /// <param name="settings">League server settings, for disabled matches</param>
        /// <returns></returns>
        public static LeagueGameOverview CreateFromGame(GameStats stats, BB2StatsLib.Server.LeagueServerSettings settings)
        {
            // TeamStats needs at least two entries: index 0 is treated as home and index 1 as
            // away.
            var overview = new LeagueGameOverview();
            overview.GameId = stats.GameId;
            overview.HomeTeam = stats.TeamStats[0].TeamName;
            // Scores are copied as they stand at call time. For enabled games, ParseFromGames has
            // already replaced 0-0 scores with touchdowns. Disabled games keep their stored
            // scores.
            overview.HomeTeamScore = stats.TeamStats[0].Score;
            overview.AwayTeam = stats.TeamStats[1].TeamName;
            overview.AwayTeamScore = stats.TeamStats[1].Score;
            overview.Date = stats.Date;
            overview.Time = stats.Time;
            // Uses the same disabled-game check as the league snapshot, so both agree.
            overview.IsDisabled = settings.DisabledGames.Contains(overview.GameId);
            overview.IsManual = stats.IsManual;
            overview.LeagueId = stats.LeagueId;
            overview.HomeCoachId = stats.TeamStats[0].CoachId;
            overview.HomeCoachName = stats.TeamStats[0].CoachName;
            overview.AwayCoachId = stats.TeamStats[1].CoachId;
            overview.AwayCoachName = stats.TeamStats[1].CoachName;
            // Round is copied unchanged, even when the source game was submitted late.
            overview.Round = stats.Round;
            return overview;
        }
    }
}
