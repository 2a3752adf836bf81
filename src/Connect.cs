using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;

namespace AndroidDotNET
{
    /***********************************************
     * The add-in's start: Visual Studio creates it through AndroidDotNET.AddIn, and it hands
     * the menu commands on to CAndroidDotNetManager
    ************************************************/
    public class Connect : IDTExtensibility2, IDTCommandTarget
    {
        const String m_CommandPrefix = "AndroidDotNET.Connect.";
        static readonly String[] m_CommandNames = { "OpenProject", "OpenFolder", "Compile", "Debug", "Settings", "About" };
        DTE2 m_DTE2;
        AddIn m_AddIn;
        internal CAndroidDotNetManager m_AndroidDotNetManager;

        /***********************************************
         * Keeps the IDE and creates the manager; at the first start the commands are
         * registered and put in the Tools menu
        ************************************************/
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            m_DTE2 = (DTE2)Application;
            m_AddIn = (AddIn)AddInInst;
            m_AndroidDotNetManager = new CAndroidDotNetManager(m_DTE2);
            if (ConnectMode == ext_ConnectMode.ext_cm_UISetup)
            {
                object[] ContextGUIDs = new object[] { };
                Commands2 AllCommands = (Commands2)m_DTE2.Commands;
                CommandBar MenuBar = ((CommandBars)m_DTE2.CommandBars)["MenuBar"];
                CommandBarPopup ToolsPopup = (CommandBarPopup)MenuBar.Controls["Tools"];
                foreach (String Name in m_CommandNames)
                {
                    Command NewCommand = AllCommands.AddNamedCommand2(m_AddIn, Name, Name, Name, true, 59, ref ContextGUIDs,
                        (int)(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled),
                        (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
                    NewCommand.AddControl(ToolsPopup.CommandBar, 1);
                }
            }
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        /***********************************************
         * This add-in's six commands are supported and enabled
        ************************************************/
        public void QueryStatus(String CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText)
        {
            if (GetCommandName(CmdName) != null)
                StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
        }

        /***********************************************
         * Runs one of this add-in's commands through the manager; any other is left unhandled
        ************************************************/
        public void Exec(String CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            Handled = false;
            switch (GetCommandName(CmdName))
            {
                case "OpenProject": m_AndroidDotNetManager.InvokeNewAndroidProjectOpenMenu(); break;
                case "OpenFolder": m_AndroidDotNetManager.InvokeNewAndroidProjectOpenFolder(); break;
                case "Compile": m_AndroidDotNetManager.InvokeCompileCommand(); break;
                case "Debug": m_AndroidDotNetManager.InvokeDebugCommand(); break;
                case "Settings": m_AndroidDotNetManager.InvokeSettingsCommand(); break;
                case "About": m_AndroidDotNetManager.InvokeAboutAndroidCommand(); break;
                default: return;
            }
            Handled = true;
        }

        /***********************************************
         * The short name of one of this add-in's commands, or null for any other command
        ************************************************/
        String GetCommandName(String CmdName)
        {
            if (!CmdName.StartsWith(m_CommandPrefix))
                return null;
            String Name = CmdName.Substring(m_CommandPrefix.Length);
            return Array.IndexOf(m_CommandNames, Name) >= 0 ? Name : null;
        }
    }//end of the class
}//end of the namespace
