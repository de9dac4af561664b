using System.Collections.Generic;

namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One team on the board: its data, players on the pitch and turn.
  /// </summary>
  [System.Serializable]
  public class TeamState {
    public TeamData Data { get; set; }

    public List<PlayerState> ListPitchPlayers { get; set; }

    public int GameTurn { get; set; }
  }
}
