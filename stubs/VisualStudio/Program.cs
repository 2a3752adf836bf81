// A stand-in for Visual Studio: it reads AndroidDotNET.AddIn beside it, loads the add-in that the
// file names, connects it to a stand-in IDE as at its first start, then runs each command named
// on the command line, in order, as a click on its menu item does.
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using EnvDTE;
using Extensibility;

namespace VisualStudio
{
    static class Program
    {
        [STAThread]
        static void Main(String[] CommandNames)
        {
            String Folder = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument AddInFile = new XmlDocument();
            AddInFile.Load(Path.Combine(Folder, "AndroidDotNET.AddIn"));
            String ClassName = AddInFile.GetElementsByTagName("FullClassName")[0].InnerText;
            Assembly AddInAssembly = Assembly.LoadFrom(Path.Combine(Folder, AddInFile.GetElementsByTagName("Assembly")[0].InnerText));
            IDTExtensibility2 AddIn = (IDTExtensibility2)AddInAssembly.CreateInstance(ClassName);

            IdeStandIn Ide = new IdeStandIn();
            Array Custom = new object[0];
            AddIn.OnConnection(Ide.GetTransparentProxy(), ext_ConnectMode.ext_cm_UISetup,
                new IdeStandIn(typeof(EnvDTE.AddIn), "AddIn", Ide.Calls).GetTransparentProxy(), ref Custom);
            foreach (String Name in CommandNames)
            {
                String CmdName = ClassName + "." + Name;
                vsCommandStatus Status = vsCommandStatus.vsCommandStatusUnsupported;
                object Text = null, In = null, Out = null;
                bool Handled = false;
                ((IDTCommandTarget)AddIn).QueryStatus(CmdName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref Status, ref Text);
                if ((Status & vsCommandStatus.vsCommandStatusEnabled) != 0)
                    ((IDTCommandTarget)AddIn).Exec(CmdName, vsCommandExecOption.vsCommandExecOptionDoDefault, ref In, ref Out, ref Handled);
                Console.WriteLine(CmdName + (Handled ? ": handled" : ": not handled"));
            }
        }
    }
}
