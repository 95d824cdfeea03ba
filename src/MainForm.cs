/*
 * Main window of a documentation builder that owns one current project, the `ISettings` held in
 * mProject, and moves it through new, open, save, close and build. Long work (loading each source
 * of an opened project and building outputs) runs on a BackgroundWorker. The UI thread polls that
 * worker in a sleep-and-DoEvents loop, and the two sides share the task, output and error fields.
 * UpdateUI is the single place that derives menu, toolbar, tab and title state from mProject, the
 * spinner and the license. Most actions end by calling it. User settings persist the five recent
 * project paths, the view-after-build flag and the update-check flag.
 */
using System;

using System.Drawing;

using System.IO;
using System.Data;


using System.Threading;
using System.Reflection;
using System.Diagnostics;

using System.Collections.Generic;

using System.ComponentModel;
using System.Configuration;

using System.Web;
using System.Web.Services;

using System.Security;
using System.Security.Cryptography;

using System.Windows.Forms;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using CircularProgress.SpinningProgress;

namespace Jaltetor.TechWriter
{
    [LicenseProvider(typeof(TechWriterLicenseProvider))]
    public class MainForm : Form, ILicensedProduct
    {
        /// <summary>
        /// The one open project; null between CloseProject and the next open or new, and UpdateUI
        /// hides the tabs while it is null.
        /// </summary>
        private ISettings mProject;
        /// <summary>
        /// Window title captured once in the constructor; UpdateUI rebuilds Text from it each time,
        /// so project names and markers never pile up.
        /// </summary>
        private string mProgramTitle;

        /// <summary>
        /// The form size and control positions recorded after InitializeComponent; MainTabs_Resize
        /// offsets the build button, spinner and status label from these by how far the form has
        /// grown or shrunk.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;

        private int mOriginalButtonTop;
        private int mOriginalButtonLeft;

        private int mOriginalSpinnerTop;
        private int mOriginalStatusTop;

        private Source mSource; // source being opened
        /// <summary>
        /// Selects which job mWorker_DoWork runs; it must be set before RunWorkerAsync, because the
        /// worker reads it on its own thread.
        /// </summary>
        private string mWorkerTask;
        private string mWorkerOutput; // output to be built, used when mWorkerTask == "BuildOneTask"
        /// <summary>
        /// Message text, not the exception itself; DoWork resets it to null at the start of every
        /// run, so a non-null value after the wait loop belongs to that run.
        /// </summary>
        private string mWorkerException; // any exception that occurs during mWorker task

        /// <summary>
        /// Every tab page in designer order, kept so UpdateUI can take pages off the control when
        /// the project has no sources and put them back later.
        /// </summary>
        private TabPage[] mTabs;

        /// <summary>
        /// Exactly five slots after LoadOptions, most recent first; entries come straight from
        /// settings and may be empty.
        /// </summary>
        private List<string> mRecentProjects;

        /// <summary>
        /// Static so other code reaches the validated license through License; set in the
        /// constructor before anything that reads LicenseType.
        /// </summary>
        private static TechWriterLicense mLicense;
        internal static TechWriterLicense License
        {
            get { return mLicense; }
        }

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl mMainTabs;
        private System.Windows.Forms.TabPage mSourcePage;
        private System.Windows.Forms.TabPage mOutputPage;
        private System.Windows.Forms.ImageList mImageList;
        private System.Windows.Forms.TabPage mAnnotatePage;
        private System.Windows.Forms.TabPage mFilterPage;
        private System.Windows.Forms.Panel mMainPanel;
        private System.Windows.Forms.Button mBuildButton;
        private System.Windows.Forms.MenuStrip mMainMenu;
        private System.Windows.Forms.ToolStripMenuItem mFileMenu;
        private System.Windows.Forms.ToolStripMenuItem mNewProjectItem;
        private System.Windows.Forms.ToolStripMenuItem mOpenProjectItem;
        private System.Windows.Forms.ToolStripMenuItem mCloseProjectItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mSaveProjectItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mRecentProjectsItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mExitItem;
        private System.Windows.Forms.ToolStripMenuItem mBuildMenu;
        private System.Windows.Forms.ToolStripMenuItem mBuildProjectItem;
        private System.Windows.Forms.ToolStripSeparator mSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mBuildHelpItem;
        private System.Windows.Forms.ToolStripMenuItem mBuildWebItem;
        private System.Windows.Forms.ToolStripMenuItem mHelpMenu;
        private System.Windows.Forms.ToolStripMenuItem mSearchItem;
        private System.Windows.Forms.ToolStripMenuItem mContentsItem;
        private System.Windows.Forms.ToolStripMenuItem mIndexItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mAboutItem;
        private System.Windows.Forms.TabPage mOptionsPage;
        private FilterTab mFilterTab;
        private AnnotateTab mAnnotateTab;
        private OutputTab mOutputTab;
        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
        private System.Windows.Forms.SaveFileDialog mSaveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem mSaveProjectAsItem;
        private CircularProgress.SpinningProgress.SpinningProgress mSpinner;
        private System.Windows.Forms.Label mStatus;
        private System.ComponentModel.BackgroundWorker mWorker;
        private System.Windows.Forms.ToolStripSeparator mSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mViewOutput;
        private System.Windows.Forms.ToolStrip mMainBar;
        private System.Windows.Forms.ToolStripButton mBarSave;
        private System.Windows.Forms.ToolStripButton mBarOpen;
        private System.Windows.Forms.ToolStripButton mBarBuild;
        private System.Windows.Forms.ToolStripButton mBarNew;
        private System.Windows.Forms.ToolStripMenuItem mBuyItem;
        private System.Windows.Forms.ToolStripMenuItem mEnterSerialItem;
        private System.Windows.Forms.ToolStripSeparator mLicenseSeparator;
        private SourceTab mSourceTab;
        private OptionsTab mOptionsTab;
        private System.Windows.Forms.ToolStripMenuItem mUpdateItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mImportItem;
        private System.Windows.Forms.ToolStripMenuItem mExportItem;
        private System.Windows.Forms.OpenFileDialog mImportFileDialog;
        private System.Windows.Forms.SaveFileDialog mExportFileDialog;

        #endregion


        #region Constructor

        public MainForm() : this(null) { }

        /// <summary>
        /// When projectFile is null a new untitled project is started instead of opening a file.
        /// </summary>
        public MainForm(string projectFile)
        {
            // One-time settings migration: Upgrade runs, then the flag is cleared and saved so
            // later launches skip it.
            if ((bool)Settings["CallUpgrade"])
            {
                Settings.Upgrade();
                Settings["CallUpgrade"] = false;
                Settings.Save();
            }

            #region Licensing
            // If validation throws, the message is shown and the constructor stops here, so no
            // controls are built or loaded.
            try
            {
                mLicense = LicenseManager.Validate(typeof(MainForm), this) as TechWriterLicense;
            }
            catch (LicenseException e)
            {
                MessageBox.Show(e.ToString());
                return;
            }
            #endregion

            // The splash must come after licensing because it takes the license and decides from
            // its type whether to be modal.
            SplashForm splashForm = StartSplash();

            InitializeComponent();
            
            // The designer's options tab is replaced by one from ProductConfiguration, docked to
            // fill the page.
            mOptionsTab = ProductConfiguration.CreateOptionsTab();
            mOptionsPage.Controls.Clear();
            mOptionsPage.Controls.Add(mOptionsTab);
            mOptionsTab.Dock = DockStyle.Fill;

            Assembly assembly = Assembly.GetExecutingAssembly();

            // Appended before mProgramTitle is captured, so the suffix becomes part of every later
            // title.
            Text += " for Databases";
            mSourcePage.Text = ProductConfiguration.SourceTabText;

            mOpenFileDialog.Filter = ProductConfiguration.ProjectFilter;
            mSaveFileDialog.Filter = ProductConfiguration.ProjectFilter;

            mSourcePage.ImageIndex = ProductConfiguration.SourceTabImage;

            // The icon resource name comes from ProductConfiguration; the stream is closed once
            // the Icon has been built from it.
            Stream iconStream = assembly.GetManifestResourceStream(ProductConfiguration.MainFormIcon);
            this.Icon = new System.Drawing.Icon(iconStream);
            iconStream.Close();


            // Snapshot of all pages before UpdateUI can remove any, so the full set and its order
            // survive a project with no sources.
            mTabs = new TabPage[mMainTabs.TabPages.Count];
            for (int i = 0; i < mMainTabs.TabPages.Count; i++)
            {
                TabPage page = mMainTabs.TabPages[i];
                page.BackColor = SystemColors.Control;
                mTabs[i] = page;
            }

            mOriginalHeight = Height;
            mOriginalWidth = Width;
            mOriginalButtonTop = mBuildButton.Top;
            mOriginalButtonLeft = mBuildButton.Left;

            mOriginalSpinnerTop = mSpinner.Top;
            mOriginalStatusTop = mStatus.Top;
            // Subscribed once the original layout is known: layout during InitializeComponent
            // would otherwise move the button from positions not yet recorded.
            this.mMainTabs.Resize += new System.EventHandler(this.MainTabs_Resize);

            mProgramTitle = Text;

            // Recent projects must be loaded before NewProject or OpenProject, since both reach
            // UpdateUI or UpdateRecentProjects, which read mRecentProjects.
            LoadOptions();

            if (projectFile != null)
            {
                OpenProject(projectFile);
            }
            else
            {
                NewProject();
            }

            // StartSplash returns null for the modal trial splash, which has already closed by the
            // time this runs.
            if (splashForm != null)
            {
                splashForm.Close();
            }
        }

