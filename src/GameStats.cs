/*
 * Builds a two-team statistics record for one game, either from a parsed replay or from a manually
 * entered result. The static Create methods make an empty instance and hand it to the matching
 * Parse method. The replay path scans the steps once to find league, competition and coach data,
 * and derives LeagueId from the names. It then walks the steps again, feeding team states, coach
 * results, the finish time and the scores into the home and away TeamStats. Last, it derives the
 * opponent-based totals. The manual path copies scores straight in and borrows team ids from
 * earlier reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.Replay;
using System.Reflection;

namespace BB2StatsLib
{
    [Serializable]
    public class GameStats
    {
        public string ParserVersion { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string LeagueName { get; set; }
        public string CompetitionName { get; set; }
        public string LeagueId { get; set; }
        public string GameId { get; set; }
        public int Round { get; set; }
        public int RegistrationMode { get; set; }
        public int MaxRounds { get; set; }
        public int LeaguePhase { get; set; }
        public int LeagueEdition { get; set; }
        public TeamStats[] TeamStats { get; set; }
        public ReplayView Replay { get; set; }
        public bool IsManual { get; set; }

        /// <summary>
        /// Leaves every property at its default, with TeamStats null. One of the Parse methods must
        /// run before CalculateAdvancedStats, which indexes TeamStats.
        /// </summary>
        public GameStats()
        {
        }

        public static GameStats CreateFromReplay(string replayId, BB2Replay.Replay replay)
        {
            GameStats result = new GameStats();
            result.ParseFromReplay(replayId, replay);

            return result;
        }

        public static GameStats CreateFromManual(List<GameStats> reports, string leagueName, string compName, string leagueId, string replayId, ManualGame manual)
        {
            GameStats result = new GameStats();
            result.ParseFromManual(reports, leagueName, compName, leagueId, replayId, manual);

            return result;
        }

        /// <summary>
        /// A manual game only has scores, so each side's Touchdowns equals its Score. For example,
        /// home 2 and away 1 gives the home side Touchdowns 2, Score 2 and ScoreAgainst 1, and the
        /// reverse for away. Replay, Round and the other competition numbers stay at their
        /// defaults.
        /// </summary>
        public void ParseFromManual(List<GameStats> reports, string leagueName, string compName, string leagueId, string replayId, ManualGame manual)
        {
            // The version comes from the assembly that holds GameStats, so each record shows which
            // build of the library parsed it.
            ParserVersion = Assembly.GetAssembly(typeof(GameStats)).GetName().Version.ToString();
            IsManual = true;
            CompetitionName = compName;
            if (CompetitionName == null)
            {
                CompetitionName = "";
            }
            LeagueName = leagueName;
            LeagueId = leagueId;
            GameId = replayId;
            TeamStats = new BB2StatsLib.TeamStats[2];
            TeamStats[0] = new BB2StatsLib.TeamStats();
            TeamStats[1] = new BB2StatsLib.TeamStats();
            TeamStats[0].IsHome = true;
            TeamStats[1].IsHome = false;
            Date = manual.Date;
            Time = manual.Time;
            TeamStats[0].GamesPlayed = 1;
            TeamStats[0].Touchdowns = manual.HomeTeamScore;
            TeamStats[0].Score = manual.HomeTeamScore;
            TeamStats[0].ScoreAgainst = manual.AwayTeamScore;
            TeamStats[0].TeamName = manual.HomeTeamName;
            // This path-safe name is only a fallback; the loop below replaces it when an earlier
            // report has a team with the same name.
            TeamStats[0].TeamId = Helpers.SaneFilePath.CreateSafePath(manual.HomeTeamName);
            TeamStats[1].GamesPlayed = 1;
            TeamStats[1].Touchdowns = manual.AwayTeamScore;
            TeamStats[1].Score = manual.AwayTeamScore;
            TeamStats[1].ScoreAgainst = manual.HomeTeamScore;
            TeamStats[1].TeamName = manual.AwayTeamName;
            TeamStats[1].TeamId = Helpers.SaneFilePath.CreateSafePath(manual.AwayTeamName);
            
            // Try to get team ids from other matches with the teams
            foreach (GameStats report in reports)
            {
                // A report without team stats is skipped.
                if (report.TeamStats == null)
                {
                    continue;
                }
                // Both stored teams of each report are checked against both new teams. The loop
                // never breaks, so when several reports match, the last one in the list sets the
                // TeamId. string.Equals here is ordinal and case-sensitive.
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        if (report.TeamStats[j].TeamName.Equals(TeamStats[i].TeamName))
                        {
                            TeamStats[i].TeamId = report.TeamStats[j].TeamId;
                        }
                    }
                }
            }
            // The manual path passes false to SumStatsFromPlayers, while the replay path passes
            // true.
            TeamStats[0].SumStatsFromPlayers(false);
            TeamStats[1].SumStatsFromPlayers(false);
        }

        public void ParseFromReplay(string replayId, BB2Replay.Replay replay)
        {
            IsManual = false;
            ParserVersion = Assembly.GetAssembly(typeof(GameStats)).GetName().Version.ToString();

            // The list starts empty and is only replaced by non-null lists, so the null test in
            // the break condition always passes. The scan therefore stops at the first GameInfos
            // step after both names are known, even if no coach infos were seen.
            List<BB2Replay.CoachInfos> replayCoachInfos = new List<BB2Replay.CoachInfos>();
            foreach (BB2Replay.ReplayStep replayStep in replay.ReplayStep)
            {
                if (replayStep.GameInfos != null)
                {
                    if (replayStep.GameInfos.RowLeague != null && replayStep.GameInfos.RowLeague.Name != null)
                    {
                        LeagueName = replayStep.GameInfos.RowLeague.Name;
                    }

                    if (replayStep.GameInfos.RowCompetition != null && replayStep.GameInfos.RowCompetition.Name != null)
                    {
                        CompetitionName = replayStep.GameInfos.RowCompetition.Name;
                        // Any exception while reading the round fields is swallowed. Fields
                        // assigned before the failure keep their new values, and the rest keep
                        // their previous ones, which is 0 at first.
                        try
                        {
                            Round = replayStep.GameInfos.RowCompetition.CurrentRound;
                            MaxRounds = replayStep.GameInfos.RowCompetition.NbRounds;
                            RegistrationMode = replayStep.GameInfos.RowCompetition.RegistrationMode;
                            LeaguePhase = replayStep.GameInfos.RowCompetition.LeaguePhase;
                            LeagueEdition = replayStep.GameInfos.RowCompetition.LeagueEdition;
                        }
                        catch
                        {
                        }
                    }

                    if (replayStep.GameInfos.CoachesInfos != null)
                    {
                        replayCoachInfos = replayStep.GameInfos.CoachesInfos;
                    }

                    if (LeagueName != null && CompetitionName != null && replayCoachInfos != null)
                    {
                        break;
                    }
                }
            }

            if (LeagueName == null)
            {
                LeagueName = "UnknownLeague";
            }
            if (CompetitionName == null)
            {
                CompetitionName = ""; 
            }
            // Id is built from league and competition names, so "L" and "C" become a path-safe "L
            // - C". Coach results below receive it.
            LeagueId = Helpers.SaneFilePath.CreateSafePath(LeagueName + " - " + CompetitionName);

            GameId = replayId;

            TeamStats = new BB2StatsLib.TeamStats[2];
            TeamStats[0] = new BB2StatsLib.TeamStats();
            TeamStats[1] = new BB2StatsLib.TeamStats();
            TeamStats[0].IsHome = true;
            TeamStats[1].IsHome = false;

            // The replay view is built from the whole replay, separate from the per-team parsing
            // below.
            Replay = ReplayView.CreateFromReplay(replay);

            foreach (BB2Replay.ReplayStep replayStep in replay.ReplayStep)
            {
                // Teams are matched to slots by position: the first team in ListTeams fills home
                // slot 0 and the second fills away slot 1. This repeats for every step that has a
                // board state.
                int homeOrAway = 0;
                if ((replayStep.BoardState != null) && (replayStep.BoardState.ListTeams != null))
                {
                    foreach (BB2Replay.TeamState teamState in replayStep.BoardState.ListTeams)
                    {
                        TeamStats[homeOrAway].ParseTeamState(teamState);
                        ++homeOrAway;
                    }
                }

                // The index is reset so the first coach result also goes to home. Coach infos are
                // paired by the same index, and null is passed when the list is shorter than that
                // index.
                homeOrAway = 0;
                if (replayStep.RulesEventGameFinished != null && replayStep.RulesEventGameFinished.MatchResult.CoachResults != null)
                {
                    foreach (BB2Replay.CoachResult coach in replayStep.RulesEventGameFinished.MatchResult.CoachResults)
                    {
                        TeamStats[homeOrAway].ParseCoachResult(LeagueId, coach, replayCoachInfos == null || replayCoachInfos.Count <= homeOrAway ? null : replayCoachInfos[homeOrAway]);
                        ++homeOrAway;
                    }
                }

                // Handle Date
                if(replayStep.RulesEventGameFinished != null &&
                    replayStep.RulesEventGameFinished.MatchResult.Row.Finished != "")
                {
                    // If ParseExact throws, date stays DateTime.MinValue, and Date and Time are
                    // formatted from that value.
                    DateTime date = DateTime.MinValue;
                    try
                    {
                        // AssumeUniversal with AdjustToUniversal reads the stamp as UTC and keeps
                        // it in UTC, so Time is not shifted into the machine's local zone.
                        date = DateTime.ParseExact
                    (replayStep.RulesEventGameFinished.MatchResult.Row.Finished, "yyyy-MM-dd HH:mm:ss.ffffff",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal |
                    System.Globalization.DateTimeStyles.AssumeUniversal);
                    }
                    catch
                    {
                    }

                    Date = date.ToString("yyyy-MM-dd");
                    Time = date.ToString("HH:mm:ss");
                    // The final row's scores overwrite any earlier values. Score comes from here,
                    // while Touchdowns comes from the team-state parsing.
                    TeamStats[0].Score = replayStep.RulesEventGameFinished.MatchResult.Row.HomeScore;
                    TeamStats[1].Score = replayStep.RulesEventGameFinished.MatchResult.Row.AwayScore;
                    TeamStats[1].ScoreAgainst = replayStep.RulesEventGameFinished.MatchResult.Row.HomeScore;
                    TeamStats[0].ScoreAgainst = replayStep.RulesEventGameFinished.MatchResult.Row.AwayScore;
                }
            }
            
            // This has to come after the step loop, so that each side's TouchdownsAgainst uses the
            // other side's final Touchdowns.
            TeamStats[0].TouchdownsAgainst = TeamStats[1].Touchdowns;
            TeamStats[1].TouchdownsAgainst = TeamStats[0].Touchdowns;

            TeamStats[0].LeagueName = LeagueName;
            TeamStats[1].LeagueName = LeagueName;
            TeamStats[0].CompetitionName = CompetitionName;
            TeamStats[1].CompetitionName = CompetitionName;
            if (TeamStats[0].CompetitionName == null)
            {
                TeamStats[0].CompetitionName = "";
            }
            if (TeamStats[1].CompetitionName == null)
            {
                TeamStats[1].CompetitionName = "";
            }
            // This runs only once both teams are fully filled, because each team's calculation
            // reads its opponent.
            CalculateAdvancedStats();

            TeamStats[0].SumStatsFromPlayers(true);
            TeamStats[1].SumStatsFromPlayers(true);
        }

        /// <summary>
        /// Each team gets this game and its opponent: i = 0 pairs with index 1 and i = 1 with index
        /// 0. TeamStats must already be set by a Parse method.
        /// </summary>
        public void CalculateAdvancedStats()
        {
            for (int i = 0; i < TeamStats.Length; ++i)
            {
                TeamStats[i].CalculateAdvancedStats(this, TeamStats[i == 0 ? 1 : 0]);
            }
        }
    }
}
