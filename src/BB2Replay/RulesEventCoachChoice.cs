/*
 * Serializable rules event that carries only the integer IndexChosen value.
 */
namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class RulesEventCoachChoice
	{
		public int IndexChosen { get; set; }
	}
}
