/*
 * Serializable ball record adding an integer IsHeld value to the data it inherits from ActorMove.
 */
namespace BB2StatsLib.BB2Replay {
  [System.Serializable]
  public class BallData : ActorMove  {
    public int IsHeld { get; set; }


  }
}
