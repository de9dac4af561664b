/*
 * Serializable order that pairs a source Location with a CellTo destination wrapper.
 */
namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class Order {
    public CellTo CellTo { get; set; }

    public Location CellFrom { get; set; }
  }
}
