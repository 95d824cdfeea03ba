/*
 * Shows a fixed-size dialog with the edition, version and a licence line built from the licence
 * passed in; OK is both the accept and the cancel button, so Enter and Escape both close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// The product, edition and version, and the state of its licence.
	/// </summary>
	public class AboutDialog : Form
	{
		private Label mProduct;
		private Label mVersion;
		private Label mLicense;
		private Button mOkayButton;

		public AboutDialog(TechWriterLicense license)
		{
			InitializeComponent();
			mProduct.Text = "TechWriter for Databases";
			mVersion.Text = string.Format("{0} Edition, Version {1:0.0}", ProductConfiguration.Edition, ProductConfiguration.Version);
			if (license.LicenseType == LicenseType.Trial)
			{
				// A trial lasts 15 days from first use, and the days left are rounded, so 3.4 days
				// used shows 12.
				mLicense.Text = license.TrialDays >= 15d ? "Trial version: the trial period has expired."
					: string.Format("Trial version: {0} days left in your trial.", Convert.ToInt32(15d - license.TrialDays));
			}
			else
			{
				mLicense.Text = "Licensed to " + license.UserName;
			}
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mProduct = new Label();
			this.mVersion = new Label();
			this.mLicense = new Label();
			this.mOkayButton = new Button();
			this.SuspendLayout();
			// 
			// mProduct
			// 
			this.mProduct.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			this.mProduct.Location = new Point(12, 12);
			this.mProduct.Name = "mProduct";
			this.mProduct.Size = new Size(330, 24);
			// 
			// mVersion
			// 
			this.mVersion.Location = new Point(12, 44);
			this.mVersion.Name = "mVersion";
			this.mVersion.Size = new Size(330, 18);
			// 
			// mLicense
			// 
			this.mLicense.Location = new Point(12, 68);
			this.mLicense.Name = "mLicense";
			this.mLicense.Size = new Size(330, 36);
			// 
			// mOkayButton
			// 
			this.mOkayButton.DialogResult = DialogResult.OK;
			this.mOkayButton.Location = new Point(267, 110);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new Size(75, 23);
			this.mOkayButton.Text = "OK";
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.mOkayButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.mOkayButton;
			this.ClientSize = new Size(354, 145);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mLicense);
			this.Controls.Add(this.mVersion);
			this.Controls.Add(this.mProduct);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About TechWriter";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
