namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// The competition of a league that a replayed game belongs to.
  /// </summary>
  [System.Serializable]
  public class RowCompetition {
    public Id Id { get; set; }

    public string Name { get; set; }
    public int CurrentRound { get; set; }
    public int NbRounds { get; set; }
    public int RegistrationMode { get; set; }
    public int LeaguePhase { get; set; }
    public int LeagueEdition { get; set; }
  }
}
