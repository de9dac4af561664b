namespace BB2StatsLib.BB2Replay {
  /// <summary>
  /// One result of a board action, such as a roll; IsOrderCompleted is 1 once the choices are made.
  /// </summary>
  [System.Serializable]
  public class BoardActionResult {
    public int RollType { get; set; }
    public int Requirement { get; set; }
    public int IsOrderCompleted { get; set; }

    public CoachChoices CoachChoices { get; set; }
  }
}
