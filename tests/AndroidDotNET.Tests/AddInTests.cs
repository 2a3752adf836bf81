using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using EnvDTE;
using Extensibility;
using VisualStudio;
using Xunit;
using Process = System.Diagnostics.Process;
using Thread = System.Threading.Thread;

// The tests share the process's PATH and the dialogs' display
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AndroidDotNET.Tests
{
    // The add-in as Visual Studio starts it: Connect, connected at the first start to the stand-in IDE
    public class AddInTests : IDisposable
    {
        readonly IdeStandIn m_Ide = new IdeStandIn();
        readonly Connect m_Connect = new Connect();
        readonly String m_Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public AddInTests()
        {
            Array Custom = new object[0];
            m_Connect.OnConnection(m_Ide.GetTransparentProxy(), ext_ConnectMode.ext_cm_UISetup,
                new IdeStandIn(typeof(AddIn), "AddIn", m_Ide.Calls).GetTransparentProxy(), ref Custom);
            Directory.CreateDirectory(m_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        bool Exec(String Name)
        {
            object In = null, Out = null;
            bool Handled = false;
            m_Connect.Exec("AndroidDotNET.Connect." + Name, vsCommandExecOption.vsCommandExecOptionDoDefault, ref In, ref Out, ref Handled);
            return Handled;
        }

        // Runs a command and answers the dialog that it shows, as a user would
        bool ExecAnswered(String Name, Action<Form> Answer)
        {
            System.Windows.Forms.Timer Tick = new System.Windows.Forms.Timer();
            Tick.Interval = 100;
            Tick.Tick += delegate
            {
                Form Dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                if (Dialog == null)
                    return;
                Tick.Stop();
                Answer(Dialog);
            };
            Tick.Start();
            return Exec(Name);
        }

        String CreateFile(String Name)
        {
            String Path = System.IO.Path.Combine(m_Folder, Name);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
            File.WriteAllText(Path, "");
            return Path;
        }

        [Fact]
        public void SetupRegistersTheSixCommandsInTheToolsMenuAndOnlyThoseRun()
        {
            String[] Names = { "OpenProject", "OpenFolder", "Compile", "Debug", "Settings", "About" };
            Assert.Equal(Names.Select(n => "Commands.AddNamedCommand2(AddIn, " + n + ", " + n + ", " + n + ", True, 59, System.Object[], 3, 3, vsCommandControlTypeButton)"),
                m_Ide.Calls.Where(c => c.StartsWith("Commands.")));
            Assert.Equal(6, m_Ide.Calls.Count(c => c == "Command.AddControl(CommandBar, 1)"));
            Assert.Contains("CommandBarControls.Item(Tools)", m_Ide.Calls);

            String[] Others = { "AndroidDotNET.Connect.Build", "Other.Compile" };
            foreach (String CmdName in Names.Select(n => "AndroidDotNET.Connect." + n).Concat(Others))
            {
                vsCommandStatus Status = vsCommandStatus.vsCommandStatusUnsupported;
                object Text = null;
                m_Connect.QueryStatus(CmdName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref Status, ref Text);
                Assert.Equal(Others.Contains(CmdName) ? vsCommandStatus.vsCommandStatusUnsupported
                    : vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled, Status);
            }
            Assert.False(Exec("Build"));
        }

        [Fact]
        public void SettingsOKSavesTheEditedPathBesideTheAddInAndCancelKeepsIt()
        {
            CAndroidDotNetManager Manager = m_Connect.m_AndroidDotNetManager;
            String FileName = Path.Combine(Manager.GetAssemblyDirectory(), "AndroidDotNetSettings.xml");
            File.Delete(FileName);

            Assert.True(ExecAnswered("Settings", Dialog =>
            {
                Dialog.Controls.OfType<TextBox>().Single().Text = "/opt/android-sdk";
                Dialog.AcceptButton.PerformClick();
            }));
            Assert.Equal("/opt/android-sdk", Manager.GetAndroidSDKSettings().AndroidSDKPath);
            using (Stream Saved = File.OpenRead(FileName))
                Assert.Equal("/opt/android-sdk", ((CAndroidDotNetSettings)new XmlSerializer(typeof(CAndroidDotNetSettings)).Deserialize(Saved)).AndroidSDKPath);

            String ShownPath = null;
            ExecAnswered("Settings", Dialog =>
            {
                TextBox PathBox = Dialog.Controls.OfType<TextBox>().Single();
                ShownPath = PathBox.Text;
                PathBox.Text = "/elsewhere";
                Dialog.CancelButton.PerformClick();
            });
            Assert.Equal("/opt/android-sdk", ShownPath);
            Assert.Equal("/opt/android-sdk", Manager.GetAndroidSDKSettings().AndroidSDKPath);
        }

        [Fact]
        public void AboutShowsTheNameAndVersion()
        {
            String Shown = null;
            Assert.True(ExecAnswered("About", Dialog =>
            {
                Shown = String.Join(" ", Dialog.Controls.Cast<Control>().Select(c => c.Text));
                Dialog.AcceptButton.PerformClick();
            }));
            Assert.Contains("AndroidDotNET", Shown);
            Assert.Contains("Version " + typeof(Connect).Assembly.GetName().Version, Shown);
        }

        [Theory]
        [InlineData("Compile", "compile")]
        [InlineData("Debug", "debug")]
        public void BuildCommandsRunAntInTheOpenedProjectsFolder(String Command, String Target)
        {
            String Solution = CreateFile("App/App.sln");
            String Log = Path.Combine(m_Folder, "ant.log");
            File.WriteAllText(CreateFile("tools/ant.bat"), "#!/bin/sh\necho \"$PWD $*\" > " + Log + "\n");
            Process.Start("chmod", "+x " + Path.Combine(m_Folder, "tools/ant.bat")).WaitForExit();
            String OldPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.Combine(m_Folder, "tools") + Path.PathSeparator + OldPath);
            try
            {
                m_Connect.m_AndroidDotNetManager.LoadAndDisplayInSolutionExplorer(Solution);
                Assert.Equal("Solution.Open(" + Solution + ")", m_Ide.Calls.Last());
                Assert.True(Exec(Command));
                for (int i = 0; i < 300 && !File.Exists(Log); ++i)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(Path.GetDirectoryName(Solution) + " " + Target, File.ReadAllText(Log).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", OldPath);
            }
        }

        [Fact]
        public void OpenFolderImportsTheFolderAsASolutionNamedAfterIt()
        {
            CAndroidDotNetManager Manager = m_Connect.m_AndroidDotNetManager;
            String Project = Path.Combine(m_Folder, "MyApp");
            String[] Sources = { CreateFile("MyApp/Main.java"), CreateFile("MyApp/res/strings.xml") };
            String Options = CreateFile("MyApp/MyApp.suo");
            m_Ide.Calls.Clear();

            Assert.True(Manager.CreateProjectInSolutionExplorer(Project));
            Assert.Equal("Solution.Create(" + Project + ", MyApp)", m_Ide.Calls.First());
            Assert.Equal(Sources.Select(f => "ItemOperations.AddExistingItem(" + f + ")").OrderBy(c => c), m_Ide.Calls.Skip(1).Take(2).OrderBy(c => c));
            Assert.Equal(new[] { "Solution.SaveAs(" + Path.Combine(Project, "MyApp.sln") + ")", "Documents.CloseAll(vsSaveChangesYes)" }, m_Ide.Calls.Skip(3));
            Assert.False(File.Exists(Options));
            m_Ide.Calls.Clear();
            Assert.True(Manager.CreateAndDisplayProjectInSolutionExplorer(Project));
            Assert.Contains("Solution.SaveAs(" + Path.Combine(Project, "MyApp.sln") + ")", m_Ide.Calls);

            String Solution = CreateFile("MyApp/MyApp.sln");
            m_Ide.Calls.Clear();
            Assert.True(Manager.CreateProjectInSolutionExplorer(Project));
            Assert.Equal("Solution.Open(" + Solution + ")", m_Ide.Calls.Last());
            Assert.DoesNotContain(m_Ide.Calls, c => c.StartsWith("Solution.SaveAs"));

            Assert.Throws<DirectoryNotFoundException>(() => Manager.CreateProjectInSolutionExplorer(Path.Combine(m_Folder, "Missing")));
        }
    }
}
