using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
    public class DatabaseOptionsTab : OptionsTab
    {
        #region Private Class Fields

        private int mOriginalTabWidth;
        private int mOriginalTableOptionBoxWidth;
        private int mOriginalColumnOptionBoxWidth;
        private int mOriginalViewOptionBoxWidth;
        private int mOriginalProcedureOptionBoxWidth;
        private Database.DatabaseProject mProject;

        #endregion

        #region Public Constructor

        public DatabaseOptionsTab()
        {
            this.InitializeComponent();

            // set the original control widths
            this.mOriginalTabWidth = this.Width;
            this.mOriginalTableOptionBoxWidth = this.mTableOptionBox.Width;
            this.mOriginalColumnOptionBoxWidth = this.mColumnOptionBox.Width;
            this.mOriginalViewOptionBoxWidth = this.mViewOptionBox.Width;
            this.mOriginalProcedureOptionBoxWidth = this.mProcedureOptionBox.Width;
            // Subscribed once the original layout is known: scaling during InitializeComponent
            // would otherwise move the controls from positions not yet recorded.
            this.Resize += new System.EventHandler(this.OptionsTab_Resize);
        }

        #endregion

        #region Protected Event Handling

        private void OptionsTab_Resize(object sender, EventArgs e)
        {
            // determine the difference in width
            int difference = this.Width - this.mOriginalTabWidth;

            // size the box appropriately
            this.mTableOptionBox.Width = this.mOriginalTableOptionBoxWidth + difference;
            this.mColumnOptionBox.Width = this.mOriginalColumnOptionBoxWidth + difference;
            this.mViewOptionBox.Width = this.mOriginalViewOptionBoxWidth + difference;
            this.mProcedureOptionBox.Width = this.mOriginalProcedureOptionBoxWidth + difference;
        }

        #endregion

        #region Protected Methods

        public override void Bind(Common.ISettings project)
        {
            // set the project
            this.mProject = project as Database.DatabaseProject;            

            // bind the fields
            this.BindField(this.mIncludeCheckConstraints, "Checked", this.mProject, "IncludeConstraints");
            this.BindField(this.mIncludeColumnComments, "Checked", this.mProject, "IncludeColumnComments");
            this.BindField(this.mIncludeColumnNullable, "Checked", this.mProject, "IncludeColumnNullability");
            this.BindField(this.mIncludeColumnDefault, "Checked", this.mProject, "IncludeColumnDefault");
            this.BindField(this.mIncludeDataType, "Checked", this.mProject, "IncludeColumnDataType");
            this.BindField(this.mIncludeForeignKeys, "Checked", this.mProject, "IncludeForeignKeys");
            this.BindField(this.mIncludeIndexes, "Checked", this.mProject, "IncludeIndexes");
            this.BindField(this.mIncludeTableComments, "Checked", this.mProject, "IncludeTableComments");
            this.BindField(this.mIncludeViewComments, "Checked", this.mProject, "IncludeViewComments");
            this.BindField(this.mIncludeProcedureComments, "Checked", this.mProject, "IncludeProcedureComments");
            this.BindField(this.mIncludeParameterComments, "Checked", this.mProject, "IncludeParameterComments");
            this.BindField(this.mIncludeTableTriggers, "Checked", this.mProject, "IncludeTableTriggers");
            this.BindField(this.mIncludeViewTriggers, "Checked", this.mProject, "IncludeViewTriggers");
            this.BindField(this.mIncludeViewDefinitions, "Checked", this.mProject, "IncludeViewDefinitions");
            this.BindField(this.mIncludeProcedureDefinitions, "Checked", this.mProject, "IncludeProcedureDefinitions");
            this.BindField(this.mIncludeParameterDirection, "Checked", this.mProject, "IncludeParameterDirection");
            this.BindField(this.mIncludeParameterType, "Checked", this.mProject, "IncludeParameterType");
            this.BindField(this.mIncludeTableViews, "Checked", this.mProject, "IncludeTableViews");
            this.BindField(this.mIncludeViewTables, "Checked", this.mProject, "IncludeViewTables");

            // hide controls that are irrelevant for Access
            Boolean isAccess = true;
            foreach (Common.Source dbSource in this.mProject.Sources)
            {
                if (dbSource.GetType() != typeof(Database.AccessSource))
                {
                    isAccess = false;
                    break;
                }
            }
            this.mProcedureOptionBox.Visible = !isAccess;
            this.mIncludeTableTriggers.Visible = !isAccess;
            this.mIncludeViewTriggers.Visible = !isAccess;
        }

        private void BindField(Control control, String property, Object source, String member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region Private Event Handling

        private void mIncludeTableComments_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void mIncludeViewComments_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void mIncludeColumnComments_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void mIncludeProcedureComments_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void mIncludeParameterComments_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the parent project on changes to options.
        /// </summary>

        private void OnOptionClick(object sender, EventArgs e)
        {
            this.UpdateProject();
        }

        /// <summary>
        /// Updates the associated project object.
        /// </summary>

        private void UpdateProject()
        {
            Control control = this.Parent;
            while (control.GetType() != typeof(MainForm))
            {
                control = control.Parent;
            }
            ((MainForm)control).UpdateProject();
        }

        #endregion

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
            this.mColumnOptionBox = new System.Windows.Forms.GroupBox();
            this.mIncludeColumnDefault = new System.Windows.Forms.CheckBox();
            this.mIncludeColumnComments = new System.Windows.Forms.CheckBox();
            this.mIncludeColumnNullable = new System.Windows.Forms.CheckBox();
            this.mIncludeDataType = new System.Windows.Forms.CheckBox();
            this.mTableOptionBox = new System.Windows.Forms.GroupBox();
            this.mIncludeCheckConstraints = new System.Windows.Forms.CheckBox();
            this.mIncludeTableTriggers = new System.Windows.Forms.CheckBox();
            this.mIncludeIndexes = new System.Windows.Forms.CheckBox();
            this.mIncludeTableComments = new System.Windows.Forms.CheckBox();
            this.mIncludeForeignKeys = new System.Windows.Forms.CheckBox();
            this.mViewOptionBox = new System.Windows.Forms.GroupBox();
            this.mIncludeViewTriggers = new System.Windows.Forms.CheckBox();
            this.mIncludeViewDefinitions = new System.Windows.Forms.CheckBox();
            this.mIncludeViewComments = new System.Windows.Forms.CheckBox();
            this.mProcedureOptionBox = new System.Windows.Forms.GroupBox();
            this.mIncludeParameterType = new System.Windows.Forms.CheckBox();
            this.mIncludeParameterDirection = new System.Windows.Forms.CheckBox();
            this.mIncludeProcedureDefinitions = new System.Windows.Forms.CheckBox();
            this.mIncludeParameterComments = new System.Windows.Forms.CheckBox();
            this.mIncludeProcedureComments = new System.Windows.Forms.CheckBox();
            this.mIncludeTableViews = new System.Windows.Forms.CheckBox();
            this.mIncludeViewTables = new System.Windows.Forms.CheckBox();
            this.mColumnOptionBox.SuspendLayout();
            this.mTableOptionBox.SuspendLayout();
            this.mViewOptionBox.SuspendLayout();
            this.mProcedureOptionBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mColumnOptionBox
            // 
            this.mColumnOptionBox.Controls.Add(this.mIncludeColumnDefault);
            this.mColumnOptionBox.Controls.Add(this.mIncludeColumnComments);
            this.mColumnOptionBox.Controls.Add(this.mIncludeColumnNullable);
            this.mColumnOptionBox.Controls.Add(this.mIncludeDataType);
            this.mColumnOptionBox.Location = new System.Drawing.Point(3, 167);
            this.mColumnOptionBox.Name = "mColumnOptionBox";
            this.mColumnOptionBox.Size = new System.Drawing.Size(634, 66);
            this.mColumnOptionBox.TabIndex = 11;
            this.mColumnOptionBox.TabStop = false;
            this.mColumnOptionBox.Text = "Column Options";
            // 
            // mIncludeColumnDefault
            // 
            this.mIncludeColumnDefault.AutoSize = true;
            this.mIncludeColumnDefault.Location = new System.Drawing.Point(307, 17);
            this.mIncludeColumnDefault.Name = "mIncludeColumnDefault";
            this.mIncludeColumnDefault.Size = new System.Drawing.Size(125, 17);
            this.mIncludeColumnDefault.TabIndex = 3;
            this.mIncludeColumnDefault.Text = "Include default value";
            this.mIncludeColumnDefault.UseVisualStyleBackColor = true;
            this.mIncludeColumnDefault.Click += OnOptionClick;
            // 
            // mIncludeColumnComments
            // 
            this.mIncludeColumnComments.AutoSize = true;
            this.mIncludeColumnComments.Location = new System.Drawing.Point(6, 17);
            this.mIncludeColumnComments.Name = "mIncludeColumnComments";
            this.mIncludeColumnComments.Size = new System.Drawing.Size(157, 17);
            this.mIncludeColumnComments.TabIndex = 1;
            this.mIncludeColumnComments.Text = "Include column descriptions";
            this.mIncludeColumnComments.UseVisualStyleBackColor = true;
            this.mIncludeColumnComments.Click += OnOptionClick;
            this.mIncludeColumnComments.CheckedChanged += new System.EventHandler(this.mIncludeColumnComments_CheckedChanged);
            // 
            // mIncludeColumnNullable
            // 
            this.mIncludeColumnNullable.AutoSize = true;
            this.mIncludeColumnNullable.Location = new System.Drawing.Point(307, 40);
            this.mIncludeColumnNullable.Name = "mIncludeColumnNullable";
            this.mIncludeColumnNullable.Size = new System.Drawing.Size(145, 17);
            this.mIncludeColumnNullable.TabIndex = 0;
            this.mIncludeColumnNullable.Text = "Include required indicator";
            this.mIncludeColumnNullable.UseVisualStyleBackColor = true;
            this.mIncludeColumnNullable.Click += OnOptionClick;
            // 
            // mIncludeDataType
            // 
            this.mIncludeDataType.AutoSize = true;
            this.mIncludeDataType.Location = new System.Drawing.Point(6, 40);
            this.mIncludeDataType.Name = "mIncludeDataType";
            this.mIncludeDataType.Size = new System.Drawing.Size(145, 17);
            this.mIncludeDataType.TabIndex = 4;
            this.mIncludeDataType.Text = "Include column data type";
            this.mIncludeDataType.UseVisualStyleBackColor = true;
            this.mIncludeDataType.Click += OnOptionClick;
            // 
            // mTableOptionBox
            // 
            this.mTableOptionBox.Controls.Add(this.mIncludeTableViews);
            this.mTableOptionBox.Controls.Add(this.mIncludeCheckConstraints);
            this.mTableOptionBox.Controls.Add(this.mIncludeTableTriggers);
            this.mTableOptionBox.Controls.Add(this.mIncludeIndexes);
            this.mTableOptionBox.Controls.Add(this.mIncludeTableComments);
            this.mTableOptionBox.Controls.Add(this.mIncludeForeignKeys);
            this.mTableOptionBox.Location = new System.Drawing.Point(3, 3);
            this.mTableOptionBox.Name = "mTableOptionBox";
            this.mTableOptionBox.Size = new System.Drawing.Size(634, 88);
            this.mTableOptionBox.TabIndex = 10;
            this.mTableOptionBox.TabStop = false;
            this.mTableOptionBox.Text = "Table Options";
            // 
            // mIncludeCheckConstraints
            // 
            this.mIncludeCheckConstraints.AutoSize = true;
            this.mIncludeCheckConstraints.Location = new System.Drawing.Point(307, 40);
            this.mIncludeCheckConstraints.Name = "mIncludeCheckConstraints";
            this.mIncludeCheckConstraints.Size = new System.Drawing.Size(148, 17);
            this.mIncludeCheckConstraints.TabIndex = 4;
            this.mIncludeCheckConstraints.Text = "Include check constraints";
            this.mIncludeCheckConstraints.UseVisualStyleBackColor = true;
            this.mIncludeCheckConstraints.Click += OnOptionClick;
            // 
            // mIncludeTableTriggers
            // 
            this.mIncludeTableTriggers.AutoSize = true;
            this.mIncludeTableTriggers.Location = new System.Drawing.Point(6, 63);
            this.mIncludeTableTriggers.Name = "mIncludeTableTriggers";
            this.mIncludeTableTriggers.Size = new System.Drawing.Size(98, 17);
            this.mIncludeTableTriggers.TabIndex = 5;
            this.mIncludeTableTriggers.Text = "Include triggers";
            this.mIncludeTableTriggers.UseVisualStyleBackColor = true;
            this.mIncludeTableTriggers.Click += OnOptionClick;
            // 
            // mIncludeIndexes
            // 
            this.mIncludeIndexes.AutoSize = true;
            this.mIncludeIndexes.Location = new System.Drawing.Point(307, 17);
            this.mIncludeIndexes.Name = "mIncludeIndexes";
            this.mIncludeIndexes.Size = new System.Drawing.Size(100, 17);
            this.mIncludeIndexes.TabIndex = 0;
            this.mIncludeIndexes.Text = "Include indexes";
            this.mIncludeIndexes.UseVisualStyleBackColor = true;
            this.mIncludeIndexes.Click += OnOptionClick;
            // 
            // mIncludeTableComments
            // 
            this.mIncludeTableComments.AutoSize = true;
            this.mIncludeTableComments.Location = new System.Drawing.Point(6, 17);
            this.mIncludeTableComments.Name = "mIncludeTableComments";
            this.mIncludeTableComments.Size = new System.Drawing.Size(146, 17);
            this.mIncludeTableComments.TabIndex = 1;
            this.mIncludeTableComments.Text = "Include table descriptions";
            this.mIncludeTableComments.UseVisualStyleBackColor = true;
            this.mIncludeTableComments.Click += OnOptionClick;
            this.mIncludeTableComments.CheckedChanged += new System.EventHandler(this.mIncludeTableComments_CheckedChanged);
            // 
            // mIncludeForeignKeys
            // 
            this.mIncludeForeignKeys.AutoSize = true;
            this.mIncludeForeignKeys.Location = new System.Drawing.Point(6, 40);
            this.mIncludeForeignKeys.Name = "mIncludeForeignKeys";
            this.mIncludeForeignKeys.Size = new System.Drawing.Size(121, 17);
            this.mIncludeForeignKeys.TabIndex = 3;
            this.mIncludeForeignKeys.Text = "Include foreign keys";
            this.mIncludeForeignKeys.UseVisualStyleBackColor = true;
            this.mIncludeForeignKeys.Click += OnOptionClick;
            // 
            // mViewOptionBox
            // 
            this.mViewOptionBox.Controls.Add(this.mIncludeViewTables);
            this.mViewOptionBox.Controls.Add(this.mIncludeViewTriggers);
            this.mViewOptionBox.Controls.Add(this.mIncludeViewDefinitions);
            this.mViewOptionBox.Controls.Add(this.mIncludeViewComments);
            this.mViewOptionBox.Location = new System.Drawing.Point(3, 97);
            this.mViewOptionBox.Name = "mViewOptionBox";
            this.mViewOptionBox.Size = new System.Drawing.Size(634, 64);
            this.mViewOptionBox.TabIndex = 12;
            this.mViewOptionBox.TabStop = false;
            this.mViewOptionBox.Text = "View (Access Query) Options ";
            // 
            // mIncludeViewTriggers
            // 
            this.mIncludeViewTriggers.AutoSize = true;
            this.mIncludeViewTriggers.Location = new System.Drawing.Point(6, 39);
            this.mIncludeViewTriggers.Name = "mIncludeViewTriggers";
            this.mIncludeViewTriggers.Size = new System.Drawing.Size(98, 17);
            this.mIncludeViewTriggers.TabIndex = 3;
            this.mIncludeViewTriggers.Text = "Include triggers";
            this.mIncludeViewTriggers.UseVisualStyleBackColor = true;
            this.mIncludeViewTriggers.Click += OnOptionClick;
            // 
            // mIncludeViewDefinitions
            // 
            this.mIncludeViewDefinitions.AutoSize = true;
            this.mIncludeViewDefinitions.Location = new System.Drawing.Point(307, 16);
            this.mIncludeViewDefinitions.Name = "mIncludeViewDefinitions";
            this.mIncludeViewDefinitions.Size = new System.Drawing.Size(131, 17);
            this.mIncludeViewDefinitions.TabIndex = 0;
            this.mIncludeViewDefinitions.Text = "Include view definition";
            this.mIncludeViewDefinitions.UseVisualStyleBackColor = true;
            this.mIncludeViewDefinitions.Click += OnOptionClick;
            // 
            // mIncludeViewComments
            // 
            this.mIncludeViewComments.AutoSize = true;
            this.mIncludeViewComments.Location = new System.Drawing.Point(6, 16);
            this.mIncludeViewComments.Name = "mIncludeViewComments";
            this.mIncludeViewComments.Size = new System.Drawing.Size(145, 17);
            this.mIncludeViewComments.TabIndex = 1;
            this.mIncludeViewComments.Text = "Include view descriptions";
            this.mIncludeViewComments.UseVisualStyleBackColor = true;
            this.mIncludeViewComments.Click += OnOptionClick;
            this.mIncludeViewComments.CheckedChanged += new System.EventHandler(this.mIncludeViewComments_CheckedChanged);
            // 
            // mProcedureOptionBox
            // 
            this.mProcedureOptionBox.Controls.Add(this.mIncludeParameterType);
            this.mProcedureOptionBox.Controls.Add(this.mIncludeParameterDirection);
            this.mProcedureOptionBox.Controls.Add(this.mIncludeProcedureDefinitions);
            this.mProcedureOptionBox.Controls.Add(this.mIncludeParameterComments);
            this.mProcedureOptionBox.Controls.Add(this.mIncludeProcedureComments);
            this.mProcedureOptionBox.Location = new System.Drawing.Point(3, 239);
            this.mProcedureOptionBox.Name = "mProcedureOptionBox";
            this.mProcedureOptionBox.Size = new System.Drawing.Size(634, 93);
            this.mProcedureOptionBox.TabIndex = 13;
            this.mProcedureOptionBox.TabStop = false;
            this.mProcedureOptionBox.Text = "Procedure Options";
            // 
            // mIncludeParameterType
            // 
            this.mIncludeParameterType.AutoSize = true;
            this.mIncludeParameterType.Location = new System.Drawing.Point(307, 42);
            this.mIncludeParameterType.Name = "mIncludeParameterType";
            this.mIncludeParameterType.Size = new System.Drawing.Size(158, 17);
            this.mIncludeParameterType.TabIndex = 6;
            this.mIncludeParameterType.Text = "Include parameter data type";
            this.mIncludeParameterType.UseVisualStyleBackColor = true;
            this.mIncludeParameterType.Click += OnOptionClick;
            // 
            // mIncludeParameterDirection
            // 
            this.mIncludeParameterDirection.AutoSize = true;
            this.mIncludeParameterDirection.Location = new System.Drawing.Point(6, 65);
            this.mIncludeParameterDirection.Name = "mIncludeParameterDirection";
            this.mIncludeParameterDirection.Size = new System.Drawing.Size(154, 17);
            this.mIncludeParameterDirection.TabIndex = 3;
            this.mIncludeParameterDirection.Text = "Include parameter direction";
            this.mIncludeParameterDirection.UseVisualStyleBackColor = true;
            this.mIncludeParameterDirection.Click += OnOptionClick;
            // 
            // mIncludeProcedureDefinitions
            // 
            this.mIncludeProcedureDefinitions.AutoSize = true;
            this.mIncludeProcedureDefinitions.Location = new System.Drawing.Point(307, 19);
            this.mIncludeProcedureDefinitions.Name = "mIncludeProcedureDefinitions";
            this.mIncludeProcedureDefinitions.Size = new System.Drawing.Size(157, 17);
            this.mIncludeProcedureDefinitions.TabIndex = 0;
            this.mIncludeProcedureDefinitions.Text = "Include procedure definition";
            this.mIncludeProcedureDefinitions.UseVisualStyleBackColor = true;
            this.mIncludeProcedureDefinitions.Click += OnOptionClick;
            // 
            // mIncludeParameterComments
            // 
            this.mIncludeParameterComments.AutoSize = true;
            this.mIncludeParameterComments.Location = new System.Drawing.Point(6, 42);
            this.mIncludeParameterComments.Name = "mIncludeParameterComments";
            this.mIncludeParameterComments.Size = new System.Drawing.Size(170, 17);
            this.mIncludeParameterComments.TabIndex = 4;
            this.mIncludeParameterComments.Text = "Include parameter descriptions";
            this.mIncludeParameterComments.UseVisualStyleBackColor = true;
            this.mIncludeParameterComments.Click += OnOptionClick;
            this.mIncludeParameterComments.CheckedChanged += new System.EventHandler(this.mIncludeParameterComments_CheckedChanged);
            // 
            // mIncludeProcedureComments
            // 
            this.mIncludeProcedureComments.AutoSize = true;
            this.mIncludeProcedureComments.Location = new System.Drawing.Point(6, 19);
            this.mIncludeProcedureComments.Name = "mIncludeProcedureComments";
            this.mIncludeProcedureComments.Size = new System.Drawing.Size(171, 17);
            this.mIncludeProcedureComments.TabIndex = 1;
            this.mIncludeProcedureComments.Text = "Include procedure descriptions";
            this.mIncludeProcedureComments.UseVisualStyleBackColor = true;
            this.mIncludeProcedureComments.Click += OnOptionClick;
            this.mIncludeProcedureComments.CheckedChanged += new System.EventHandler(this.mIncludeProcedureComments_CheckedChanged);
            // 
            // mIncludeTableViews
            // 
            this.mIncludeTableViews.AutoSize = true;
            this.mIncludeTableViews.Location = new System.Drawing.Point(307, 63);
            this.mIncludeTableViews.Name = "mIncludeTableViews";
            this.mIncludeTableViews.Size = new System.Drawing.Size(126, 17);
            this.mIncludeTableViews.TabIndex = 6;
            this.mIncludeTableViews.Text = "Include related views";
            this.mIncludeTableViews.UseVisualStyleBackColor = true;
            this.mIncludeTableViews.Click += OnOptionClick;
            // 
            // mIncludeViewTables
            // 
            this.mIncludeViewTables.AutoSize = true;
            this.mIncludeViewTables.Location = new System.Drawing.Point(307, 39);
            this.mIncludeViewTables.Name = "mIncludeViewTables";
            this.mIncludeViewTables.Size = new System.Drawing.Size(146, 17);
            this.mIncludeViewTables.TabIndex = 4;
            this.mIncludeViewTables.Text = "Include referenced tables";
            this.mIncludeViewTables.UseVisualStyleBackColor = true;
            this.mIncludeViewTables.Click += OnOptionClick;
            // 
            // DatabaseOptionsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mProcedureOptionBox);
            this.Controls.Add(this.mViewOptionBox);
            this.Controls.Add(this.mColumnOptionBox);
            this.Controls.Add(this.mTableOptionBox);
            this.Name = "DatabaseOptionsTab";
            this.Size = new System.Drawing.Size(640, 339);
            this.mColumnOptionBox.ResumeLayout(false);
            this.mColumnOptionBox.PerformLayout();
            this.mTableOptionBox.ResumeLayout(false);
            this.mTableOptionBox.PerformLayout();
            this.mViewOptionBox.ResumeLayout(false);
            this.mViewOptionBox.PerformLayout();
            this.mProcedureOptionBox.ResumeLayout(false);
            this.mProcedureOptionBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Class Fields

        private IContainer components;
        private System.Windows.Forms.GroupBox mColumnOptionBox;
        private System.Windows.Forms.CheckBox mIncludeColumnComments;
        private System.Windows.Forms.CheckBox mIncludeColumnNullable;
        private System.Windows.Forms.CheckBox mIncludeDataType;
        private System.Windows.Forms.GroupBox mTableOptionBox;
        private System.Windows.Forms.CheckBox mIncludeCheckConstraints;
        private System.Windows.Forms.CheckBox mIncludeTableTriggers;
        private System.Windows.Forms.CheckBox mIncludeIndexes;
        private System.Windows.Forms.CheckBox mIncludeTableComments;
        private System.Windows.Forms.CheckBox mIncludeForeignKeys;
        private System.Windows.Forms.GroupBox mViewOptionBox;
        private System.Windows.Forms.CheckBox mIncludeViewComments;
        private System.Windows.Forms.GroupBox mProcedureOptionBox;
        private System.Windows.Forms.CheckBox mIncludeParameterComments;
        private System.Windows.Forms.CheckBox mIncludeProcedureComments;
        private System.Windows.Forms.CheckBox mIncludeViewDefinitions;
        private System.Windows.Forms.CheckBox mIncludeProcedureDefinitions;
        private System.Windows.Forms.CheckBox mIncludeViewTriggers;
        private System.Windows.Forms.CheckBox mIncludeColumnDefault;
        private System.Windows.Forms.CheckBox mIncludeParameterDirection;
        private System.Windows.Forms.CheckBox mIncludeParameterType;
        private System.Windows.Forms.CheckBox mIncludeTableViews;
        private System.Windows.Forms.CheckBox mIncludeViewTables;
        #endregion
    }
}
