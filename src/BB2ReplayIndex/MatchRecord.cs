using System;

namespace BB2StatsLib.BB2ReplayIndex
{
    /// <summary>
    /// A played match as the replay's MatchResult row and the replay index record it.
    /// </summary>
    [Serializable]
    public class MatchRecord
    {
        public string Finished { get; set; }
        public int HomeScore { get; set; }
        public int AwayScore { get; set; }

        public MatchRecord()
        { }
    }
}
