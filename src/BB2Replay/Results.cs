/*
 * Serializable list of BoardActionResult items, each read as a repeated XML element with no
 * wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class Results {
    [XmlElement]
    public List<BoardActionResult>
        BoardActionResult { get; set; }
  }
}
