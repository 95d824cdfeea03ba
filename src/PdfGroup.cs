using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Options panel for a PDF output: its file name, written straight into the bound output.
	/// </summary>
	public class PdfGroup : UserControl
	{
		private IContainer components;
		private TextBox mFileName;
		protected Label mFileLabel;

		int mOriginalWidth;
		int mOriginalBoxWidth;

		public PdfGroup()
		{
			this.InitializeComponent();

			this.mOriginalWidth = this.Width;
			this.mOriginalBoxWidth = this.mFileName.Width;
			// Subscribed once the original layout is known: scaling during InitializeComponent
			// would otherwise move the controls from positions not yet recorded.
			this.Resize += new EventHandler(this.PdfGroup_Resize);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mFileName = new TextBox();
			this.mFileLabel = new Label();
			this.SuspendLayout();
			// 
			// mFileName
			// 
			this.mFileName.Location = new Point(6, 21);
			this.mFileName.Name = "mFileName";
			this.mFileName.Size = new Size(228, 20);
			this.mFileName.TabIndex = 0;
			// 
			// mFileLabel
			// 
			this.mFileLabel.AutoSize = true;
			this.mFileLabel.Location = new Point(3, 5);
			this.mFileLabel.Name = "mFileLabel";
			this.mFileLabel.TabIndex = 8;
			this.mFileLabel.Text = "PDF File Name:";
			// 
			// PdfGroup
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.mFileName);
			this.Controls.Add(this.mFileLabel);
			this.Name = "PdfGroup";
			this.Size = new Size(307, 211);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public void Bind(Output output)
		{
			this.mFileName.DataBindings.Clear();
			this.mFileName.DataBindings.Add("Text", output, "FileName", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void PdfGroup_Resize(object sender, EventArgs e)
		{
			this.mFileName.Width = this.mOriginalBoxWidth + this.Width - this.mOriginalWidth;
		}
	}

	/// <summary>
	/// Options panel for an HTML Help output: its file name.
	/// </summary>
	public class HelpGroup : PdfGroup
	{
		public HelpGroup()
		{
			this.mFileLabel.Text = "Help File Name:";
			this.Name = "HelpGroup";
		}
	}
}
