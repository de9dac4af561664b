/*
 * Estimates the share of a team's turns that end with one of its own players holding the ball.
 * Move items record which player last moved into each square, keyed by "x,y". End-of-turn items
 * look up the ball's square in that map to find the holder, then check whether the holder belongs
 * to the own team. TurnStarted must supply the replay view before any item is added, because both
 * cases index into its lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.Replay;

namespace BB2StatsLib.Views.CalculatedStats
{
    public class BallPossessionCalculator : IStatCalculator
    {
        private ReplayView _replayView;

        /// <summary>
        /// Only turnsHeld and turnCount feed the percentage; turnCount counts every end of turn
        /// after turn 0.
        /// </summary>
        int turnsHeld = 0;
        int turnCount = 0;
        int notHeldCount = 0;
        int wasHeldCount = 0;

        /// <summary>
        /// Square-to-player map: a later move to the same square overwrites the entry, but entries
        /// are never removed.
        /// </summary>
        Dictionary<String, int> posToPlayerIdMap = new Dictionary<string, int>();


        public BallPossessionCalculator()
        {
            turnsHeld = 0;
            turnCount = 0;

            notHeldCount = 0;
            wasHeldCount = 0;
        }

        public void TurnStarted(ReplayView aReplayView)
        {
            _replayView = aReplayView;
        }

        public void AddFromReplayItem(ReplayItem item, int index, TeamStats ownTeam, TeamStats otherTeam)
        {
            switch (item.AID)
            {
                case (int)BB2StatsLib.Views.Replay.ReplayItemType.EndTurn:
                    {
                        ReplayEndTurnAction endTurnAction = _replayView.EndTurns[item.I];

                        // End-of-turn items for turn 0 are not counted as turns.
                        if (endTurnAction.Turn > 0)
                        {
                            turnCount++;

                            if (endTurnAction.IsBallHeld)
                            {
                                wasHeldCount++;
                                int ballHolderId = 0;

                                // A held ball on a square no recorded move reached, or held by a
                                // player not on ownTeam, adds to turnCount only.
                                if (posToPlayerIdMap.TryGetValue("" + endTurnAction.BallPosition.X + "," + endTurnAction.BallPosition.Y, out ballHolderId))
                                {
                                    if (ownTeam.FindUniquePlayer(ballHolderId) != null)
                                    {
                                        turnsHeld += 1;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                notHeldCount += 1;
                            }
                        }
                        break;
                    }
                case (int)BB2StatsLib.Views.Replay.ReplayItemType.Move:
                    {
                        ReplayMoveAction moveAction = _replayView.Moves[item.I];
 
                        // The final step is where the player stops; LINQ's Last throws if Steps is
                        // empty.
                        int[] coordinates = moveAction.Steps.Last();

                        posToPlayerIdMap[coordinates[0] + "," + coordinates[1]] = item.PID;

                        break;
                    }
            }
        }

        public void StoreResults(GameStats game, TeamStats stats, TeamStats otherTeam)
        {
            if (turnCount > 0)
            {
                // Integer percentage, truncated: 5 held of 12 turns gives 500 / 12 = 41.
                stats.BallPossession = (100 * turnsHeld) / turnCount;
            }
        }

    }
}
