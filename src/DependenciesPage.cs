/*
 * Wizard page that lists each missing dependency by its Location, all checked at first;
 * IncludedSources maps the checked rows back to the Source list given to Bind.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Lists the sources that the new source depends on and the project lacks; the checked ones
	/// are added with it.
	/// </summary>
	public class DependenciesPage : WizardPageBase
	{
		private List<Source> mSources;

		private Label mListLabel;
		private CheckedListBox mList;

		public DependenciesPage()
		{
			InitializeComponent();
		}

		public void Bind(List<Source> sources)
		{
			mSources = sources;
			mList.Items.Clear();
			foreach (Source source in sources)
			{
				mList.Items.Add(source.Location, true);
			}
		}

		public List<Source> IncludedSources
		{
			get
			{
				List<Source> included = new List<Source>();
				// Checked indices line up with mSources because Bind adds one row per source, in
				// the same order.
				foreach (int index in mList.CheckedIndices)
				{
					included.Add(mSources[index]);
				}
				return included;
			}
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mListLabel = new Label();
			this.mList = new CheckedListBox();
			this.SuspendLayout();
			// 
			// mListLabel
			// 
			this.mListLabel.Dock = DockStyle.Top;
			this.mListLabel.Name = "mListLabel";
			this.mListLabel.Size = new Size(446, 24);
			this.mListLabel.Text = "Include the checked sources in the project:";
			// 
			// mList
			// 
			this.mList.CheckOnClick = true;
			this.mList.Dock = DockStyle.Fill;
			this.mList.Name = "mList";
			// 
			// DependenciesPage
			// 
			this.Controls.Add(this.mList);
			this.Controls.Add(this.mListLabel);
			this.Heading = "Include Dependencies";
			this.Name = "DependenciesPage";
			this.Size = new Size(446, 221);
			this.Summary = "This source uses other sources that are not in the project.";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
