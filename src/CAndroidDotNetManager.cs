using System;

//Event handling for the button click for the menu items.
using System.Windows.Forms;
using AndroidDotNET;
using Microsoft.VisualStudio.CommandBars;
using System.Diagnostics;

using System.IO;
using System.Reflection;
using System.Xml.Serialization;



namespace AndroidDotNET
{
    internal class CAndroidDotNetManager
    {
        String m_CurrentProjectPath;
        CAndroidDotNetSettings m_AndroidDotNetSettings;
        NewAndroidProjectInfo m_NewAndroidProjectInfo;
        AndroidTargetSettings m_AndroidTargetSettings;
        EnvDTE80.DTE2 m_DTE2;
        System.Collections.Generic.List<AndroidTargetSettings> m_NewAndroidTSArray;

        public CAndroidDotNetManager(EnvDTE80.DTE2 DTE2)
        {
            m_AndroidDotNetSettings = new CAndroidDotNetSettings();
            m_NewAndroidProjectInfo = new NewAndroidProjectInfo();
            m_AndroidTargetSettings = new AndroidTargetSettings();
            m_NewAndroidTSArray     = new System.Collections.Generic.List<AndroidTargetSettings>();
            m_DTE2 = DTE2;
        }

        /// <summary>
        /// This constructor leaves the settings, the DTE2 reference and the project path null; only
        /// the target list is created, so the commands that use those fields need the other
        /// constructor.
        /// </summary>
        public CAndroidDotNetManager()
        {
            m_NewAndroidTSArray      = new System.Collections.Generic.List<AndroidTargetSettings>();
        }


        /***********************************
         * This function Gets the Android SDK 
        ************************************/
        public CAndroidDotNetSettings GetAndroidSDKSettings()
        {
            return m_AndroidDotNetSettings;
        }


        /********************************************
         * This function will open the existing android project 
        *********************************************/
        public bool InvokeNewAndroidProjectOpenMenu()
        {
            OpenFileDialog OpenProjectFile = null;
            OpenProjectFile = new OpenFileDialog();

            OpenProjectFile.DefaultExt = "sln";
            OpenProjectFile.Filter = "Sln files (*.sln)|*.sln";
            if (OpenProjectFile.ShowDialog() == DialogResult.OK)      //A form will come up to choose the appropriate location
            {
                LoadAndDisplayInSolutionExplorer(OpenProjectFile.FileName);        //The selected project will be loaded and displayed in the solution Explorer
            }
            return true;
        }

