using BB2StatsLib;
using BB2StatsLib.BB2Replay;

namespace BB2StatsLib.Tests
{
    /// <summary>
    /// The small replay made for the tests: Home Team (Hopper 1, Basher 2) against Away Team (Victim 11, Runner 12);
    /// Hopper moves with a pick-up and a dodge, Basher blocks and kills Victim, Runner fails a dodge, Home wins 1-0.
    /// </summary>
    public static class TestData
    {
        public static string ReplayPath => Path.Combine(AppContext.BaseDirectory, "Data", "test-replay.xml");

        public static Replay LoadReplay() => Replay.CreateFromString(File.ReadAllText(ReplayPath));

        public static GameStats LoadGame(string gameId = "g1") => GameStats.CreateFromReplay(gameId, LoadReplay());
    }
}
