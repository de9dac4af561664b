/*
 * Serializable per-team record holding a list of InducementsCategory entries.
 */
using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class TeamInducements
	{
		public List<InducementsCategory>              InducementsCategories    { get; set; }
	}
}
