/*
 * Serializable rules event holding a list of per-team TeamInducements entries and an integer
 * InducementsCash amount.
 */
using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class RulesEventInducementsInfos
	{
		public List<TeamInducements>              TeamInducements  { get; set; }
		public int                 InducementsCash { get; set; }
	}
}
