using System;
using System.Globalization;
using System.IO;
using Bratenix.NamingConvention.Api;
using Microsoft.Win32;
using Xunit;

namespace Tests.NamingConvention
{
    public class NamingConventionTests
    {
        // Drawings of type "Ritning": discipline from a list, "-", a three-digit serial, "-", a free title.
        public const string ConfigXml =
            "<Config><Lists><List><Id>L1</Id><Name>Disciplines</Name><ListItems>" +
            "<ListItem><Value>E</Value><Description>Electrical</Description><Position>1</Position></ListItem>" +
            "<ListItem><Value>A</Value><Description>Architecture</Description><Position>2</Position></ListItem>" +
            "</ListItems></List></Lists><NameParts>" +
            "<NamePart><Id>NP1</Id><Name>Discipline</Name><Type>npList</Type><Length>1</Length><NamePartLists><NamePartList><ListId>L1</ListId></NamePartList></NamePartLists></NamePart>" +
            "<NamePart><Id>NP2</Id><Name>Dash</Name><Type>npPredefined</Type><Length>1</Length><Predefined>-</Predefined></NamePart>" +
            "<NamePart><Id>NP3</Id><Name>Serial</Name><Type>npSequence</Type><Length>3</Length><SequenceStart>001</SequenceStart><SequenceStop>999</SequenceStop></NamePart>" +
            "<NamePart><Id>NP4</Id><Name>Title</Name><Type>npFree</Type><Length>0</Length></NamePart>" +
            "</NameParts><NamingConventions><NamingConvention><Id>NC1</Id><Name>Drawings</Name><DocumentType>Ritning</DocumentType>" +
            "<FileLookupType>flLastAvailable</FileLookupType><Mandatory>True</Mandatory><NamingConventionNameParts>" +
            "<NamingConventionNamePart><Id>1</Id><NamePartId>NP1</NamePartId><Position>1</Position></NamingConventionNamePart>" +
            "<NamingConventionNamePart><Id>2</Id><NamePartId>NP2</NamePartId><Position>2</Position></NamingConventionNamePart>" +
            "<NamingConventionNamePart><Id>3</Id><NamePartId>NP3</NamePartId><Position>3</Position></NamingConventionNamePart>" +
            "<NamingConventionNamePart><Id>4</Id><NamePartId>NP2</NamePartId><Position>4</Position></NamingConventionNamePart>" +
            "<NamingConventionNamePart><Id>5</Id><NamePartId>NP4</NamePartId><Position>5</Position></NamingConventionNamePart>" +
            "</NamingConventionNameParts></NamingConvention></NamingConventions></Config>";

        static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "nc-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        static CNcConfig Load()
        {
            var file = NewFolder() + "config.xml";
            File.WriteAllText(file, ConfigXml);
            var config = new CNcConfig();
            string xml = "", message = "";
            Assert.True(config.LoadFromFile(file, false, true, ref xml, ref message), message);
            return config;
        }

        [Fact]
        public void SplitsAFileNameIntoItsNameParts()
        {
            var parts = Load().ConfigNamingConventions.GetDocumentNameParts("E-012-Some title.pdf", "Ritning");

            string value = "", description = "", message = "";
            parts.GetNamePartValue("NP1", ref value, ref description);
            Assert.Equal(("E", "Electrical"), (value, description));
            parts.GetNamePartValue("NP3", ref value, ref description);
            Assert.Equal("012", value);
            parts.GetNamePartValue("NP4", ref value, ref description);
            Assert.Equal("Some title", value);
            Assert.True(parts.AreNamePartsWithValuesCompliant(false, ref message), message);
        }

        [Fact]
        public void ANameOutsideTheListIsNotCompliant()
        {
            var parts = Load().ConfigNamingConventions.GetDocumentNameParts("X-012-Some title.pdf", "Ritning");
            string message = "";
            Assert.False(parts.AreNamePartsWithValuesCompliant(true, ref message));
            Assert.Equal("", parts.FindNamePartFromId("NP1").ActiveValue);
        }

        [Theory]
        [InlineData(NcFileLookupType.flLastAvailable, "E-006-Some title")]
        [InlineData(NcFileLookupType.flFirstAvailable, "E-003-Some title")]
        public void NextSerialNumberInAFolder(NcFileLookupType lookup, string expected)
        {
            var dir = NewFolder();
            foreach (var n in new[] { "001", "002", "005" })
                File.WriteAllText(dir + "E-" + n + "-Some title.pdf", "");
            var config = Load();
            config.ConfigNamingConventions.FindByDocumentType("Ritning").FileLookupType = lookup;
            var parts = config.ConfigNamingConventions.GetDocumentNameParts("E-012-Some title.pdf", "Ritning");
            parts.FindNamePartFromId("NP3").ActiveValue = "";

            string message = "";
            Assert.True(parts.SetNextValueToLastSequence(dir, ".pdf", ref message), message);
            Assert.Equal(expected, parts.GetActiveName());
        }

        [Fact]
        public void NextSerialNumberWhenTheSerialLeadsTheName()
        {
            var dir = NewFolder();
            foreach (var n in new[] { "001", "005" })
                File.WriteAllText(dir + n + "-Some title.pdf", "");
            var config = new CNcConfig();
            string message = "";
            // The convention without its leading "E-": serial, "-", title.
            var xml = ConfigXml.Replace("<NamingConventionNamePart><Id>1</Id><NamePartId>NP1</NamePartId><Position>1</Position></NamingConventionNamePart>", "")
                .Replace("<NamingConventionNamePart><Id>2</Id><NamePartId>NP2</NamePartId><Position>2</Position></NamingConventionNamePart>", "");
            Assert.True(config.LoadFromString(xml, false, true, ref message), message);
            var parts = config.ConfigNamingConventions.GetDocumentNameParts("012-Some title.pdf", "Ritning");
            parts.FindNamePartFromId("NP3").ActiveValue = "";

            Assert.True(parts.SetNextValueToLastSequence(dir, ".pdf", ref message), message);
            Assert.Equal("006-Some title", parts.GetActiveName());
        }

