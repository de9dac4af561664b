namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// Choices offered with a result, holding the dice as "(4,5)".
  /// </summary>
  [System.Serializable]
  public class CoachChoices {
    public string ListDices { get; set; }
  }
}
