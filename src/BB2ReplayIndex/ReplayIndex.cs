/*
 * Turns replay index XML text into a ReplayIndex whose Matches object holds the parsed MatchRecord
 * and RowMatchRecord lists. CreateFromString renames the accepted root element spellings to
 * ReplayIndex and then hands the text to one shared XmlSerializer.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BB2StatsLib.BB2ReplayIndex
{
    /// <summary>
    /// A ReplayIndexFile is an xml file that describes the matches as they were played
    /// in a tournament.
    /// </summary>
    [Serializable]
    public class ReplayIndex
    {
        public Matches Matches
        {
            get;
            set;
        }

        public ReplayIndex()
        { }

        private static XmlSerializer _serializer = new XmlSerializer(typeof(ReplayIndex));

        public static ReplayIndex CreateFromString(string txt)
        {
            // The serializer only accepts a ReplayIndex root, so the ReplayIndexFile and
            // ReplayIndex.xml roots are renamed first, opening and closing tags alike.
            if (txt.Contains("<ReplayIndexFile"))
                txt = txt.Replace("<ReplayIndexFile", "<ReplayIndex").Replace("</ReplayIndexFile", "</ReplayIndex");
            if (txt.Contains("<ReplayIndex.xml"))
                txt = txt.Replace("<ReplayIndex.xml", "<ReplayIndex").Replace("</ReplayIndex.xml", "</ReplayIndex");
            // DTDs are skipped and no resolver is set, so external references are not loaded.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            // The string is encoded back to UTF-8 bytes for the XmlReader.
            return (ReplayIndex)_serializer
            .Deserialize(XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(txt)), readerSettings));
        }
    }

    [Serializable]
    public class RowMatchRecord
        : MatchRecord
    {
        public RowMatchRecord() : base() { }
    }

    [Serializable]
    public class Matches
    {
        /// <summary>
        /// Each record appears as a repeated MatchRecord element directly under Matches, with no
        /// wrapper element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public System.Collections.Generic.List<MatchRecord> MatchRecord
        {
            get;
            set;
        }
        [System.Xml.Serialization.XmlElement]
        public System.Collections.Generic.List<RowMatchRecord> RowMatchRecord
        {
            get;
            set;
        }
    }
}
