/*
 * A crash dialog that offers to send details of a fatal exception to a remote error-report web
 * service. The constructor unwraps a BackgroundException to its inner exception, so the report
 * describes the underlying failure. Choosing Send calls SendReport, which builds a request from
 * the license user, the assembly version and the exception's fields and calls the service
 * synchronously. It then hides the dialog and either opens a web page named in the response or
 * shows the response's status text; each button then closes the dialog with OK or Cancel.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

using System.Web.Services.Protocols;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.CrashReport;

namespace Jaltetor.TechWriter 
{
	public class ExceptionDialog : System.Windows.Forms.Form 
	{
		private System.ComponentModel.IContainer components;
		private System.Exception mFatalException;

		private System.Windows.Forms.GroupBox mSeparator2;
		private System.Windows.Forms.Label mHeading;
		private System.Windows.Forms.Button mOkayButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.Windows.Forms.Panel mHeadingPanel;
		private System.Windows.Forms.Label mPart1;
		private System.Windows.Forms.Label mPart2;
		private System.Windows.Forms.Label mPart3;
		private System.Windows.Forms.LinkLabel mDataLink;
		private System.Windows.Forms.LinkLabel mWhyLink;

		public ExceptionDialog() : this(null)
		{
		}

		public ExceptionDialog(System.Exception ex)
		{
			BackgroundException be = ex as BackgroundException;
			if (be != null)
			{
				mFatalException = be.InnerException;
			}
			else
			{
				mFatalException = ex;
			}

			InitializeComponent();
		}

		/// <summary>
		/// Both links open the same web page in the default browser through the shell.
		/// </summary>
		private void mDataLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.jaltetor.example/error-reports.aspx");
		}

		private void mWhyLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.jaltetor.example/error-reports.aspx");
		}

		private void mOkayButton_Click(object sender, System.EventArgs e)
		{
			// The report is sent before DialogResult is set, so only the SOAP and network failures
			// caught inside SendReport let the dialog go on to close normally.
			SendReport();
			DialogResult = DialogResult.OK;
			Close();			
		}

		private void mCancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void SendReport()
		{
			// Get Info from TechWriter License

			TechWriterLicense license = MainForm.License;
			Version AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
			string productVersion = string.Format("{0}.{1}.{2} Build {3}", AssemblyVersion.Major, AssemblyVersion.Minor, AssemblyVersion.Revision, AssemblyVersion.Build);
			string productName = "TechWriter Database";
			// A null license still produces a report, under the user name "(unknown)".
			string userName = (license == null) ? "(unknown)" : license.UserName;

			// Get Info about the last exception

			string stackTrace = mFatalException.StackTrace;
			string message = mFatalException.Message;
			string source = mFatalException.Source;
			string exceptionType = mFatalException.GetType().Name;

			CrashReport.CrashReport service = new CrashReport.CrashReport();

			try
			{
				SendRequestType request = new SendRequestType();
				request.SendProductCode = ProductConfiguration.ProductCode;
				request.SendProductName = productName;
				request.SendProductVersion = productVersion;
				request.SendUserName = userName;
				request.SendStackTrace = stackTrace;
				request.SendMessage = message;
				request.SendSource = source;
				request.SendExceptionCategory = exceptionType;

				Cursor = Cursors.WaitCursor;

				// Blocks the UI thread until the service answers or fails; the wait cursor shows
				// for the length of the call.
				SendResponseType response = service.Send(request);

				Cursor = DefaultCursor;

				// Hide the current dialog and process events to make sure it is hidden before
				// another dialog is displayed.

				Visible = false;
				Application.DoEvents();

				string action = response.SendAction;
				if (action != null && action.StartsWith("http://"))
				{
					Process.Start(action);
				}
				else
				{
					MessageBox.Show(response.SendStatus, "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (SoapException) 
			{
				// The service has an exception that is not handled.  Continue to shut down the application.
			}
			catch (System.Net.WebException)
			{
				// The service can't be reached.  Continue to shut down the application.
			}
			finally
			{
				// Restores the cursor when Send throws, because the reset inside try is skipped in
				// that case.
				Cursor = DefaultCursor;
			}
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
			this.mSeparator2 = new System.Windows.Forms.GroupBox();
			this.mHeading = new System.Windows.Forms.Label();
			this.mOkayButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mHeadingPanel = new System.Windows.Forms.Panel();
			this.mPart1 = new System.Windows.Forms.Label();
			this.mPart2 = new System.Windows.Forms.Label();
			this.mPart3 = new System.Windows.Forms.Label();
			this.mDataLink = new System.Windows.Forms.LinkLabel();
			this.mWhyLink = new System.Windows.Forms.LinkLabel();
			this.mHeadingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mSeparator2
			// 
			this.mSeparator2.Location = new System.Drawing.Point(0, 56);
			this.mSeparator2.Name = "mSeparator2";
			this.mSeparator2.Size = new System.Drawing.Size(484, 2);
			this.mSeparator2.TabIndex = 9;
			this.mSeparator2.TabStop = false;
			// 
			// mHeading
			// 
			this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mHeading.Location = new System.Drawing.Point(14, 15);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new System.Drawing.Size(425, 35);
			this.mHeading.TabIndex = 0;
			this.mHeading.Text = "TechWriter has encountered a problem and needs to close.  We are sorry for the inc" +
				"onvenience.";
			// 
			// mOkayButton
			// 
			this.mOkayButton.Location = new System.Drawing.Point(253, 217);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new System.Drawing.Size(103, 23);
			this.mOkayButton.TabIndex = 105;
			this.mOkayButton.Text = "Send Error Report";
			this.mOkayButton.UseVisualStyleBackColor = true;
			this.mOkayButton.Click += new EventHandler(mOkayButton_Click);
			// 
			// mCancelButton
			// 
			this.mCancelButton.Location = new System.Drawing.Point(362, 217);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size(77, 23);
			this.mCancelButton.TabIndex = 106;
			this.mCancelButton.Text = "Don\'t Send";
			this.mCancelButton.UseVisualStyleBackColor = true;
			this.mCancelButton.Click += new EventHandler(mCancelButton_Click);			
			// 
			// mHeadingPanel
			// 
			this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.mHeadingPanel.Controls.Add(this.mSeparator2);
			this.mHeadingPanel.Controls.Add(this.mHeading);
			this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
			this.mHeadingPanel.Name = "mHeadingPanel";
			this.mHeadingPanel.Size = new System.Drawing.Size(456, 58);
			this.mHeadingPanel.TabIndex = 107;
			// 
			// mPart1
			// 
			this.mPart1.AutoSize = true;
			this.mPart1.Location = new System.Drawing.Point(14, 72);
			this.mPart1.Name = "mPart1";
			this.mPart1.Size = new System.Drawing.Size(425, 13);
			this.mPart1.TabIndex = 108;
			this.mPart1.Text = "If you were in the middle of something, the information you were working on might be lost.";
			// 
			// mPart2
			// 
			this.mPart2.AutoSize = true;
			this.mPart2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.mPart2.Location = new System.Drawing.Point(14, 95);
			this.mPart2.Name = "mPart2";
			this.mPart2.Size = new System.Drawing.Size(214, 13);
			this.mPart2.TabIndex = 109;
			this.mPart2.Text = "Please tell Jaltetor about this problem.";
			// 
			// mPart3
			// 
			this.mPart3.Location = new System.Drawing.Point(14, 120);
			this.mPart3.Name = "mPart3";
			this.mPart3.Size = new System.Drawing.Size(425, 32);
			this.mPart3.TabIndex = 110;
			this.mPart3.Text = "We have created an error report that you can send to help us improve TechWriter.  We will treat this report as confidential and anonymous.";
			// 
			// mDataLink
			// 
			this.mDataLink.AutoSize = true;
			this.mDataLink.Location = new System.Drawing.Point(14, 161);
			this.mDataLink.Name = "mDataLink";
			this.mDataLink.Size = new System.Drawing.Size(200, 13);
			this.mDataLink.TabIndex = 111;
			this.mDataLink.TabStop = true;
			this.mDataLink.Text = "What data does this error report contain?";
			this.mDataLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mDataLink_LinkClicked);
			// 
			// mWhyLink
			// 
			this.mWhyLink.AutoSize = true;
			this.mWhyLink.Location = new System.Drawing.Point(14, 189);
			this.mWhyLink.Name = "mWhyLink";
			this.mWhyLink.Size = new System.Drawing.Size(173, 13);
			this.mWhyLink.TabIndex = 112;
			this.mWhyLink.TabStop = true;
			this.mWhyLink.Text = "Why should I send report to Jaltetor?";
			this.mWhyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mWhyLink_LinkClicked);
			// 
			// ExceptionDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(456, 252);
			this.Controls.Add(this.mWhyLink);
			this.Controls.Add(this.mDataLink);
			this.Controls.Add(this.mPart3);
			this.Controls.Add(this.mPart2);
			this.Controls.Add(this.mPart1);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mHeadingPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionDialog";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "TechWriter";
			this.mHeadingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
