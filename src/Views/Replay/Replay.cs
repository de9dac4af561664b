using System;
using System.Collections.Generic;
using System.Linq;
using BB2StatsLib.Views.Replay;
using SimpleJson;

namespace BB2StatsLib.Views.Replay
{
    #region Enum

    [Serializable]
    public enum ReplayItemType
    {
        /// <summary>
        /// An unset ReplayItemType is Move (0), not Unknown.
        /// </summary>
        Unknown = -1,

        // Player
        Move = 0x0000,
        GFI = 0x0001,
        Dodge = 0x0002, // Dodge and maybe failure
        Dauntless = 0x001D, //Dauntless
        Armor = 0x0003,
        Injury = 0x0004,
        Block = 0x0005, // Blocking and maybe failure
        Pickup = 0x0007,
        CasualtyRoll = 0x0008,
        Catch = 0x0009,
        Pass = 0x000C,
        Push = 0x000D,
        FollowUp = 0x000E,      
        Touchback = 0x0013,
        Bonehead = 0x0014,
        Loner = 0x0017,
        WildAnimal = 0x0016,
        HypnoticGaze = 0x002E,
        MoveToBall = 0x003A,
        Leap = 0x0024,

        // Game/Kickoff
        Kickoff = 0x000A,
        KickoffEvent = 0x03EA,
        /// <summary>
        /// Implicit values follow KickoffEvent: Blitz is 0x03EB, KickBall 0x03EC and BallAction
        /// 0x03ED, so adding a member above them shifts all three.
        /// </summary>
        Blitz, //blitz
        KickBall, //kick ball (kickoff)
        BallAction,

        // TEAM
        Foul = 0x07D0,
        EndTurn = 0x03E8,
        Touchdown = 0x03E9,

        // State
        SetPlayerState = 0x0BB8
    }

    [Serializable]
    public enum BlockDice
    {
        /// <summary>
        /// Members are declared out of numeric order, and an unset BlockDice is Skull (0).
        /// </summary>
        BothDown = 0x0001,
        Push = 0x0002,
        Pow = 0x0004,
        Stumble = 0x0003,
        Skull = 0x0000,
        Unknown6 = 0x0006,
        Unknown5 = 0x0005
    }

    #endregion

    /// <summary>
    /// A replay as the list of counted events that the calculators read, each kind also in a list of its own.
    /// </summary>
    [Serializable]
    public class ReplayView
    {
        public List<ReplayItem> Items { get; set; }
        public List<ReplayRollAction> Rolls { get; set; }
        public List<ReplayBlockAction> Blocks { get; set; }
        public List<ReplayMoveAction> Moves { get; set; }
        public List<ReplayEndTurnAction> EndTurns { get; set; }
        public List<ReplayInjuryAction> Casualties { get; set; }
        public List<ReplayInjuryAction> Injuries { get; set; }

        public ReplayView()
        {
            Items = new List<ReplayItem>();
            Rolls = new List<ReplayRollAction>();
            Blocks = new List<ReplayBlockAction>();
            Moves = new List<ReplayMoveAction>();
            EndTurns = new List<ReplayEndTurnAction>();
            Casualties = new List<ReplayInjuryAction>();
            Injuries = new List<ReplayInjuryAction>();
        }

