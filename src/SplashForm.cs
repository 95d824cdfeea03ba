/*
 * A startup splash that shows the product image and the license state, and for trial licenses
 * reveals Try, Buy and a close button. The constructor decides everything from the license: a
 * trial of 15 or more days is marked expired, and a trial past 30 days turns Try into Cancel,
 * which ends the process. Buy hands off to the license provider and closes only when it returns 0;
 * otherwise the splash stays open for another choice.
 */
using System;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter 
{
	public class SplashForm : System.Windows.Forms.Form 
	{
		private System.ComponentModel.IContainer components;

		private bool mExpired = false;
		private Jaltetor.TechWriter.Common.TechWriterLicense mLicense;
		private Jaltetor.TechWriter.Common.ILicensedProduct mProduct;

		private System.Windows.Forms.Panel mSplashPanel;
		private System.Windows.Forms.Button mTryButton;
		private System.Windows.Forms.Button mBuyButton;
		private System.Windows.Forms.Label mTrialLabel;
		private System.Windows.Forms.Button mExitButton;

		public SplashForm(Jaltetor.TechWriter.Common.ILicensedProduct product, Jaltetor.TechWriter.Common.TechWriterLicense license)
		{
			InitializeComponent();

			Assembly a = Assembly.GetExecutingAssembly();
			Stream s = a.GetManifestResourceStream(ProductConfiguration.SplashImage);
			mSplashPanel.BackgroundImage = new Bitmap(s);

			mProduct = product;
			mLicense = license;

			// Set the status, depending upon whether this is a trial or a fully registered set of licenses.

			if (license.LicenseType == Jaltetor.TechWriter.Common.LicenseType.Trial)
			{
				if (license.TrialDays >= 15d)
				{
					mTrialLabel.Text = "Your trial period has expired.";
					mExpired = true;
				}
				else
				{
					// Convert.ToInt32 rounds halves to even: 3.5 days used leaves 11.5, shown as
					// 12, while 4.5 days used leaves 10.5, shown as 10.
					mTrialLabel.Text = string.Format("There are {0} days left in your trial.", Convert.ToInt32(15d - license.TrialDays));
				}

				if (license.TrialDays > 30d)
				{
					mTryButton.Text = "Cancel";
				}
				
				// Make the buttons visible

				mTryButton.Visible = true;
				mBuyButton.Visible = true;
				mExitButton.Visible = true;
			}
			else
			{
				mTrialLabel.Text = "Licensed to " + license.UserName;
			}
		}

		private void mTryButton_Click(object sender, System.EventArgs e)
		{
			// The button text set in the constructor is the only record of the past-30-day state.
			// Environment.Exit ends the process after Close instead of returning to the caller.
			if (mTryButton.Text == "Cancel")
			{
				Close();
				Environment.Exit(0);
			}
			else
			{
				if (mExpired)
				{
					MessageBox.Show("Your trial period for this product has expired.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				Close();
			}
		}

		private void mBuyButton_Click(object sender, System.EventArgs e)
		{
			int result = Jaltetor.TechWriter.Common.TechWriterLicenseProvider.Buy(mProduct, mLicense);
			if (result == 0)
			{
				Close();
			}
		}

		private void mExit_Click(object sender, System.EventArgs e)
		{
			Close();
			Environment.Exit(0);
		}

		#region Dispose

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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mSplashPanel = new System.Windows.Forms.Panel();
			this.mTrialLabel = new System.Windows.Forms.Label();
			this.mTryButton = new System.Windows.Forms.Button();
			this.mBuyButton = new System.Windows.Forms.Button();
			this.mExitButton = new System.Windows.Forms.Button();
			this.mSplashPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mSplashPanel
			// 
			this.mSplashPanel.BackColor = System.Drawing.Color.Transparent;
			this.mSplashPanel.Controls.Add(this.mExitButton);
			this.mSplashPanel.Controls.Add(this.mTrialLabel);
			this.mSplashPanel.Controls.Add(this.mTryButton);
			this.mSplashPanel.Controls.Add(this.mBuyButton);
			this.mSplashPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mSplashPanel.Location = new System.Drawing.Point(0, 0);
			this.mSplashPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mSplashPanel.Name = "mSplashPanel";
			this.mSplashPanel.Size = new System.Drawing.Size(530, 270);
			this.mSplashPanel.TabIndex = 1;
			// 
			// mTrialLabel
			// 
			this.mTrialLabel.AutoSize = true;
			this.mTrialLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mTrialLabel.ForeColor = System.Drawing.SystemColors.Window;
			this.mTrialLabel.Location = new System.Drawing.Point(30, 200);
			this.mTrialLabel.Name = "mTrialLabel";
			this.mTrialLabel.Size = new System.Drawing.Size(228, 18);
			this.mTrialLabel.TabIndex = 2;
			this.mTrialLabel.Text = "There are 15 days left in your trial.";
			// 
			// mTryButton
			// 
			this.mTryButton.Location = new System.Drawing.Point(362, 238);
			this.mTryButton.Name = "mTryButton";
			this.mTryButton.Size = new System.Drawing.Size(62, 23);
			this.mTryButton.TabIndex = 1;
			this.mTryButton.Text = "Try";
			this.mTryButton.UseVisualStyleBackColor = true;
			this.mTryButton.Visible = false;
			this.mTryButton.Click += new System.EventHandler(this.mTryButton_Click);
			// 
			// mBuyButton
			// 
			this.mBuyButton.Location = new System.Drawing.Point(430, 238);
			this.mBuyButton.Name = "mBuyButton";
			this.mBuyButton.Size = new System.Drawing.Size(61, 23);
			this.mBuyButton.TabIndex = 0;
			this.mBuyButton.Text = "Buy";
			this.mBuyButton.UseVisualStyleBackColor = true;
			this.mBuyButton.Visible = false;
			this.mBuyButton.Click += new System.EventHandler(this.mBuyButton_Click);
			// 
			// mExitButton
			// 
			this.mExitButton.BackColor = System.Drawing.Color.DodgerBlue;
			this.mExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.mExitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mExitButton.ForeColor = System.Drawing.Color.White;
			this.mExitButton.Location = new System.Drawing.Point(474, 2);
			this.mExitButton.Name = "mExitButton";
			this.mExitButton.Size = new System.Drawing.Size(21, 22);
			this.mExitButton.TabIndex = 3;
			this.mExitButton.Text = "X";
			this.mExitButton.UseVisualStyleBackColor = false;
			this.mExitButton.Visible = false;
			this.mExitButton.Click += new System.EventHandler(this.mExit_Click);
			// 
			// SplashForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(530, 270);
			this.Controls.Add(this.mSplashPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SplashForm";
			this.TransparencyKey = System.Drawing.Color.Red;
			this.mSplashPanel.ResumeLayout(false);
			this.mSplashPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
