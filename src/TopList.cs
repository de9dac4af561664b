using System;
using System.Collections.Generic;

namespace BB2StatsLib
{
    /// <summary>
    /// One TopX list of a league: its name, the name of its score and the ranked items
    /// </summary>
    [Serializable]
    public class TopList
    {
        public string TopListName { get; set; }
        public string ScoreName { get; set; }
        public List<TopListItem> Items { get; set; }

        public TopList()
        {
            this.Items = new List<TopListItem>();
        }

        /// <summary>
        /// Appends an entry; callers add them best first, so Num is the rank from 1.
        /// </summary>
        public void AddPlayer(string teamName, string teamId, string playerName, string playerType, int playerId, double score)
        {
            this.Items.Add(new TopListItem()
            {
                Num = this.Items.Count + 1,
                TeamName = teamName,
                TeamId = teamId,
                PlayerName = playerName,
                PlayerType = playerType,
                PlayerId = playerId,
                Score = score
            });
        }
    }
}
