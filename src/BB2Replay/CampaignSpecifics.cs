/*
 * Serializable container holding two string lists, one for dangerous cells and one for poisoned
 * players.
 */
using System;
using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class CampaignSpecifics  {
    public List<String> ListDangerousCells { get; set; }
    public List<String> ListPoisonnedPlayers { get; set; }
  }
}