        #endregion

        #region ILicensedProduct Members

        /// <summary>
        /// Sent to the update service as the product identifier in both update requests.
        /// </summary>
        public string ProductCode
        {
            get
            {
                return "TW07DBE";
            }
        }

        public string StoreCode
        {
            get
            {
                return ProductConfiguration.StoreCode;
            }
        }
        #endregion

        #region Options methods
        /// <summary>
        /// Reads the keys RecentProject0 to RecentProject4 in order; a missing or non-string value
        /// becomes null in its slot.
        /// </summary>
        private void LoadOptions()
        {
            mRecentProjects = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                mRecentProjects.Add(Properties.Settings.Default["RecentProject" + i] as string);
            }
        }

        /// <summary>
        /// Writes the list back by index and persists it together with the view-after-build flag in
        /// one Save call.
        /// </summary>
        private void SaveOptions()
        {
            for (int i = 0; i < mRecentProjects.Count; i++)
            {
                Properties.Settings.Default["RecentProject" + i] = mRecentProjects[i];
            }

            Properties.Settings.Default["ViewOutputAfterBuild"] = mViewOutput.Checked;

            Properties.Settings.Default.Save();
        }
        #endregion

        #region MainForm_Resize
        /// <summary>
        /// Applies absolute offsets from the recorded originals rather than deltas, so repeated
        /// resizes do not drift; for example, a form 100 pixels wider than at startup puts the
        /// build button 100 pixels right of its original Left.
        /// </summary>
        private void MainTabs_Resize(object sender, System.EventArgs e)
        {
            int xChange = Width - mOriginalWidth;
            mBuildButton.Left = mOriginalButtonLeft + xChange;

            int yChange = Height - mOriginalHeight;
            mBuildButton.Top = mOriginalButtonTop + yChange;

            mSpinner.Top = mOriginalSpinnerTop + yChange;
            mStatus.Top = mOriginalStatusTop + yChange;
        }

        #endregion

        #region File Open
        private void mOpenProjectItem_Click(object sender, EventArgs e)
        {
            OpenProject();
        }

        /// <summary>
        /// Closing comes before the file dialog, so a cancelled save prompt aborts the whole open.
        /// </summary>
        private void OpenProject()
        {
            if (!CloseProject())
            {
                return;
            }

            DialogResult diaRS = mOpenFileDialog.ShowDialog();

            if (diaRS == DialogResult.OK)
            {
                OpenProject(mOpenFileDialog.FileName);
            }
        }

