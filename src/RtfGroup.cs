/*
 * A user control with a label and a text box whose Text is bound two ways to the FileName member
 * of an RtfOutput. Bind can be called again with another output, since the old binding is cleared
 * first. Resizing widens or narrows the text box by the control's width change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public class RtfGroup : UserControl
    {
        private IContainer components;
        private TextBox mFileName;
        private Label mFileLabel;

        int mOriginalWidth;
        int mOriginalHeight;
        int mOriginalBoxWidth;

        public RtfGroup()
        {
            this.InitializeComponent();

            this.mOriginalWidth = this.Width;
            this.mOriginalHeight = this.Height;
            this.mOriginalBoxWidth = this.mFileName.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new EventHandler(this.RtfGroup_Resize);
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
            this.mFileLabel.Size = new Size(112, 13);
            this.mFileLabel.TabIndex = 8;
            this.mFileLabel.Text = "Word/RTF File Name:";
            // 
            // RtfGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mFileName);
            this.Controls.Add(this.mFileLabel);
            this.Name = "RtfGroup";
            this.Size = new Size(307, 211);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        RtfOutput mOutput;

        public void Bind(RtfOutput output)
        {
            this.mOutput = output;

            this.BindField(this.mFileName, "Text", this.mOutput, "FileName");
        }

        void BindField(Control control, string property, object source, string member)
        {
            // Windows Forms throws when the same property is bound twice, so existing bindings are
            // removed before adding the new one.
            control.DataBindings.Clear();
            // OnPropertyChanged writes each keystroke back to FileName rather than waiting for the
            // box to lose focus.
            control.DataBindings.Add(property, source, member, false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        private void RtfGroup_Resize(object sender, EventArgs e)
        {
            // For example, widening from 307 to 407 gives cx 100, so the box grows from 228 to
            // 328.
            int cx = this.Width - this.mOriginalWidth;

            this.mFileName.Width = this.mOriginalBoxWidth + cx;
        }
    }
}
