/*
 * Plain serializable data holders with settings values for the stats grabber and a dated news
 * entry. They carry no logic. The NewsMessage property on ServerSettings is a plain string, not
 * the NewsMessage class below it.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

namespace BB2StatsGrabber
{
    [Serializable]
    public class ServerSettings
    {
        public bool InMaintenance { get; set; }
        public string MaintenanceMessage { get; set; }
        public string NewsMessage { get; set; }
        public string MinimumClientVersionRequired { get; set; }
        public string AvailableClientVersion { get; set; }
        public string NewClientInfo { get; set; }
        public string ClientDownloadURL { get; set; }
        public string ServerVersion { get; set; }
        public string CommandURL { get; set; }
        public string ViewURL { get; set; }
        public string DataURL { get; set; }
        /// <summary>
        /// A list property, so it is null until something assigns it; readers must allow for that.
        /// </summary>
        public List<string> LeagueBlackList { get; set; }
    }

    [Serializable]
    public class NewsMessage
    {
        public string Date { get; set; }
        public string Message { get; set; }
    }
}
