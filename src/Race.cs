/*
 * Maps numeric race identifiers to names through an enum, with a tagged placeholder for numbers
 * the enum lacks.
 */
using System;

namespace BB2StatsLib
{
    public enum RaceEnum {
        Amazon = 0,
        Chaos = 1,
        Dark_Elf,
        Dwarf,
        Elven_Union,
        Goblin,
        Halfling,
        High_Elf,
        Human,
        Khorne,
        Lizardmen,
        Necromantic,
        Nordic,
        Norse,
        Nurgle,
        Ogre,
        Orc,
        Skaven,
        Slann,
        Snotling,
        Tomb_Kings,
        Undead,
        Underworld,
        Wood_Elf,
        /// <summary>
        /// Numbering jumps here, so 24 is undefined and gives "Unknown_24".
        /// </summary>
        Extra = 25,
        Common,
        StarPlayer
    }

    public class Race 
    {
        public static string CreateFromID(int iId)
        {
            if (!Enum.IsDefined(typeof(RaceEnum), iId))
            {
                return "Unknown_" + iId;
            }

            // Names are the member names, underscores included; for example, 2 gives "Dark_Elf".
            return ((RaceEnum)iId).ToString();
        }
    }
}
