/*
 * Serializable rules event that pairs a SetupState with a list of PlayerPosition entries.
 */
using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class RulesEventSetUpConfiguration
	{
		public SetupState            SetupState { get; set; }

		public List<PlayerPosition> ListPlayersPositions { get; set; }
	}
}
