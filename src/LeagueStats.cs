using System;
using System.Collections.Generic;
using System.Linq;

namespace BB2StatsLib
{
    /// <summary>
    /// Contains a total statistics snapshot of the league
    /// </summary>
    [Serializable]
    public class LeagueStats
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
        /// Id of the parent league, if this is a competition.
        /// </summary>
        public string ParentLeagueId { get; set; }
        /// <summary>
        /// Team statistics for team part of the league
        /// </summary>
        public List<LeagueTeamStats> Teams { get; set; }
        /// <summary>
        /// List of matches played in this league
        /// </summary>
        public List<LeagueGameOverview> Matches { get; set; }
        /// <summary>
        /// Date when the last match was played
        /// </summary>
        public string LastMatchDate { get; set; }
        /// <summary>
        /// How many games have been played
        /// </summary>
        public int MatchCount { get; set; }
        /// <summary>
        /// How many teams are in the league
        /// </summary>
        public int NumTeams { get; set; }
        /// <summary>
        /// Which phase is the league at currently.
        /// </summary>
        public int LeaguePhase { get; set; }
        /// <summary>
        /// Edition part of the league.
        /// </summary>
        public int LeagueEdition { get; set; }

        /// <summary>
        /// Serializable key/value pair with settable Key and Value and a parameterless constructor,
        /// so serializers can rebuild it on load.
        /// </summary>
        [Serializable]
        public class KVP<T, U>
        {
            public T Key { get; set; }
            public U Value { get; set; }

            public KVP() { }