        [Fact]
        public void ADeletedItemOfANewListIsNotSaved()
        {
            var config = Load();
            var list = config.ConfigLists.Add("Phases");
            list.Add("1", "Draft");
            string xml = ConfigXml, message = "";
            Assert.True(list.Add("2", "Final").Delete(ref message), message);
            Assert.True(config.SaveToString(ref xml, ref message), message);

            var again = new CNcConfig();
            Assert.True(again.LoadFromString(xml, false, true, ref message), message);
            Assert.Null(again.ConfigLists.FindByName("Phases").FindByValue("2"));
        }

        [Fact]
        public void ListEditsReachTheFileWhenANamePartCannotBeSaved()
        {
            var file = NewFolder() + "config.xml";
            File.WriteAllText(file, ConfigXml);
            var config = new CNcConfig();
            string xml = "", message = "";
            Assert.True(config.LoadFromFile(file, false, true, ref xml, ref message), message);
            config.ConfigLists.FindByName("Disciplines").Add("M", "Mechanical");
            config.ConfigNameParts.Add("").NamePartType = NcNamePartType.npFree;
            Assert.False(config.SaveToFile(file, ref xml, ref message));

            var again = new CNcConfig();
            Assert.True(again.LoadFromString(File.ReadAllText(file), false, true, ref message), message);
            Assert.NotNull(again.ConfigLists.FindByName("Disciplines").FindByValue("M"));
        }

        [Fact]
        public void SavedEditsLoadAgain()
        {
            var config = Load();
            config.ConfigLists.FindByName("Disciplines").Add("M", "Mechanical");
            string xml = ConfigXml, message = "";
            Assert.True(config.SaveToString(ref xml, ref message), message);

            var again = new CNcConfig();
            Assert.True(again.LoadFromString(xml, false, true, ref message), message);
            Assert.Equal("Mechanical", again.ConfigLists.FindByName("Disciplines").FindByValue("M").Description);
        }

        [Fact]
        public void AValueSetBackKeepsTheItemsOtherEdits()
        {
            var config = Load();
            var list = config.ConfigLists.FindByName("Disciplines");
            list.Add("M", "Mechanical").Value = "M";
            var item = list.FindByValue("E");
            item.Description = "Electric";
            item.Value = "E";
            string xml = ConfigXml, message = "";
            Assert.True(config.SaveToString(ref xml, ref message), message);

            var again = new CNcConfig();
            Assert.True(again.LoadFromString(xml, false, true, ref message), message);
            Assert.NotNull(again.ConfigLists.FindByName("Disciplines").FindByValue("M"));
            Assert.Equal("Electric", again.ConfigLists.FindByName("Disciplines").FindByValue("E").Description);
        }

        [Fact]
        public void TheListDependingOnAParentListIsFound()
        {
            var config = new CNcConfig();
            string message = "";
            var xml = ConfigXml.Replace("</Lists>", "<List><Id>L2</Id><Name>Systems</Name><ListItems><ListItem><Value>K</Value><Description>Cables</Description><Position>1</Position></ListItem></ListItems></List></Lists>")
                .Replace("<ListId>L1</ListId></NamePartList>", "<ListId>L1</ListId></NamePartList><NamePartList><ListId>L2</ListId><ParentListId>L1</ParentListId><ParentListItemValue>E</ParentListItemValue></NamePartList>");
            Assert.True(config.LoadFromString(xml, false, true, ref message), message);

            var found = config.ConfigNameParts.FindById("NP1").Items.FindListHasThisParent(config.ConfigLists.FindByName("Disciplines"));
            Assert.Same(config.ConfigLists.FindByName("Systems"), found);
        }

        [Theory]
        [InlineData("009", "010")]
        [InlineData("A9", "B0")]
        [InlineData("999", "AAA")]
        public void SerialGeneratorSteps(string value, string next)
        {
            var generator = new CNcSnGenerator();
            string message = "";
            Assert.True(generator.SetValue(value, ref message), message);
            Assert.Equal(next, generator.Incr(ref message));
        }

        [Fact]
        public void LanguageComesFromTheInstalledProgramsLocale()
        {
            const string program = @"Software\Bratenix\Chaos Desktop", locales = @"Software\Embarcadero\Locales";
            string set = (string)Registry.LocalMachine.OpenSubKey(program)?.GetValue("Exepath"), exe = set ?? "/opt/chaosdesktop/ChaosDesktop.exe";
            string createdProgram = RegistryPutBack.FirstMissingKey(Registry.LocalMachine, program), createdLocales = RegistryPutBack.FirstMissingKey(Registry.CurrentUser, locales);
            var culture = CultureInfo.CurrentUICulture;
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + program, "Exepath", exe);
            try
            {
                Registry.SetValue(@"HKEY_CURRENT_USER\" + locales, exe, "SVE");
                new CNcConfig();
                Assert.Equal("sv-SE", CultureInfo.CurrentUICulture.Name);

                Registry.SetValue(@"HKEY_CURRENT_USER\" + locales, exe, "ENU");
                new CNcConfig();
                Assert.Equal(CultureInfo.InvariantCulture, CultureInfo.CurrentUICulture);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
                RegistryPutBack.Remove(Registry.CurrentUser, locales, createdLocales, exe);
                if (set == null) RegistryPutBack.Remove(Registry.LocalMachine, program, createdProgram, "Exepath");
            }
        }
    }
}
