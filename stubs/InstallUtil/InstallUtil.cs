// Stand-in for InstallUtil.exe, which this machine does not have: Mono's installutil passes no
// /Key=Value options to installers and sets no assemblypath. This host does that part and no more.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

namespace InstallUtil
{
    public class Program
    {
        // 用法: InstallUtil /PathValue=<dir> <assembly>
        public static int Main(string[] args)
        {
            InstallContext context = new InstallContext();
            string sAssemblypath = null;
            foreach (string sArg in args)
            {
                // An option is /Key=Value or -Key=Value; anything else, such as /srv/App.dll, is the assembly.
                int iEqual = sArg.IndexOf('=');
                if ((sArg.StartsWith("/") || sArg.StartsWith("-")) && iEqual > 1 && sArg.IndexOf('/', 1, iEqual - 1) < 0)
                {
                    context.Parameters[sArg.Substring(1, iEqual - 1)] = sArg.Substring(iEqual + 1);
                }
                else
                {
                    sAssemblypath = Path.GetFullPath(sArg);
                }
            }
            context.Parameters["assemblypath"] = sAssemblypath;
            try
            {
                foreach (Type type in Assembly.LoadFrom(sAssemblypath).GetExportedTypes())
                {
                    RunInstallerAttribute attr = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                    if (typeof(Installer).IsAssignableFrom(type) && attr != null && attr.RunInstaller)
                    {
                        Installer installer = (Installer)Activator.CreateInstance(type);
                        installer.Context = context;
                        installer.Install(new Hashtable());
                    }
                }
            }
            catch (Exception ex)
            {
                // 錯誤處理
                Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
            return 0;
        }
    }
}
