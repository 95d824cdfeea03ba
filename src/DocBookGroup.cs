/*
 * A user control that edits a DocBookOutput's file name and its index and table-of-contents flags
 * through two-way data bindings. It also widens the file-name box as the control grows. Bind
 * attaches the output, and the resize handler works from widths the constructor records right
 * after InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public class DocBookGroup : UserControl
    {
        public DocBookGroup()
        {
            InitializeComponent();
            // These sizes are the baseline for DocBookGroup_Resize: the designer makes the control
            // 304 pixels wide and the box 228.
            mOriginalWidth = Width;
            mOriginalHeight = Height;
            mOriginalBoxWidth = mFileName.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new EventHandler(this.DocBookGroup_Resize);
        }

        /// <summary>
        /// Bindings are cleared before they are added, so calling Bind again with another output
        /// moves all three fields to the new object.
        /// </summary>
        public void Bind(DocBookOutput output)
        {
            mOutput = output;

            BindField(mFileName, "Text", mOutput, "FileName");
            BindField(mIncludeIndex, "Checked", mOutput, "IncludeIndex");
            BindField(mIncludeToc, "Checked", mOutput, "IncludeToc");
        }

        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            // OnPropertyChanged writes each keystroke or check back to the source at once instead
            // of waiting for validation, and formatting is turned off.
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void DocBookGroup_Resize(object sender, EventArgs e)
        {
            // This is the change in width since construction: growing from 304 to 404 gives cx 100
            // and a 328-wide box, and a negative cx narrows the box by the same amount.
            int cx = Width - mOriginalWidth;

            mFileName.Width = mOriginalBoxWidth + cx;
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mFileLabel = new Label();
            this.mFileName = new TextBox();
            this.mIncludeIndex = new CheckBox();
            this.mIncludeToc = new CheckBox();
            this.mIncludeLabel = new Label();
            this.SuspendLayout();
            // 
            // mFileLabel
            // 
            this.mFileLabel.AutoSize = true;
            this.mFileLabel.Location = new Point(4, 4);
            this.mFileLabel.Name = "mFileLabel";
            this.mFileLabel.Size = new Size(105, 13);
            this.mFileLabel.TabIndex = 0;
            this.mFileLabel.Text = "DocBook File Name:";
            // 
            // mFileName
            // 
            this.mFileName.Location = new Point(7, 20);
            this.mFileName.Name = "mFileName";
            this.mFileName.Size = new Size(228, 20);
            this.mFileName.TabIndex = 1;
            // 
            // mIncludeIndex
            // 
            this.mIncludeIndex.AutoSize = true;
            this.mIncludeIndex.Location = new Point(6, 93);
            this.mIncludeIndex.Name = "mIncludeIndex";
            this.mIncludeIndex.Size = new Size(52, 17);
            this.mIncludeIndex.TabIndex = 3;
            this.mIncludeIndex.Text = "Index";
            this.mIncludeIndex.UseVisualStyleBackColor = true;
            // 
            // mIncludeToc
            // 
            this.mIncludeToc.AutoSize = true;
            this.mIncludeToc.Location = new Point(6, 70);
            this.mIncludeToc.Name = "mIncludeToc";
            this.mIncludeToc.Size = new Size(110, 17);
            this.mIncludeToc.TabIndex = 2;
            this.mIncludeToc.Text = "Table of Contents";
            this.mIncludeToc.UseVisualStyleBackColor = true;
            // 
            // mIncludeLabel
            // 
            this.mIncludeLabel.AutoSize = true;
            this.mIncludeLabel.Location = new Point(3, 50);
            this.mIncludeLabel.Name = "mIncludeLabel";
            this.mIncludeLabel.Size = new Size(196, 13);
            this.mIncludeLabel.TabIndex = 6;
            this.mIncludeLabel.Text = "Include the following items in the output:";
            // 
            // DocBookGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mIncludeLabel);
            this.Controls.Add(this.mIncludeToc);
            this.Controls.Add(this.mIncludeIndex);
            this.Controls.Add(this.mFileName);
            this.Controls.Add(this.mFileLabel);
            this.Name = "DocBookGroup";
            this.Size = new Size(304, 184);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private Label mFileLabel;
        private TextBox mFileName;
        private CheckBox mIncludeIndex;
        private CheckBox mIncludeToc;
        private Label mIncludeLabel;

        #endregion

        #region Variables

        private DocBookOutput mOutput;
        private int mOriginalWidth;
        private int mOriginalHeight;
        private int mOriginalBoxWidth;

        #endregion
    }
}
