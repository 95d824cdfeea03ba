/*
 * Lets the user annotate a project's items. Bind fills a tree with each source's tables, views and
 * procedures and their columns and parameters. Selecting a node shows the item's description from
 * the source and its annotation. Each edit is stored at once in that source's annotation list. The
 * grid below is rebound by Bind and when the annotation box loses focus, and ShowMismatches
 * rebinds it to the annotations whose items are gone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Each source's items with their descriptions from the source, the annotation that the user
	/// writes for the selected one, and the grid of all annotations.
	/// </summary>
	public class AnnotateTab : UserControl
	{
		private ISettings mProject;
		/// <summary>
		/// The selected node's Tag: the source, the item, and the item's parent for a column or
		/// parameter (null for a top-level item); null for a source node.
		/// </summary>
		private object[] mSelected;
		/// <summary>
		/// True while ShowSelected fills the boxes, so the TextChanged this raises is not written
		/// back as an edit, which would remove the annotation when the box is cleared.
		/// </summary>
		private bool mSelecting;

		private TreeView mTree;
		private Panel mEditPanel;
		private Label mDescriptionLabel;
		private TextBox mDescription;
		private Label mAnnotationLabel;
		private TextBox mAnnotation;
		private AnnotationGrid mGrid;

		public AnnotateTab()
		{
			InitializeComponent();
		}

		public void Bind(ISettings project)
		{
			mProject = project;
			mSelected = null;
			mTree.BeginUpdate();
			mTree.Nodes.Clear();
			foreach (Source source in project.Sources)
			{
				TreeNode sourceNode = mTree.Nodes.Add(source.Name);
				// A source whose items are not loaded still gets its node, just with no children.
				foreach (SourceItem item in source.Items ?? new List<SourceItem>())
				{
					if (item.Type == Source.Table || item.Type == Source.View || item.Type == Source.Procedure)
					{
						TreeNode itemNode = sourceNode.Nodes.Add(item.Type + " " + item.Name);
						itemNode.Tag = new object[] { source, item, null };
						foreach (SourceItem child in item.Items)
						{
							if (child.Type == Source.Column || child.Type == Source.Parameter)
							{
								itemNode.Nodes.Add(child.Name).Tag = new object[] { source, child, item };
							}
						}
					}
				}
				sourceNode.Expand();
			}
			mTree.EndUpdate();
			ShowSelected();
			mGrid.Bind(project);
		}

		/// <summary>
		/// Lists, a source at a time, the annotations whose items the sources no longer have.
		/// </summary>
		public void ShowMismatches()
		{
			// One list per source, at the same index as in the project's sources.
			List<Annotation>[] mismatches = new List<Annotation>[mProject.Sources.Count];
			for (int i = 0; i < mismatches.Length; i++)
			{
				mismatches[i] = mProject.Sources[i].GetMismatchedAnnotations();
			}
			mGrid.Bind(mProject, mismatches);
		}

		private void ShowSelected()
		{
			mSelecting = true;
			mDescription.Text = "";
			mAnnotation.Text = "";
			mAnnotation.Enabled = (mSelected != null);
			if (mSelected != null)
			{
				SourceItem item = (SourceItem)mSelected[1];
				Annotation annotation = Annotation.Find(((Source)mSelected[0]).Annotations, item.Type, item.FullName((SourceItem)mSelected[2]));
				mDescription.Text = item.Description;
				mAnnotation.Text = annotation == null ? "" : annotation.Text;
			}
			mSelecting = false;
		}

		private void mTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			mSelected = e.Node.Tag as object[];
			ShowSelected();
		}

		private void mAnnotation_TextChanged(object sender, EventArgs e)
		{
			if (mSelecting || mSelected == null)
			{
				return;
			}
			SourceItem item = (SourceItem)mSelected[1];
			// Every keystroke goes through Annotation.Set, so clearing the box removes the
			// annotation; the main form is then told that the project changed.
			Annotation.Set(((Source)mSelected[0]).Annotations, item.Type, item.FullName((SourceItem)mSelected[2]), mAnnotation.Text);
			((MainForm)FindForm()).UpdateProject();
		}

		private void mAnnotation_Leave(object sender, EventArgs e)
		{
			// The grid is refreshed only on leaving the box, not on each keystroke.
			mGrid.Bind(mProject);
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mTree = new TreeView();
			this.mEditPanel = new Panel();
			this.mDescriptionLabel = new Label();
			this.mDescription = new TextBox();
			this.mAnnotationLabel = new Label();
			this.mAnnotation = new TextBox();
			this.mGrid = new AnnotationGrid();
			this.mEditPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mTree
			// 
			this.mTree.Dock = DockStyle.Left;
			this.mTree.HideSelection = false;
			this.mTree.Name = "mTree";
			this.mTree.Size = new Size(260, 215);
			this.mTree.AfterSelect += new TreeViewEventHandler(this.mTree_AfterSelect);
			// 
			// mEditPanel
			// 
			this.mEditPanel.Controls.Add(this.mAnnotation);
			this.mEditPanel.Controls.Add(this.mAnnotationLabel);
			this.mEditPanel.Controls.Add(this.mDescription);
			this.mEditPanel.Controls.Add(this.mDescriptionLabel);
			this.mEditPanel.Dock = DockStyle.Fill;
			this.mEditPanel.Name = "mEditPanel";
			this.mEditPanel.Padding = new Padding(6, 0, 0, 0);
			// 
			// mDescriptionLabel
			// 
			this.mDescriptionLabel.Dock = DockStyle.Top;
			this.mDescriptionLabel.Name = "mDescriptionLabel";
			this.mDescriptionLabel.Size = new Size(473, 18);
			this.mDescriptionLabel.Text = "Description from the database:";
			// 
			// mDescription
			// 
			this.mDescription.Dock = DockStyle.Top;
			this.mDescription.Multiline = true;
			this.mDescription.Name = "mDescription";
			this.mDescription.ReadOnly = true;
			this.mDescription.Size = new Size(473, 60);
			// 
			// mAnnotationLabel
			// 
			this.mAnnotationLabel.Dock = DockStyle.Top;
			this.mAnnotationLabel.Name = "mAnnotationLabel";
			this.mAnnotationLabel.Size = new Size(473, 18);
			this.mAnnotationLabel.Text = "Annotation (used in place of the description):";
			// 
			// mAnnotation
			// 
			this.mAnnotation.Dock = DockStyle.Fill;
			this.mAnnotation.Multiline = true;
			this.mAnnotation.Name = "mAnnotation";
			this.mAnnotation.ScrollBars = ScrollBars.Vertical;
			this.mAnnotation.TextChanged += new EventHandler(this.mAnnotation_TextChanged);
			this.mAnnotation.Leave += new EventHandler(this.mAnnotation_Leave);
			// 
			// mGrid
			// 
			this.mGrid.Dock = DockStyle.Bottom;
			this.mGrid.Name = "mGrid";
			this.mGrid.Size = new Size(739, 190);
			// 
			// AnnotateTab
			// 
			this.Controls.Add(this.mEditPanel);
			this.Controls.Add(this.mTree);
			this.Controls.Add(this.mGrid);
			this.Name = "AnnotateTab";
			this.Size = new Size(739, 405);
			this.mEditPanel.ResumeLayout(false);
			this.mEditPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
