/*
 * A wizard page that edits an AccessSource: Bind ties the source's four string properties to the
 * text boxes with two-way bindings, so typing or picking a file with either Select button writes
 * straight into the source. The security check box only enables or disables the workgroup, user
 * name and password controls, and Bind sets it from the source's workgroup path. IsValid checks
 * the text boxes rather than the source and can warn about the first problem it finds. Resizing
 * stretches both path boxes and slides their Select buttons by the page's change in width,
 * measured against the layout recorded in the constructor.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	public class AccessSourcePage : SourcePage
	{
		private System.Windows.Forms.Label mAccessFileLabel;
		private System.Windows.Forms.Label mUserNameLabel;
		private System.Windows.Forms.Label mPasswordLabel;
		private System.Windows.Forms.TextBox mAccessFile;
		private System.Windows.Forms.TextBox mUserName;
		private System.Windows.Forms.TextBox mPassword;
		private System.Windows.Forms.Button mAccessSelectButton;
		private System.Windows.Forms.OpenFileDialog mOpenAccessFileDialog;
		private System.Windows.Forms.Label mWorkGroupFileLabel;
		private System.Windows.Forms.TextBox mWorkGroupFile;
		private System.Windows.Forms.Button mWorkgroupSelectButton;
		private System.Windows.Forms.CheckBox mAccessSecurity;
		private System.Windows.Forms.OpenFileDialog mOpenWorkgroupFileDialog;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Source currently being edited; each Bind call replaces it.
		/// </summary>
		private AccessSource mSource;
		private int mOriginalHeight;
		/// <summary>
		/// Page width, path box width and Select button left edge as InitializeComponent laid them
		/// out. The resize handler measures against these rather than the current sizes, so
		/// repeated resizes do not add up.
		/// </summary>
		private int mOriginalWidth;
		private int mOriginalFileWidth;
		private int mOriginalSelectLeft;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mAccessFileLabel = new System.Windows.Forms.Label();
			this.mUserNameLabel = new System.Windows.Forms.Label();
			this.mPasswordLabel = new System.Windows.Forms.Label();
			this.mAccessFile = new System.Windows.Forms.TextBox();
			this.mUserName = new System.Windows.Forms.TextBox();
			this.mPassword = new System.Windows.Forms.TextBox();
			this.mAccessSelectButton = new System.Windows.Forms.Button();
			this.mOpenAccessFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mWorkGroupFileLabel = new System.Windows.Forms.Label();
			this.mWorkGroupFile = new System.Windows.Forms.TextBox();
			this.mWorkgroupSelectButton = new System.Windows.Forms.Button();
			this.mAccessSecurity = new System.Windows.Forms.CheckBox();
			this.mOpenWorkgroupFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// mAccessFileLabel
			// 
			this.mAccessFileLabel.AutoSize = true;
			this.mAccessFileLabel.Location = new System.Drawing.Point(12, 13);
			this.mAccessFileLabel.Name = "mAccessFileLabel";
			this.mAccessFileLabel.Size = new System.Drawing.Size(64, 13);
			this.mAccessFileLabel.TabIndex = 0;
			this.mAccessFileLabel.Text = "Access File:";
			// 
			// mUserNameLabel
			// 
			this.mUserNameLabel.AutoSize = true;
			this.mUserNameLabel.Enabled = false;
			this.mUserNameLabel.Location = new System.Drawing.Point(12, 156);
			this.mUserNameLabel.Name = "mUserNameLabel";
			this.mUserNameLabel.Size = new System.Drawing.Size(63, 13);
			this.mUserNameLabel.TabIndex = 0;
			this.mUserNameLabel.Text = "User Name:";
			// 
			// mPasswordLabel
			// 
			this.mPasswordLabel.AutoSize = true;
			this.mPasswordLabel.Enabled = false;
			this.mPasswordLabel.Location = new System.Drawing.Point(12, 205);
			this.mPasswordLabel.Name = "mPasswordLabel";
			this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
			this.mPasswordLabel.TabIndex = 0;
			this.mPasswordLabel.Text = "Password:";
			// 
			// mAccessFile
			// 
			this.mAccessFile.Location = new System.Drawing.Point(15, 29);
			this.mAccessFile.Name = "mAccessFile";
			this.mAccessFile.Size = new System.Drawing.Size(334, 20);
			this.mAccessFile.TabIndex = 1;
			this.mAccessFile.TextChanged += new EventHandler(mAccessFile_TextChanged);
			// 
			// mUserName
			// 
			this.mUserName.Enabled = false;
			this.mUserName.Location = new System.Drawing.Point(15, 172);
			this.mUserName.Name = "mUserName";
			this.mUserName.Size = new System.Drawing.Size(177, 20);
			this.mUserName.TabIndex = 6;
			// 
			// mPassword
			// 
			this.mPassword.Enabled = false;
			this.mPassword.Location = new System.Drawing.Point(15, 221);
			this.mPassword.Name = "mPassword";
			this.mPassword.PasswordChar = '*';
			this.mPassword.Size = new System.Drawing.Size(178, 20);
			this.mPassword.TabIndex = 7;
			// 
			// mAccessSelectButton
			// 
			this.mAccessSelectButton.Location = new System.Drawing.Point(354, 26);
			this.mAccessSelectButton.Name = "mAccessSelectButton";
			this.mAccessSelectButton.Size = new System.Drawing.Size(61, 24);
			this.mAccessSelectButton.TabIndex = 2;
			this.mAccessSelectButton.Text = "Select...";
			this.mAccessSelectButton.UseVisualStyleBackColor = true;
			this.mAccessSelectButton.Click += new EventHandler(mAccessSelectButton_Click);
			// 
			// mOpenAccessFileDialog
			// 
			this.mOpenAccessFileDialog.DereferenceLinks = false;
			this.mOpenAccessFileDialog.Filter = "Access database files (*.mdb)|*.mdb|All files (*.*)|*.*";
			this.mOpenAccessFileDialog.Title = "Open an Access Database File";
			// 
			// mWorkGroupFileLabel
			// 
			this.mWorkGroupFileLabel.AutoSize = true;
			this.mWorkGroupFileLabel.Enabled = false;
			this.mWorkGroupFileLabel.Location = new System.Drawing.Point(12, 107);
			this.mWorkGroupFileLabel.Name = "mWorkGroupFileLabel";
			this.mWorkGroupFileLabel.Size = new System.Drawing.Size(82, 13);
			this.mWorkGroupFileLabel.TabIndex = 0;
			this.mWorkGroupFileLabel.Text = "Workgroup File:";
			// 
			// mWorkGroupFile
			// 
			this.mWorkGroupFile.Enabled = false;
			this.mWorkGroupFile.Location = new System.Drawing.Point(15, 123);
			this.mWorkGroupFile.Name = "mWorkGroupFile";
			this.mWorkGroupFile.Size = new System.Drawing.Size(334, 20);
			this.mWorkGroupFile.TabIndex = 4;
			this.mWorkGroupFile.TextChanged += new EventHandler(mWorkGroupFile_TextChanged);
			// 
			// mWorkgroupSelectButton
			// 
			this.mWorkgroupSelectButton.Enabled = false;
			this.mWorkgroupSelectButton.Location = new System.Drawing.Point(354, 120);
			this.mWorkgroupSelectButton.Name = "mWorkgroupSelectButton";
			this.mWorkgroupSelectButton.Size = new System.Drawing.Size(61, 24);
			this.mWorkgroupSelectButton.TabIndex = 5;
			this.mWorkgroupSelectButton.Text = "Select...";
			this.mWorkgroupSelectButton.UseVisualStyleBackColor = true;
			this.mWorkgroupSelectButton.Click += new EventHandler(mWorkgroupSelectButton_Click);
			// 
			// mAccessSecurity
			// 
			this.mAccessSecurity.AutoSize = true;
			this.mAccessSecurity.Location = new System.Drawing.Point(15, 77);
			this.mAccessSecurity.Name = "mAccessSecurity";
			this.mAccessSecurity.Size = new System.Drawing.Size(190, 17);
			this.mAccessSecurity.TabIndex = 3;
			this.mAccessSecurity.Text = "Uses Access Security Workgroups";
			this.mAccessSecurity.UseVisualStyleBackColor = true;
			this.mAccessSecurity.CheckedChanged += new EventHandler(mAccessSecurity_CheckedChanged);
			// 
			// mOpenWorkgroupFileDialog
			// 
			this.mOpenWorkgroupFileDialog.DereferenceLinks = false;
			this.mOpenWorkgroupFileDialog.Filter = "Access workgroup files (*.mdw)|*.mdw|All files (*.*)|*.*";
			this.mOpenWorkgroupFileDialog.Title = "Open an Access Workgroup File";
			// 
			// AccessSourcePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mAccessSecurity);
			this.Controls.Add(this.mWorkgroupSelectButton);
			this.Controls.Add(this.mWorkGroupFileLabel);
			this.Controls.Add(this.mPassword);
			this.Controls.Add(this.mWorkGroupFile);
			this.Controls.Add(this.mAccessFileLabel);
			this.Controls.Add(this.mAccessFile);
			this.Controls.Add(this.mPasswordLabel);
			this.Controls.Add(this.mAccessSelectButton);
			this.Controls.Add(this.mUserName);
			this.Controls.Add(this.mUserNameLabel);
			this.Heading = "Setup Access Connection";
			this.Name = "AccessSourcePage";
			this.Size = new System.Drawing.Size(424, 246);
			this.Summary = "Select the Access database file and specify optional security settings.";
			this.Load += new System.EventHandler(this.AccessSourcePage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Constructor

		public AccessSourcePage()
		{
			InitializeComponent();

			mOriginalHeight = this.Height;
			mOriginalWidth = this.Width;
			mOriginalFileWidth = mAccessFile.Width;
			mOriginalSelectLeft = mAccessSelectButton.Left;
			// Subscribed once the original layout is known: scaling during InitializeComponent
			// would otherwise move the controls from positions not yet recorded.
			this.Resize += new System.EventHandler(this.AccessSourcePage_Resize);
		}
		#endregion

		#region Bindings

        /// <summary>
        /// Bind a Source object to the page, initializing the editing fields.
        /// </summary>
        /// <param name="source"></param>
        /// <exception cref="ArgumentNullException">Raised when required paramters or fields are null</exception>
		public override void Bind(Jaltetor.TechWriter.Common.Source source)
		{
			// The cast yields null for any source that is not an AccessSource, so such a source is
			// rejected by the ArgumentNullException below rather than by an InvalidCastException.
			Bind(source as AccessSource);
		}
		
		public void Bind(AccessSource source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			mSource = source;

			// Each binding writes back on every property change (see BindField), so the source
			// holds what is typed without waiting for validation or a change of focus.
			BindField(mAccessFile,    "Text", mSource, "AccessFile");
			BindField(mUserName,      "Text", mSource, "UserName");
			BindField(mPassword,      "Text", mSource, "Password");
			BindField(mWorkGroupFile, "Text", mSource, "WorkGroupFile");

			// A workgroup path that is null, empty or only spaces leaves security off. Setting
			// Checked raises CheckedChanged only when the value actually changes, and that handler
			// enables or disables the dependent controls.
			if ((mSource.WorkGroupFile != null) && (mSource.WorkGroupFile.Trim().Length > 0))
			{
				// Non-blank settings get the check box turned on.
				mAccessSecurity.Checked = true;
			}
			else
			{
				mAccessSecurity.Checked = false;
			}

			UpdateUI();
		}

		private void BindField(Control control, string property, object source, string member)
		{	
			// Clearing first lets Bind be called again with another source, because adding a
			// second binding for the same property throws ArgumentException.
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member,false, DataSourceUpdateMode.OnPropertyChanged);
		}

		public override bool IsValid(bool suppressMessages)
		{						
			// The checks run in order and stop at the first failure, so at most one warning
			// appears. A path of only spaces counts as empty: "   " trims to length 0.
			if (mAccessFile.Text.Trim().Length == 0)
			{
				// Verify that a file has been selected.
				if (!suppressMessages)
				{
					MessageBox.Show("Access file must be selected.", "Missing Access File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}

			if (! File.Exists(mAccessFile.Text))
			{
				// Verify that a file path is valid
				if (!suppressMessages)
				{	
					MessageBox.Show(string.Format("Access file {0} does not exist.", mAccessFile.Text), "Invalid Access File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}		

			// The workgroup path is checked only when it is non-blank, whether or not the security
			// box is ticked; a blank path passes.
			if ((mWorkGroupFile.Text.Trim().Length > 0) && (!File.Exists(mWorkGroupFile.Text)))
			{
				// Verify that a workgroup file exists
				if (!suppressMessages)
				{
					MessageBox.Show(string.Format("Workgroup file {0} does not exist.", mWorkGroupFile.Text), "Invalid Workgroup File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}

			return true;
		}		

		#endregion

		#region Event Handlers

		private void AccessSourcePage_Resize(object sender, EventArgs e)
		{
			// Example: with a designed page width of 424, path width of 334 and button left edge
			// of 354, a page widened to 524 gives a difference of 100. Both path boxes become 434
			// wide and both buttons move to 454; narrowing the page gives a negative difference.
			int difference = (this.Width - mOriginalWidth);

			mAccessFile.Width = mOriginalFileWidth + difference;
			mWorkGroupFile.Width = mOriginalFileWidth + difference;

			mAccessSelectButton.Left = mOriginalSelectLeft + difference;
			mWorkgroupSelectButton.Left = mOriginalSelectLeft + difference; 
		}

		private void AccessSourcePage_Load(object sender, EventArgs e)
		{
			// Puts the cursor in the database path box when the page first loads.
			mAccessFile.Focus();
		}

		private void mAccessSelectButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result = mOpenAccessFileDialog.ShowDialog();
			// Only OK replaces the path; a cancelled dialog leaves the text and the bound source
			// unchanged. Setting Text raises TextChanged, so mAccessFile_TextChanged runs just as
			// it does when the user types.
			if (result == DialogResult.OK)
			{
				mAccessFile.Text = mOpenAccessFileDialog.FileName;
			}
		}

		private void mWorkgroupSelectButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result = mOpenWorkgroupFileDialog.ShowDialog();
			// As with the database path, only OK changes the text, which then raises
			// mWorkGroupFile_TextChanged.
			if (result == DialogResult.OK)
			{
				mWorkGroupFile.Text = mOpenWorkgroupFileDialog.FileName;
			}
		}

		private void mAccessSecurity_CheckedChanged(object sender, System.EventArgs e)
		{
			// All seven dependent controls follow the check box together. Unchecking only disables
			// them and keeps their text, so a workgroup path entered earlier stays bound to the
			// source.
			mWorkGroupFile.Enabled      = mAccessSecurity.Checked;
			mUserName.Enabled           = mAccessSecurity.Checked;
			mPassword.Enabled           = mAccessSecurity.Checked;
			mWorkgroupSelectButton.Enabled = mAccessSecurity.Checked;
			mUserNameLabel.Enabled      = mAccessSecurity.Checked;
			mPasswordLabel.Enabled      = mAccessSecurity.Checked;
			mWorkGroupFileLabel.Enabled = mAccessSecurity.Checked;
		}

		private void mAccessFile_TextChanged(object sender, EventArgs e)
		{
			// Both path boxes send their edits through UpdateUI, whether the text was typed,
			// picked in a dialog or set by a binding.
			UpdateUI();
		}

		private void mWorkGroupFile_TextChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}
		#endregion
	}
}
