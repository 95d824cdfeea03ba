/*
 * Builds a check-box tree of sources, then Tables, Views and Procedures groups, then items, and
 * writes each item's check state back to its Source through SetIncluded. mBinding silences
 * AfterCheck while Bind sets the initial states, so loading a project does not mark it changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Each source's tables, views and procedures with check boxes; unchecked items are left out
	/// of the documentation.
	/// </summary>
	public class FilterTab : UserControl
	{
		private bool mBinding;

		private Label mFilterLabel;
		private TreeView mTree;

		public FilterTab()
		{
			InitializeComponent();
		}

		public void Bind(ISettings project)
		{
			mBinding = true;
			mTree.BeginUpdate();
			mTree.Nodes.Clear();
			foreach (Source source in project.Sources)
			{
				TreeNode sourceNode = mTree.Nodes.Add(source.Name);
				sourceNode.Checked = true;
				if (source.Items == null)
				{
					// A source whose Items is null gets only this message node and no item nodes,
					// so none of its include settings can change here.
					sourceNode.Nodes.Add(string.Format("(The {0} could not be read; its saved choices are kept.)", ProductConfiguration.SourceTypeText));
				}
				else
				{
					foreach (string type in new string[] { Source.Table, Source.View, Source.Procedure })
					{
						TreeNode typeNode = new TreeNode(type + "s");
						typeNode.Checked = true;
						foreach (SourceItem item in source.Items)
						{
							if (item.Type == type)
							{
								TreeNode itemNode = typeNode.Nodes.Add(item.Name);
								itemNode.Tag = new object[] { source, item };
								itemNode.Checked = source.IsIncluded(item);
							}
						}
						if (typeNode.Nodes.Count > 0)
						{
							sourceNode.Nodes.Add(typeNode);
						}
					}
				}
				sourceNode.ExpandAll();
			}
			mTree.EndUpdate();
			mBinding = false;
		}

		private void mTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (mBinding)
			{
				return;
			}
			object[] tag = e.Node.Tag as object[];
			if (tag != null)
			{
				((Source)tag[0]).SetIncluded((SourceItem)tag[1], e.Node.Checked);
				((MainForm)FindForm()).UpdateProject();
			}
			else
			{
				// A source or group checks or unchecks all of its items.
				foreach (TreeNode child in e.Node.Nodes)
				{
					// Setting Checked raises AfterCheck for each child, so the change cascades
					// down to the item nodes, and each of those calls UpdateProject once.
					child.Checked = e.Node.Checked;
				}
			}
		}

		#region Designer

		private void InitializeComponent()
		{
			this.mFilterLabel = new Label();
			this.mTree = new TreeView();
			this.SuspendLayout();
			// 
			// mFilterLabel
			// 
			this.mFilterLabel.Dock = DockStyle.Top;
			this.mFilterLabel.Name = "mFilterLabel";
			this.mFilterLabel.Size = new Size(739, 22);
			this.mFilterLabel.Text = "Select the tables, views and procedures to document:";
			// 
			// mTree
			// 
			this.mTree.CheckBoxes = true;
			this.mTree.Dock = DockStyle.Fill;
			this.mTree.Name = "mTree";
			this.mTree.AfterCheck += new TreeViewEventHandler(this.mTree_AfterCheck);
			// 
			// FilterTab
			// 
			this.Controls.Add(this.mTree);
			this.Controls.Add(this.mFilterLabel);
			this.Name = "FilterTab";
			this.Size = new Size(739, 405);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
