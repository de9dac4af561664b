/*
 * Tallies rolls of one action at one chance in percent: Rolls counts attempts, OK counts
 * successes, and the action is kept as its enum name.
 */
using System;
using BB2StatsLib.Views.Replay;

namespace BB2StatsLib.Views.CalculatedStats
{
	[Serializable]
	public class RollStats
	{
		public string	Action;
		public double	Chance;
		public int		Rolls;
		public int		OK;

		public RollStats(ReplayItemType action, double chance )
		{
			Rolls = 0;
			OK = 0;
			Chance = chance;
			Action = action.ToString();
		}
		public RollStats() { }
	}
}
