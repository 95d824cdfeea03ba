/*
 * Shows the details of a mismatched annotation in read-only text boxes bound to the given item and
 * offers a drop-down of candidate items to reassign it to. The caller shows the dialog, checks for
 * an OK result and then reads `CorrectItem`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jaltetor.TechWriter {
    public class RemapAnnotationDialog : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label mSourceLabel;
        private System.Windows.Forms.Label mTypeLabel;
        private System.Windows.Forms.Button mOkayButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Panel mTopPanel;
        private System.Windows.Forms.Label mIntroLabel;
        private System.Windows.Forms.TextBox mSource;
        private System.Windows.Forms.TextBox mType;
        private System.Windows.Forms.TextBox mOverrides;
        private System.Windows.Forms.Label mOverridesLabel;
        private System.Windows.Forms.TextBox mMismatchedItem;
        private System.Windows.Forms.Label mMismatchedItemLabel;
        private System.Windows.Forms.Label mNewItemLabel;
        private System.Windows.Forms.ComboBox mCorrectItem;

        public RemapAnnotationDialog( AnnotationGridItem item ) {
            InitializeComponent();
            // Each call binds one text box's `Text` to a named property of the item, so the boxes
            // show the item's current values.
            BindField( mSource, "Text", item, "Source" );
            BindField( mType, "Text", item, "Type" );
            BindField( mOverrides, "Text", item, "Overrides" );
            BindField( mMismatchedItem, "Text", item, "Item" );
            // `DisplayMember` is set before `DataSource` so the list shows each pair's `Name` from
            // the start.
            List<DescribablePair> choices = item.GetDescribableItems();
            mCorrectItem.DisplayMember = "Name";
            mCorrectItem.DataSource = choices;
        }
        public DescribablePair CorrectItem {
            // Is null when no item is selected, for example when the candidate list is empty. The
            // drop-down-list style allows only entries from the list.
            get { return mCorrectItem.SelectedItem as DescribablePair; }
        }
        private void BindField( Control control, string property, object source, string member ) {
            // Clearing first prevents a second binding on the same control property, which
            // WinForms would reject.
            control.DataBindings.Clear();
            control.DataBindings.Add( property, source, member, false, DataSourceUpdateMode.OnPropertyChanged );
        }
        private void mOkayButton_Click( object sender, EventArgs e ) {
            // Callers distinguish OK from Cancel by this result.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        private void mCancelButton_Click( object sender, EventArgs e ) {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.mSourceLabel = new System.Windows.Forms.Label();
            this.mTypeLabel = new System.Windows.Forms.Label();
            this.mOkayButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mTopPanel = new System.Windows.Forms.Panel();
            this.mIntroLabel = new System.Windows.Forms.Label();
            this.mSource = new System.Windows.Forms.TextBox();
            this.mType = new System.Windows.Forms.TextBox();
            this.mOverrides = new System.Windows.Forms.TextBox();
            this.mOverridesLabel = new System.Windows.Forms.Label();
            this.mMismatchedItem = new System.Windows.Forms.TextBox();
            this.mMismatchedItemLabel = new System.Windows.Forms.Label();
            this.mNewItemLabel = new System.Windows.Forms.Label();
            this.mCorrectItem = new System.Windows.Forms.ComboBox();
            this.mTopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSourceLabel
            // 
            this.mSourceLabel.AutoSize = true;
            this.mSourceLabel.Location = new System.Drawing.Point(12, 63);
            this.mSourceLabel.Name = "mSourceLabel";
            this.mSourceLabel.Size = new System.Drawing.Size(44, 13);
            this.mSourceLabel.TabIndex = 0;
            this.mSourceLabel.Text = "Source:";
            // 
            // mTypeLabel
            // 
            this.mTypeLabel.AutoSize = true;
            this.mTypeLabel.Location = new System.Drawing.Point(12, 89);
            this.mTypeLabel.Name = "mTypeLabel";
            this.mTypeLabel.Size = new System.Drawing.Size(57, 13);
            this.mTypeLabel.TabIndex = 2;
            this.mTypeLabel.Text = "Item Type:";
            // 
            // mOkayButton
            // 
            this.mOkayButton.Location = new System.Drawing.Point(264, 198);
            this.mOkayButton.Name = "mOkayButton";
            this.mOkayButton.Size = new System.Drawing.Size(75, 23);
            this.mOkayButton.TabIndex = 4;
            this.mOkayButton.Text = "OK";
            this.mOkayButton.UseVisualStyleBackColor = true;
            this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.Location = new System.Drawing.Point(183, 198);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 5;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mTopPanel
            // 
            this.mTopPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mTopPanel.Controls.Add(this.mIntroLabel);
            this.mTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTopPanel.Location = new System.Drawing.Point(0, 0);
            this.mTopPanel.Name = "mTopPanel";
            this.mTopPanel.Size = new System.Drawing.Size(352, 50);
            this.mTopPanel.TabIndex = 6;
            // 
            // mIntroLabel
            // 
            this.mIntroLabel.Location = new System.Drawing.Point(6, 7);
            this.mIntroLabel.Name = "mIntroLabel";
            this.mIntroLabel.Size = new System.Drawing.Size(334, 36);
            this.mIntroLabel.TabIndex = 0;
            this.mIntroLabel.Text = "Annotations can become mismatched when items are renamed in the source.  To reassign the annotation select the correct item below.";
            // 
            // mSource
            // 
            this.mSource.Location = new System.Drawing.Point(107, 60);
            this.mSource.Name = "mSource";
            this.mSource.ReadOnly = true;
            this.mSource.Size = new System.Drawing.Size(233, 20);
            this.mSource.TabIndex = 1;
            // 
            // mType
            // 
            this.mType.Location = new System.Drawing.Point(107, 86);
            this.mType.Name = "mType";
            this.mType.ReadOnly = true;
            this.mType.Size = new System.Drawing.Size(233, 20);
            this.mType.TabIndex = 3;
            // 
            // mOverrides
            // 
            this.mOverrides.Location = new System.Drawing.Point(107, 112);
            this.mOverrides.Name = "mOverrides";
            this.mOverrides.ReadOnly = true;
            this.mOverrides.Size = new System.Drawing.Size(232, 20);
            this.mOverrides.TabIndex = 8;
            // 
            // mOverridesLabel
            // 
            this.mOverridesLabel.AutoSize = true;
            this.mOverridesLabel.Location = new System.Drawing.Point(11, 115);
            this.mOverridesLabel.Name = "mOverridesLabel";
            this.mOverridesLabel.Size = new System.Drawing.Size(55, 13);
            this.mOverridesLabel.TabIndex = 7;
            this.mOverridesLabel.Text = "Overrides:";
            // 
            // mMismatchedItem
            // 
            this.mMismatchedItem.Location = new System.Drawing.Point(107, 138);
            this.mMismatchedItem.Name = "mMismatchedItem";
            this.mMismatchedItem.ReadOnly = true;
            this.mMismatchedItem.Size = new System.Drawing.Size(232, 20);
            this.mMismatchedItem.TabIndex = 10;
            // 
            // mMismatchedItemLabel
            // 
            this.mMismatchedItemLabel.AutoSize = true;
            this.mMismatchedItemLabel.Location = new System.Drawing.Point(11, 141);
            this.mMismatchedItemLabel.Name = "mMismatchedItemLabel";
            this.mMismatchedItemLabel.Size = new System.Drawing.Size(90, 13);
            this.mMismatchedItemLabel.TabIndex = 9;
            this.mMismatchedItemLabel.Text = "Mismatched Item:";
            // 
            // mNewItemLabel
            // 
            this.mNewItemLabel.AutoSize = true;
            this.mNewItemLabel.Location = new System.Drawing.Point(11, 167);
            this.mNewItemLabel.Name = "mNewItemLabel";
            this.mNewItemLabel.Size = new System.Drawing.Size(67, 13);
            this.mNewItemLabel.TabIndex = 11;
            this.mNewItemLabel.Text = "Correct Item:";
            // 
            // mCorrectItem
            // 
            this.mCorrectItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCorrectItem.FormattingEnabled = true;
            this.mCorrectItem.Location = new System.Drawing.Point(107, 164);
            this.mCorrectItem.Name = "mNewItem";
            this.mCorrectItem.Size = new System.Drawing.Size(233, 21);
            this.mCorrectItem.TabIndex = 13;
            // 
            // RemapAnnotationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 233);
            this.Controls.Add(this.mCorrectItem);
            this.Controls.Add(this.mNewItemLabel);
            this.Controls.Add(this.mMismatchedItem);
            this.Controls.Add(this.mMismatchedItemLabel);
            this.Controls.Add(this.mOverrides);
            this.Controls.Add(this.mOverridesLabel);
            this.Controls.Add(this.mTopPanel);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mOkayButton);
            this.Controls.Add(this.mType);
            this.Controls.Add(this.mTypeLabel);
            this.Controls.Add(this.mSource);
            this.Controls.Add(this.mSourceLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemapAnnotationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reassign annotation ";
            this.mTopPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
