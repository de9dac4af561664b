/*
 * Maps skill identifiers given as text to names through an enum, with a tagged placeholder for
 * numbers the enum lacks.
 */
using System;

namespace BB2StatsLib
{
    public enum SkillEnum
    {
        Block = 1,
        Catch,
        Dauntless,
        DirtyPlayer,
        Fend,
        Frenzy,
        Kick,
        Pass,
        SureHands,
        DodgeSkill,
        Guard,
        Sprint,
        SureFeet,
        SideStep,
        Dump_Off,
        Juggernaut,
        Kick_Off_Return,
        Pass_Block,
        Safe_Throw,
        Wrestle,
        Tackle,
        MightyBlow,
        /// <summary>
        /// Values 0 and 23 to 49 are undefined and come back as "Unknown_" plus the number.
        /// </summary>
        Sprint_Attribute = 50,
        Pass_Attribute,
        Catch_Attribute,
        Kodge_Attribute,
        Block_Attribute,
        Strength_Attribute,
        Agility_Attribute
    }

    public class Skill
    {
        public static string CreateFromID(string id)
        {
            // int.Parse throws on null or non-numeric text such as "abc" instead of giving a
            // placeholder, while " 7" with spaces still parses.
            int i = int.Parse(id);
            if (!Enum.IsDefined(typeof(SkillEnum), i))
            {
                return "Unknown_" + i;
            }

            return ((SkillEnum)i).ToString();
        }
    }
}
