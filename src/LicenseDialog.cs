/*
 * Modal dialog that collects a user name and a serial number. OK and Cancel set DialogResult,
 * Enter and Escape press them, and the caller reads UserName and LicenseKey afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Asks for the user name and serial number to register.
	/// </summary>
	public class LicenseDialog : Form
	{
		private Label mUserNameLabel;
		private TextBox mUserName;
		private Label mLicenseKeyLabel;
		private TextBox mLicenseKey;
		private Button mOkayButton;
		private Button mCancelButton;

		public LicenseDialog()
		{
			InitializeComponent();
		}

		public string UserName
		{
			get { return mUserName.Text; }
		}

		public string LicenseKey
		{
			get { return mLicenseKey.Text; }
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mUserNameLabel = new Label();
			this.mUserName = new TextBox();
			this.mLicenseKeyLabel = new Label();
			this.mLicenseKey = new TextBox();
			this.mOkayButton = new Button();
			this.mCancelButton = new Button();
			this.SuspendLayout();
			// 
			// mUserNameLabel
			// 
			this.mUserNameLabel.AutoSize = true;
			this.mUserNameLabel.Location = new Point(12, 12);
			this.mUserNameLabel.Name = "mUserNameLabel";
			this.mUserNameLabel.Text = "User Name:";
			// 
			// mUserName
			// 
			this.mUserName.Location = new Point(15, 28);
			this.mUserName.Name = "mUserName";
			this.mUserName.Size = new Size(300, 20);
			this.mUserName.TabIndex = 0;
			// 
			// mLicenseKeyLabel
			// 
			this.mLicenseKeyLabel.AutoSize = true;
			this.mLicenseKeyLabel.Location = new Point(12, 58);
			this.mLicenseKeyLabel.Name = "mLicenseKeyLabel";
			this.mLicenseKeyLabel.Text = "Serial Number:";
			// 
			// mLicenseKey
			// 
			this.mLicenseKey.Location = new Point(15, 74);
			this.mLicenseKey.Name = "mLicenseKey";
			this.mLicenseKey.Size = new Size(300, 20);
			this.mLicenseKey.TabIndex = 1;
			// 
			// mOkayButton
			// 
			this.mOkayButton.DialogResult = DialogResult.OK;
			this.mOkayButton.Location = new Point(159, 108);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new Size(75, 23);
			this.mOkayButton.TabIndex = 2;
			this.mOkayButton.Text = "OK";
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = DialogResult.Cancel;
			this.mCancelButton.Location = new Point(240, 108);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new Size(75, 23);
			this.mCancelButton.TabIndex = 3;
			this.mCancelButton.Text = "Cancel";
			// 
			// LicenseDialog
			// 
			this.AcceptButton = this.mOkayButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new Size(330, 143);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mLicenseKey);
			this.Controls.Add(this.mLicenseKeyLabel);
			this.Controls.Add(this.mUserName);
			this.Controls.Add(this.mUserNameLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Enter Serial Number";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
