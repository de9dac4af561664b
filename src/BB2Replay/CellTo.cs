/*
 * Serializable wrapper holding a single destination Location under Cell.
 */
namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class CellTo {
    public Location  Cell { get; set; }
  }
}
