/*
 * An empty serializable type; it has no members to hold data.
 */
namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class SetupState {
  }
}
