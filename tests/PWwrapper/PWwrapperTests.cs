using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Bratenix.PWwrapper;
using Xunit;

namespace Tests.PWwrapper
{
    /// <summary>
    /// Two datasources of the client stand-in in a temporary folder: "sso" knows the system user for
    /// single sign-on, "plain" only user and password.
    /// </summary>
    public class PWDatasources : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pwds-" + Guid.NewGuid().ToString("N"));

        public PWDatasources()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("PW_DATASOURCES", Folder);
            Create("sso", Environment.UserName);
            Create("plain", null);
        }

        private void Create(string name, string ssoUser)
        {
            CreateDatabase(Path.Combine(Folder, name + ".db"), "INSERT INTO users(id,name,description,email,password,admin,sso) VALUES(1,'anna','Designer','anna@example.org','secret',1,@p0);" + Drawings, ssoUser ?? "");
        }

        /// <summary>Environment Drawings (title, status from a SQL value list), interfaces Default and Review, folder Root.</summary>
        public const string Drawings = @"
INSERT INTO storages VALUES(1,'Storage');
INSERT INTO tables VALUES(1,'env_drawings');
CREATE TABLE env_drawings(a_attrno INTEGER PRIMARY KEY, title TEXT, status TEXT);
CREATE TABLE statuses(code TEXT, name TEXT);
INSERT INTO statuses VALUES('A','Approved'),('P','Preliminary');
INSERT INTO environments VALUES(1,'Drawings','Drawing documents',1,0,0);
INSERT INTO guis VALUES(1,'Default'),(2,'Review');
INSERT INTO guidefs VALUES(1,1,2,'Title','Document title',1,0),(1,1,3,'Status','Status',1,0);
INSERT INTO attrdefs(env_id,table_id,column_id,field_flags,field_length,valuelist_type,valuelist_source)
  VALUES(1,1,2,2,40,0,NULL),(1,1,3,0,10,1,'SELECT code, name FROM statuses');
