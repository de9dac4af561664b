/*
 * Turns the replay files named on the command line into one league and prints its standings and
 * top lists as JSON. Each file must exist; a ".bbrz" file is unzipped to its XML first, and any
 * other file is read as XML text. Each replay becomes a GameStats named after its file name
 * without the extension. The league is built from all the games with default server settings, and
 * the top lists are built from every game's teams together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BB2StatsLib;
using BB2StatsLib.Server;

namespace ReplayStats
{
    /// <summary>
    /// Reads replay files (.bbrz or plain XML), builds a league of them and prints its standings and top lists as JSON.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: ReplayStats <replay.bbrz|replay.xml> [more replays]");
                return 1;
            }

            var games = new List<GameStats>();
            foreach (string file in args)
            {
                if (!File.Exists(file))
                {
                    Console.Error.WriteLine("No such file: " + file);
                    // A missing file stops the run with no output, even when earlier files were
                    // already read.
                    return 1;
                }
                string xmlFile = file.EndsWith(".bbrz", StringComparison.OrdinalIgnoreCase) ? Zipper.UnzipReplay(file) : file;
                var replay = BB2StatsLib.BB2Replay.Replay.CreateFromString(File.ReadAllText(xmlFile));
                games.Add(GameStats.CreateFromReplay(Path.GetFileNameWithoutExtension(file), replay));
            }

            // There is at least one argument, and every file either adds a game or ends the run,
            // so games[0] exists here; the league's name, competition and id come from the first
            // file only.
            string leagueName = games[0].LeagueName;
            string compName = games[0].CompetitionName;
            string leagueId = games[0].LeagueId;
            var league = LeagueStats.CreateFromGames(leagueName, compName, leagueId, leagueId, games, new LeagueServerSettings());
            var topLists = LeagueTopLists.CreateFromTeams(leagueName, compName, leagueId, games.SelectMany(g => g.TeamStats).ToList());

            Console.WriteLine(Exporter.Export(league, "json"));
            Console.WriteLine(Exporter.Export(topLists, "json"));
            return 0;
        }
    }
}
