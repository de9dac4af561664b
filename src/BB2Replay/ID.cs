/*
 * Holds one string Value; unlike the types around it, it carries no Serializable attribute.
 */
namespace BB2StatsLib.BB2Replay {
  public class Id {

    public string Value { get; set; }
  }


}
