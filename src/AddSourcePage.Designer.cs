using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace Jaltetor.TechWriter
{
    public class AddSourcePage : WizardPageBase
    {
        #region Windows Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSourcePage));
            this.mItemList = new System.Windows.Forms.ListView();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mItemListLabel = new System.Windows.Forms.Label();
            this.mDescription = new System.Windows.Forms.TextBox();
            this.mBottomPanel = new System.Windows.Forms.Panel();
            this.mBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mItemList
            // 
            this.mItemList.LargeImageList = this.mImageList;
            this.mItemList.Location = new System.Drawing.Point(11, 31);
            this.mItemList.MultiSelect = false;
            this.mItemList.Name = "mItemList";
            this.mItemList.Size = new System.Drawing.Size(426, 155);
            this.mItemList.SmallImageList = this.mImageList;
            this.mItemList.TabIndex = 3;
            this.mItemList.UseCompatibleStateImageBehavior = false;
            this.mItemList.SelectedIndexChanged += new System.EventHandler(this.mItemList_SelectedIndexChanged);
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "data_information.png");
            this.mImageList.Images.SetKeyName(1, "XsdSource.png");
            // 
            // mItemListLabel
            // 
            this.mItemListLabel.AutoSize = true;
            this.mItemListLabel.Location = new System.Drawing.Point(12, 15);
            this.mItemListLabel.Name = "mItemListLabel";
            this.mItemListLabel.Size = new System.Drawing.Size(85, 13);
            this.mItemListLabel.TabIndex = 6;
            this.mItemListLabel.Text = "Database Types";
            // 
            // mDescription
            // 
            this.mDescription.Location = new System.Drawing.Point(11, 4);
            this.mDescription.Name = "mDescription";
            this.mDescription.ReadOnly = true;
            this.mDescription.Size = new System.Drawing.Size(426, 20);
            this.mDescription.TabIndex = 8;
            // 
            // mBottomPanel
            // 
            this.mBottomPanel.Controls.Add(this.mDescription);
            this.mBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBottomPanel.Location = new System.Drawing.Point(0, 192);
            this.mBottomPanel.Name = "mBottomPanel";
            this.mBottomPanel.Size = new System.Drawing.Size(446, 29);
            this.mBottomPanel.TabIndex = 9;
            // 
            // AddSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mBottomPanel);
            this.Controls.Add(this.mItemListLabel);
            this.Controls.Add(this.mItemList);
            this.Heading = "Add a Database Source";
            this.Name = "AddSourcePage";
            this.Size = new System.Drawing.Size(446, 221);
            this.Summary = "Select the type of database you wish to add from the list.";
            this.mBottomPanel.ResumeLayout(false);
            this.mBottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Private Class Fields

        private IContainer components;
        private ListView mItemList;
        private Label mItemListLabel;
        private TextBox mDescription;
        private ImageList mImageList;
        private Panel mBottomPanel;
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalItemListHeight;
        private int mOriginalItemListWidth;
        private int mOriginalDescriptionWidth;
        private System.Collections.Generic.List<Common.Source> mSources;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructs a new instance of the page.
        /// </summary>

        public AddSourcePage()
        {
            // initialize the component
            this.InitializeComponent();

            // save the original height in memory
            this.mOriginalHeight = this.Height;
            this.mOriginalWidth = this.Width;
            this.mOriginalItemListHeight = this.mItemList.Height;
            this.mOriginalItemListWidth = this.mItemList.Width;
            this.mOriginalDescriptionWidth = this.mDescription.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new System.EventHandler(this.AddSourcePage_Resize);

            // set the heading and summary
            this.Heading = ProductConfiguration.AddSourceHeading;
            this.Summary = ProductConfiguration.AddSourceSummary;

            // add item types
            System.Collections.Generic.Dictionary<string, string> itemTypes = ProductConfiguration.GetSourceItems();
            foreach (string key in itemTypes.Keys)
            {
                this.mItemList.Items.Add(key, itemTypes[key], ProductConfiguration.AddSourceImage);
            }

            // set the list label
            this.mItemListLabel.Text = "Database Types";

            // select the first item
            if (this.mItemList.Items.Count > 0)
            {
                this.mItemList.Items[0].Selected = true;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the selected property item type.
        /// </summary>

        public string ItemType
        {
            get
            {
                if (this.mItemList.SelectedItems.Count > 0)
                {
                    return this.mItemList.SelectedItems[0].Name;
                }
                else
                {
                    if (this.mItemList.Items[0].Selected)
                    {
                        return this.mItemList.Items[0].Name;
                    }
                    else
                    {
                        return "None";
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Binds the list of sources to the control.
        /// </summary>
        /// <param name="sources">The list of sources.</param>

        public void Bind(System.Collections.Generic.List<Common.Source> sources)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            this.mSources = sources;
        }

        /// <summary>
        /// Returns true if all fields are valid.
        /// </summary>
        /// <param name="suppressMessages">A value indicating whether to suppress messages if a required value is not available.</param>

        public override bool IsValid(bool suppressMessages)
        {
            // verify that the item type is specified
            if (this.ItemType == "None")
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Database type must be specified.", "Missing Database Type", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            return true;
        }

        #endregion

        #region Private Methods

        private void AddSourcePage_Resize(object sender, EventArgs e)
        {
            // determine the difference in height
            int differenceHeight = this.Height - this.mOriginalHeight;

            // size the list appropriately
            this.mItemList.Height = this.mOriginalItemListHeight + differenceHeight;

            // determine the difference in width
            int differenceWidth = this.Width - this.mOriginalWidth;

            // size the list appropriately
            this.mItemList.Width = this.mOriginalItemListWidth + differenceWidth;

            // size the description appropriately
            this.mDescription.Width = this.mOriginalDescriptionWidth + differenceWidth;
        }

        #endregion

        private void mItemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.ItemType)
            { 
                case "Access":
                    this.mDescription.Text = "A Microsoft Access 2000, 2002, 2003 or XP database.";
                    break;
                case "Oracle":
                    this.mDescription.Text = "An Oracle 9i or 10g database.";
                    break;
                case "SqlServer":
                    this.mDescription.Text = "A Microsoft SQL Server 2000 or 2005 database.";
                    break;
                case "Xsd":
                    this.mDescription.Text = "XML Schema Definition.";
                    break;
                case "Dtd":
                    this.mDescription.Text = "Document Type Definition.";
                    break;
                case "Wsdl":
                    this.mDescription.Text = "Web Service Definition Language file.";
                    break;
                default:
                    this.mDescription.Text = String.Empty;
                    break;
            }
            this.UpdateUI();
        }
    }
}
