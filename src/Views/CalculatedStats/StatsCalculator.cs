using BB2StatsLib.Views.Replay;

namespace BB2StatsLib.Views.CalculatedStats
{
    #region Enum

    /// <summary>
    /// Implicit values run 0 to 3, so All is the default value.
    /// </summary>
    public enum LuckCalculatorType
    {
        All,
        Passing, 
        Movement, 
        Bashing
    }

    /// <summary>
    /// Same order as LuckCalculatorType, so matching members share values.
    /// </summary>
    public enum RiskCalculatorType
    {
        All,
        Passing,
        Movement,
        Bashing
    }

    #endregion

    /// <summary>
    /// For each match, TurnStarted runs at each turn, AddFromReplayItem runs for each item, then
    /// StoreResults runs.
    /// </summary>
    public interface IStatCalculator
    {
        /// <summary>
        /// Executed at the begining of each turn
        /// </summary>
        /// <param name="aReplayView"></param>
        void TurnStarted(ReplayView aReplayView);

        /// <summary>
        /// Each replay item is passed and based on the events it was added
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        void AddFromReplayItem(ReplayItem item, int index, TeamStats ownTeam, TeamStats otherTeam);

        /// <summary>
        /// Stores the caluclated results
        /// </summary>
        /// <param name="game"></param>
        /// <param name="stats"></param>
        void StoreResults(GameStats game, TeamStats stats, TeamStats otherTeam);
    }
}
