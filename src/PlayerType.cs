using System;
using System.Linq;


namespace BB2StatsLib
{
    public enum PlayerTypeEnum
    {
        Goblin = 22,
        Orc_Thrower,
        Black_Orc_Blocker,
        Orc_Blitzer,
        Troll
    }

     /// <summary>
     /// A player type
     /// </summary>
    public class PlayerType
    {
        /// <summary>
        /// Create an ID from the given player type ID
        /// </summary>
        /// <param name="iId">integer of the player type</param>
        /// <returns>Name of the type as in roster</returns>
        public static string CreateFromID(int iId)
        {
            string result;
            // Ids not defined in the enum give "Unknown_" plus the number, e.g. 999 gives
            // "Unknown_999". Defined ids give the member name.
            if (Enum.IsDefined(typeof(PlayerTypeEnum), iId))
            {
                result = ((PlayerTypeEnum)iId).ToString();
            }
            else
            {
                result = "Unknown_" + iId;

            }
            return result;
        }
    }
}
