using System.Collections.Generic;
using System.Xml.Serialization;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One step of a replay: the events of the step first, then the board after them.
  /// </summary>
  [System.Serializable]
  public class ReplayStep {
    public GameInfos GameInfos { get; set; }

    /// <summary>
    /// Repeated directly under the step, with no wrapping element.
    /// </summary>
    [XmlElement]
    public List<RulesEventBoardAction> RulesEventBoardAction { get; set; }

    public RulesEventEndTurn RulesEventEndTurn { get; set; }
    public RulesEventWaitingRequest RulesEventWaitingRequest { get; set; }
    public RulesEventInducementsInfos RulesEventInducementsInfos { get; set; }
    public RulesEventApplyInducements RulesEventApplyInducements { get; set; }
    public RulesEventCoachChoice RulesEventCoachChoice { get; set; }
    public RulesEventSetUpConfiguration RulesEventSetUpConfiguration { get; set; }
    public RulesEventGameFinished RulesEventGameFinished { get; set; }

    public BoardState BoardState { get; set; }
  }
}
