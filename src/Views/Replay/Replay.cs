using System;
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
        Touchdown = 0x03E9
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
}