        /*******************************************************
         * This function will open the folder in which the newly created project is
        ********************************************************/
        public bool InvokeNewAndroidProjectOpenFolder()
        {
            FolderBrowserDialog OpenFolder = null;
            string OpenFolderLoad = null;

            try
            {
                OpenFolder = new FolderBrowserDialog();        //Choosing the folder in which the New Android Project is
                if (OpenFolder.ShowDialog() == DialogResult.OK)
                {
                    OpenFolderLoad = OpenFolder.SelectedPath;      //New Android Project Path
                    // The path is recorded only after the import returns, so when the import
                    // throws, the compile and debug targets keep the previous project path.
                    CreateProjectInSolutionExplorer(OpenFolderLoad);
                    m_CurrentProjectPath = OpenFolderLoad;  //used to know the Absolute position of the Project Path
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return true;
        }

        /***************************************************
         * This function is used to handle the compile command
        ***************************************************/
        public Int32 InvokeCompileCommand() // ant compile
        {
            ProcessStartInfo StartInfo = null;
            Process StartApp = null;
            try
            {
                StartInfo = new ProcessStartInfo();
                // Shell execution is turned off, so ant.bat is located through the working
                // directory and the PATH rather than by file association.
                StartInfo.UseShellExecute = false;
                // Before a project is opened or imported this is null, and the process starts in
                // the host process's current directory.
                StartInfo.WorkingDirectory = m_CurrentProjectPath;
                StartInfo.FileName = "ant.bat";
                StartInfo.Arguments = "compile";
                StartApp = new Process();
                StartApp.StartInfo = StartInfo;
                // The build is started and not awaited; 0 is returned whatever the exit code of
                // Ant.
                StartApp.Start();
                StartApp.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return 0;
        }


        /*************************************************
         * This function is used to handle the debug command
        **************************************************/
        public Int32 InvokeDebugCommand()
        {
            ProcessStartInfo StartInfo = null;
            Process StartApp = null;
            StartInfo = new ProcessStartInfo();
            // Unlike the compile command, start failures here are not caught and propagate to the
            // caller.
            StartInfo.WorkingDirectory = m_CurrentProjectPath;
            StartInfo.FileName = "ant.bat";
            StartInfo.Arguments = "debug";
            StartApp = new Process();
            StartApp.StartInfo = StartInfo;
            StartApp.Start();
            StartApp.Dispose();
            
            return 0;
        }


        /*************************************************
         * This function shows the settings form and saves the new settings
        **************************************************/
        public Int32 InvokeSettingsCommand()
        {
            AndroidDotNetSettingsForm SettingsForm = null;
            SettingsForm = new AndroidDotNetSettingsForm(m_AndroidDotNetSettings);
            if (SettingsForm.ShowDialog() == DialogResult.OK)
            {
                // Settings are replaced and written only when the dialog ends with OK; Cancel
                // keeps the previous object.
                m_AndroidDotNetSettings = SettingsForm.GetAndroidDotNetSettings();
                SaveAndroidSettings();
            }
            return 0;
        }


        /*************************************************
         * This function shows the about form
        **************************************************/
        public Int32 InvokeAboutAndroidCommand()
        {
            AboutAndroidDotNet AboutForm = null;
            AboutForm = new AboutAndroidDotNet();
            AboutForm.ShowDialog();
            return 0;
        }


        /******************************************************************
        //To serialize the object to XML
        ******************************************************************/
        public bool SaveAndroidSettings()
        {

            Stream SettingsStream = null;
            String FileName = null;
            // The XML file lives beside the add-in assembly, so writing needs write access to that
            // folder.
            FileName = GetAssemblyDirectory();
            FileName += "\\";
            try
            {
                // FileMode.Create truncates an existing file, so a failed serialization can leave
                // it partly written.
                SettingsStream = File.Open(FileName + "AndroidDotNetSettings.xml", FileMode.Create);

                XmlSerializer s = new XmlSerializer(typeof(CAndroidDotNetSettings));
                s.Serialize(SettingsStream, m_AndroidDotNetSettings);
                SettingsStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                // On any failure the error is shown, the stream is closed and false is returned.
                MessageBox.Show(ex.Message);
                if (SettingsStream != null)
                    SettingsStream.Close();
            }
            return false;
        }


        /***********************************************************
         * It loads the solution if it already exits to the Solution Explorer
        ************************************************************/
        public bool LoadAndDisplayInSolutionExplorer(String SolutionFileName)
        {
            FileInfo SolutionFile = new FileInfo(SolutionFileName);               //Displays the whole file
            // Compile and debug run with the directory holding the opened .sln as their working
            // directory.
            m_CurrentProjectPath = SolutionFile.DirectoryName;     //Directory of the file
            // A solution path chosen in the dialog is opened through the IDE automation object;
            // this instance must have been built with the DTE2 constructor.
            m_DTE2.Solution.Open(SolutionFileName);                     //the project will be opened
            return true;
        }


        /**********************************************************
         * This function loads the newly created project into the Solution Explorer
        ***********************************************************/
        public bool CreateAndDisplayProjectInSolutionExplorer(String OpenFolderLoad)
        {
            int i;
            String[] Fname = null;
            String Filename = null;
            String[] PathSegments = null;
            EnvDTE.Solution MySolution = null;
            String Ext = null;

            try
            {
                Fname = System.IO.Directory.GetFiles(OpenFolderLoad, "*.*", System.IO.SearchOption.AllDirectories);      //This function retreives all the paths of the project
                PathSegments = OpenFolderLoad.Split(System.IO.Path.DirectorySeparatorChar);

                MySolution = m_DTE2.Solution;               //handling all the solutions
                // Same naming rule as CreateProjectInSolutionExplorer: the folder's last segment,
                // split at the directory separator, becomes the solution name.
                MySolution.Create(OpenFolderLoad, PathSegments[PathSegments.Length - 1]);                 //creating the Solution and then adding the files to it
                for (i = 0; i < Fname.Length; ++i)
                {
                    Filename = Fname[i];

                    Ext = System.IO.Path.GetExtension(Filename);
                    // An existing .sln stops the import and is opened instead; any error in this
                    // method is shown in a message box and false is returned.
                    if (Ext == ".sln")
                    {
                        LoadAndDisplayInSolutionExplorer(Filename);         //Load the slm file into the Solution Explorer
                        return true;
                    }
                    if (Ext == ".suo")
                    {
                        System.IO.File.Delete(Filename);
                    }
                    else
                    {
                        m_DTE2.ItemOperations.AddExistingItem(Fname[i]);           //Adding the file to the project
                    }
                }
                MySolution.SaveAs(Path.Combine(OpenFolderLoad, PathSegments[PathSegments.Length - 1] + ".sln"));             //Saving the Solution as the name of the project
                m_DTE2.Documents.CloseAll(EnvDTE.vsSaveChanges.vsSaveChangesYes);       //Closing all the existing File pointers
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }


        /**********************************************************
         * This function creates and loads project into Solution Explorer
        ***********************************************************/
        public bool CreateProjectInSolutionExplorer(String OpenFolderLoad)
        {
            int i;
            String[] Fname = null;
            String Filename = null;
            String[] PathSegments = null;
            EnvDTE.Solution MySolution = null;
            String Ext = null;

            // Every file in every subfolder is enumerated, so build output and other generated
            // files are added too. A missing or unreadable folder throws here; this method has no
            // handler, and the exception reaches the caller's try block.
            Fname = System.IO.Directory.GetFiles(OpenFolderLoad, "*.*", SearchOption.AllDirectories);
            PathSegments = OpenFolderLoad.Split(System.IO.Path.DirectorySeparatorChar);

            MySolution = m_DTE2.Solution;  
            // The last segment of the folder path names the new solution, e.g. "C:\Work\MyApp"
            // gives "MyApp". A path ending in a separator yields an empty last segment and so an
            // empty name.
            MySolution.Create(OpenFolderLoad, PathSegments[PathSegments.Length - 1]);
            for (i = 0; i < Fname.Length; ++i)
            {
                Filename = Fname[i];

                Ext = System.IO.Path.GetExtension(Filename);
                // The first .sln met in enumeration order wins: the solution created above is
                // abandoned, files already added stay added, and the remaining files are neither
                // added nor cleaned.
                if (Ext == ".sln")
                {
                    LoadAndDisplayInSolutionExplorer(Filename);         //Load the slm file into the Solution Explorer
                    return true;
                }
                // A .suo beside the sources is deleted from disk, not just skipped, so opening a
                // folder removes any stored user options for it.
                if (Ext == ".suo")
                {
                    System.IO.File.Delete(Filename);
                }
                else
                {
                    m_DTE2.ItemOperations.AddExistingItem(Fname[i]);
                }
            }
            // Reached only when the folder holds no .sln; the solution is saved in the folder, named
            // after its last segment.
            MySolution.SaveAs(Path.Combine(OpenFolderLoad, PathSegments[PathSegments.Length - 1] + ".sln"));
            // Open documents are closed with their changes saved, including the files just added.
            m_DTE2.Documents.CloseAll(EnvDTE.vsSaveChanges.vsSaveChangesYes);
            return true;
        }



        /**********************************************
         * This function lets you know the current paths name
        ***********************************************/
        public string GetAssemblyDirectory()
        {
            string codeBase = null;
            // Location is the path of the loaded assembly file, so the directory is where the
            // add-in DLL was loaded from.
            codeBase = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string path = System.IO.Path.GetDirectoryName(codeBase);
            return path;
        }

    }//end of the class
}//end of the namespace
