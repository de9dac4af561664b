/*
 * Checks the library's building blocks on their own: id-to-name lookups, file-path cleaning, the
 * exporter's formats, zipping a replay and unzipping it again, and loading a replay index. Each
 * test builds its own input inline or in a fresh temporary folder, so no test depends on another.
 */
using System.Xml.Linq;
using BB2StatsLib;
using BB2StatsLib.BB2ReplayIndex;
using BB2StatsLib.Helpers;
using Xunit;

namespace BB2StatsLib.Tests
{
    public class BuildTests
    {
        [Fact]
        public void NamesComeFromTheIdsOrAreUnknown()
        {
            // Ids without a name fall back to "Unknown_" plus the id; for example, race 24 gives
            // "Unknown_24". Skill takes its id as a string.
            Assert.Equal("Orc", Race.CreateFromID(16));
            Assert.Equal("Unknown_24", Race.CreateFromID(24));
            Assert.Equal("MightyBlow", Skill.CreateFromID("22"));
            Assert.Equal("Unknown_30", Skill.CreateFromID("30"));
            Assert.Equal("Black_Orc_Blocker", PlayerType.CreateFromID(24));
            Assert.Equal("Unknown_999", PlayerType.CreateFromID(999));
        }

        [Fact]
        public void FilePathsAreSaneAndSafe()
        {
            // CreateSanePath removes the space and the dot, so "a b.c" becomes "abc".
            // CreateSafePath encodes its input, and the expected outputs fix the exact form: 2
            // characters give 4, and 6 give 10.
            Assert.Equal("abc", SaneFilePath.CreateSanePath("a b.c"));
            Assert.Equal("MFRA", SaneFilePath.CreateSafePath("ab"));
            Assert.Equal("MFRGGZDFMY", SaneFilePath.CreateSafePath("abcdef"));
        }

        [Fact]
        public void ExporterWritesJsonAndXmlAndRefusesOtherFormats()
        {
            var list = new TopList() { TopListName = "Top 10 Scorers", ScoreName = "Touchdowns" };
            list.AddPlayer("Home Team", "5001", "Hopper", "Goblin", 1, 2);

            string json = Exporter.Export(list, "json");
            Assert.Contains("\"TopListName\":\"Top 10 Scorers\"", json);
            // A leading byte-order mark character is removed so that only the XML markup reaches
            // the parser.
            var xml = XDocument.Parse(Exporter.Export(list, "xml").TrimStart('\uFEFF'));
            Assert.Equal("Hopper", xml.Descendants("PlayerName").Single().Value);
            // An unknown format returns the text "ERROR" instead of throwing.
            Assert.Equal("ERROR", Exporter.Export(list, "csv"));
        }

        [Fact]
        public void ZippedFolderUnzipsBackToTheFile()
        {
            // A Guid makes the folder unique, so repeated or parallel runs don't collide. The
            // archive is written next to the folder.
            string dir = Path.Combine(Path.GetTempPath(), "bb2test-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "replay"), "<Replay />");
            string zip = dir + ".bbrz";

            // UnzipReplay returns the path of the extracted file, which keeps the name it had in
            // the zipped folder.
            Zipper.ZipPath(dir, zip);
            string file = Zipper.UnzipReplay(zip);

            Assert.Equal("replay", Path.GetFileName(file));
            Assert.Equal("<Replay />", File.ReadAllText(file));

            // Another archive of the same name leaves only its own file in the shared folder.
            string second = Path.Combine(dir, "second");
            Directory.CreateDirectory(second);
            File.WriteAllText(Path.Combine(second, "replay2"), "<Replay />");
            Zipper.ZipPath(second, Path.Combine(dir, Path.GetFileName(zip)));
            file = Zipper.UnzipReplay(Path.Combine(dir, Path.GetFileName(zip)));

            Assert.Equal("replay2", Path.GetFileName(file));
            // The file count includes every subfolder, so anything left over from the first
            // extraction would fail this check.
            Assert.Single(Directory.GetFiles(Path.GetDirectoryName(file), "*", SearchOption.AllDirectories));
        }

        /// <summary>
        /// The same index content must load under each of the three root element names.
        /// </summary>
        [Theory]
        [InlineData("ReplayIndex")]
        [InlineData("ReplayIndexFile")]
        [InlineData("ReplayIndex.xml")]
        public void ReplayIndexLoadsUnderEachRootName(string root)
        {
            // MatchRecord and RowMatchRecord entries go into separate lists. Finished stays as raw
            // text; its form matches neither format that Times.Parse accepts.
            var index = ReplayIndex.CreateFromString(
                "<" + root + "><Matches>" +
                "<MatchRecord><Finished>2024-03-01 20:15:30.000000</Finished><HomeScore>2</HomeScore><AwayScore>1</AwayScore></MatchRecord>" +
                "<RowMatchRecord><Finished>2024-03-02 10:00:00.000000</Finished><AwayScore>3</AwayScore></RowMatchRecord>" +
                "</Matches></" + root + ">");

            var record = Assert.Single(index.Matches.MatchRecord);
            Assert.Equal(2, record.HomeScore);
            Assert.Equal(1, record.AwayScore);
            var row = Assert.Single(index.Matches.RowMatchRecord);
            Assert.Equal("2024-03-02 10:00:00.000000", row.Finished);
            Assert.Equal(3, row.AwayScore);
        }
    }
}
