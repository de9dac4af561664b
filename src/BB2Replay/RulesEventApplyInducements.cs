/*
 * Serializable rules event that carries only the integer NextTeam value.
 */
namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class RulesEventApplyInducements
	{
		public int       NextTeam { get; set; }
	}
}