        /// <summary>
        /// Also called directly for the command-line file and recent-project items, so it repeats
        /// the close check; after the parameterless overload mProject is already null and the check
        /// passes at once.
        /// </summary>
        private void OpenProject(string fileName)
        {
            if (!CloseProject())
            {
                return;
            }

            try
            {
                // A null result is treated as an unreadable project file; IO and access errors
                // from the read are reported the same way, and all three leave no project open.
                mProject = ProductConfiguration.OpenProject(fileName);

                if (mProject == null)
                {
                    MessageBox.Show("Unable to open the project.\n\nThe project file appears to be corrupted.",
                        "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (IOException e)
            {
                MessageBox.Show("Unable to open the project.\n\n" + e.Message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unable to open the project.\n\n" + e.Message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // mSource is the handoff from the worker: OpenProjectTask sets it to each source as it
            // loads, and the wait loop below reads it to show which source is being accessed.
            mSource = null;

            SetStatus("Opening project...");

            StartSpinning();

            mWorkerTask = "OpenProjectTask";
            // The UI thread waits here instead of returning; sleeping in 200 ms steps and pumping
            // messages keeps the window painting while StartSpinning's UpdateUI keeps menus,
            // toolbar and tabs disabled against re-entry.
            mWorker.RunWorkerAsync();
            while (mWorker.IsBusy)
            {
                //Wait for background thread to complete;
                Thread.Sleep(200);
                if (mSource != null)
                {
                    // The source type text fills both {1} placeholders, so the message names the
                    // source and then the kind of information retrieved for it.
                    SetStatus(string.Format("Accessing {0} {1} and retrieving {1} information...", mSource.Name, ProductConfiguration.SourceTypeText));
                }
                Application.DoEvents();
            }

            // Cleared so the shared field holds no stale source after the load.
            mSource = null;

            // The file goes to the recent list even if the worker dropped the project because the
            // user declined to work offline.
            UpdateRecentProjects(fileName);

            SetStatus("");
            StopSpinning();

            if (mWorkerException != null)
            {
                MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mMainTabs.SelectedTab = mSourcePage;
            }

            // mProject can be null here when OpenProjectTask set it to null after the user chose
            // not to work offline.
            if (mProject != null)
            {
                // Files stamped above 7 get a warning; the version is then set to 7 in every case.
                if (mProject.Version > 7)
                {
                    MessageBox.Show("This project was created with a newer version of TechWriter. Some project settings may have been lost.\n\nTo access all of the project settings upgrade to the latest version of TechWriter.",
                        "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                mProject.Version = 7;
                // Only the first source with mismatched annotations triggers the prompt; break
                // stops after one message even if several sources have mismatches.
                foreach (Source source in mProject.Sources)
                {
                    if (source.GetMismatchedAnnotations().Count > 0)
                    {
                        mMainTabs.SelectedTab = mAnnotatePage;
                        // Selecting the tab binds it only once the window exists (Mono).
                        mAnnotateTab.Bind(mProject);
                        mAnnotateTab.ShowMismatches();
                        MessageBox.Show("Your project contains one or more mismatched annotations. Please review these mismatches and remove or reassign them.",
                            "Mismatched annotations found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves fileName to the front with no duplicates and caps the list at five; for example
        /// [a,b,c,d,e] opening c gives [c,a,b,d,e], and opening f gives [f,a,b,c,d,e], whose last
        /// entry is then dropped.
        /// </summary>
        private void UpdateRecentProjects(string fileName)
        {
            // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
            for (int i = mRecentProjects.Count - 1; i >= 0; i--)
            {
                if (mRecentProjects[i] == fileName)
                {
                    mRecentProjects.RemoveAt(i);
                }
            }
            mRecentProjects.Insert(0, fileName);
            // One removal is enough: the list starts at five and the loop above removed any copy,
            // so it can reach at most six.
            if (mRecentProjects.Count > 5)
            {
                mRecentProjects.RemoveAt(mRecentProjects.Count - 1);
            }
            SaveOptions();
        }
        #endregion

        #region Build
        /// <summary>
        /// Checks run in a fixed order before the worker starts: saved project, default output file
        /// names, at least one output, existing output folder. Declining or failing at any step
        /// returns without building.
        /// </summary>
        private void BuildAll()
        {
            if (mProject.Name == null)
            {
                DialogResult diaRS = MessageBox.Show("Project must be saved before it can be built. Would you like to save the project and continue?",
                        "Project needs saved",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (diaRS == DialogResult.Yes)
                {
                    SaveProjectAs();
                    // Re-checked because a cancelled save dialog leaves the project unnamed.
                    if (mProject.Name == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // Blank output file names default to the project file's base name; for example, a
            // project at C:\docs\Sales.dbproj gives "Sales".
            foreach (Output output in mProject.Outputs)
            {
                if (output.FileName == null || output.FileName.Trim().Length == 0)
                {
                    output.FileName = Path.GetFileNameWithoutExtension(mProject.Path);
                }
            }

            if (mProject.Outputs.Count == 0)
            {
                // With no outputs configured, the wizard must produce one; the new output is
                // added, the tabs are rebound, and the project is marked dirty before building.
                OutputWizard wizard = new OutputWizard(mProject);
                DialogResult result = wizard.ShowDialog();
                if (result == DialogResult.OK)
                {
                    mProject.Outputs.Add(wizard.Output);
                    Rebind();
                    UpdateProject();
                }
                else
                {
                    return;
                }
            }

            //Check for existence of the output path.

            if (!Directory.Exists(mProject.OutputPath))
            {
                DialogResult diaRS = MessageBox.Show("Output folder " + mProject.OutputPath + " does not exist.\nWould you like TechWriter to create it for you?",
                    "Create output folder?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (diaRS == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(mProject.OutputPath);
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        string message = "TechWriter was unable to create your output path due to the following system error: \n\n"
                            + e.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update your\nOutput Path and try the build again.";
                        MessageBox.Show(message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mMainTabs.SelectedTab = mOutputPage;
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            SetStatus("Building project...");

            StartSpinning();
            mWorkerTask = "BuildAllTask";
            mWorker.RunWorkerAsync();
            // Same polling wait as in OpenProject; the error text is read only after IsBusy turns
            // false.
            while (mWorker.IsBusy)
            {
                //Wait for background thread to complete;
                Thread.Sleep(200);
                Application.DoEvents();
            }
            SetStatus("");

            StopSpinning();

            if (mWorkerException != null)
            {
                MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mMainTabs.SelectedTab = mOutputPage;
            }
        }

        /// <summary>
        /// Same pre-build checks as BuildAll except the output wizard, because a named output is
        /// already chosen; outputName comes from the Tag of a Build menu item.
        /// </summary>
        private void BuildOne(string outputName)
        {
            if (mProject.Name == null)
            {
                DialogResult diaRS = MessageBox.Show("Project must be saved before it can be built. Would you like to save the project and continue?",
                        "Project needs saved",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (diaRS == DialogResult.Yes)
                {
                    SaveProjectAs();
                    if (mProject.Name == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            foreach (Output output in mProject.Outputs)
            {
                if (output.FileName == null || output.FileName.Trim().Length == 0)
                {
                    output.FileName = Path.GetFileNameWithoutExtension(mProject.Path);
                }
            }


            //Check for existence of the output path.

            if (!Directory.Exists(mProject.OutputPath))
            {
                DialogResult diaRS = MessageBox.Show("Output folder " + mProject.OutputPath + " does not exist.\nWould you like TechWriter to create it for you?",
                    "Create output folder?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (diaRS == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(mProject.OutputPath);
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                    {
                        string message = "TechWriter was unable to create your output path due to the following system error: \n\n"
                            + e.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update your\nOutput Path and try the build again.";
                        MessageBox.Show(message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mMainTabs.SelectedTab = mOutputPage;
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            SetStatus(string.Format("Building {0}...", outputName));

            StartSpinning();
            // mWorkerOutput must be set before mWorkerTask and RunWorkerAsync, since BuildOneTask
            // reads it on the worker thread.
            mWorkerOutput = outputName;
            mWorkerTask = "BuildOneTask";
            mWorker.RunWorkerAsync();
            while (mWorker.IsBusy)
            {
                //Wait for background thread to complete;
                Thread.Sleep(200);
                Application.DoEvents();
            }
            SetStatus("");

            StopSpinning();

            if (mWorkerException != null)
            {
                MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mMainTabs.SelectedTab = mOutputPage;
            }
        }

        /// <summary>
        /// Runs on the worker thread; an unknown task string falls through and does nothing, and
        /// exceptions not caught by the task methods reach RunWorkerCompleted as e.Error.
        /// </summary>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            mWorkerException = null;
            switch (mWorkerTask)
            {
                case "OpenProjectTask":
                    OpenProjectTask();
                    break;

                case "BuildAllTask":
                    BuildAllTask();
                    break;

                case "BuildOneTask":
                    BuildOneTask();
                    break;
            }
        }

        /// <summary>
        /// Only InvalidOperationException becomes a message for the UI thread; any other exception
        /// surfaces through mWorker_RunWorkerCompleted.
        /// </summary>
        private void BuildOneTask()
        {
            try
            {
                mProject.Build(mLicense, mWorkerOutput, mViewOutput.Checked);
            }
            catch (InvalidOperationException e)
            {
                mWorkerException = e.Message;
            }
        }

        private void BuildAllTask()
        {
            try
            {
                mProject.Build(mLicense, mViewOutput.Checked);
            }
            catch (InvalidOperationException e)
            {
                mWorkerException = e.Message;
            }
        }

        /// <summary>
        /// Loads each source in turn, publishing the current one in mSource for the status line. A
        /// DataException asks whether to continue offline: Yes skips to the next source, and No
        /// drops the whole project and stops.
        /// </summary>
        private void OpenProjectTask()
        {
            foreach (Source source in mProject.Sources)
            {
                try
                {
                    mSource = source;
                    source.Load(mProject);
                }
                catch (DataException e)
                {
                    DialogResult diaRs = MessageBox.Show(string.Format("Unable to open {0} {2}: {1}\n\nWould you like to work offline?", source.Name, e.Message, ProductConfiguration.SourceTypeText),
                        string.Format("{0} Unavailable", ProductConfiguration.SourceTypeLabel), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (diaRs == DialogResult.No)
                    {
                        mProject = null;
                        return;
                    }
                }

            }
        }
        #endregion

        #region Project Actions

        /// <summary>
        /// Returns false when the user cancels, or when a requested save leaves the project still
        /// dirty, for example because the save dialog was dismissed. Otherwise it discards the
        /// project and refreshes the UI, even for a clean or null project.
        /// </summary>
        private bool CloseProject()
        {
            if (mProject != null && mProject.IsDirty)
            {
                DialogResult diaRS = MessageBox.Show(string.Format("Do you want to save the changes to {0}?",
                   (mProject.Name == null ? "(Untitled)" : mProject.Name)),
                   "TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (diaRS == DialogResult.Cancel)
                {
                    return false;
                }
                if (diaRS == DialogResult.Yes)
                {
                    SaveProject();
                    if (mProject.IsDirty)
                    {
                        return false;
                    }
                }
            }
            mProject = null;
            UpdateUI();
            return true;
        }

        /// <summary>
        /// An unsaved project gets a save dialog first; if that is cancelled Path stays null,
        /// nothing is written, and the dirty flag stays set, which CloseProject reads as a failed
        /// save.
        /// </summary>
        private void SaveProject()
        {
            try
            {
                if (mProject.Path == null)
                {
                    DialogResult diaRS = mSaveFileDialog.ShowDialog();
                    if (diaRS == DialogResult.OK)
                    {
                        mProject.Path = mSaveFileDialog.FileName;
                        UpdateRecentProjects(mProject.Path);
                    }
                }
                if (mProject.Path != null)
                {
                    mProject.Save(mProject.Path);
                }
                UpdateUI();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                MessageBox.Show(e.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A project that already has a path seeds the dialog with its folder and name; only an OK
        /// result writes the file and records mProject.Path in the recent list.
        /// </summary>
        private void SaveProjectAs()
        {
            try
            {
                //if this project exists, set the filename to what the project is.
                if (mProject.Path != null && mProject.Path.Trim().Length > 0)
                {
                    mSaveFileDialog.InitialDirectory = Path.GetDirectoryName(mProject.Path);
                    mSaveFileDialog.FileName = mProject.Name;
                }

                DialogResult diaRS = mSaveFileDialog.ShowDialog();
                if ((diaRS == DialogResult.OK) && (mSaveFileDialog.FileName != null))
                {
                    mProject.Save(mSaveFileDialog.FileName);
                    UpdateRecentProjects(mProject.Path);
                    UpdateUI();
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                MessageBox.Show(e.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// The source, filter and options tabs are always rebound; the output and annotation tabs
        /// are rebound only when showing, and mMainTabs_SelectedIndexChanged binds them when they
        /// are selected.
        /// </summary>
        public void Rebind()
        {
            mSourceTab.Bind(mProject);
            if (mMainTabs.SelectedTab == mOutputPage)
            {
                mOutputTab.Bind(mProject);
            }
            mFilterTab.Bind(mProject);
            if (mMainTabs.SelectedTab == mAnnotatePage)
            {
                mAnnotateTab.Bind(mProject);
            }
            mOptionsTab.Bind(mProject);
        }

        /// <summary>
        /// Any edit that should mark the project unsaved goes through here, so the title gains its
        /// * marker at once; it does nothing without a project.
        /// </summary>
        public void UpdateProject()
        {
            if (mProject != null)
            {
                mProject.IsDirty = true;
                UpdateUI();
            }
        }

        /// <summary>
        /// Recomputes all enablement, tab visibility, dynamic menus and the title from current
        /// state; it is safe to call repeatedly because each section rebuilds rather than appends.
        /// </summary>
        public void UpdateUI()
        {
            // Read from settings each time, so the settings value must be saved before this runs
            // or the menu check reverts.
            mViewOutput.Checked = (bool)Properties.Settings.Default["ViewOutputAfterBuild"];

            mRecentProjectsItem.DropDownItems.Clear();
            for (int i = 0; i < mRecentProjects.Count; i++)
            {
                if (mRecentProjects[i].Trim().Length > 0)
                {
                    ToolStripItem item;
                    item = new ToolStripMenuItem(mRecentProjects[i]);
                    item.Click += new EventHandler(OpenRecentProject);
                    mRecentProjectsItem.DropDownItems.Add(item);
                }
            }

            // Scans the Build menu from the bottom. Items between mSeparator2 and mSeparator1 are
            // removed, then one "Build <output>" item per output is inserted after mSeparator1.
            // With outputs A and B, B goes in first and A is inserted ahead of it, giving A, B in
            // project order.
            bool found = false;
            for (int i = mBuildMenu.DropDownItems.Count - 1; i >= 0; i--)
            {
                var item = mBuildMenu.DropDownItems[i];

                if (item.Name == "mSeparator2")
                {
                    found = true;
                }
                else if (item.Name == "mSeparator1")
                {
                    // With no project the items between the separators are still removed, but
                    // nothing is inserted.
                    if (mProject == null)
                    {
                        break;
                    }
                    for (int j = mProject.Outputs.Count - 1; j >= 0; j--)
                    {
                        Output output = mProject.Outputs[j];
                        item = new ToolStripMenuItem("Build " + output.Name);
                        item.Tag = output.Name;
                        item.Click += new EventHandler(BuildOutput);
                        mBuildMenu.DropDownItems.Insert(i + 1, item);
                    }
                    break;
                }
                else
                {
                    if (found)
                    {
                        mBuildMenu.DropDownItems.RemoveAt(i);
                    }
                }
            }

            // A visible spinner means a worker job is running, so all input except the build
            // button's own state is frozen.
            mMainMenu.Enabled = !mSpinner.Visible;
            mMainBar.Enabled = !mSpinner.Visible;
            mMainTabs.Enabled = !mSpinner.Visible;

            if (mSpinner.Visible)
            {
                mBuildButton.Enabled = false;
            }
            else if (mProject == null)
            {
                mMainTabs.Visible = false;
                mBuildButton.Visible = false;
                Text = mProgramTitle;

                mBarSave.Enabled = false;

                mSaveProjectAsItem.Enabled = false;
                mSaveProjectItem.Enabled = false;
                mCloseProjectItem.Enabled = false;
                mBuildMenu.Enabled = false;
                mBarBuild.Enabled = false;
                mImportItem.Enabled = false;
                mExportItem.Enabled = false;
            }
            else
            {
                mMainTabs.Visible = true;
                mBuildButton.Visible = true;

                mBarSave.Enabled = true;

                mSaveProjectAsItem.Enabled = true;
                mSaveProjectItem.Enabled = true;
                mCloseProjectItem.Enabled = true;
                mImportItem.Enabled = true;
                mExportItem.Enabled = true;

                // A project with no sources shows only the source page: the others are removed
                // from the control, and the copies in mTabs keep them for later.
                if (mProject.Sources.Count == 0)
                {
                    mBuildButton.Enabled = false;
                    mBuildMenu.Enabled = false;
                    mBarBuild.Enabled = false;

                    if (mMainTabs.TabPages.Count > 1)
                    {
                        mMainTabs.SelectedTab = mSourcePage;
                        for (int i = mMainTabs.TabPages.Count - 1; i >= 0; i--)
                        {
                            TabPage page = mMainTabs.TabPages[i];
                            if (page.Name != "mSourcePage")
                            {
                                mMainTabs.TabPages.RemoveAt(i);
                            }
                        }
                    }
                }
                else
                {
                    mBuildButton.Enabled = true;
                    mBuildMenu.Enabled = true;
                    mBarBuild.Enabled = true;
                    // A single remaining page means the others were removed above; they are
                    // re-added from mTabs in their original order, skipping the source page
                    // already present.
                    if (mMainTabs.TabPages.Count == 1)
                    {
                        for (int i = 0; i < mTabs.Length; i++)
                        {
                            if (mTabs[i].Name != "mSourcePage")
                            {
                                mMainTabs.TabPages.Add(mTabs[i]);
                            }
                        }
                    }
                }

                string name = mProject.Name;
                if (name == null)
                {
                    name = "(Untitled)";
                }
                // Builds "name* - title", with "(Untitled)" for an unnamed project and * only when
                // dirty; for example a dirty project "Sales" gives "Sales* - " followed by the
                // program title.
                Text = name + (mProject.IsDirty ? "*" : "") + " - " + mProgramTitle;

            }

            if (mLicense.LicenseType == LicenseType.Trial)
            {
                mLicenseSeparator.Visible = true;
                mBuyItem.Visible = true;
                mEnterSerialItem.Visible = true;
                // Text is not rebuilt when the spinner is visible or when the project is null, so
                // the suffix check prevents " (TRIAL)" from being added twice.
                if (!Text.EndsWith(" (TRIAL)"))
                {
                    Text = Text + " (TRIAL)";
                }
            }
            else
            {
                mLicenseSeparator.Visible = false;
                mBuyItem.Visible = false;
                mEnterSerialItem.Visible = false;
            }


        }

        /// <summary>
        /// Dynamic Build menu items carry the output name in Tag, set when UpdateUI creates them.
        /// </summary>
        private void BuildOutput(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            BuildOne(item.Tag as string);
        }

        /// <summary>
        /// Recent-project items are labelled with the full file path, so Text is the file to open.
        /// </summary>
        private void OpenRecentProject(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            OpenProject(item.Text);
        }

        #endregion

        #region Exit
        /// <summary>
        /// True when there is nothing to close or the user let the project close; false keeps the
        /// application running.
        /// </summary>
        private bool Exit()
        {
            if (mProject != null)
            {
                if (!CloseProject())
                {
                    return false;

                }
            }
            return true;
        }

        #endregion

        #region Save menu

        private void mSaveProjectItem_Click(object sender, EventArgs e)
        {
            SaveProject();
        }

        private void mSaveProjectAsItem_Click(object sender, EventArgs e)
        {
            SaveProjectAs();
        }

        #endregion

        #region Splash and Spinner

        /// <summary>
        /// A trial license gets a modal splash that must be dismissed before loading continues, and
        /// null is returned. Otherwise the splash is shown modeless, forced to paint, and returned
        /// for the constructor to close.
        /// </summary>
        private SplashForm StartSplash()
        {
            SplashForm splash = new SplashForm(this, mLicense);
            if (mLicense.LicenseType == LicenseType.Trial)
            {
                splash.ShowDialog();    //Modal Front and Center
                return null;
            }

            splash.Show();
            splash.Update();
            splash.Visible = true;
            splash.BringToFront();
            return splash;
        }

        /// <summary>
        /// The spinner must be visible before UpdateUI runs, because UpdateUI disables input based
        /// on mSpinner.Visible.
        /// </summary>
        internal void StartSpinning()
        {
            mSpinner.Enabled = true;
            mSpinner.Visible = true;
            UpdateUI();
            Application.DoEvents();
        }
        /// <summary>
        /// Rebinding comes before UpdateUI so the tabs show data loaded or changed by the worker.
        /// </summary>
        internal void StopSpinning()
        {
            mSpinner.Enabled = false;
            mSpinner.Visible = false;
            if (mProject != null)
            {
                Rebind();
            }
            UpdateUI();
            Application.DoEvents();
        }
        /// <summary>
        /// DoEvents lets the label repaint at once even while the UI thread is in a polling loop.
        /// </summary>
        internal void SetStatus(string text)
        {
            mStatus.Text = text;
            Application.DoEvents();
        }

        #endregion

        #region New Project

        void NewProject()
        {
            if (!CloseProject())
            {
                return;
            }

            mProject = ProductConfiguration.NewProject();
            Rebind();
            UpdateUI();
        }


        #endregion
        #region Menu Handlers

        #region Help

        private void mAboutItem_Click(object sender, EventArgs e)
        {
            AboutDialog dialog = new AboutDialog(mLicense);
            dialog.ShowDialog();
        }

        #endregion


        #region New Menu
        private void mNewProjectItem_Click(object sender, EventArgs e)
        {
            NewProject();
        }
        #endregion


        #region Close

        private void mCloseProjectItem_Click(object sender, EventArgs e)
        {
            CloseProject();
        }
        #endregion

        #region Build menu

        #region Build button
        private void mBuildButton_Click(object sender, EventArgs e)
        {
            BuildAll();
        }
        #endregion

        #region Exit

        /// <summary>
        /// Close raises FormClosing, which calls Exit again; by then the project is null, so the
        /// user is not asked twice.
        /// </summary>
        private void mExitItem_Click(object sender, EventArgs e)
        {
            if (Exit())
            {
                Close();
            }
        }

        #endregion

        #region Build All

        private void mBuildProjectItem_Click(object sender, EventArgs e)
        {
            BuildAll();
        }
        #endregion
        #endregion

        #endregion

        #region Button bar handlers

        #region Save
        private void mBarSave_Click(object sender, EventArgs e)
        {
            SaveProject();
        }
        #endregion
        #region Open
        private void mBarOpen_Click(object sender, EventArgs e)
        {
            OpenProject();
        }
        #endregion

        #region Build
        private void mBarBuild_Click(object sender, EventArgs e)
        {
            BuildAll();
        }
        #endregion

        #region New
        private void mBarNew_Click(object sender, EventArgs e)
        {
            NewProject();
        }
        #endregion

        #endregion
        #region Help menu
        #region Search
        private void mSearchItem_Click(object sender, EventArgs e)
        {
            // The help file path is the startup folder joined with the configured file name using
            // a backslash.
            Help.ShowHelp(this, Application.StartupPath + @"\" + ProductConfiguration.HelpFile,
                HelpNavigator.Find, "");
        }
        #endregion

        #region Contents
        private void mContentsItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Application.StartupPath + @"\" + ProductConfiguration.HelpFile,
                HelpNavigator.TableOfContents);
        }
        #endregion

        #region Index
        private void mIndexItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Application.StartupPath + @"\" + ProductConfiguration.HelpFile,
                HelpNavigator.Index);
        }
        #endregion
        #endregion

        #region Output
        private void mViewOutput_Click(object sender, EventArgs e)
        {
            ToggleViewOutput();
        }

        /// <summary>
        /// The menu item does not toggle itself, so the check is flipped here and saved before
        /// UpdateUI re-reads the setting.
        /// </summary>
        private void ToggleViewOutput()
        {
            mViewOutput.Checked = !mViewOutput.Checked;
            SaveOptions();
            UpdateUI();
        }

        #endregion

        #region Annotations

        /// <summary>
        /// Lazy binding for the two tabs that Rebind skips unless they are showing.
        /// </summary>
        private void mMainTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mMainTabs.SelectedTab == mAnnotatePage)
            {
                mAnnotateTab.Bind(mProject);
            }
            else if (mMainTabs.SelectedTab == mOutputPage)
            {
                mOutputTab.Bind(mProject);
            }
        }
        #endregion

        #region Options


        /// <summary>
        /// The same object as Properties.Settings.Default; the constructor uses it for the upgrade
        /// flag.
        /// </summary>
        public System.Configuration.ApplicationSettingsBase Settings
        {
            get
            {
                return Properties.Settings.Default;
            }
        }

        #region Buy License Menu
        /// <summary>
        /// UpdateUI is what re-reads the license type, so a successful purchase takes the trial
        /// menu items and title suffix away.
        /// </summary>
        private void mBuyItem_Click(object sender, EventArgs e)
        {
            int result = TechWriterLicenseProvider.Buy(this, mLicense);
            if (result == 0)
            {
                UpdateUI();
            }
        }
        #endregion

        #region Enter Serial Menu
        /// <summary>
        /// Re-shows the dialog until the key validates or the dialog is dismissed with anything
        /// other than OK.
        /// </summary>
        private void mEnterSerialItem_Click(object sender, EventArgs e)
        {
            LicenseDialog dialog = new LicenseDialog();
            while (true)
            {
                DialogResult result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }
                if (mLicense.Update(this, dialog.LicenseKey, dialog.UserName))
                {
                    UpdateUI();
                    return;
                }
                else
                {
                    MessageBox.Show("Invalid registration information.");
                }
            }
        }
        #endregion

        #endregion

        #region Main Form Closing
        /// <summary>
        /// Cancels window closing when the user cancels the save prompt.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Exit())
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region Worker complete
        /// <summary>
        /// Runs on the UI thread; exceptions the task methods did not turn into mWorkerException
        /// are rethrown wrapped in BackgroundException.
        /// </summary>
        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw new BackgroundException(e.Error);
            }
        }
        #endregion

        #region Check for Updates

        private void mUpdateItem_Click(object sender, EventArgs e)
        {
            CheckForUpdates(false);
        }

        /// <summary>
        /// When automatic is true, only an available update produces any UI; a "no updates" result
        /// or an InvalidOperationException is silent.
        /// </summary>
        public void CheckForUpdates(bool automatic)
        {
            try
            {
                ProductUpdate.ProductUpdate service = new ProductUpdate.ProductUpdate();
                ProductUpdate.GetLatestVersionRequestType request = new ProductUpdate.GetLatestVersionRequestType();
                request.GetLatestVersionProductCode = ProductCode;
                ProductUpdate.GetLatestVersionResponseType response = service.GetLatestVersion(request);
                Version version = Assembly.GetExecutingAssembly().GetName().Version;

                bool updateAvailable = false;
                // Versions compare field by field in the order major, minor, revision, build, and
                // a later field counts only when every earlier one is equal. For example, local
                // 2.1.0 build 5 against server 2.1.0 build 7 reports an update.
                if (response.GetLatestVersionSuccessful)
                {
                    if (response.GetLatestVersionMajor > version.Major)
                    {
                        updateAvailable = true;
                    }
                    else if (response.GetLatestVersionMajor == version.Major)
                    {
                        if (response.GetLatestVersionMinor > version.Minor)
                        {
                            updateAvailable = true;
                        }
                        else if (response.GetLatestVersionMinor == version.Minor)
                        {
                            if (response.GetLatestVersionRevision > version.Revision)
                            {
                                updateAvailable = true;
                            }
                            else if (response.GetLatestVersionRevision == version.Revision)
                            {
                                if (response.GetLatestVersionBuild > version.Build)
                                {
                                    updateAvailable = true;
                                }
                            }
                        }
                    }
                }

                if (updateAvailable)
                {
                    UpdateDialog dialog = new UpdateDialog(string.Format("Version {0}.{1}.{2} Build {3} of TechWriter for {4}s is now available.",
                        response.GetLatestVersionMajor, response.GetLatestVersionMinor, response.GetLatestVersionRevision, response.GetLatestVersionBuild,
                        ProductConfiguration.SourceTypeLabel), "Would you like to download and install the update?", true);
                    // The dialog's check box edits the persisted CheckForUpdates setting, which is
                    // saved whatever button closes it.
                    dialog.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
                    var result = dialog.ShowDialog();
                    Properties.Settings.Default["CheckForUpdates"] = dialog.CheckForUpdates;
                    Properties.Settings.Default.Save();
                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    // The process is ended with Environment.Exit below, which skips the
                    // FormClosing prompt, so unsaved changes are handled here.
                    if (mProject != null && mProject.IsDirty)
                    {
                        result = MessageBox.Show(string.Format("TechWriter will need to close your project during the update process.\nDo you want to save the changes to {0}?",
                           (mProject.Name == null ? "(Untitled)" : mProject.Name)),
                           "TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        if (result == DialogResult.Yes)
                        {
                            SaveProject();
                            if (mProject.IsDirty)
                            {
                                return;
                            }
                        }
                    }

                    // The updater is looked up next to the executable first, then in two relative
                    // build-output folders; if none exists the throw lands in the catch below.
                    string exeName = Path.Combine(Application.StartupPath, "ProductUpdater.exe");
                    if (!System.IO.File.Exists(exeName))
                    {
                        exeName = Path.Combine(Application.StartupPath, "..\\..\\..\\ProductUpdater\\bin\\Debug\\ProductUpdater.exe");
                    }
                    if (!System.IO.File.Exists(exeName))
                    {
                        exeName = Path.Combine(Application.StartupPath, "..\\..\\..\\ProductUpdater\\bin\\Release\\ProductUpdater.exe");
                    }
                    if (!System.IO.File.Exists(exeName))
                    {
                        throw new InvalidOperationException("Unable to locate ProductUpdater.exe");
                    }

                    ProductUpdate.GetLatestDownloadRequestType downloadRequest = new ProductUpdate.GetLatestDownloadRequestType();
                    downloadRequest.GetLatestDownloadProductCode = ProductCode;
                    ProductUpdate.GetLatestDownloadResponseType downloadResponse = service.GetLatestDownload(downloadRequest);
                    if (downloadResponse.GetLatestDownloadSuccessful)
                    {
                        string downloadURL = downloadResponse.GetLatestDownloadUrl;
                        string executableName = Application.ExecutablePath;
                        // GetTempFileName creates an empty file; it is deleted and the updater is
                        // copied to that name plus ".exe", so the running copy is a separate file.
                        string tempFileName = Path.GetTempFileName();
                        string arguments = null;
                        if (mProject != null)
                        {
                            // Arguments are the quoted download URL, this executable's path and,
                            // when a project is open, its path.
                            arguments = string.Format("\"{0}\" \"{1}\" \"{2}\"", downloadURL, executableName, mProject.Path);
                        }
                        else
                        {
                            arguments = string.Format("\"{0}\" \"{1}\"", downloadURL, executableName);
                        }

                        File.Delete(tempFileName);
                        File.Copy(exeName, tempFileName + ".exe");

                        Process.Start(tempFileName + ".exe", arguments);

                        // Exits at once so the updater can proceed; no further code in this form
                        // runs.
                        Environment.Exit(-1);
                    }
                    else
                    {
                        throw new InvalidOperationException("Failed to retrieve download information: " + downloadResponse.GetLatestDownloadStatus);
                    }
                }
                else if (!automatic)
                {
                    UpdateDialog dialog = new UpdateDialog("TechWriter Updates", "There are no new updates at this time.", false);
                    dialog.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
                    dialog.ShowDialog();
                    Properties.Settings.Default["CheckForUpdates"] = dialog.CheckForUpdates;
                    Properties.Settings.Default.Save();
                }
            }
            catch (InvalidOperationException e)
            {
                if (!automatic)
                {
                    UpdateDialog dialog = new UpdateDialog("TechWriter Updates", "Unable to check server for updates at this time:\n\n" + e.Message, false);
                    dialog.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
                    dialog.ShowDialog();
                    Properties.Settings.Default["CheckForUpdates"] = dialog.CheckForUpdates;
                    Properties.Settings.Default.Save();
                }
            }
        }
        #endregion

        #region CSV

        /// <summary>
        /// Any result other than Cancel proceeds; IO and access errors are shown as plain messages.
        /// </summary>
        private void mExportItem_Click(object sender, EventArgs e)
        {
            DialogResult result = mExportFileDialog.ShowDialog();
            if (result != DialogResult.Cancel)
            {
                try
                {
                    Annotation.Export(mProject, mExportFileDialog.FileName);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// A successful import marks the project dirty and refreshes the annotation tab only if it
        /// is showing.
        /// </summary>
        private void mImportItem_Click(object sender, EventArgs e)
        {
            DialogResult result = mImportFileDialog.ShowDialog();
            if (result != DialogResult.Cancel)
            {
                try
                {
                    Annotation.Import(mProject, mImportFileDialog.FileName);
                    UpdateProject();
                    if (mMainTabs.SelectedTab == mAnnotatePage)
                    {
                        mAnnotateTab.Bind(mProject);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built control tree. The constructor replaces the options tab and subscribes the
        /// resize handler after this runs, so layout here does not move the build button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mMainTabs = new System.Windows.Forms.TabControl();
            this.mSourcePage = new System.Windows.Forms.TabPage();
            this.mSourceTab = new SourceTab();
            this.mFilterPage = new System.Windows.Forms.TabPage();
            this.mFilterTab = new FilterTab();
            this.mAnnotatePage = new System.Windows.Forms.TabPage();
            this.mAnnotateTab = new AnnotateTab();
            this.mOptionsPage = new System.Windows.Forms.TabPage();
            this.mOptionsTab = new OptionsTab();
            this.mOutputPage = new System.Windows.Forms.TabPage();
            this.mOutputTab = new OutputTab();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mMainPanel = new System.Windows.Forms.Panel();
            this.mStatus = new System.Windows.Forms.Label();
            this.mSpinner = new CircularProgress.SpinningProgress.SpinningProgress();
            this.mBuildButton = new System.Windows.Forms.Button();
            this.mMainMenu = new System.Windows.Forms.MenuStrip();
            this.mFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mNewProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mOpenProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCloseProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mImportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mSaveProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSaveProjectAsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mExportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mRecentProjectsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mBuyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mEnterSerialItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mLicenseSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mExitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mBuildMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mBuildProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mBuildHelpItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mBuildWebItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mViewOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mSearchItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mContentsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mIndexItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mUpdateItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mAboutItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mWorker = new System.ComponentModel.BackgroundWorker();
            this.mMainBar = new System.Windows.Forms.ToolStrip();
            this.mBarNew = new System.Windows.Forms.ToolStripButton();
            this.mBarOpen = new System.Windows.Forms.ToolStripButton();
            this.mBarSave = new System.Windows.Forms.ToolStripButton();
            this.mBarBuild = new System.Windows.Forms.ToolStripButton();
            this.mImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mExportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mMainTabs.SuspendLayout();
            this.mSourcePage.SuspendLayout();
            this.mFilterPage.SuspendLayout();
            this.mAnnotatePage.SuspendLayout();
            this.mOptionsPage.SuspendLayout();
            this.mOutputPage.SuspendLayout();
            this.mMainPanel.SuspendLayout();
            this.mMainMenu.SuspendLayout();
            this.mMainBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mMainTabs
            // 
            this.mMainTabs.Controls.Add(this.mSourcePage);
            this.mMainTabs.Controls.Add(this.mFilterPage);
            this.mMainTabs.Controls.Add(this.mAnnotatePage);
            this.mMainTabs.Controls.Add(this.mOptionsPage);
            this.mMainTabs.Controls.Add(this.mOutputPage);
            this.mMainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMainTabs.ImageList = this.mImageList;
            this.mMainTabs.ItemSize = new System.Drawing.Size(93, 24);
            this.mMainTabs.Location = new System.Drawing.Point(8, 8);
            this.mMainTabs.Name = "mMainTabs";
            this.mMainTabs.SelectedIndex = 0;
            this.mMainTabs.Size = new System.Drawing.Size(753, 443);
            this.mMainTabs.TabIndex = 0;
            this.mMainTabs.SelectedIndexChanged += new System.EventHandler(this.mMainTabs_SelectedIndexChanged);
            // 
            // mSourcePage
            // 
            this.mSourcePage.Controls.Add(this.mSourceTab);
            this.mSourcePage.ImageIndex = 0;
            this.mSourcePage.Location = new System.Drawing.Point(4, 28);
            this.mSourcePage.Name = "mSourcePage";
            this.mSourcePage.Padding = new System.Windows.Forms.Padding(8);
            this.mSourcePage.Size = new System.Drawing.Size(745, 411);
            this.mSourcePage.TabIndex = 0;
            this.mSourcePage.Text = "Sources";
            this.mSourcePage.UseVisualStyleBackColor = true;
            // 
            // mSourceTab
            // 
            this.mSourceTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSourceTab.Location = new System.Drawing.Point(8, 8);
            this.mSourceTab.Name = "mSourceTab";
            this.mSourceTab.Size = new System.Drawing.Size(729, 395);
            this.mSourceTab.TabIndex = 0;
            // 
            // mFilterPage
            // 
            this.mFilterPage.BackColor = System.Drawing.Color.Transparent;
            this.mFilterPage.Controls.Add(this.mFilterTab);
            this.mFilterPage.ImageIndex = 4;
            this.mFilterPage.Location = new System.Drawing.Point(4, 28);
            this.mFilterPage.Name = "mFilterPage";
            this.mFilterPage.Padding = new System.Windows.Forms.Padding(3);
            this.mFilterPage.Size = new System.Drawing.Size(745, 411);
            this.mFilterPage.TabIndex = 5;
            this.mFilterPage.Text = "Filtering";
            this.mFilterPage.UseVisualStyleBackColor = true;
            // 
            // mFilterTab
            // 
            this.mFilterTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mFilterTab.Location = new System.Drawing.Point(3, 3);
            this.mFilterTab.Name = "mFilterTab";
            this.mFilterTab.Size = new System.Drawing.Size(739, 405);
            this.mFilterTab.TabIndex = 0;
            // 
            // mAnnotatePage
            // 
            this.mAnnotatePage.BackColor = System.Drawing.Color.Transparent;
            this.mAnnotatePage.Controls.Add(this.mAnnotateTab);
            this.mAnnotatePage.ImageIndex = 2;
            this.mAnnotatePage.Location = new System.Drawing.Point(4, 28);
            this.mAnnotatePage.Name = "mAnnotatePage";
            this.mAnnotatePage.Padding = new System.Windows.Forms.Padding(3);
            this.mAnnotatePage.Size = new System.Drawing.Size(745, 411);
            this.mAnnotatePage.TabIndex = 3;
            this.mAnnotatePage.Text = "Annotations";
            this.mAnnotatePage.UseVisualStyleBackColor = true;
            // 
            // mAnnotateTab
            // 
            this.mAnnotateTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mAnnotateTab.Location = new System.Drawing.Point(3, 3);
            this.mAnnotateTab.Name = "mAnnotateTab";
            this.mAnnotateTab.Size = new System.Drawing.Size(739, 405);
            this.mAnnotateTab.TabIndex = 0;
            // 
            // mOptionsPage
            // 
            this.mOptionsPage.Controls.Add(this.mOptionsTab);
            this.mOptionsPage.ImageIndex = 5;
            this.mOptionsPage.Location = new System.Drawing.Point(4, 28);
            this.mOptionsPage.Name = "mOptionsPage";
            this.mOptionsPage.Size = new System.Drawing.Size(745, 411);
            this.mOptionsPage.TabIndex = 6;
            this.mOptionsPage.Text = "Options";
            this.mOptionsPage.UseVisualStyleBackColor = true;
            // 
            // mOptionsTab
            // 
            this.mOptionsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mOptionsTab.Location = new System.Drawing.Point(0, 0);
            this.mOptionsTab.Name = "mOptionsTab";
            this.mOptionsTab.Size = new System.Drawing.Size(745, 411);
            this.mOptionsTab.TabIndex = 0;
            // 
            // mOutputPage
            // 
            this.mOutputPage.BackColor = System.Drawing.Color.Transparent;
            this.mOutputPage.Controls.Add(this.mOutputTab);
            this.mOutputPage.ImageIndex = 1;
            this.mOutputPage.Location = new System.Drawing.Point(4, 28);
            this.mOutputPage.Name = "mOutputPage";
            this.mOutputPage.Padding = new System.Windows.Forms.Padding(3);
            this.mOutputPage.Size = new System.Drawing.Size(745, 411);
            this.mOutputPage.TabIndex = 1;
            this.mOutputPage.Text = "Output ";
            this.mOutputPage.UseVisualStyleBackColor = true;
            // 
            // mOutputTab
            // 
            this.mOutputTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mOutputTab.Location = new System.Drawing.Point(3, 3);
            this.mOutputTab.Name = "mOutputTab";
            this.mOutputTab.Size = new System.Drawing.Size(739, 405);
            this.mOutputTab.TabIndex = 0;
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "DatabaseSources.png");
            this.mImageList.Images.SetKeyName(1, "Output.png");
            this.mImageList.Images.SetKeyName(2, "Annotations.png");
            this.mImageList.Images.SetKeyName(3, "Build.png");
            this.mImageList.Images.SetKeyName(4, "Filtering.png");
            this.mImageList.Images.SetKeyName(5, "Options.png");
            this.mImageList.Images.SetKeyName(6, "SchemaSources.png");
            this.mImageList.Images.SetKeyName(7, "WebServiceSources.png");
            // 
            // mMainPanel
            // 
            this.mMainPanel.Controls.Add(this.mMainTabs);
            this.mMainPanel.Controls.Add(this.mStatus);
            this.mMainPanel.Controls.Add(this.mSpinner);
            this.mMainPanel.Controls.Add(this.mBuildButton);
            this.mMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMainPanel.Location = new System.Drawing.Point(0, 49);
            this.mMainPanel.Name = "mMainPanel";
            this.mMainPanel.Padding = new System.Windows.Forms.Padding(8, 8, 8, 50);
            this.mMainPanel.Size = new System.Drawing.Size(769, 501);
            this.mMainPanel.TabIndex = 2;
            // 
            // mStatus
            // 
            this.mStatus.AutoSize = true;
            this.mStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.mStatus.Location = new System.Drawing.Point(60, 466);
            this.mStatus.Name = "mStatus";
            this.mStatus.Size = new System.Drawing.Size(0, 20);
            this.mStatus.TabIndex = 3;
            // 
            // mSpinner
            // 
            this.mSpinner.AutoIncrementFrequency = 100D;
            this.mSpinner.Enabled = false;
            this.mSpinner.Location = new System.Drawing.Point(11, 460);
            this.mSpinner.Name = "mSpinner";
            this.mSpinner.Size = new System.Drawing.Size(30, 30);
            this.mSpinner.TabIndex = 2;
            this.mSpinner.TransistionSegment = 1;
            this.mSpinner.Visible = false;
            // 
            // mBuildButton
            // 
            this.mBuildButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mBuildButton.ImageIndex = 3;
            this.mBuildButton.ImageList = this.mImageList;
            this.mBuildButton.Location = new System.Drawing.Point(599, 462);
            this.mBuildButton.Name = "mBuildButton";
            this.mBuildButton.Size = new System.Drawing.Size(158, 28);
            this.mBuildButton.TabIndex = 1;
            this.mBuildButton.Text = "Build Documentation";
            this.mBuildButton.UseVisualStyleBackColor = true;
            this.mBuildButton.Click += new System.EventHandler(this.mBuildButton_Click);
            // 
            // mMainMenu
            // 
            this.mMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFileMenu,
            this.mBuildMenu,
            this.mHelpMenu});
            this.mMainMenu.Location = new System.Drawing.Point(0, 0);
            this.mMainMenu.Name = "mMainMenu";
            this.mMainMenu.Size = new System.Drawing.Size(769, 24);
            this.mMainMenu.TabIndex = 1;
            this.mMainMenu.Text = "menuStrip1";
            // 
            // mFileMenu
            // 
            this.mFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mNewProjectItem,
            this.mOpenProjectItem,
            this.mCloseProjectItem,
            this.mImportItem,
            this.toolStripMenuItem1,
            this.mSaveProjectItem,
            this.mSaveProjectAsItem,
            this.mExportItem,
            this.toolStripMenuItem3,
            this.mRecentProjectsItem,
            this.toolStripMenuItem2,
            this.mBuyItem,
            this.mEnterSerialItem,
            this.mLicenseSeparator,
            this.mExitItem});
            this.mFileMenu.Name = "mFileMenu";
            this.mFileMenu.Size = new System.Drawing.Size(35, 20);
            this.mFileMenu.Text = "&File";
            // 
            // mNewProjectItem
            // 
            this.mNewProjectItem.Image = Properties.Resources.New;
            this.mNewProjectItem.Name = "mNewProjectItem";
            this.mNewProjectItem.Size = new System.Drawing.Size(192, 22);
            this.mNewProjectItem.Text = "&New Project...";
            this.mNewProjectItem.Click += new System.EventHandler(this.mNewProjectItem_Click);
            // 
            // mOpenProjectItem
            // 
            this.mOpenProjectItem.Image = Properties.Resources.Open;
            this.mOpenProjectItem.Name = "mOpenProjectItem";
            this.mOpenProjectItem.Size = new System.Drawing.Size(192, 22);
            this.mOpenProjectItem.Text = "&Open Project...";
            this.mOpenProjectItem.Click += new System.EventHandler(this.mOpenProjectItem_Click);
            // 
            // mCloseProjectItem
            // 
            this.mCloseProjectItem.Image = Properties.Resources.Close;
            this.mCloseProjectItem.Name = "mCloseProjectItem";
            this.mCloseProjectItem.Size = new System.Drawing.Size(192, 22);
            this.mCloseProjectItem.Text = "&Close Project";
            this.mCloseProjectItem.Click += new System.EventHandler(this.mCloseProjectItem_Click);
            // 
            // mImportItem
            // 
            this.mImportItem.Name = "mImportItem";
            this.mImportItem.Size = new System.Drawing.Size(192, 22);
            this.mImportItem.Text = "Import Annotations...";
            this.mImportItem.Click += new System.EventHandler(this.mImportItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(189, 6);
            // 
            // mSaveProjectItem
            // 
            this.mSaveProjectItem.Image = Properties.Resources.Save;
            this.mSaveProjectItem.Name = "mSaveProjectItem";
            this.mSaveProjectItem.Size = new System.Drawing.Size(192, 22);
            this.mSaveProjectItem.Text = "Save Project";
            this.mSaveProjectItem.Click += new System.EventHandler(this.mSaveProjectItem_Click);
            // 
            // mSaveProjectAsItem
            // 
            this.mSaveProjectAsItem.Name = "mSaveProjectAsItem";
            this.mSaveProjectAsItem.Size = new System.Drawing.Size(192, 22);
            this.mSaveProjectAsItem.Text = "Save Project As...";
            this.mSaveProjectAsItem.Click += new System.EventHandler(this.mSaveProjectAsItem_Click);
            // 
            // mExportItem
            // 
            this.mExportItem.Name = "mExportItem";
            this.mExportItem.Size = new System.Drawing.Size(192, 22);
            this.mExportItem.Text = "Export Annotations...";
            this.mExportItem.Click += new System.EventHandler(this.mExportItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(189, 6);
            // 
            // mRecentProjectsItem
            // 
            this.mRecentProjectsItem.Name = "mRecentProjectsItem";
            this.mRecentProjectsItem.Size = new System.Drawing.Size(192, 22);
            this.mRecentProjectsItem.Text = "Recent Projects";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(189, 6);
            // 
            // mBuyItem
            // 
            this.mBuyItem.Name = "mBuyItem";
            this.mBuyItem.Size = new System.Drawing.Size(192, 22);
            this.mBuyItem.Text = "Buy License...";
            this.mBuyItem.Visible = false;
            this.mBuyItem.Click += new System.EventHandler(this.mBuyItem_Click);
            // 
            // mEnterSerialItem
            // 
            this.mEnterSerialItem.Name = "mEnterSerialItem";
            this.mEnterSerialItem.Size = new System.Drawing.Size(192, 22);
            this.mEnterSerialItem.Text = "Enter Serial Number...";
            this.mEnterSerialItem.Visible = false;
            this.mEnterSerialItem.Click += new System.EventHandler(this.mEnterSerialItem_Click);
            // 
            // mLicenseSeparator
            // 
            this.mLicenseSeparator.Name = "mLicenseSeparator";
            this.mLicenseSeparator.Size = new System.Drawing.Size(189, 6);
            this.mLicenseSeparator.Visible = false;
            // 
            // mExitItem
            // 
            this.mExitItem.Name = "mExitItem";
            this.mExitItem.Size = new System.Drawing.Size(192, 22);
            this.mExitItem.Text = "E&xit";
            this.mExitItem.Click += new System.EventHandler(this.mExitItem_Click);
            // 
            // mBuildMenu
            // 
            this.mBuildMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mBuildProjectItem,
            this.mSeparator1,
            this.mBuildHelpItem,
            this.mBuildWebItem,
            this.mSeparator2,
            this.mViewOutput});
            this.mBuildMenu.Name = "mBuildMenu";
            this.mBuildMenu.Size = new System.Drawing.Size(41, 20);
            this.mBuildMenu.Text = "&Build";
            // 
            // mBuildProjectItem
            // 
            this.mBuildProjectItem.Image = Properties.Resources.Build;
            this.mBuildProjectItem.Name = "mBuildProjectItem";
            this.mBuildProjectItem.Size = new System.Drawing.Size(201, 22);
            this.mBuildProjectItem.Text = "Build All";
            this.mBuildProjectItem.Click += new System.EventHandler(this.mBuildProjectItem_Click);
            // 
            // mSeparator1
            // 
            this.mSeparator1.Name = "mSeparator1";
            this.mSeparator1.Size = new System.Drawing.Size(198, 6);
            // 
            // mBuildHelpItem
            // 
            this.mBuildHelpItem.Name = "mBuildHelpItem";
            this.mBuildHelpItem.Size = new System.Drawing.Size(201, 22);
            this.mBuildHelpItem.Text = "Build Help File Output";
            // 
            // mBuildWebItem
            // 
            this.mBuildWebItem.Name = "mBuildWebItem";
            this.mBuildWebItem.Size = new System.Drawing.Size(201, 22);
            this.mBuildWebItem.Text = "Build Web Pages Output";
            // 
            // mSeparator2
            // 
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(198, 6);
            // 
            // mViewOutput
            // 
            this.mViewOutput.Checked = true;
            this.mViewOutput.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mViewOutput.Name = "mViewOutput";
            this.mViewOutput.Size = new System.Drawing.Size(201, 22);
            this.mViewOutput.Text = "View Output after Build";
            this.mViewOutput.Click += new System.EventHandler(this.mViewOutput_Click);
            // 
            // mHelpMenu
            // 
            this.mHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mSearchItem,
            this.mContentsItem,
            this.mIndexItem,
            this.toolStripMenuItem6,
            this.mUpdateItem,
            this.toolStripMenuItem4,
            this.mAboutItem});
            this.mHelpMenu.Name = "mHelpMenu";
            this.mHelpMenu.Size = new System.Drawing.Size(40, 20);
            this.mHelpMenu.Text = "&Help";
            // 
            // mSearchItem
            // 
            this.mSearchItem.Image = Properties.Resources.Search;
            this.mSearchItem.Name = "mSearchItem";
            this.mSearchItem.Size = new System.Drawing.Size(174, 22);
            this.mSearchItem.Text = "Search";
            this.mSearchItem.Click += new System.EventHandler(this.mSearchItem_Click);
            // 
            // mContentsItem
            // 
            this.mContentsItem.Image = Properties.Resources.Help2;
            this.mContentsItem.Name = "mContentsItem";
            this.mContentsItem.Size = new System.Drawing.Size(174, 22);
            this.mContentsItem.Text = "Contents";
            this.mContentsItem.Click += new System.EventHandler(this.mContentsItem_Click);
            // 
            // mIndexItem
            // 
            this.mIndexItem.Image = Properties.Resources.HelpIndex;
            this.mIndexItem.Name = "mIndexItem";
            this.mIndexItem.Size = new System.Drawing.Size(174, 22);
            this.mIndexItem.Text = "Index";
            this.mIndexItem.Click += new System.EventHandler(this.mIndexItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(171, 6);
            // 
            // mUpdateItem
            // 
            this.mUpdateItem.Name = "mUpdateItem";
            this.mUpdateItem.Size = new System.Drawing.Size(174, 22);
            this.mUpdateItem.Text = "Check for Updates";
            this.mUpdateItem.Click += new System.EventHandler(this.mUpdateItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(171, 6);
            // 
            // mAboutItem
            // 
            this.mAboutItem.Name = "mAboutItem";
            this.mAboutItem.Size = new System.Drawing.Size(174, 22);
            this.mAboutItem.Text = "About TechWriter";
            this.mAboutItem.Click += new System.EventHandler(this.mAboutItem_Click);
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "TechWriter database projects (*.dbproj)|*.dbproj";
            // 
            // mSaveFileDialog
            // 
            this.mSaveFileDialog.Filter = "TechWriter database projects (*.dbproj)|*.dbproj";
            this.mSaveFileDialog.Title = "Save Project As";
            // 
            // mWorker
            // 
            this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
            this.mWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mWorker_RunWorkerCompleted);
            // 
            // mMainBar
            // 
            this.mMainBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mBarNew,
            this.mBarOpen,
            this.mBarSave,
            this.mBarBuild});
            this.mMainBar.Location = new System.Drawing.Point(0, 24);
            this.mMainBar.Name = "mMainBar";
            this.mMainBar.Size = new System.Drawing.Size(769, 25);
            this.mMainBar.TabIndex = 4;
            this.mMainBar.Text = "toolStrip1";
            // 
            // mBarNew
            // 
            this.mBarNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarNew.Image = Properties.Resources.New;
            this.mBarNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarNew.Name = "mBarNew";
            this.mBarNew.Size = new System.Drawing.Size(23, 22);
            this.mBarNew.Text = "New Project";
            this.mBarNew.Click += new System.EventHandler(this.mBarNew_Click);
            // 
            // mBarOpen
            // 
            this.mBarOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarOpen.Image = Properties.Resources.Open;
            this.mBarOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarOpen.Name = "mBarOpen";
            this.mBarOpen.Size = new System.Drawing.Size(23, 22);
            this.mBarOpen.Text = "Open Project";
            this.mBarOpen.Click += new System.EventHandler(this.mBarOpen_Click);
            // 
            // mBarSave
            // 
            this.mBarSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarSave.Image = Properties.Resources.Save;
            this.mBarSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarSave.Name = "mBarSave";
            this.mBarSave.Size = new System.Drawing.Size(23, 22);
            this.mBarSave.Text = "Save Project";
            this.mBarSave.Click += new System.EventHandler(this.mBarSave_Click);
            // 
            // mBarBuild
            // 
            this.mBarBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarBuild.Image = Properties.Resources.Build;
            this.mBarBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarBuild.Name = "mBarBuild";
            this.mBarBuild.Size = new System.Drawing.Size(23, 22);
            this.mBarBuild.Text = "Build";
            this.mBarBuild.Click += new System.EventHandler(this.mBarBuild_Click);
            // 
            // mImportFileDialog
            // 
            this.mImportFileDialog.Filter = "CSV (Comma delimited) (*.csv)|*.csv";
            // 
            // mExportFileDialog
            // 
            this.mExportFileDialog.Filter = "CSV (Comma delimited) (*.csv)|*.csv";
            this.mExportFileDialog.Title = "Export Annotations As";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(769, 550);
            this.Controls.Add(this.mMainPanel);
            this.Controls.Add(this.mMainBar);
            this.Controls.Add(this.mMainMenu);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TechWriter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.mMainTabs.ResumeLayout(false);
            this.mSourcePage.ResumeLayout(false);
            this.mFilterPage.ResumeLayout(false);
            this.mAnnotatePage.ResumeLayout(false);
            this.mOptionsPage.ResumeLayout(false);
            this.mOutputPage.ResumeLayout(false);
            this.mMainPanel.ResumeLayout(false);
            this.mMainPanel.PerformLayout();
            this.mMainMenu.ResumeLayout(false);
            this.mMainMenu.PerformLayout();
            this.mMainBar.ResumeLayout(false);
            this.mMainBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