            public KVP(T k, U v)
            {
                this.Key = k;
                this.Value = v;
            }
        }
        /// <summary>
        /// List of sub-leagues: competition name paired with a safe path of "league - competition".
        /// </summary>
        public List<KVP<string, string>> SubLeagues { get; set; }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public LeagueStats()
        {
            this.SubLeagues = new List<KVP<string, string>>();
        }
        /// <summary>
        /// Is there already a sub-league registered with the given name.
        /// </summary>
        /// <param name="name">Name of the competition</param>
        /// <returns>Is there already some match with the competition name</returns>
        private bool HasSubLeague(string name)
        {
            // Names are compared case-insensitively, so competitions differing only in letter case
            // register as one sub-league.
            foreach (var k in this.SubLeagues)
            {
                if (k.Key.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Construct a league snapshot form the given list of games
        /// </summary>
        /// <param name="games">List of games to look into</param>
        /// <param name="settings">Server settings. For disabled games</param>
        public void ParseFromGames(string name, string compName, string leagueId, string parentLeagueId, List<GameStats> games, Server.LeagueServerSettings settings)
        {
            // lookup maps a team id to its standings entry. teamlookup maps a team name to the id
            // first registered under that name.
            Dictionary<string, LeagueTeamStats> lookup = new Dictionary<string, LeagueTeamStats>();
            Dictionary<string, string> teamlookup = new Dictionary<string, string>();

            this.LeagueId = leagueId;
            this.ParentLeagueId = parentLeagueId;
            this.LeagueName = name;
            this.CompetitionName = compName;

            this.Teams = new List<LeagueTeamStats>();
            this.Matches = new List<LeagueGameOverview>();

            // Ordering to make the order in which the games are added more correct
            games.Sort(delegate (GameStats a, GameStats b)
            {
                return (a.Date + "," + a.Time).CompareTo(b.Date + "," +b.Time);
            });

            // Counters are reset here because ParseFromGames may run on an existing instance.
            // SubLeagues is not reset.
            this.MatchCount = 0;
            this.LastMatchDate = null;
            this.NumTeams = 0;

            for (int i = 0; i < games.Count; i++)
            {
                var game = games[i];
                // Disabled games add nothing to standings, counts or sub-leagues, but they still
                // go into Matches below.
                if (!settings.DisabledGames.Contains(game.GameId))
                {
                    // This continue also skips the match-list step, so games without TeamStats
                    // never appear in Matches.
                    if (game.TeamStats == null)
                        continue;


                    if (!string.IsNullOrEmpty(game.CompetitionName) && !this.HasSubLeague(game.CompetitionName))
                    {
                        this.SubLeagues.Add(new KVP<string, string>(game.CompetitionName, Helpers.SaneFilePath.CreateSafePath(game.LeagueName + " - " + game.CompetitionName)));
                    }
                    // Manual games still count towards standings, but not towards MatchCount or
                    // phase/edition.
                    if (!game.IsManual)
                    {
                        // Only games with a nonzero Round and MaxRounds set phase and edition. The
                        // last such game in sort order wins.
                        if (game.Round != 0 && game.MaxRounds != 0)
                        {
                            try
                            {
                                this.LeaguePhase = game.LeaguePhase;
                                this.LeagueEdition = game.LeagueEdition;
                            }
                            catch { }
                        }
                        this.MatchCount++;
                    }

                    // An unparseable date stays at MinValue, so that game can never become
                    // LastMatchDate.
                    var gameTime = DateTime.MinValue;
                    try
                    {
                        gameTime = Helpers.Times.Parse(game.Date);
                    }
                    catch { }

                    var lastTime = DateTime.MinValue;
                    if (this.LastMatchDate != null)
                    {
                        try
                        {
                            lastTime = Helpers.Times.Parse(this.LastMatchDate);
                        }
                        catch { }
                    }

                    // Only the date is compared, not the time. On equal dates the earlier-sorted
                    // game keeps LastMatchDate.
                    if (gameTime > lastTime)
                    {
                        this.LastMatchDate = game.Date;
                    }

                    for (int j = 0; j < 2; j++)
                    {
                        // A 0-0 score falls back to the touchdown counts. This changes the
                        // GameStats object itself, so the overview built below sees the replaced
                        // scores.
                        if ((game.TeamStats[j].Score == 0) && (game.TeamStats[j].ScoreAgainst == 0))
                        {
                            game.TeamStats[j].Score = game.TeamStats[j].Touchdowns;
                            game.TeamStats[j].ScoreAgainst = game.TeamStats[j].TouchdownsAgainst;
                        }

                    }
                    for (int j = 0; j < 2; j++)
                    {
                        // An id equal to the team name is swapped for the id first recorded under
                        // that name. Both records then land on one standings entry.
                        if (game.TeamStats[j].TeamId == game.TeamStats[j].TeamName)
                        {
                            string foundteam = "";
                            if (teamlookup.TryGetValue(game.TeamStats[j].TeamName, out foundteam))
                            {
                                game.TeamStats[j].TeamId = foundteam;
                            }
                        }

                        LeagueTeamStats teamStats;
                        // Only a team's first appearance creates an entry and records its
                        // name-to-id mapping.
                        if (lookup.TryGetValue(game.TeamStats[j].TeamId, out teamStats) == false)
                        {
                            this.NumTeams++;
                            teamStats = new LeagueTeamStats();
                            this.Teams.Add(teamStats);
                            lookup[game.TeamStats[j].TeamId] = teamStats;
                            teamlookup[game.TeamStats[j].TeamName] = game.TeamStats[j].TeamId;
                        }
                        // ParseTeam overwrites Round and the team's names with this game's values,
                        // so the last game in sort order decides them.
                        teamStats.ParseTeam(this.LeagueId, game.Round, game.TeamStats[j], game.TeamStats[j].Score, game.TeamStats[j].ScoreAgainst);
                    }
                }

                //Always add game to the match list
                var overview = LeagueGameOverview.CreateFromGame(game, settings);
                overview.IsDisabled = settings.DisabledGames.Contains(game.GameId);

                //Insert list sorted by date & time
                bool added = false;
                // Keeps Matches newest first: the new overview goes before the first existing
                // match with an earlier date, or the same date and an earlier time. Existing
                // matches with a null date or time are passed over. If the new overview has a null
                // date or time, it is appended.
                for (int m = 0; m < this.Matches.Count; m++)
                {
                    var match = this.Matches[m];
                    if (overview.Date != null && match.Date != null && overview.Time != null && match.Time != null)
                    {
                        try
                        {
                            var oTime = Helpers.Times.Parse(overview.Date);
                            var mTime = Helpers.Times.Parse(match.Date);
                            var oTime2 = Helpers.Times.Parse(overview.Time);
                            var mTime2 = Helpers.Times.Parse(match.Time);
                            if (oTime > mTime || (oTime == mTime && oTime2 > mTime2))
                            {
                                this.Matches.Insert(m, overview);
                                added = true;
                                break;
                            }
                        }
                        catch (Exception exx)
                        {
                            // If any date or time fails to parse, the overview is appended at the
                            // end instead of being placed in order.
                            this.Matches.Add(overview);
                            added = true;
                            Console.WriteLine("ERROR:" + exx.ToString());
                            break;
                        }
                    }
                }

                if (!added)
                {
                    this.Matches.Add(overview);
                }
            }


            Console.WriteLine(this.Matches.Count + " games added");
            // Weighted key: points first, then wins, then touchdown difference, then touchdowns
            // scored. Example: equal points and wins, a has +5 difference and 8 scored, b has +3
            // and 10. The key is 100*(3-5)+(10-8) = -198, so a ranks first. A gap of 100 in a
            // lower tier outweighs one step in the tier above.
            this.Teams.Sort(delegate (LeagueTeamStats a, LeagueTeamStats b)
            {
                return  1000000 * (b.Points - a.Points) + //primary league points
                        10000  * (b.Wins   - a.Wins ) +   //wins
                        100    * ((b.Score - b.ScoreAgainst) - (a.Score- a.ScoreAgainst)) + //tds scored - conceded
                        (b.Score - a.Score );
            });

        }

        /// <summary>
        /// Construct a league snapshot from the given parameters.
        /// </summary>
        /// <param name="name">League name</param>
        /// <param name="compName">Competition name</param>
        /// <param name="leagueId">League or Competition id</param>
        /// <param name="parentLeagueId">If this is a competition, this is the ID of the league, otherwise same as leagueId</param>
        /// <param name="games">Games to use</param>
        /// <param name="settings">League settings for the server</param>
        /// <returns></returns>
        public static LeagueStats CreateFromGames(string name, string compName, string leagueId, string parentLeagueId, List<GameStats> games, Server.LeagueServerSettings settings)
        {
            // Builds a fresh snapshot. The games list is sorted in place and its team scores and
            // ids may be changed.
            LeagueStats league = new LeagueStats();
            league.ParseFromGames(name, compName, leagueId, parentLeagueId, games, settings);
            return league;
        }
    }
}