        /// <summary>
        /// Walks the steps in order. Only results marked IsOrderCompleted that carry dice count, so each roll counts once
        /// and results with no dice (push, follow-up) add no item. A step's board actions are taken before its end of turn.
        /// </summary>
        public static ReplayView CreateFromReplay(BB2Replay.Replay replay)
        {
            var view = new ReplayView();
            BB2Replay.BoardState board = null;
            List<int> waitingBlockDice = null;
            // Index of the item that caused a knock-down: the block, else the item before the knock-down.
            int cause = 0;

            foreach (BB2Replay.ReplayStep step in replay.ReplayStep)
            {
                foreach (BB2Replay.RulesEventBoardAction action in step.RulesEventBoardAction ?? new List<BB2Replay.RulesEventBoardAction>())
                {
                    var results = action.Results != null && action.Results.BoardActionResult != null
                        ? action.Results.BoardActionResult : new List<BB2Replay.BoardActionResult>();
                    bool isKnockDown = action.ActionType == 6;

                    if (action.ActionType == 0 && action.Order != null && results.Any(r => r.IsOrderCompleted == 1))
                    {
                        var from = action.Order.CellFrom ?? new BB2Replay.Location();
                        var to = action.Order.CellTo != null && action.Order.CellTo.Cell != null ? action.Order.CellTo.Cell : new BB2Replay.Location();
                        view.Moves.Add(new ReplayMoveAction() { Steps = new List<int[]>() { new[] { from.X, from.Y }, new[] { to.X, to.Y } } });
                        cause = view.AddItem(ReplayItemType.Move, action.PlayerId, view.Moves.Count - 1);
                    }

                    foreach (BB2Replay.BoardActionResult result in results)
                    {
                        List<int> dice = ParseDice(result.CoachChoices != null ? result.CoachChoices.ListDices : null);
                        if (result.RollType == (int)ReplayItemType.Block && result.IsOrderCompleted != 1)
                        {
                            waitingBlockDice = dice;
                        }
                        if (result.IsOrderCompleted != 1 || dice.Count == 0)
                        {
                            continue;
                        }

                        int index;
                        switch ((ReplayItemType)result.RollType)
                        {
                            case ReplayItemType.Block:
                                // The waiting copy lists each die twice, the completed one the chosen die.
                                var block = new ReplayBlockAction()
                                {
                                    TID = FindPlayerAt(board, action.Order),
                                    Roll = waitingBlockDice != null && waitingBlockDice.Count > 1
                                        ? waitingBlockDice.Take(waitingBlockDice.Count / 2).ToList() : dice.Take(1).ToList(),
                                    Dice = dice[0],
                                    Req = result.Requirement
                                };
                                waitingBlockDice = null;
                                view.Blocks.Add(block);
                                index = view.AddItem(ReplayItemType.Block, action.PlayerId, view.Blocks.Count - 1);
                                break;
                            case ReplayItemType.Injury:
                                view.Injuries.Add(new ReplayInjuryAction() { Roll = dice, Cause = cause });
                                index = view.AddItem(ReplayItemType.Injury, action.PlayerId, view.Injuries.Count - 1);
                                break;
                            case ReplayItemType.CasualtyRoll:
                                view.Casualties.Add(new ReplayInjuryAction() { Roll = dice, Cause = cause });
                                index = view.AddItem(ReplayItemType.CasualtyRoll, action.PlayerId, view.Casualties.Count - 1);
                                break;
                            default:
                                view.Rolls.Add(new ReplayRollAction() { Roll = dice, Req = result.Requirement });
                                index = view.AddItem((ReplayItemType)result.RollType, action.PlayerId, view.Rolls.Count - 1);
                                break;
                        }
                        if (!isKnockDown)
                        {
                            cause = index;
                        }
                    }
                }

                var after = step.BoardState ?? board;
                if (step.RulesEventEndTurn != null)
                {
                    var endTurn = new ReplayEndTurnAction();
                    if (board != null && board.ListTeams != null && board.ActiveTeam < board.ListTeams.Count)
                    {
                        endTurn.Turn = board.ListTeams[board.ActiveTeam].GameTurn;
                    }
                    if (after != null && after.Ball != null)
                    {
                        endTurn.IsBallHeld = after.Ball.IsHeld == 1;
                        endTurn.BallPosition = after.Ball.Cell ?? new BB2Replay.Location();
                    }
                    view.EndTurns.Add(endTurn);
                    view.AddItem(ReplayItemType.EndTurn, -1, view.EndTurns.Count - 1);
                }
                board = after;
            }
            return view;
        }

        private int AddItem(ReplayItemType type, int playerId, int listIndex)
        {
            Items.Add(new ReplayItem() { AID = (int)type, PID = playerId, I = listIndex });
            return Items.Count - 1;
        }

        private static List<int> ParseDice(string listDices)
        {
            return (listDices ?? "").Trim('(', ')').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        /// <summary>
        /// Id of the player standing on the order's target cell, or -1.
        /// </summary>
        private static int FindPlayerAt(BB2Replay.BoardState board, BB2Replay.Order order)
        {
            if (board == null || board.ListTeams == null || order == null || order.CellTo == null || order.CellTo.Cell == null)
            {
                return -1;
            }
            foreach (BB2Replay.TeamState team in board.ListTeams)
            {
                foreach (BB2Replay.PlayerState player in team.ListPitchPlayers ?? new List<BB2Replay.PlayerState>())
                {
                    if (player.Cell != null && player.Cell.X == order.CellTo.Cell.X && player.Cell.Y == order.CellTo.Cell.Y)
                    {
                        return player.Id;
                    }
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// One counted event: AID is a ReplayItemType value, PID the player and I the index into the list of its kind.
    /// </summary>
    [Serializable]
    public class ReplayItem
    {
        public int AID { get; set; }
        public int PID { get; set; }
        public int I { get; set; }
    }

    [Serializable]
    public class ReplayRollAction
    {
        public List<int> Roll { get; set; }
        public int Req { get; set; }
    }

    /// <summary>
    /// A block on the player TID: Roll holds the dice rolled, Dice the one chosen (a BlockDice value) and Req the
    /// blocker's strength less the target's, assists counted; below 0 the target's coach chooses the die.
    /// </summary>
    [Serializable]
    public class ReplayBlockAction
    {
        public int TID { get; set; }
        public List<int> Roll { get; set; }
        public int Dice { get; set; }
        public int Req { get; set; }
    }

    [Serializable]
    public class ReplayMoveAction
    {
        /// <summary>
        /// Cells as x, y
        /// </summary>
        public List<int[]> Steps { get; set; }
    }

    /// <summary>
    /// An injury or casualty roll; Cause is the index in Items of the item that caused it.
    /// </summary>
    [Serializable]
    public class ReplayInjuryAction
    {
        /// <summary>
        /// The first casualty die is the d68 result; 61 to 68 is dead.
        /// </summary>
        public enum Type
        {
            Dead = 61
        }

        public List<int> Roll { get; set; }
        public int Cause { get; set; }
    }

    [Serializable]
    public class ReplayEndTurnAction
    {
        public int Turn { get; set; }
        public bool IsBallHeld { get; set; }
        public BB2Replay.Location BallPosition { get; set; }
    }
}
