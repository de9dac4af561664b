namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Name, type and skills of a player; skills are a list of ids such as "(1,10)".
  /// </summary>
  [System.Serializable]
  public class PlayerData {
    public int Id { get; set; }
    public string Name { get; set; }
    public int IdPlayerTypes { get; set; }
    public string ListSkills { get; set; }
  }
}
