/*
 * Serializable settings that hold a DisabledGames list of strings; the constructor starts the list
 * empty, so it is non-null after default construction.
 */
using System;

namespace BB2StatsLib.Server {
  [Serializable]
  public class LeagueServerSettings {
    public System.Collections.Generic.List<string> DisabledGames { get; set; }

    public LeagueServerSettings() {
      this.DisabledGames = new System.Collections.Generic.List<string>();
    }

  }

}
