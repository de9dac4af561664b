using System.Xml.Serialization;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// A board cell; the replay writes its coordinates as lowercase x and y and leaves out zeros.
  /// </summary>
  [System.Serializable]
  public class Location {
    [XmlElement("x")]
    public int X { get; set; }

    [XmlElement("y")]
    public int Y { get; set; }
  }
}
