/*
 * Holds a dated list of league overviews for serialization, starting with an empty list.
 */
using System;
using System.Collections.Generic;

namespace BB2StatsLib
{
    [Serializable]
    public class LeagueList
    {
        public string Date { get; set; }
        public List<LeagueOverview> Leagues { get; set; }

        public LeagueList()
        {
            this.Leagues = new List<LeagueOverview>();
            // Until set, Date reads "0001-01-01".
            this.Date = DateTime.MinValue.ToString("yyyy-MM-dd");
        }
    }
}
