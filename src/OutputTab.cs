/*
 * Edits a project's output folder and its list of outputs, and shows the chosen output's options
 * in a group control picked by output type. Bind refills everything while mBinding is set, so
 * events raised during filling are ignored; later edits write to the project and call the
 * MainForm's UpdateProject. The layout is stretched by hand on Resize, from sizes recorded after
 * InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// The output folder, the project's outputs with Add and Remove, and the selected output's
	/// options.
	/// </summary>
	public class OutputTab : UserControl
	{
		private ISettings mProject;
		private bool mBinding;

		private Label mFolderLabel;
		private TextBox mFolder;
		private Button mBrowseButton;
		private Label mOutputsLabel;
		private ListBox mOutputs;
		private Button mAddButton;
		private Button mRemoveButton;
		private GroupBox mGroupBox;
		private FolderBrowserDialog mFolderDialog;

		/// <summary>
		/// Designer sizes captured in the constructor; OutputTab_Resize adds the change in tab size
		/// to them.
		/// </summary>
		private int mOriginalWidth;
		private int mOriginalHeight;
		private int mOriginalFolderWidth;
		private int mOriginalBrowseLeft;
		private int mOriginalListHeight;
		private int mOriginalGroupWidth;
		private int mOriginalGroupHeight;
		private int mOriginalButtonTop;

		public OutputTab()
		{
			InitializeComponent();
			mOriginalWidth = Width;
			mOriginalHeight = Height;
			mOriginalFolderWidth = mFolder.Width;
			mOriginalBrowseLeft = mBrowseButton.Left;
			mOriginalListHeight = mOutputs.Height;
			mOriginalGroupWidth = mGroupBox.Width;
			mOriginalGroupHeight = mGroupBox.Height;
			mOriginalButtonTop = mAddButton.Top;
			Resize += new EventHandler(OutputTab_Resize);
		}

		public void Bind(ISettings project)
		{
			mBinding = true;
			mProject = project;
			mFolder.Text = project.OutputPath;
			mOutputs.Items.Clear();
			foreach (Output output in project.Outputs)
			{
				mOutputs.Items.Add(output.Name);
			}
			if (mOutputs.Items.Count > 0)
			{
				mOutputs.SelectedIndex = 0;
			}
			// Called directly because the SelectedIndex change above happened while mBinding was
			// set, so its event was ignored.
			ShowGroup();
			mBinding = false;
		}

		/// <summary>
		/// Shows the options of the selected output; edits in them mark the project changed.
		/// </summary>
		private void ShowGroup()
		{
			mGroupBox.Controls.Clear();
			mRemoveButton.Enabled = mOutputs.SelectedIndex >= 0;
			if (mOutputs.SelectedIndex < 0)
			{
				mGroupBox.Text = "";
				return;
			}
			Output output = mProject.Outputs[mOutputs.SelectedIndex];
			Control group;
			if (output is RtfOutput)
			{
				RtfGroup rtf = new RtfGroup();
				rtf.Bind((RtfOutput)output);
				group = rtf;
			}
			else if (output is DocBookOutput)
			{
				DocBookGroup docBook = new DocBookGroup();
				docBook.Bind((DocBookOutput)output);
				group = docBook;
			}
			else
			{
				// A ChmOutput gets a HelpGroup, typed as PdfGroup here; any other output type
				// falls back to a PdfGroup.
				PdfGroup file = (output is ChmOutput) ? new HelpGroup() : new PdfGroup();
				file.Bind(output);
				group = file;
			}
			// Handlers are attached after Bind has filled the group, so its initial values do not
			// count as edits. Only direct children are hooked, and check boxes are also hooked on
			// Click.
			foreach (Control control in group.Controls)
			{
				control.TextChanged += new EventHandler(OptionChanged);
				if (control is CheckBox)
				{
					control.Click += new EventHandler(OptionChanged);
				}
			}
			group.Dock = DockStyle.Fill;
			mGroupBox.Text = output.Name;
			mGroupBox.Controls.Add(group);
		}

		private void OptionChanged(object sender, EventArgs e)
		{
			// Text changes of Label controls in a group never mark the project changed.
			if (!mBinding && !(sender is Label))
			{
				((MainForm)FindForm()).UpdateProject();
			}
		}

		private void mFolder_TextChanged(object sender, EventArgs e)
		{
			if (!mBinding)
			{
				mProject.OutputPath = mFolder.Text;
				OptionChanged(sender, e);
			}
		}

		private void mBrowseButton_Click(object sender, EventArgs e)
		{
			mFolderDialog.SelectedPath = mFolder.Text;
			if (mFolderDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Setting the text raises mFolder_TextChanged, which stores the path in the
				// project.
				mFolder.Text = mFolderDialog.SelectedPath;
			}
		}

		private void mOutputs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!mBinding)
			{
				ShowGroup();
			}
		}

		private void mAddButton_Click(object sender, EventArgs e)
		{
			OutputWizard wizard = new OutputWizard(mProject);
			if (wizard.ShowDialog(this) == DialogResult.OK)
			{
				mProject.Outputs.Add(wizard.Output);
				Bind(mProject);
				// Bind has just selected the first row; selecting the new last row, when it
				// differs, fires SelectedIndexChanged outside binding and shows the new output's
				// options.
				mOutputs.SelectedIndex = mOutputs.Items.Count - 1;
				OptionChanged(sender, e);
			}
		}

		private void mRemoveButton_Click(object sender, EventArgs e)
		{
			if (mOutputs.SelectedIndex >= 0)
			{
				mProject.Outputs.RemoveAt(mOutputs.SelectedIndex);
				// Rebinding selects the first remaining output, or none when the list is empty, in
				// which case ShowGroup disables Remove.
				Bind(mProject);
				OptionChanged(sender, e);
			}
		}

		private void OutputTab_Resize(object sender, EventArgs e)
		{
			// Growing the tab from 739x405 to 839x455 gives cx 100 and cy 50: folder width 660,
			// Browse at 756, list height 355, buttons at 417 and group 615x390.
			int cx = Width - mOriginalWidth;
			int cy = Height - mOriginalHeight;
			mFolder.Width = mOriginalFolderWidth + cx;
			mBrowseButton.Left = mOriginalBrowseLeft + cx;
			mOutputs.Height = mOriginalListHeight + cy;
			mAddButton.Top = mOriginalButtonTop + cy;
			mRemoveButton.Top = mOriginalButtonTop + cy;
			mGroupBox.Width = mOriginalGroupWidth + cx;
			mGroupBox.Height = mOriginalGroupHeight + cy;
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mFolderLabel = new Label();
			this.mFolder = new TextBox();
			this.mBrowseButton = new Button();
			this.mOutputsLabel = new Label();
			this.mOutputs = new ListBox();
			this.mAddButton = new Button();
			this.mRemoveButton = new Button();
			this.mGroupBox = new GroupBox();
			this.mFolderDialog = new FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// mFolderLabel
			// 
			this.mFolderLabel.AutoSize = true;
			this.mFolderLabel.Location = new Point(3, 8);
			this.mFolderLabel.Name = "mFolderLabel";
			this.mFolderLabel.Text = "Output Folder:";
			// 
			// mFolder
			// 
			this.mFolder.Location = new Point(90, 5);
			this.mFolder.Name = "mFolder";
			this.mFolder.Size = new Size(560, 20);
			this.mFolder.TabIndex = 0;
			this.mFolder.TextChanged += new EventHandler(this.mFolder_TextChanged);
			// 
			// mBrowseButton
			// 
			this.mBrowseButton.Location = new Point(656, 3);
			this.mBrowseButton.Name = "mBrowseButton";
			this.mBrowseButton.Size = new Size(75, 23);
			this.mBrowseButton.TabIndex = 1;
			this.mBrowseButton.Text = "Browse...";
			this.mBrowseButton.Click += new EventHandler(this.mBrowseButton_Click);
			// 
			// mOutputsLabel
			// 
			this.mOutputsLabel.AutoSize = true;
			this.mOutputsLabel.Location = new Point(3, 38);
			this.mOutputsLabel.Name = "mOutputsLabel";
			this.mOutputsLabel.Text = "Outputs:";
			// 
			// mOutputs
			// 
			this.mOutputs.IntegralHeight = false;
			this.mOutputs.Location = new Point(6, 56);
			this.mOutputs.Name = "mOutputs";
			this.mOutputs.Size = new Size(200, 305);
			this.mOutputs.TabIndex = 2;
			this.mOutputs.SelectedIndexChanged += new EventHandler(this.mOutputs_SelectedIndexChanged);
			// 
			// mAddButton
			// 
			this.mAddButton.Location = new Point(6, 367);
			this.mAddButton.Name = "mAddButton";
			this.mAddButton.Size = new Size(75, 23);
			this.mAddButton.TabIndex = 3;
			this.mAddButton.Text = "&Add...";
			this.mAddButton.Click += new EventHandler(this.mAddButton_Click);
			// 
			// mRemoveButton
			// 
			this.mRemoveButton.Location = new Point(87, 367);
			this.mRemoveButton.Name = "mRemoveButton";
			this.mRemoveButton.Size = new Size(75, 23);
			this.mRemoveButton.TabIndex = 4;
			this.mRemoveButton.Text = "&Remove";
			this.mRemoveButton.Click += new EventHandler(this.mRemoveButton_Click);
			// 
			// mGroupBox
			// 
			this.mGroupBox.Location = new Point(216, 50);
			this.mGroupBox.Name = "mGroupBox";
			this.mGroupBox.Size = new Size(515, 340);
			this.mGroupBox.TabIndex = 5;
			// 
			// OutputTab
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.mGroupBox);
			this.Controls.Add(this.mRemoveButton);
			this.Controls.Add(this.mAddButton);
			this.Controls.Add(this.mOutputs);
			this.Controls.Add(this.mOutputsLabel);
			this.Controls.Add(this.mBrowseButton);
			this.Controls.Add(this.mFolder);
			this.Controls.Add(this.mFolderLabel);
			this.Name = "OutputTab";
			this.Size = new Size(739, 405);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
