/*
 * A wizard source page that edits an OracleSource. The data source, user name and password boxes
 * are bound two-way to the source, while the pair of authentication radio buttons is mapped by
 * hand onto its IntegratedSecurity flag. Bind must run before any edit reaches a source; until
 * then the radio handler only enables or disables the credential boxes. IsValid requires a
 * non-blank data source, and each text change calls the base UpdateUI. The data-source box widens
 * along with the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;

namespace Jaltetor.TechWriter
{
    public class OracleSourcePage : SourcePage
    {
        public OracleSourcePage()
        {
            InitializeComponent();
            mOriginalHeight = Height;
            mOriginalWidth = Width;
            mOriginalDataSourceWidth = mDataSource.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new EventHandler(this.OracleSourcePage_Resize);
        }

        /// <summary>
        /// Routes the base-class call to the typed overload; a source of any other type becomes
        /// null through the as-cast and raises ArgumentNullException there.
        /// </summary>
        public override void Bind(Source source)
        {
            Bind(source as OracleSource);
        }

        public void Bind(OracleSource source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            mSource = source;

            BindField(mDataSource, "Text", mSource, "DataSource");
            BindField(mUserName, "Text", mSource, "UserName");
            BindField(mPassword, "Text", mSource, "Password");
            // When these assignments change the database button, its CheckedChanged handler runs
            // with mSource already set, so it writes back the same IntegratedSecurity value and
            // sets the credential boxes to match.
            mUseWindowsAuthentication.Checked = mSource.IntegratedSecurity;
            mUseDatabaseAuthentication.Checked = !mSource.IntegratedSecurity;
            UpdateUI();
        }

        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public override bool IsValid(bool suppressMessages)
        {
            // Trim makes a box holding only spaces count as empty.
            if (mDataSource.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Data source must be selected.",
                        "Missing Data Source", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        private void mUseDatabaseAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // Credentials are editable only under Oracle authentication; the designer starts them
            // disabled to match the Windows button being checked.
            mUserName.Enabled = mUseDatabaseAuthentication.Checked;
            mPassword.Enabled = mUseDatabaseAuthentication.Checked;

            // Checks for a null source because the user can toggle the buttons before Bind has
            // supplied one.
            if (mSource != null)
                mSource.IntegratedSecurity = mUseWindowsAuthentication.Checked;
        }

        private void OracleSourcePage_Resize(object sender, EventArgs e)
        {
            // For example, widening the page from 386 to 436 gives cx 50 and turns the 361-wide
            // box into 411.
            int cx = Width - mOriginalWidth;

            mDataSource.Width = mOriginalDataSourceWidth + cx;
        }

        private void OracleSourcePage_Load(object sender, EventArgs e)
        {
            // Puts the caret in the one required field when the page first loads.
            mDataSource.Focus();
        }

        private void mDataSource_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mDataSourceLabel = new Label();
            this.mUserNameLabel = new Label();
            this.mPasswordLabel = new Label();
            this.mDataSource = new TextBox();
            this.mUserName = new TextBox();
            this.mPassword = new TextBox();
            this.ctlOpenFileDialog = new OpenFileDialog();
            this.mUseDatabaseAuthentication = new RadioButton();
            this.mUseWindowsAuthentication = new RadioButton();
            this.SuspendLayout();
            // 
            // mDataSourceLabel
            // 
            this.mDataSourceLabel.AutoSize = true;
            this.mDataSourceLabel.Location = new Point(12, 13);
            this.mDataSourceLabel.Name = "mDataSourceLabel";
            this.mDataSourceLabel.Size = new Size(70, 13);
            this.mDataSourceLabel.TabIndex = 0;
            this.mDataSourceLabel.Text = "Data Source:";
            // 
            // mUserNameLabel
            // 
            this.mUserNameLabel.AutoSize = true;
            this.mUserNameLabel.Location = new Point(32, 119);
            this.mUserNameLabel.Name = "mUserNameLabel";
            this.mUserNameLabel.Size = new Size(63, 13);
            this.mUserNameLabel.TabIndex = 1;
            this.mUserNameLabel.Text = "User Name:";
            // 
            // mPasswordLabel
            // 
            this.mPasswordLabel.AutoSize = true;
            this.mPasswordLabel.Location = new Point(32, 145);
            this.mPasswordLabel.Name = "mPasswordLabel";
            this.mPasswordLabel.Size = new Size(56, 13);
            this.mPasswordLabel.TabIndex = 2;
            this.mPasswordLabel.Text = "Password:";
            // 
            // mDataSource
            // 
            this.mDataSource.Location = new Point(15, 29);
            this.mDataSource.Name = "mDataSource";
            this.mDataSource.Size = new Size(361, 20);
            this.mDataSource.TabIndex = 0;
            this.mDataSource.TextChanged += new EventHandler(this.mDataSource_TextChanged);
            // 
            // mUserName
            // 
            this.mUserName.Enabled = false;
            this.mUserName.Location = new Point(122, 116);
            this.mUserName.Name = "mUserName";
            this.mUserName.Size = new Size(175, 20);
            this.mUserName.TabIndex = 3;
            // 
            // mPassword
            // 
            this.mPassword.Enabled = false;
            this.mPassword.Location = new Point(122, 142);
            this.mPassword.Name = "mPassword";
            this.mPassword.PasswordChar = '*';
            this.mPassword.Size = new Size(175, 20);
            this.mPassword.TabIndex = 4;
            // 
            // mUseDatabaseAuthentication
            // 
            this.mUseDatabaseAuthentication.AutoSize = true;
            this.mUseDatabaseAuthentication.Location = new Point(15, 90);
            this.mUseDatabaseAuthentication.Name = "mUseDatabaseAuthentication";
            this.mUseDatabaseAuthentication.Size = new Size(198, 17);
            this.mUseDatabaseAuthentication.TabIndex = 2;
            this.mUseDatabaseAuthentication.Text = "Connect using Oracle Authentication";
            this.mUseDatabaseAuthentication.UseVisualStyleBackColor = true;
            this.mUseDatabaseAuthentication.CheckedChanged += new EventHandler(this.mUseDatabaseAuthentication_CheckedChanged);
            // 
            // mUseWindowsAuthentication
            // 
            this.mUseWindowsAuthentication.AutoSize = true;
            this.mUseWindowsAuthentication.Checked = true;
            this.mUseWindowsAuthentication.Location = new Point(15, 64);
            this.mUseWindowsAuthentication.Name = "mUseWindowsAuthentication";
            this.mUseWindowsAuthentication.Size = new Size(211, 17);
            this.mUseWindowsAuthentication.TabIndex = 1;
            this.mUseWindowsAuthentication.TabStop = true;
            this.mUseWindowsAuthentication.Text = "Connect using Windows Authentication";
            this.mUseWindowsAuthentication.UseVisualStyleBackColor = true;
            // 
            // OracleSourcePage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mUseDatabaseAuthentication);
            this.Controls.Add(this.mUseWindowsAuthentication);
            this.Controls.Add(this.mPassword);
            this.Controls.Add(this.mDataSourceLabel);
            this.Controls.Add(this.mPasswordLabel);
            this.Controls.Add(this.mDataSource);
            this.Controls.Add(this.mUserNameLabel);
            this.Controls.Add(this.mUserName);
            this.Heading = "Setup Oracle Connection";
            this.Name = "OracleSourcePage";
            this.Size = new Size(386, 182);
            this.Summary = "Specify the Oracle data source and security settings.";
            this.Load += new EventHandler(this.OracleSourcePage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private Label mDataSourceLabel;
        private Label mUserNameLabel;
        private Label mPasswordLabel;
        private TextBox mDataSource;
        private TextBox mUserName;
        private TextBox mPassword;
        private OpenFileDialog ctlOpenFileDialog;
        private RadioButton mUseDatabaseAuthentication;
        private RadioButton mUseWindowsAuthentication;

        #endregion

        #region Variables

        private OracleSource mSource;
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalDataSourceWidth;

        #endregion
    }
}
