namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Name, race and value of a team.
  /// </summary>
  [System.Serializable]
  public class TeamData {
    public string Name { get; set; }
    public int IdRace { get; set; }
    public int Value { get; set; }
  }
}
