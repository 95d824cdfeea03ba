/*
 * A user control that lists annotations in a five-column grid and works in one of two modes,
 * chosen by which Bind overload runs last. The list-based Bind shows annotations whose items could
 * not be found, read-only and selected by full rows, with Reassign and Remove buttons. The
 * project-based Bind lists the project's own annotations and every source's overrides, with the
 * Text column editable and no buttons. Removals, remaps and cell edits all end by asking the
 * enclosing MainForm to update the project. Resizing shifts the grid and buttons by the change
 * from the layout recorded at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Displays a grid of annotations and provides functions
    /// to edit them.
    /// </summary>
    public class AnnotationGrid : UserControl
    {
        private IContainer components;
        private DataGridView mGrid;
        private DataGridViewTextBoxColumn mSource;
        private DataGridViewTextBoxColumn mType;
        private DataGridViewTextBoxColumn mItem;
        private DataGridViewTextBoxColumn mOverrides;
        private DataGridViewTextBoxColumn mText;
        private Label mGridHeading;
        private Button mEditButton;
        private Button mRemoveButton;

        /// <summary>
        /// Layout captured right after InitializeComponent; the resize handler adds the control's
        /// size change to these values. mOriginalGridHeight is also rewritten by each Bind to suit
        /// that mode's margin.
        /// </summary>
        int mOriginalHeight;
        int mOriginalWidth;
        int mOriginalGridHeight;
        int mOriginalGridWidth;
        int mOriginalRemoveButtonTop;
        int mOriginalRemoveButtonLeft;
        int mOriginalEditButtonTop;
        int mOriginalEditButtonLeft;

        /// <summary>
        /// Initializes a new instance of the AnnotationGrid class.
        /// </summary>
        public AnnotationGrid()
        {
            this.InitializeComponent();

            this.mOriginalHeight = this.Height;
            this.mOriginalWidth = this.Width;
            this.mOriginalGridHeight = this.mGrid.Height;
            this.mOriginalGridWidth = this.mGrid.Width;
            this.mOriginalRemoveButtonTop = this.mRemoveButton.Top;
            this.mOriginalRemoveButtonLeft = this.mRemoveButton.Left;
            this.mOriginalEditButtonTop = this.mEditButton.Top;
            this.mOriginalEditButtonLeft = this.mEditButton.Left;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new EventHandler(this.AnnotationGrid_Resize);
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
            this.mGrid = new DataGridView();
            this.mSource = new DataGridViewTextBoxColumn();
            this.mType = new DataGridViewTextBoxColumn();
            this.mItem = new DataGridViewTextBoxColumn();
            this.mOverrides = new DataGridViewTextBoxColumn();
            this.mText = new DataGridViewTextBoxColumn();
            this.mGridHeading = new Label();
            this.mEditButton = new Button();
            this.mRemoveButton = new Button();
            ((ISupportInitialize)(this.mGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mGrid
            // 
            this.mGrid.AllowUserToAddRows = false;
            this.mGrid.AllowUserToDeleteRows = false;
            this.mGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.mGrid.BackgroundColor = SystemColors.ControlLightLight;
            this.mGrid.BorderStyle = BorderStyle.Fixed3D;
            this.mGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.mGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGrid.Columns.AddRange(new DataGridViewColumn[] {
                this.mSource,
                this.mType,
                this.mItem,
                this.mOverrides,
                this.mText});
            this.mGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            this.mGrid.Location = new Point(0, 25);
            this.mGrid.Name = "mGrid";
            this.mGrid.RowHeadersVisible = false;
            this.mGrid.Size = new Size(393, 208);
            this.mGrid.TabIndex = 0;
            this.mGrid.CellValueChanged += new DataGridViewCellEventHandler(this.mGrid_CellValueChanged);
            this.mGrid.DoubleClick += new EventHandler(this.mGrid_DoubleClick);
            // 
            // mSource
            // 
            this.mSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.mSource.DataPropertyName = "Source";
            this.mSource.HeaderText = "Source";
            this.mSource.Name = "mSource";
            this.mSource.ReadOnly = true;
            // 
            // mType
            // 
            this.mType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.mType.DataPropertyName = "Type";
            this.mType.HeaderText = "Type";
            this.mType.Name = "mType";
            this.mType.ReadOnly = true;
            // 
            // mItem
            // 
            this.mItem.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.mItem.DataPropertyName = "Item";
            this.mItem.HeaderText = "Item";
            this.mItem.Name = "mItem";
            this.mItem.ReadOnly = true;
            // 
            // mOverrides
            // 
            this.mOverrides.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.mOverrides.DataPropertyName = "Overrides";
            this.mOverrides.HeaderText = "Overrides";
            this.mOverrides.Name = "mOverrides";
            this.mOverrides.ReadOnly = true;
            // 
            // mText
            // 
            this.mText.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.mText.DataPropertyName = "Text";
            this.mText.FillWeight = 400F;
            this.mText.HeaderText = "Text";
            this.mText.Name = "mText";
            // 
            // mGridHeading
            // 
            this.mGridHeading.AutoSize = true;
            this.mGridHeading.Location = new Point(3, 4);
            this.mGridHeading.Name = "mGridHeading";
            this.mGridHeading.Size = new Size(187, 13);
            this.mGridHeading.TabIndex = 1;
            this.mGridHeading.Text = "The table below contains annotations.";
            // 
            // mEditButton
            // 
            this.mEditButton.Location = new Point(198, 239);
            this.mEditButton.Name = "mEditButton";
            this.mEditButton.Size = new Size(93, 23);
            this.mEditButton.TabIndex = 2;
            this.mEditButton.Text = "Reassign";
            this.mEditButton.UseVisualStyleBackColor = true;
            this.mEditButton.Click += new EventHandler(this.mEditButton_Click);
            // 
            // mRemoveButton
            // 
            this.mRemoveButton.Location = new Point(297, 239);
            this.mRemoveButton.Name = "mRemoveButton";
            this.mRemoveButton.Size = new Size(93, 23);
            this.mRemoveButton.TabIndex = 3;
            this.mRemoveButton.Text = "Remove";
            this.mRemoveButton.UseVisualStyleBackColor = true;
            this.mRemoveButton.Click += new EventHandler(this.mRemoveButton_Click);
            // 
            // AnnotationGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mRemoveButton);
            this.Controls.Add(this.mEditButton);
            this.Controls.Add(this.mGridHeading);
            this.Controls.Add(this.mGrid);
            this.Name = "AnnotationGrid";
            this.Size = new Size(393, 267);
            ((ISupportInitialize)(this.mGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Starts true, and each Bind sets it true while replacing the data source, so
        /// CellValueChanged raised during binding does not reach the project; until a Bind
        /// finishes, cell edits are not pushed.
        /// </summary>
        bool mIsInitializing = true;

        /// <summary>
        /// Binds a list annotations from all sources to the grid.
        /// </summary>
        public void Bind(ISettings project, List<Annotation>[] annotationsBySource)
        {
            this.mIsInitializing = true;

            SortableBindingList<AnnotationGridItem> itemsFromSources =
                new SortableBindingList<AnnotationGridItem>();

            // Index i pairs the i-th list with project.Sources[i], so the array must not be longer
            // than Sources. Each grid item also receives the full list its annotation came from.
            for (int i = 0; i < annotationsBySource.Length; i++)
            {
                List<Annotation> annotations = annotationsBySource[i];
                Source source = project.Sources[i];

                foreach (Annotation annotation in annotations)
                {
                    itemsFromSources.Add(
                        new AnnotationGridItem(project, source, annotation, annotations));
                }
            }

            this.mGrid.DataSource = itemsFromSources;
            // The Source column only tells rows apart when there is more than one source.
            this.mGrid.Columns["mSource"].Visible = (project.Sources.Count > 1);
            this.mGrid.Columns["mText"].ReadOnly = true;
            this.mGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // With full-row selection, selecting row 0 puts the first item into SelectedRows,
            // which both button handlers iterate.
            this.mGrid.Rows[0].Selected = true;

            this.mRemoveButton.Visible = true;
            this.mEditButton.Visible = true;

            // The 60 pixels cover the 25 above the grid for the heading plus the button row below.
            // With the designer height of 267 the grid becomes 207; the original grid height is
            // recomputed the same way so later resizes keep that margin.
            this.mGrid.Height = this.Height - 60;
            this.mOriginalGridHeight = this.mOriginalHeight - 60;
            this.mGridHeading.Text = "Items for the annotations listed below could not be found.";

            this.mIsInitializing = false;
        }

        /// <summary>
        /// Binds a list of annotations to the grid.
        /// </summary>
        public void Bind(ISettings project)
        {
            this.mIsInitializing = true;

            // Add written (main) annotations.
            SortableBindingList<AnnotationGridItem> itemsFromSources =
                new SortableBindingList<AnnotationGridItem>();

            // The project's own annotations get a null source; the loop below adds each source's
            // overrides with that source attached.
            foreach (Annotation annotation in project.Annotations)
            {
                itemsFromSources.Add(
                    new AnnotationGridItem(project, null, annotation));
            }

            // Add overrides from sources.
            foreach (Source source in project.Sources)
            {
                foreach (Annotation annotation in source.Annotations)
                {
                    itemsFromSources.Add(
                        new AnnotationGridItem(project, source, annotation));
                }
            }

            this.mGrid.DataSource = itemsFromSources;

            this.mGrid.Columns["mSource"].Visible = (project.Sources.Count > 1);
            this.mGrid.Columns["mText"].ReadOnly = false;
            this.mGrid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;

            this.mRemoveButton.Visible = false;
            this.mEditButton.Visible = false;

            // Only the 25-pixel heading is left out here because the buttons are hidden: at 267
            // high the grid becomes 242.
            this.mGrid.Height = this.Height - 25;
            this.mOriginalGridHeight = this.mOriginalHeight - 25;

            this.mGridHeading.Text = "The table below contains a complete listing of all annotation overrides.";

            this.mIsInitializing = false;
        }

        /// <summary>
        /// Removes all rows from the grid selected by the user.
        /// </summary>
        void mRemoveButton_Click(object sender, System.EventArgs e)
        {
            // Each selected item is removed from its owner, then from the bound list so its row
            // disappears, and the project is updated once per removed item.
            foreach (DataGridViewRow row in this.mGrid.SelectedRows)
            {
                AnnotationGridItem itemToRemove = row.DataBoundItem as AnnotationGridItem;
                if (itemToRemove != null)
                {
                    itemToRemove.Remove();
                    ((SortableBindingList<AnnotationGridItem>)this.mGrid.DataSource).Remove(itemToRemove);

                    this.UpdateProject();
                }
            }
        }

        void AnnotationGrid_Resize(object sender, EventArgs e)
        {
            // Worked example: growing from 393x267 to 493x300 gives cy 33 and cx 100, so the
            // buttons move from tops of 239 to 272 and lefts of 198 and 297 to 298 and 397,
            // keeping them at the bottom right while the grid fills the rest.
            int cy = this.Height - this.mOriginalHeight;
            this.mGrid.Height = this.mOriginalGridHeight + cy;
            this.mRemoveButton.Top = this.mOriginalRemoveButtonTop + cy;
            this.mEditButton.Top = this.mOriginalEditButtonTop + cy;

            int cx = this.Width - this.mOriginalWidth;
            this.mGrid.Width = this.mOriginalGridWidth + cx;
            this.mRemoveButton.Left = this.mOriginalRemoveButtonLeft + cx;
            this.mEditButton.Left = this.mOriginalEditButtonLeft + cx;
        }

        /// <summary>
        /// Double-clicking the grid behaves exactly like pressing Reassign.
        /// </summary>
        void mGrid_DoubleClick(object sender, EventArgs e)
        {
            this.mEditButton_Click(sender, e);
        }

        /// <summary>
        /// Allows the user to replace the source for the annotations.
        /// </summary>
        void mEditButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.mGrid.SelectedRows)
            {
                AnnotationGridItem itemToRemap = row.DataBoundItem as AnnotationGridItem;
                if (itemToRemap != null)
                {
                    // One dialog opens per selected row. Only when it returns OK and RemapTo
                    // reports success does the row leave the list and the project get updated; the
                    // dialog is disposed either way.
                    RemapAnnotationDialog dlg = new RemapAnnotationDialog(
                        itemToRemap);
                    DialogResult ret = dlg.ShowDialog();
                    if (ret == DialogResult.OK)
                    {
                        if (itemToRemap.RemapTo(dlg.CorrectItem))
                        {
                            ((SortableBindingList<AnnotationGridItem>)this.mGrid.DataSource).Remove(itemToRemap);
                            this.UpdateProject();
                        }
                    }
                    dlg.Dispose();
                }
            }
        }

        /// <summary>
        /// Walks up the Parent chain to the first control whose exact type is MainForm, so this
        /// control must sit somewhere beneath one; a subclass of MainForm would not stop the loop.
        /// </summary>
        private void UpdateProject()
        {
            Control parent = this.Parent;
            while (parent.GetType() != typeof(MainForm))
            {
                parent = parent.Parent;
            }
            ((MainForm)parent).UpdateProject();
        }

        void mGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips updates caused by Bind itself, so only user edits mark the project as changed.
            if (!this.mIsInitializing)
            {
                this.UpdateProject();
            }
        }
    }
}
