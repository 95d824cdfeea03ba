/*
 * Wizard page that loads the bound source as soon as it is placed in the wizard, then lists the
 * items typed as tables or shows the load error in place of the list. A successful load is the
 * page's only validity test, so Next and Finish stay off until it succeeds.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Connects to the source when shown and lists a preview of its tables, or shows why it
	/// could not; the wizard goes on only after a successful load.
	/// </summary>
	public class VerifyConnectionPage : WizardPageBase
	{
		private ISettings mSettings;
		private Source mSource;
		private bool mLoaded;

		private Label mPreviewLabel;
		private ListView mPreview;
		private ColumnHeader mItemColumn;
		private ColumnHeader mDescriptionColumn;
		private TextBox mError;

		public VerifyConnectionPage()
		{
			InitializeComponent();
			mItemColumn.Text = ProductConfiguration.PreviewItem;
		}

		public void Bind(ISettings settings, Source source)
		{
			mSettings = settings;
			mSource = source;
			// A new binding discards any earlier load, so the page stays invalid until this source
			// loads.
			mLoaded = false;
		}

		public override bool IsValid(bool suppressMessages)
		{
			if (!mLoaded && !suppressMessages)
			{
				MessageBox.Show(string.Format("The {0} could not be read. Go back and correct the connection.", ProductConfiguration.SourceTypeText),
					"Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return mLoaded;
		}

		private void VerifyConnectionPage_ParentChanged(object sender, EventArgs e)
		{
			// The wizard adds the page to its panel when showing it and removes it when leaving,
			// so a load runs on each arrival with a bound source and not on removal, when Parent
			// is null.
			if (Parent != null && mSource != null)
			{
				LoadSource();
			}
		}

		private void LoadSource()
		{
			mLoaded = false;
			mPreview.Items.Clear();
			mError.Visible = false;
			mPreview.Visible = true;
			Cursor = Cursors.WaitCursor;
			try
			{
				mSource.Load(mSettings);
				foreach (SourceItem item in mSource.Items)
				{
					if (item.Type == Source.Table)
					{
						mPreview.Items.Add(new ListViewItem(new string[] { item.Name, item.Description }));
					}
				}
				mPreviewLabel.Text = ProductConfiguration.PreviewText;
				mLoaded = true;
			}
			catch (DataException e)
			{
				mPreviewLabel.Text = string.Format("Unable to connect to the {0}:", ProductConfiguration.SourceTypeText);
				mError.Text = e.Message;
				mError.Visible = true;
				mPreview.Visible = false;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			// Refreshing the wizard after the load lets it enable Next once mLoaded is set.
			UpdateUI();
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mPreviewLabel = new Label();
			this.mPreview = new ListView();
			this.mItemColumn = new ColumnHeader();
			this.mDescriptionColumn = new ColumnHeader();
			this.mError = new TextBox();
			this.SuspendLayout();
			// 
			// mPreviewLabel
			// 
			this.mPreviewLabel.Dock = DockStyle.Top;
			this.mPreviewLabel.Name = "mPreviewLabel";
			this.mPreviewLabel.Size = new Size(446, 24);
			// 
			// mPreview
			// 
			this.mPreview.Columns.AddRange(new ColumnHeader[] { this.mItemColumn, this.mDescriptionColumn });
			this.mPreview.Dock = DockStyle.Fill;
			this.mPreview.FullRowSelect = true;
			this.mPreview.Name = "mPreview";
			this.mPreview.View = View.Details;
			this.mItemColumn.Width = 160;
			this.mDescriptionColumn.Text = "Description";
			this.mDescriptionColumn.Width = 260;
			// 
			// mError
			// 
			this.mError.Dock = DockStyle.Fill;
			this.mError.Multiline = true;
			this.mError.Name = "mError";
			this.mError.ReadOnly = true;
			this.mError.ScrollBars = ScrollBars.Vertical;
			this.mError.Visible = false;
			// 
			// VerifyConnectionPage
			// 
			this.Controls.Add(this.mPreview);
			this.Controls.Add(this.mError);
			this.Controls.Add(this.mPreviewLabel);
			this.Heading = "Verify the Connection";
			this.Name = "VerifyConnectionPage";
			this.Size = new Size(446, 221);
			this.Summary = "The connection is tested and the items found are listed.";
			this.ParentChanged += new EventHandler(this.VerifyConnectionPage_ParentChanged);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
