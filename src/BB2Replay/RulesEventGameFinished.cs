/*
 * Serializable rules event that wraps the MatchResult of a finished game.
 */
namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class RulesEventGameFinished
	{
		public MatchResult MatchResult { get; set; }
	}
}
