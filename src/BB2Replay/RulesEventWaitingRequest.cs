/*
 * Serializable rules event type that declares no properties of its own.
 */
namespace BB2StatsLib.BB2Replay
{
	[System.Serializable]
	public class RulesEventWaitingRequest
	{
	}
}
