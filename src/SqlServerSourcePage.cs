/*
 * A wizard source page that edits a SqlServerSource. The server, database, user name and password
 * boxes are bound two-way to the source, while the two authentication radio buttons are mapped by
 * hand onto its IntegratedSecurity flag. Bind must come first for edits to reach a source. IsValid
 * requires a non-blank server and database name, checked in that order, and the server and
 * database text changes call the base UpdateUI. On resize, both name boxes widen by the same
 * amount from one recorded width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;

namespace Jaltetor.TechWriter
{
    public class SqlServerSourcePage : SourcePage
    {
        public SqlServerSourcePage()
        {
            InitializeComponent();
            mOriginalHeight = Height;
            mOriginalWidth = Width;
            // One width is recorded for both name boxes because the designer gives each of them
            // 364.
            mOriginalNameWidth = mServerName.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new EventHandler(this.SqlServerSourcePage_Resize);
        }

        /// <summary>
        /// A source that is not a SqlServerSource becomes null via the as-cast and is rejected by
        /// the typed overload.
        /// </summary>
        public override void Bind(Source source)
        {
            Bind(source as SqlServerSource);
        }

        public void Bind(SqlServerSource source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            mSource = source;

            BindField(mServerName, "Text", mSource, "ServerName");
            BindField(mDatabaseName, "Text", mSource, "DatabaseName");
            BindField(mUserName, "Text", mSource, "UserName");
            BindField(mPassword, "Text", mSource, "Password");
            // The designer starts with the Windows button checked. These two assignments bring
            // both buttons, and through the CheckedChanged handler the credential boxes, in line
            // with the source.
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
            // The server is checked before the database, so when both are blank only the server
            // message appears.
            if (mServerName.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Server name must be specified.",
                        "Missing Server Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            if (mDatabaseName.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Database name must be specified.",
                        "Missing Database Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }
        private void mUseDatabaseAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // User name and password are editable only under SQL Server authentication, and the
            // designer starts them disabled.
            mUserName.Enabled = mUseDatabaseAuthentication.Checked;
            mPassword.Enabled = mUseDatabaseAuthentication.Checked;

            // Skipped before Bind, when there is no source to update; otherwise the flag is copied
            // from the Windows button.
            if (mSource != null)
                mSource.IntegratedSecurity = mUseWindowsAuthentication.Checked;
        }

        private void mServerName_TextChanged(object sender, EventArgs e)
        {
            List<string> list = (List<string>)mServerList.DataSource;

            if (!list.Contains(mServerList.Text))
                list.Add(mServerList.Text);
        }

        private void SqlServerSourcePage_Resize(object sender, EventArgs e)
        {
            // For example, widening the page from 392 to 442 gives cx 50, so each name box becomes
            // 414 wide.
            int cx = Width - mOriginalWidth;

            mServerName.Width = mOriginalNameWidth + cx;
            mDatabaseName.Width = mOriginalNameWidth + cx;
        }

        private void SqlServerSourcePage_Load(object sender, EventArgs e)
        {
            // Puts the caret in the first required field when the page first loads.
            mServerName.Focus();
        }

        /// <summary>
        /// The designer wires this to the server box, so wizard state refreshes as the server name
        /// is typed.
        /// </summary>
        private void mServerName_TextChanged_1(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void mDatabaseName_TextChanged(object sender, EventArgs e)
        {
            // Refreshes the page state as the database name changes, since it is the second
            // required field.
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
            this.mServerLabel = new Label();
            this.mUserNameLabel = new Label();
            this.mPasswordLabel = new Label();
            this.mUserName = new TextBox();
            this.mPassword = new TextBox();
            this.ctlOpenFileDialog = new OpenFileDialog();
            this.mDatabaseLabel = new Label();
            this.mServerList = new ComboBox();
            this.mUseWindowsAuthentication = new RadioButton();
            this.mUseDatabaseAuthentication = new RadioButton();
            this.mDatabaseName = new TextBox();
            this.mServerName = new TextBox();
            this.SuspendLayout();
            // 
            // mServerLabel
            // 
            this.mServerLabel.AutoSize = true;
            this.mServerLabel.Location = new Point(12, 13);
            this.mServerLabel.Name = "mServerLabel";
            this.mServerLabel.Size = new Size(41, 13);
            this.mServerLabel.TabIndex = 1;
            this.mServerLabel.Text = "Server:";
            // 
            // mUserNameLabel
            // 
            this.mUserNameLabel.AutoSize = true;
            this.mUserNameLabel.Location = new Point(31, 163);
            this.mUserNameLabel.Name = "mUserNameLabel";
            this.mUserNameLabel.Size = new Size(63, 13);
            this.mUserNameLabel.TabIndex = 1;
            this.mUserNameLabel.Text = "User Name:";
            // 
            // mPasswordLabel
            // 
            this.mPasswordLabel.AutoSize = true;
            this.mPasswordLabel.Location = new Point(31, 195);
            this.mPasswordLabel.Name = "mPasswordLabel";
            this.mPasswordLabel.Size = new Size(56, 13);
            this.mPasswordLabel.TabIndex = 2;
            this.mPasswordLabel.Text = "Password:";
            // 
            // mUserName
            // 
            this.mUserName.Enabled = false;
            this.mUserName.Location = new Point(100, 160);
            this.mUserName.Name = "mUserName";
            this.mUserName.Size = new Size(195, 20);
            this.mUserName.TabIndex = 4;
            // 
            // mPassword
            // 
            this.mPassword.Enabled = false;
            this.mPassword.Location = new Point(100, 192);
            this.mPassword.Name = "mPassword";
            this.mPassword.PasswordChar = '*';
            this.mPassword.Size = new Size(195, 20);
            this.mPassword.TabIndex = 5;
            // 
            // mDatabaseLabel
            // 
            this.mDatabaseLabel.AutoSize = true;
            this.mDatabaseLabel.Location = new Point(12, 62);
            this.mDatabaseLabel.Name = "mDatabaseLabel";
            this.mDatabaseLabel.Size = new Size(56, 13);
            this.mDatabaseLabel.TabIndex = 9;
            this.mDatabaseLabel.Text = "Database:";
            // 
            // mServerList
            // 
            this.mServerList.FormattingEnabled = true;
            this.mServerList.Location = new Point(15, 29);
            this.mServerList.Name = "mServerList";
            this.mServerList.Size = new Size(364, 21);
            this.mServerList.TabIndex = 11;
            this.mServerList.Visible = false;
            // 
            // mUseWindowsAuthentication
            // 
            this.mUseWindowsAuthentication.AutoSize = true;
            this.mUseWindowsAuthentication.Checked = true;
            this.mUseWindowsAuthentication.Location = new Point(15, 113);
            this.mUseWindowsAuthentication.Name = "mUseWindowsAuthentication";
            this.mUseWindowsAuthentication.Size = new Size(211, 17);
            this.mUseWindowsAuthentication.TabIndex = 2;
            this.mUseWindowsAuthentication.TabStop = true;
            this.mUseWindowsAuthentication.Text = "Connect using Windows Authentication";
            this.mUseWindowsAuthentication.UseVisualStyleBackColor = true;
            // 
            // mUseDatabaseAuthentication
            // 
            this.mUseDatabaseAuthentication.AutoSize = true;
            this.mUseDatabaseAuthentication.Location = new Point(15, 136);
            this.mUseDatabaseAuthentication.Name = "mUseDatabaseAuthentication";
            this.mUseDatabaseAuthentication.Size = new Size(222, 17);
            this.mUseDatabaseAuthentication.TabIndex = 3;
            this.mUseDatabaseAuthentication.Text = "Connect using SQL Server Authentication";
            this.mUseDatabaseAuthentication.UseVisualStyleBackColor = true;
            this.mUseDatabaseAuthentication.CheckedChanged += new EventHandler(this.mUseDatabaseAuthentication_CheckedChanged);
            // 
            // mDatabaseName
            // 
            this.mDatabaseName.Location = new Point(15, 78);
            this.mDatabaseName.Name = "mDatabaseName";
            this.mDatabaseName.Size = new Size(364, 20);
            this.mDatabaseName.TabIndex = 1;
            this.mDatabaseName.TextChanged += new EventHandler(this.mDatabaseName_TextChanged);
            // 
            // mServerName
            // 
            this.mServerName.Location = new Point(15, 30);
            this.mServerName.Name = "mServerName";
            this.mServerName.Size = new Size(364, 20);
            this.mServerName.TabIndex = 0;
            this.mServerName.TextChanged += new EventHandler(this.mServerName_TextChanged_1);
            // 
            // SqlServerSourcePage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mServerName);
            this.Controls.Add(this.mUseWindowsAuthentication);
            this.Controls.Add(this.mUseDatabaseAuthentication);
            this.Controls.Add(this.mDatabaseName);
            this.Controls.Add(this.mPassword);
            this.Controls.Add(this.mUserName);
            this.Controls.Add(this.mServerLabel);
            this.Controls.Add(this.mUserNameLabel);
            this.Controls.Add(this.mDatabaseLabel);
            this.Controls.Add(this.mPasswordLabel);
            this.Controls.Add(this.mServerList);
            this.Heading = "Setup SQL Server Connection";
            this.Name = "SqlServerSourcePage";
            this.Size = new Size(392, 236);
            this.Summary = "Specify the SQL server, database and security settings.";
            this.Load += new EventHandler(this.SqlServerSourcePage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private Label mServerLabel;
        private Label mUserNameLabel;
        private Label mPasswordLabel;
        private TextBox mUserName;
        private TextBox mPassword;
        private OpenFileDialog ctlOpenFileDialog;
        private Label mDatabaseLabel;
        private ComboBox mServerList;
        private RadioButton mUseWindowsAuthentication;
        private RadioButton mUseDatabaseAuthentication;
        private TextBox mDatabaseName;
        private TextBox mServerName;

        #endregion

        #region Variables

        private SqlServerSource mSource;
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalNameWidth;

        #endregion
    }
}
