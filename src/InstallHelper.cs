/*
 * Runs as a setup installer: after the base install, it takes the path the installer user typed
 * (PathValue) and writes it into the installed program's config file. It builds the config path
 * from the assemblypath parameter, walks configuration, then appSettings, then the entry whose key
 * is FilePath, replaces that entry's value attribute and saves the file; if any level is missing,
 * the file is left unchanged.
 */
using System;
using System.Configuration.Install;
using System.Xml;

namespace ExampleFormForTestSetup
{
    // 安裝輔助類
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class InstallHelper : System.Configuration.Install.Installer
    {
        // 建構子
        public InstallHelper()
        {
        }
        // 安裝方法
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base install runs first; if it throws, the config edit never happens.
            base.Install(stateSaver);
            try
            {
                // 取得路徑
                string sInputText = Context.Parameters["PathValue"];
                // 取得Target的路徑
                string sAssemblypath = Context.Parameters["assemblypath"];
                // 組合路徑產生exe.config
                string sConfigFilePath = sAssemblypath + ".config";
                // 找檔 ExampleFormForTestSetup.exe.config
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                xDoc.XmlResolver = null;
                // The config path is the target path plus ".config", e.g. "C:\App\Tool.exe" gives
                // "C:\App\Tool.exe.config".
                xDoc.Load(sConfigFilePath);
                // 取得configuration node
                System.Xml.XmlNode ConfigurationNode = null;
                // Enumerating the document visits only its top-level nodes; with no break, the
                // last node named configuration wins.
                foreach (System.Xml.XmlNode node in xDoc)
                {
                    if (node.Name == "configuration")
                    {
                        ConfigurationNode = node;
                    }
                }
                // 如果有找到configuration node
                if (ConfigurationNode != null)
                {
                    // 取得configuration node 底下的appSettings node
                    System.Xml.XmlNode AppSettingsNode = null;
                    foreach (System.Xml.XmlNode node in ConfigurationNode.ChildNodes)
                    {
                        if (node.Name == "appSettings")
                        {
                            AppSettingsNode = node;
                        }
                    }
                    // 如果有找到appSettings node
                    if (AppSettingsNode != null)
                    {
                        // 取得add底下各個屬性
                        System.Xml.XmlNode xDicFilePath = null;
                        foreach (System.Xml.XmlNode Node in AppSettingsNode.ChildNodes)
                        {
                            // Attributes is checked for null first because text and comment nodes
                            // have none; the key match is case-sensitive.
                            if (Node.Attributes != null && Node.Attributes["key"] != null && Node.Attributes["key"].Value == "FilePath")
                            {
                                xDicFilePath = Node;
                            }
                        }
                        // 如果有找到總路徑節點
                        if (xDicFilePath != null)
                        {
                            // 取得value值
                            System.Xml.XmlAttribute attDicFilePath = xDicFilePath.Attributes["value"];
                            // 以安裝人員輸入總路徑
                            attDicFilePath.Value = sInputText;
                            // 存檔
                            xDoc.Save(sConfigFilePath);
                        }
                    }
                }
            }
            catch (System.FormatException ex)
            {
                // 錯誤處理
                ex.Message.ToString();
            }
        }
    }
}
