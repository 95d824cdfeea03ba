/*
 * Lets the user name a source: typing writes the name straight into the bound source, and each
 * change asks the hosting wizard to re-check the page, which fails on a blank name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Names the source, as it is shown in the project and the documentation.
	/// </summary>
	public class SourceNamePage : WizardPageBase
	{
		private Source mSource;

		private Label mNameLabel;
		private TextBox mName;
		private Label mLocation;

		public SourceNamePage()
		{
			InitializeComponent();
		}

		public void Bind(Source source)
		{
			mSource = source;
			// Earlier bindings are cleared first so that binding again does not add a second
			// binding; the location label is copied once and does not follow later changes.
			mName.DataBindings.Clear();
			mName.DataBindings.Add("Text", mSource, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
			mLocation.Text = mSource.Location;
			UpdateUI();
		}

		public override bool IsValid(bool suppressMessages)
		{
			// Trimming makes a name of only spaces count as missing.
			if (mName.Text.Trim().Length == 0)
			{
				if (!suppressMessages)
				{
					MessageBox.Show("Name must be specified.", "Missing Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}
			return true;
		}

		private void mName_TextChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mNameLabel = new Label();
			this.mName = new TextBox();
			this.mLocation = new Label();
			this.SuspendLayout();
			// 
			// mNameLabel
			// 
			this.mNameLabel.AutoSize = true;
			this.mNameLabel.Location = new Point(12, 13);
			this.mNameLabel.Name = "mNameLabel";
			this.mNameLabel.Text = "Name:";
			// 
			// mName
			// 
			this.mName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.mName.Location = new Point(15, 29);
			this.mName.Name = "mName";
			this.mName.Size = new Size(400, 20);
			this.mName.TextChanged += new EventHandler(this.mName_TextChanged);
			// 
			// mLocation
			// 
			this.mLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.mLocation.Location = new Point(12, 60);
			this.mLocation.Name = "mLocation";
			this.mLocation.Size = new Size(400, 40);
			// 
			// SourceNamePage
			// 
			this.Controls.Add(this.mLocation);
			this.Controls.Add(this.mName);
			this.Controls.Add(this.mNameLabel);
			this.Heading = "Name the Source";
			this.Name = "SourceNamePage";
			this.Size = new Size(424, 246);
			this.Summary = "Enter the name that the project and the documentation use for it.";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
