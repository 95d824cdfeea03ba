/*
 * Shows a heading and a message with either Yes and No or a single OK, and lets the caller set and
 * read the automatic-check box around showing the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Tells the result of an update check or update, asks Yes or No where a question is put, and
	/// holds the "check for updates automatically" choice.
	/// </summary>
	public class UpdateDialog : Form
	{
		private Label mHeading;
		private Label mMessage;
		private CheckBox mCheckForUpdates;
		private Button mYesButton;
		private Button mNoButton;
		private Button mOkayButton;

		public UpdateDialog(string heading, string message, bool yesNo)
		{
			InitializeComponent();
			mHeading.Text = heading;
			mMessage.Text = message;
			mYesButton.Visible = yesNo;
			mNoButton.Visible = yesNo;
			mOkayButton.Visible = !yesNo;
			// Enter picks Yes or OK and Escape picks No or OK; each button's DialogResult closes
			// the modal dialog with that result.
			AcceptButton = yesNo ? mYesButton : mOkayButton;
			CancelButton = yesNo ? mNoButton : mOkayButton;
		}

		public bool CheckForUpdates
		{
			get { return mCheckForUpdates.Checked; }
			set { mCheckForUpdates.Checked = value; }
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mHeading = new Label();
			this.mMessage = new Label();
			this.mCheckForUpdates = new CheckBox();
			this.mYesButton = new Button();
			this.mNoButton = new Button();
			this.mOkayButton = new Button();
			this.SuspendLayout();
			// 
			// mHeading
			// 
			this.mHeading.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
			this.mHeading.Location = new Point(12, 12);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new Size(400, 36);
			// 
			// mMessage
			// 
			this.mMessage.Location = new Point(12, 52);
			this.mMessage.Name = "mMessage";
			this.mMessage.Size = new Size(400, 80);
			// 
			// mCheckForUpdates
			// 
			this.mCheckForUpdates.AutoSize = true;
			this.mCheckForUpdates.Location = new Point(15, 140);
			this.mCheckForUpdates.Name = "mCheckForUpdates";
			this.mCheckForUpdates.TabIndex = 2;
			this.mCheckForUpdates.Text = "Check for updates automatically";
			// 
			// mYesButton
			// 
			this.mYesButton.DialogResult = DialogResult.Yes;
			this.mYesButton.Location = new Point(256, 170);
			this.mYesButton.Name = "mYesButton";
			this.mYesButton.Size = new Size(75, 23);
			this.mYesButton.TabIndex = 0;
			this.mYesButton.Text = "&Yes";
			// 
			// mNoButton
			// 
			this.mNoButton.DialogResult = DialogResult.No;
			this.mNoButton.Location = new Point(337, 170);
			this.mNoButton.Name = "mNoButton";
			this.mNoButton.Size = new Size(75, 23);
			this.mNoButton.TabIndex = 1;
			this.mNoButton.Text = "&No";
			// 
			// mOkayButton
			// 
			this.mOkayButton.DialogResult = DialogResult.OK;
			this.mOkayButton.Location = new Point(337, 170);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new Size(75, 23);
			this.mOkayButton.TabIndex = 0;
			this.mOkayButton.Text = "OK";
			// 
			// UpdateDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(424, 205);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mNoButton);
			this.Controls.Add(this.mYesButton);
			this.Controls.Add(this.mCheckForUpdates);
			this.Controls.Add(this.mMessage);
			this.Controls.Add(this.mHeading);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "TechWriter Updates";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
