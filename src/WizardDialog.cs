/*
 * Hosts a list of pages one at a time below a header that repeats the page's heading and summary.
 * Setting CurrentPageIndex swaps the page into the page panel, derives the first and last flags
 * and refreshes the buttons; Back and Next both move through that setter. Pages report validity
 * quietly for button states and with messages when Next or Finish is clicked, and Finish closes
 * the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// A wizard: a header with the page's heading and summary, the current page, and Back, Next,
	/// Finish and Cancel. Next and Finish need the page to be valid.
	/// </summary>
	public class WizardDialog : Form
	{
		private List<WizardPageBase> mPages = new List<WizardPageBase>();
		/// <summary>
		/// -1 means no page is shown yet, so CurrentPage is null and the buttons treat the wizard
		/// as invalid.
		/// </summary>
		private int mCurrentPageIndex = -1;
		private bool mFirstPage;
		private bool mLastPage;

		private Panel mHeaderPanel;
		private Label mHeading;
		private Label mSummary;
		private PictureBox mLogo;
		private Panel mPagePanel;
		private Panel mButtonPanel;
		private Button mBackButton;
		private Button mNextButton;
		private Button mFinishButton;
		private Button mCancelButton;

		public WizardDialog()
		{
			InitializeComponent();

			Stream logo = Assembly.GetExecutingAssembly().GetManifestResourceStream(ProductConfiguration.ProductLogo);
			mLogo.Image = new Bitmap(logo);
		}

		public List<WizardPageBase> Pages
		{
			get { return mPages; }
			set { mPages = value; }
		}

		/// <summary>
		/// Shows the page at the index; the first and last pages are set from it.
		/// </summary>
		public int CurrentPageIndex
		{
			get { return mCurrentPageIndex; }
			set
			{
				// The index must be within Pages. With a single page, that page is both first and
				// last, so Back is off and only Finish can be enabled. Clearing the panel detaches
				// the previous page, which raises that page's ParentChanged.
				mCurrentPageIndex = value;
				WizardPageBase page = mPages[value];
				mPagePanel.Controls.Clear();
				page.Dock = DockStyle.Fill;
				mPagePanel.Controls.Add(page);
				mHeading.Text = page.Heading;
				mSummary.Text = page.Summary;
				mFirstPage = (value == 0);
				mLastPage = (value == mPages.Count - 1);
				UpdateUI();
			}
		}

		public bool FirstPage
		{
			get { return mFirstPage; }
			set
			{
				mFirstPage = value;
				UpdateUI();
			}
		}

		public bool LastPage
		{
			get { return mLastPage; }
			set
			{
				mLastPage = value;
				UpdateUI();
			}
		}

		public WizardPageBase CurrentPage
		{
			get { return mCurrentPageIndex < 0 ? null : mPages[mCurrentPageIndex]; }
		}

		/// <summary>
		/// One page back; nothing before the first.
		/// </summary>
		public virtual void OnPageBack()
		{
			if (mCurrentPageIndex > 0)
			{
				CurrentPageIndex = mCurrentPageIndex - 1;
			}
		}

		/// <summary>
		/// One page on; nothing past the last.
		/// </summary>
		public virtual void OnPageNext()
		{
			if (mCurrentPageIndex < mPages.Count - 1)
			{
				CurrentPageIndex = mCurrentPageIndex + 1;
			}
		}

		/// <summary>
		/// Sets the buttons from the first and last page and the page's validity.
		/// </summary>
		public void UpdateUI()
		{
			// Messages are suppressed here because this runs on every refresh, including each
			// keystroke on pages that refresh as text changes.
			bool valid = CurrentPage != null && CurrentPage.IsValid(true);
			mBackButton.Enabled = !mFirstPage;
			mNextButton.Enabled = !mLastPage && valid;
			mFinishButton.Enabled = mLastPage && valid;
			AcceptButton = mLastPage ? mFinishButton : mNextButton;
		}

		private void mBackButton_Click(object sender, EventArgs e)
		{
			OnPageBack();
		}

		private void mNextButton_Click(object sender, EventArgs e)
		{
			// Validity is checked again with messages, so a click on an invalid page explains the
			// problem instead of moving on.
			if (CurrentPage.IsValid(false))
			{
				OnPageNext();
			}
		}

		private void mFinishButton_Click(object sender, EventArgs e)
		{
			if (CurrentPage.IsValid(false))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void mCancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mHeaderPanel = new Panel();
			this.mHeading = new Label();
			this.mSummary = new Label();
			this.mLogo = new PictureBox();
			this.mPagePanel = new Panel();
			this.mButtonPanel = new Panel();
			this.mBackButton = new Button();
			this.mNextButton = new Button();
			this.mFinishButton = new Button();
			this.mCancelButton = new Button();
			this.mHeaderPanel.SuspendLayout();
			this.mButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHeaderPanel
			// 
			this.mHeaderPanel.BackColor = SystemColors.ControlLightLight;
			this.mHeaderPanel.Controls.Add(this.mLogo);
			this.mHeaderPanel.Controls.Add(this.mSummary);
			this.mHeaderPanel.Controls.Add(this.mHeading);
			this.mHeaderPanel.Dock = DockStyle.Top;
			this.mHeaderPanel.Name = "mHeaderPanel";
			this.mHeaderPanel.Size = new Size(484, 60);
			// 
			// mHeading
			// 
			this.mHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.mHeading.Location = new Point(12, 9);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new Size(400, 16);
			// 
			// mSummary
			// 
			this.mSummary.Location = new Point(24, 28);
			this.mSummary.Name = "mSummary";
			this.mSummary.Size = new Size(388, 28);
			// 
			// mLogo
			// 
			this.mLogo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.mLogo.Location = new Point(424, 6);
			this.mLogo.Name = "mLogo";
			this.mLogo.Size = new Size(48, 48);
			this.mLogo.SizeMode = PictureBoxSizeMode.Zoom;
			// 
			// mPagePanel
			// 
			this.mPagePanel.Dock = DockStyle.Fill;
			this.mPagePanel.Name = "mPagePanel";
			this.mPagePanel.Padding = new Padding(8, 0, 8, 0);
			// 
			// mButtonPanel
			// 
			this.mButtonPanel.Controls.Add(this.mBackButton);
			this.mButtonPanel.Controls.Add(this.mNextButton);
			this.mButtonPanel.Controls.Add(this.mFinishButton);
			this.mButtonPanel.Controls.Add(this.mCancelButton);
			this.mButtonPanel.Dock = DockStyle.Bottom;
			this.mButtonPanel.Name = "mButtonPanel";
			this.mButtonPanel.Size = new Size(484, 44);
			// 
			// mBackButton
			// 
			this.mBackButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.mBackButton.Location = new Point(154, 10);
			this.mBackButton.Name = "mBackButton";
			this.mBackButton.Size = new Size(75, 23);
			this.mBackButton.Text = "< &Back";
			this.mBackButton.Click += new EventHandler(this.mBackButton_Click);
			// 
			// mNextButton
			// 
			this.mNextButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.mNextButton.Location = new Point(235, 10);
			this.mNextButton.Name = "mNextButton";
			this.mNextButton.Size = new Size(75, 23);
			this.mNextButton.Text = "&Next >";
			this.mNextButton.Click += new EventHandler(this.mNextButton_Click);
			// 
			// mFinishButton
			// 
			this.mFinishButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.mFinishButton.Location = new Point(316, 10);
			this.mFinishButton.Name = "mFinishButton";
			this.mFinishButton.Size = new Size(75, 23);
			this.mFinishButton.Text = "&Finish";
			this.mFinishButton.Click += new EventHandler(this.mFinishButton_Click);
			// 
			// mCancelButton
			// 
			this.mCancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.mCancelButton.DialogResult = DialogResult.Cancel;
			this.mCancelButton.Location = new Point(397, 10);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new Size(75, 23);
			this.mCancelButton.Text = "Cancel";
			this.mCancelButton.Click += new EventHandler(this.mCancelButton_Click);
			// 
			// WizardDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new Size(484, 354);
			this.Controls.Add(this.mPagePanel);
			this.Controls.Add(this.mButtonPanel);
			this.Controls.Add(this.mHeaderPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.mHeaderPanel.ResumeLayout(false);
			this.mButtonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
