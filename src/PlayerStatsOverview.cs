/*
 * Builds a copy of a player's stats tagged with their team, with per-game, skill and kill details
 * dropped.
 */
using System;
using System.Reflection;

namespace BB2StatsLib
{
    [Serializable]
    public class PlayerStatsOverview : PlayerStats
    {
        public string TeamId { get; set; }
        public string TeamName { get; set; }

        public PlayerStatsOverview()
        {
        }

        public PlayerStatsOverview(PlayerStats org, string aTeamId, string aTeamName)
        {
            // Only public properties known to PlayerStats are copied, so extra values on a
            // subclass of org are lost. Any read-only property would make SetValue throw.
            foreach (PropertyInfo pInfo in typeof(PlayerStats).GetProperties())
            {
                object value = pInfo.GetValue(org, null);
                pInfo.SetValue(this, value, null);
            }

            this.TeamId = aTeamId;
            this.TeamName = aTeamName;

            //Leave details out
            this.Games = null;
            this.Skills = null;
            this.KillList = null;
            this.KilledBy = null;
        }
    }
}
