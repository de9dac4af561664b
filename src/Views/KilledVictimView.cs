/*
 * Records one killed player together with the game, team, time and cause of the kill. The
 * comparison, equality and hashing members all work on the same "game,player,cause" text from
 * ToString, so two views count as equal when those three values match.
 */
using System;
using System.Collections.Generic;

namespace BB2StatsLib.Views
{
    [Serializable]
    public class KilledVictimView
        : IComparable, System.Collections.IEqualityComparer, IEquatable<KilledVictimView>
    {
        public int KillPlayerId { get; set; }
        public int KillTeamId { get; set; }
        public string KillTime { get; set; }
        public string KillTeamName { get; set; }
        public string KillGameId { get; set; }
        public string KillPlayerName { get; set; }
        public int KillCausedBy { get; set; }
        public KilledVictimView()
        {

        }

        public KilledVictimView(int pid, string pname, int teamId, string sTeam, string gid, Replay.ReplayItemType aCause, string aKillTime)
        {
            this.KillTime = aKillTime;
            this.KillTeamId = teamId;
            // The cause is stored as the integer value of the ReplayItemType enum.
            this.KillCausedBy = (int)aCause;
            this.KillPlayerId = pid;
            this.KillPlayerName = pname;
            this.KillGameId = gid;
            this.KillTeamName = sTeam;
        }

        /// <summary>
        /// Both keys are compared as strings. For game "g1", player 7 and cause 3 the key is
        /// "g1,7,3". obj must be a KilledVictimView.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ToString().CompareTo((obj as KilledVictimView).ToString());
        }

        public override string ToString()
        {
            return KillGameId + "," + KillPlayerId + "," + KillCausedBy;
        }

        public bool Equals(object x, object y)
        {
            return (x as KilledVictimView).CompareTo(y) == 0;
        }

        public int GetHashCode(object obj)
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// The view is equal to other when their game, player and cause keys match.
        /// </summary>
        public bool Equals(KilledVictimView other)
        {
            return other.CompareTo(this) == 0;
        }
    }
}
