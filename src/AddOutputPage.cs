/*
 * Runs the wizard page on which the user picks an output format and names the new output. The
 * constructor fills the format list and selects the first entry; each selection change proposes a
 * name that is not yet taken, and `Bind` supplies the existing outputs that this check and
 * `IsValid` compare against. The page records its designed sizes once, and its resize handler
 * stretches the list and text boxes by how far the page has grown. Name edits and selection
 * changes both call `UpdateUI` so the wizard can refresh its state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter {
    /// <summary>
    /// Represents a page in the Add Output wizard.
    /// </summary>
    public class AddOutputPage : WizardPageBase {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView mItemList;
        private System.Windows.Forms.TextBox mName;
        private System.Windows.Forms.Label mNameLabel;
        private System.Windows.Forms.Label ItemListLabel;
        private System.Windows.Forms.TextBox mDescription;
        private System.Windows.Forms.ImageList mImageList;
        private System.Windows.Forms.Panel mBottomPanel;
        /// <summary>
        /// Disposes of the resources (other than memory) used by the page.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose( bool disposing ) {
            // `components` is the container that `mImageList` was created with, so disposing it
            // also releases the image list.
            if( disposing && ( components != null ) ) {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddOutputPage));
			this.mItemList = new System.Windows.Forms.ListView();
			this.mImageList = new System.Windows.Forms.ImageList(this.components);
			this.mName = new System.Windows.Forms.TextBox();
			this.mNameLabel = new System.Windows.Forms.Label();
			this.ItemListLabel = new System.Windows.Forms.Label();
			this.mDescription = new System.Windows.Forms.TextBox();
			this.mBottomPanel = new System.Windows.Forms.Panel();
			this.mBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mItemList
			this.mItemList.LargeImageList = this.mImageList;
			this.mItemList.Location = new System.Drawing.Point(11, 31);
			this.mItemList.MultiSelect = false;
			this.mItemList.Name = "mItemList";
			this.mItemList.Size = new System.Drawing.Size(426, 127);
			this.mItemList.SmallImageList = this.mImageList;
			this.mItemList.TabIndex = 3;
			this.mItemList.UseCompatibleStateImageBehavior = false;
			this.mItemList.SelectedIndexChanged += new System.EventHandler(this.mItemList_SelectedIndexChanged);
			// 
			// mImageList
			this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
			this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mImageList.Images.SetKeyName(0, "book_open.png");
			this.mImageList.Images.SetKeyName(1, "book_open.png");
			this.mImageList.Images.SetKeyName(2, "book_open.png");
			// 
			// mName
			this.mName.Location = new System.Drawing.Point(80, 33);
			this.mName.Name = "mName";
			this.mName.Size = new System.Drawing.Size(357, 20);
			this.mName.TabIndex = 4;
			this.mName.TextChanged += new System.EventHandler(this.mName_TextChanged);
			// mNameLabel
			this.mNameLabel.AutoSize = true;
			this.mNameLabel.Location = new System.Drawing.Point(12, 36);
			this.mNameLabel.Name = "mNameLabel";
			this.mNameLabel.Size = new System.Drawing.Size(35, 13);
			this.mNameLabel.TabIndex = 5;
			this.mNameLabel.Text = "Name";
			// ItemListLabel
			this.ItemListLabel.AutoSize = true;
			this.ItemListLabel.Location = new System.Drawing.Point(12, 15);
			this.ItemListLabel.Name = "ItemListLabel";
			this.ItemListLabel.Size = new System.Drawing.Size(79, 13);
			this.ItemListLabel.TabIndex = 6;
			this.ItemListLabel.Text = "Output Formats";
			// 
			// mDescription
			this.mDescription.Location = new System.Drawing.Point(11, 4);
			this.mDescription.Name = "mDescription";
			this.mDescription.ReadOnly = true;
			this.mDescription.Size = new System.Drawing.Size(426, 20);
			this.mDescription.TabIndex = 8;
			// 
			// mBottomPanel
			this.mBottomPanel.Controls.Add(this.mDescription);
			this.mBottomPanel.Controls.Add(this.mName);
			this.mBottomPanel.Controls.Add(this.mNameLabel);
			this.mBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mBottomPanel.Location = new System.Drawing.Point(0, 157);
			this.mBottomPanel.Name = "mBottomPanel";
			this.mBottomPanel.Size = new System.Drawing.Size(446, 64);
			this.mBottomPanel.TabIndex = 9;
			// 
			// AddOutputPage
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mBottomPanel);
			this.Controls.Add(this.ItemListLabel);
			this.Controls.Add(this.mItemList);
			this.Heading = "Add an Output ";
			this.Name = "AddOutputPage";
			this.Size = new System.Drawing.Size(446, 221);
			this.Summary = "Select the type of output you wish to add from the list.";
			this.mBottomPanel.ResumeLayout(false);
			this.mBottomPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        /// <summary>
        /// Creates a new AddOutputPage.
        /// </summary>
        public AddOutputPage() {
            // The sizes below must be read right after `InitializeComponent`, because the resize
            // handler measures every change from them.
            InitializeComponent();
            mOriginalHeight = this.Height;
            mOriginalWidth = this.Width;
            mOriginalItemListHeight = mItemList.Height;
            mOriginalItemListWidth = mItemList.Width;
            mOriginalDescriptionWidth = mDescription.Width;
            mOriginalNameWidth = mName.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new System.EventHandler(this.AddOutputPage_Resize);
            // The first argument becomes the item's `Name`, which `ItemType` parses back into an
            // `OutputType`. The last argument is an index into `mImageList`.
            mItemList.Items.Add( OutputType.Pdf.ToString(), "PDF Document", 1 );
            mItemList.Items.Add( OutputType.Chmx.ToString(), "HTML Help 1.x", 0 );
            mItemList.Items.Add( OutputType.Rtf.ToString(), "Word/RTF Document", 2 );
            if( mItemList.Items.Count > 0 ) {
                // Selecting the first item raises `SelectedIndexChanged`, so the page opens with a
                // proposed name and a description already filled in.
                mItemList.Items[ 0 ].Selected = true;
            }
        }
        /// <summary>
        /// Gets the output name.
        /// </summary>
        public string ItemName {
            get { return mName.Text; }
        }
        /// <summary>
        /// Gets the output type.
        /// </summary>
        public OutputType ItemType {
            get {
                // With `MultiSelect` off, at most one item is selected. When the selection is
                // cleared the property returns `None` rather than throwing.
                if( mItemList.SelectedItems.Count > 0 )
                    return (OutputType)Enum.Parse( typeof( OutputType ), mItemList.SelectedItems[0].Name );
                else
                    return OutputType.None;
            }
        }
        /// <summary>
        /// Stays null until `Bind` is called. While it is null, neither name proposal nor
        /// validation checks for duplicates.
        /// </summary>
        private List<Output> mOutputs;
        /// <summary>
        /// Applies the set of outputs to this page.  This is necessary during validation.
        /// </summary>
        /// <param name="outputs"></param>
        public void Bind( List<Output> outputs ) {
            // A null list is rejected here, so after `Bind` the duplicate checks always have a
            // list to read.
            if( outputs == null ) {
                throw new ArgumentNullException( "outputs" );
            }
            mOutputs = outputs;
            // The name proposed before any outputs were bound is proposed again, now unique.
            mItemList_SelectedIndexChanged( this, EventArgs.Empty );
        }
        /// <summary>
        /// When implemented by a derived class, gets a value indicating whether the current configuration of the page is valid.
        /// </summary>
        /// <param name="suppressMessages"></param>
        /// <returns>true if if the configuration of the page is valid; otherwise false.</returns>
        public override bool IsValid( bool suppressMessages ) {
            // Checks run in order: format, then non-blank name, then uniqueness. Only the first
            // failure is reported.
            if( this.ItemType == OutputType.None ) {
                if( !suppressMessages ) {
                    MessageBox.Show( "Output type must be specified.", "Missing Output Type", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                }
                return false;
            }
            // Only this blank check trims. The duplicate check below compares the text exactly as
            // typed, with a case-sensitive `==`.
            if( ( this.ItemName == null ) || ( this.ItemName.Trim().Length == 0 ) ) {
                if( !suppressMessages ) {
                    MessageBox.Show( "Name must be specified.", "Missing Output Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                }
                return false;
            }
            if( mOutputs != null ) {
                foreach( Output item in mOutputs ) {
                    if( item.Name == mName.Text ) {
                        if( !suppressMessages ) {
                            MessageBox.Show( String.Format( "The name '{0}' is already in use by another output definition.", mName.Text ), "Duplicate Output Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Designed sizes captured once by the constructor. Every resize is applied as a delta from
        /// these values, not from the current sizes.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalItemListHeight;
        private int mOriginalItemListWidth;
        private int mOriginalDescriptionWidth;
        private int mOriginalNameWidth;

        private void AddOutputPage_Resize(object sender, EventArgs e) {
            // Example: the page grows from 446x221 to 546x321. The list becomes 526x227, the
            // description 526 wide and the name box 457 wide. The bottom panel is docked, so it
            // moves on its own.
            int heightDelta = this.Height - mOriginalHeight;
            mItemList.Height = mOriginalItemListHeight + heightDelta;
            int widthDelta = this.Width - mOriginalWidth;
            mItemList.Width = mOriginalItemListWidth + widthDelta;
            mDescription.Width = mOriginalDescriptionWidth + widthDelta;
            mName.Width = mOriginalNameWidth + widthDelta;
        }

        /// <summary>
        /// Proposes a default name for the selected format and shows its description. The name is
        /// always rebuilt, so any text the user typed is replaced.
        /// </summary>
        private void mItemList_SelectedIndexChanged(object sender, EventArgs e) {
            mName.Text = String.Empty;
            int i = 0;
            string baseName = null;
            switch( ItemType ) {
                case OutputType.Chmx:
                    baseName = "Compiled Help File";
                    break;
                case OutputType.Pdf:
                    baseName = "PDF File";
                    break;
                case OutputType.Web:
                    baseName = "Web Pages";
                    break;
                case OutputType.Rtf:
                    baseName = "Word/RTF Document";
                    break;
                case OutputType.Dbk:
                    baseName = "DocBook Document";
                    break;
                // With no selection there is no format, so both boxes are cleared and `UpdateUI`
                // is not called from here.
                default:
                    mName.Text = String.Empty;
                    mDescription.Text = String.Empty;
                    return;
            }
            // Tries the base name, then " #2", " #3" and so on until no bound output uses it.
            // Example: if outputs "PDF File" and "PDF File #2" exist, the result is "PDF File #3".
            while( mName.Text.Length == 0 ) {
                i++;
                if( i > 1 ) {
                    mName.Text = baseName + " #" + i;
                }
                else {
                    mName.Text = baseName;
                }
                if( mOutputs != null ) {
                    foreach( Output item in mOutputs ) {
                        if( item.Name == mName.Text ) {
                            // Clearing the text keeps the loop going. Each assignment to
                            // `mName.Text` also raises `TextChanged`, so `UpdateUI` may run
                            // several times during this search.
                            mName.Text = String.Empty;
                            break;
                        }
                    }
                }
            }
            switch( ItemType ) {
                case OutputType.Chmx:
                    mDescription.Text = "An HTML Help 1.x compiled help file";
                    break;
                case OutputType.Pdf:
                    mDescription.Text = "An Adobe Acrobat portable document file.";
                    break;
                case OutputType.Web:
                    mDescription.Text = "A set of web pages.";
                    break;
                case OutputType.Rtf:
                    mDescription.Text = "A Word/RTF document.";
                    break;
                case OutputType.Dbk:
                    mDescription.Text = "A DocBook document.";
                    break;

                default:
                    mDescription.Text = String.Empty;
                    break;
            }
            // Refreshes the wizard once the name and description are both final.
            this.UpdateUI();
        }

        private void mName_TextChanged(object sender, EventArgs e) {
            this.UpdateUI();
        }
    }
}
