/*
 * Checks InstallHelper.Install by writing a .config beside an assembly path in a fresh temporary
 * folder, passing the typed path as PathValue and that assembly path through InstallContext
 * parameters, then reading the file back. The tests cover a config with a FilePath entry, one
 * without it, and no config.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using Xunit;

namespace ExampleFormForTestSetup.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own empty folder and no
    /// .config exists until that test writes one.
    /// </summary>
    public class InstallHelperTests
    {
        // 暫存資料夾內的 ExampleFormForTestSetup.dll 路徑, .config 由各測試寫入
        private readonly string sAssemblypath = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "ExampleFormForTestSetup.dll");

        // 以安裝人員輸入的路徑執行 Install
        private void Install(string sInputText)
        {
            InstallHelper helper = new InstallHelper { Context = new InstallContext() };
            helper.Context.Parameters["PathValue"] = sInputText;
            helper.Context.Parameters["assemblypath"] = sAssemblypath;
            helper.Install(new Hashtable());
        }

        [Fact]
        public void Install_WritesPathValueIntoFilePath()
        {
            // The comments and the unrelated Other key check that only FilePath's value changes.
            File.WriteAllText(sAssemblypath + ".config", "<configuration><!-- c --><appSettings><!-- c --><add key=\"Other\" value=\"keep\" /><add key=\"FilePath\" value=\"\" /></appSettings></configuration>");
            Install(@"D:\My Data\Dic");
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(sAssemblypath + ".config");
            Assert.Equal(@"D:\My Data\Dic", xDoc.SelectSingleNode("/configuration/appSettings/add[@key='FilePath']/@value").Value);
            Assert.Equal("keep", xDoc.SelectSingleNode("/configuration/appSettings/add[@key='Other']/@value").Value);
        }

        [Fact]
        public void Install_WithoutFilePathEntry_SavesNothing()
        {
            string sConfig = "<configuration><appSettings><add key=\"Other\" value=\"keep\"/></appSettings></configuration>";
            File.WriteAllText(sAssemblypath + ".config", sConfig);
            Install("/srv/data");
            // An exact text comparison shows that the file was not rewritten.
            Assert.Equal(sConfig, File.ReadAllText(sAssemblypath + ".config"));
        }

        [Fact]
        public void Install_WithoutConfig_Throws()
        {
            // This test writes no config into its fresh folder.
            Assert.Throws<FileNotFoundException>(() => Install("/srv/data"));
        }
    }
}