INSERT INTO projects(id,name,env_id,storage_id) VALUES(1,'Root',1,1);";

        /// <summary>A datasource file: the stand-in's schema, then the given SQL.</summary>
        public static void CreateDatabase(string file, string sql, params object[] values)
        {
            Sql(file, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(PWSession).Assembly.Location), "pwschema.sql")) + sql, values);
        }

        /// <summary>Runs SQL on a datasource file through the sqlite3 command, the values bound to @p0, @p1, ...; returns what it prints.</summary>
        public static string Sql(string file, string sql, params object[] values)
        {
            var p = Process.Start(new ProcessStartInfo("sqlite3", "\"" + file + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
            for (int i = 0; i < values.Length; i++)
                p.StandardInput.WriteLine($".param set @p{i} \"{values[i].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"");
            p.StandardInput.Write(sql);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return output;
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    public class PWwrapperTests : IClassFixture<PWDatasources>, IDisposable
    {
        private readonly PWDatasources ds;

        public PWwrapperTests(PWDatasources ds)
        {
            this.ds = ds;
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "cancel");
        }

        public void Dispose()
        {
            PWSession.aaApi_LogoutByHandle(PWConnection.aaApi_GetActiveDatasource());
        }

        private static PWSession Login(string name = "plain", string password = "secret")
        {
            return new PWSession(IntPtr.Zero, new DataSourceInfo(name, name), "anna", password, false);
        }

        /// <summary>A new folder under Root with one document holding the given text.</summary>
        private int CreateDocument(string text, out int folder)
        {
            BratenixFolder.CreatePWFolder("F" + Guid.NewGuid().ToString("N").Substring(0, 8), 1, 1, "anna", 1, out folder);
            string file = Path.Combine(ds.Folder, "plan.txt");
            File.WriteAllText(file, text);
            int doc = 0, attr = 0;
            Assert.True(PWDocument.aaApi_CreateDocument(ref doc, folder, 0, 0, 0, 0, 0, 0, file, "plan.txt", "Plan", "Ground floor", "A", false, 0, out string work, ref attr));
            return doc;
        }

        [Fact]
        public void ListsDatasourcesAndLogsInBySingleSignOn()
        {
            Assert.Equal(new[] { "plain", "sso" }, PWConnection.GetDataSourcesViewName());
            using (var session = Login("sso", "wrong"))
            {
                Assert.Equal(TypeOfLogin.SingleSignOn, session.TypOfLogin);
                Assert.Equal("anna", session.User);
                Assert.Equal("sso", session.DatasourceName);
            }
            Assert.True(PWConnection.aaApi_IsConnectionLost());
        }

        [Fact]
        public void LogsInWithUserAndPassword()
        {
            using (var session = Login())
            {
                Assert.Equal(TypeOfLogin.TemporaryPassword, session.TypOfLogin);
            }
        }

        [Fact]
        public void DisposingASessionLogsOutItsOwnDatasourceNotTheActiveOne()
        {
            var plain = Login();
            using (var sso = Login("sso", "wrong"))
            {
                plain.Dispose();
                Assert.Equal("sso", PWConnection.GetActiveDataSourceName());
                Assert.Equal(IntPtr.Zero, PWConnection.aaApi_ActivateDatasourceByHandle(plain.DataSourceHandle));
            }
        }

        [Fact]
        public void WrongPasswordGivesTheClientsErrorText()
        {
            var e = Assert.Throws<Exception>(() => new PWSession(new DataSourceInfo("plain", "plain"), "anna", "wrong", false));
            Assert.Equal("Invalid user name or password", PWMessage.aaApi_GetLastErrorMessage());
            Assert.EndsWith("Error: Invalid user name or password", e.Message);
        }

        [Fact]
        public void LogsInThroughTheDialogAfterAWrongPassword()
        {
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", "anna|secret");
            using (var session = Login("plain", "wrong"))
                Assert.Equal(TypeOfLogin.UserDialog, session.TypOfLogin);
        }

        [Fact]
        public void SelectsADocumentInTheDialog()
        {
            Login();
            int doc = CreateDocument("x", out int folder);
            string path = BratenixFolder.GetProjectNamePath2(folder) + "\\Plan";
            Environment.SetEnvironmentVariable("PW_DIALOG_CHOICE", path);
            Assert.Equal(path, BratenixDialog.SelectSingelFileInProjectWise(IntPtr.Zero, folder, -1, "Open", out int project, out int document));
            Assert.Equal((folder, doc), (project, document));
        }

        [Fact]
        public void CreatesFolderAndDocumentAndDownloadsItsFile()
        {
            Login();
            int doc = CreateDocument("ground floor", out int folder);
            Assert.StartsWith("Root\\F", BratenixFolder.GetProjectNamePath2(folder));
            Assert.Equal(1, PWEnvironment.GetEnvironmentIdByProjectId(folder));

            Assert.True(PWDocument.DownloadDocument(folder, doc, Path.Combine(ds.Folder, "down"), out string file));
            Assert.Equal(Path.Combine(ds.Folder, "down", "plan.txt"), file);
            Assert.Equal("ground floor", File.ReadAllText(file));
        }

        [Fact]
        public void CreatingAnExistingFolderFails()
        {
            Login();
            BratenixFolder.CreatePWFolder("Twice", 1, 1, "anna", 1, out int first);
            Assert.Throws<ApplicationException>(() => BratenixFolder.CreatePWFolder("Twice", 1, 1, "anna", 1, out int second));
        }

        [Fact]
        public void WritesAndReadsDocumentPropertiesAndAttributes()
        {
            Login();
            int doc = CreateDocument("x", out int folder);
            Assert.True(PWAttributes.SetAttributesValues(folder, doc, new SortedList<string, string> { { "title", "Plan" } }, false, out var record));
            Assert.True(PWAttributes.SetAttributesValues(folder, doc, new SortedList<string, string> { { "title", "Plan B" }, { "status", "A" } }, false, out record));

            var d = new BratenixDocument { ID = doc, ProjectID = folder };
            d.GetSystemProperties();
            Assert.Equal("A", d.Version);
            Assert.Equal("plan.txt", d.DmsFilePath);
            Assert.Equal("anna", d.GetSystemProperty("DOC_PROP_FILE_UPDATER_NAME"));
            Assert.Matches("^pw://plain/Documents/D\\{[0-9a-f-]{36}\\}$", d.URN);
            Assert.DoesNotContain(Guid.Empty.ToString(), d.URN);
            Assert.True(d.GetEnvironmentAttributes());
            Assert.Equal("Drawings", d.Environment);
            Assert.Equal(new[] { "title=Title=Plan B", "status=Status=A" }, d.Attributes.Select(a => $"{a.Name}={a.Description}={a.Value}"));
        }

        [Fact]
        public void MissingDocumentResolvesNoDocumentVariable()
        {
            Login();
            CreateDocument("x", out int folder);
            Assert.False(BratenixDocument.GetDocumentInfos(folder, 999999, "$DOCUMENT$", out string value));
            Assert.Equal("", value);
        }

        [Fact]
        public void MissingFolderResolvesNoVaultVariable()
        {
            Login();
            Assert.False(BratenixVault.GetVaultInfos(999999, "$VAULT.TYPE$", out string value));
            Assert.Equal("", value);
        }

        [Fact]
        public void EnvironmentTableNameComesFromTheEnvironmentsTable()
        {
            PWDatasources.Sql(Path.Combine(ds.Folder, "plain.db"), "INSERT OR IGNORE INTO environments VALUES(2,'Sheets','Sheet documents',1,0,0);");
            Login();
            Assert.True(BratenixEnvironment.GetEnvironmentInfos(2, "$ENV.TABLENAME$", out string value));
            Assert.Equal("env_drawings", value);
        }

        [Fact]
        public void ReadsAttributeDefinitionsWithTheirSqlValueList()
        {
            Login();
            var attributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(1, -1, 1);
            var title = attributes.Single(a => a.FieldName == "title");
            var status = attributes.Single(a => a.FieldName == "status");
            Assert.True(title.Required);
            Assert.Equal(40, title.PWValueList.FieldLength);
            Assert.Equal("Title", title.Label);
            Assert.Equal(PWAttributes.PWValueListType.SQLSelect, status.ValueListType);
            Assert.Equal(new[] { "A=Approved", "P=Preliminary" }, status.PWValueList.PrerequisiteValueList.Select(v => $"{v.Key}={v.Value}"));
        }

        [Fact]
        public void ReadsAFixedValueListWithoutSql()
        {
            PWDatasources.Sql(Path.Combine(ds.Folder, "plain.db"), "INSERT OR IGNORE INTO valuelists VALUES(1,1,9,1,'GF','Ground floor'),(1,1,9,2,'UF','Upper floor');");
            Login();
            Assert.Equal(new[] { "GF=Ground floor", "UF=Upper floor" }, BratenixValueList.GetValueList(PWAttributes.PWValueListType.FixedList, 1, 1, 9, -1, null).Select(v => $"{v.Key}={v.Value}"));
        }

        [Fact]
        public void ValueListNamingAnotherAttributeGivesThatAttributesList()
        {
            Login();
            var environment = new AttributesOnEnvironment { EnvironmentID = 1, Attributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(1, -1, 1) };
            var attribute = new BratenixAttribute { FieldName = "title", ValueListType = PWAttributes.PWValueListType.SQLSelect, PWValueList = new ValueList { ValueListSource = "SELECT name, code FROM statuses WHERE code='$EDIT#status$'" } };
            Assert.Equal(new[] { "A=Approved", "P=Preliminary" }, BratenixDocument.GetAttributeValueList(environment, 1, 1, 1, 2, ref attribute).Select(v => $"{v.Key}={v.Value}"));
        }
    }
}
