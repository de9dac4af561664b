/*
 * Serializable coach record with login and user id strings and a nullable Slot number.
 */
namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class CoachInfos  {

    public string Login { get; set; }

    public string UserId { get; set; }

    public int? Slot { get; set; }
  }
}
