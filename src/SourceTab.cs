/*
 * Shows the project's sources as name-and-location rows and changes them through a source wizard.
 * Rows are built in the same order as the project's Sources, so a selected row's index is also the
 * index into Sources for editing and removal. After any change, the containing main form is asked
 * to rebind and update the project. Resizing grows the list and slides the buttons by the size
 * change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// The project's sources, with Add, Edit and Remove.
	/// </summary>
	public class SourceTab : UserControl
	{
		private ISettings mProject;

		private Label mSourceLabel;
		private ListBox mSources;
		private Button mAddButton;
		private Button mEditButton;
		private Button mRemoveButton;

		private int mOriginalWidth;
		private int mOriginalHeight;
		private int mOriginalListWidth;
		private int mOriginalListHeight;
		private int mOriginalButtonLeft;

		public SourceTab()
		{
			// The designed sizes are recorded after InitializeComponent and before Resize is
			// subscribed, so the resize handler works from the designed layout.
			InitializeComponent();
			mSourceLabel.Text = ProductConfiguration.SourceLabelText;
			mOriginalWidth = Width;
			mOriginalHeight = Height;
			mOriginalListWidth = mSources.Width;
			mOriginalListHeight = mSources.Height;
			mOriginalButtonLeft = mAddButton.Left;
			Resize += new EventHandler(SourceTab_Resize);
		}

		public void Bind(ISettings project)
		{
			mProject = project;
			mSources.Items.Clear();
			foreach (Source source in project.Sources)
			{
				mSources.Items.Add(source.Name + "  (" + source.Location + ")");
			}
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			// Edit and Remove need a selected row; clearing the list in Bind leaves nothing
			// selected, so both start disabled.
			mEditButton.Enabled = mSources.SelectedIndex >= 0;
			mRemoveButton.Enabled = mSources.SelectedIndex >= 0;
		}

		/// <summary>
		/// The main window shows the change and marks the project changed.
		/// </summary>
		private void SourcesChanged()
		{
			MainForm form = (MainForm)FindForm();
			form.Rebind();
			form.UpdateProject();
		}

		private void mAddButton_Click(object sender, EventArgs e)
		{
			SourceWizard wizard = new SourceWizard(mProject, mProject.Sources);
			if (wizard.ShowDialog(this) == DialogResult.OK)
			{
				mProject.Sources.Add(wizard.Source);
				// Any dependencies are added after the new source, in the order the wizard gives
				// them.
				if (wizard.Dependencies != null)
				{
					mProject.Sources.AddRange(wizard.Dependencies);
				}
				SourcesChanged();
			}
		}

		private void mEditButton_Click(object sender, EventArgs e)
		{
			// Double-clicking the list also runs this handler, possibly with no row selected,
			// hence the check.
			int index = mSources.SelectedIndex;
			if (index < 0)
			{
				return;
			}
			SourceWizard wizard = new SourceWizard(mProject, mProject.Sources[index]);
			if (wizard.ShowDialog(this) == DialogResult.OK)
			{
				mProject.Sources[index] = wizard.Source;
				SourcesChanged();
			}
		}

		private void mRemoveButton_Click(object sender, EventArgs e)
		{
			if (mSources.SelectedIndex >= 0)
			{
				mProject.Sources.RemoveAt(mSources.SelectedIndex);
				SourcesChanged();
			}
		}

		private void mSources_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void SourceTab_Resize(object sender, EventArgs e)
		{
			// Example: widening the tab from 729 to 829 makes cx 100, so the list grows from 620
			// to 720 wide and the buttons move from 636 to 736.
			int cx = Width - mOriginalWidth;
			int cy = Height - mOriginalHeight;
			mSources.Width = mOriginalListWidth + cx;
			mSources.Height = mOriginalListHeight + cy;
			mAddButton.Left = mOriginalButtonLeft + cx;
			mEditButton.Left = mOriginalButtonLeft + cx;
			mRemoveButton.Left = mOriginalButtonLeft + cx;
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mSourceLabel = new Label();
			this.mSources = new ListBox();
			this.mAddButton = new Button();
			this.mEditButton = new Button();
			this.mRemoveButton = new Button();
			this.SuspendLayout();
			// 
			// mSourceLabel
			// 
			this.mSourceLabel.AutoSize = true;
			this.mSourceLabel.Location = new Point(3, 5);
			this.mSourceLabel.Name = "mSourceLabel";
			// 
			// mSources
			// 
			this.mSources.IntegralHeight = false;
			this.mSources.Location = new Point(6, 24);
			this.mSources.Name = "mSources";
			this.mSources.Size = new Size(620, 360);
			this.mSources.TabIndex = 0;
			this.mSources.SelectedIndexChanged += new EventHandler(this.mSources_SelectedIndexChanged);
			this.mSources.DoubleClick += new EventHandler(this.mEditButton_Click);
			// 
			// mAddButton
			// 
			this.mAddButton.Location = new Point(636, 24);
			this.mAddButton.Name = "mAddButton";
			this.mAddButton.Size = new Size(90, 23);
			this.mAddButton.TabIndex = 1;
			this.mAddButton.Text = "&Add...";
			this.mAddButton.Click += new EventHandler(this.mAddButton_Click);
			// 
			// mEditButton
			// 
			this.mEditButton.Location = new Point(636, 53);
			this.mEditButton.Name = "mEditButton";
			this.mEditButton.Size = new Size(90, 23);
			this.mEditButton.TabIndex = 2;
			this.mEditButton.Text = "&Edit...";
			this.mEditButton.Click += new EventHandler(this.mEditButton_Click);
			// 
			// mRemoveButton
			// 
			this.mRemoveButton.Location = new Point(636, 82);
			this.mRemoveButton.Name = "mRemoveButton";
			this.mRemoveButton.Size = new Size(90, 23);
			this.mRemoveButton.TabIndex = 3;
			this.mRemoveButton.Text = "&Remove";
			this.mRemoveButton.Click += new EventHandler(this.mRemoveButton_Click);
			// 
			// SourceTab
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.mRemoveButton);
			this.Controls.Add(this.mEditButton);
			this.Controls.Add(this.mAddButton);
			this.Controls.Add(this.mSources);
			this.Controls.Add(this.mSourceLabel);
			this.Name = "SourceTab";
			this.Size = new Size(729, 395);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
