using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class ProjectTests
	{
		public static DatabaseProject SampleProject()
		{
			DatabaseProject project = (DatabaseProject)ProductConfiguration.NewProject();
			SqlServerSource source = (SqlServerSource)ProductConfiguration.CreateSource("SqlServer");
			source.Name = "Sales";
			source.ServerName = "localhost";
			source.DatabaseName = "Sales";
			project.Sources.Add(source);
			return project;
		}

		[Fact]
		public void SaveAndOpenKeepTheProject()
		{
			DatabaseProject project = SampleProject();
			project.IncludeIndexes = false;
			project.Outputs.Add(Output.Create(OutputType.Pdf, "PDF File"));
			project.Outputs[0].FileName = "sales";
			project.Annotations.Add(new Annotation("Table", "Orders", "All orders, \"quoted\"."));
			project.Sources[0].Annotations.Add(new Annotation("Column", "Orders.Total", "Sum"));
			project.IsDirty = true;
			string file = Path.Combine(TestHost.NewFolder(), "Sales project.dbwriter");

			project.Save(file);
			DatabaseProject opened = DatabaseProject.Open(file);

			Assert.False(project.IsDirty);
			Assert.Equal("Sales project", opened.Name);
			Assert.Equal(7, opened.Version);
			Assert.False(opened.IncludeIndexes);
			Assert.True(opened.IncludeForeignKeys);
			SqlServerSource source = Assert.IsType<SqlServerSource>(Assert.Single(opened.Sources));
			Assert.Equal("localhost", source.ServerName);
			Assert.True(source.IntegratedSecurity);
			Assert.Equal("Sum", Annotation.Find(source.Annotations, "Column", "Orders.Total").Text);
			Assert.Equal("All orders, \"quoted\".", Annotation.Find(opened.Annotations, "Table", "Orders").Text);
			Assert.Equal("sales", Assert.IsType<PdfOutput>(Assert.Single(opened.Outputs)).FileName);
			Assert.Equal(Path.Combine(Path.GetDirectoryName(file), "Output"), opened.OutputPath);
		}

		[Fact]
		public void OpenRefusesWhatIsNotAProject()
		{
			string folder = TestHost.NewFolder();
			File.WriteAllText(Path.Combine(folder, "text.dbwriter"), "not a project");
			File.WriteAllText(Path.Combine(folder, "other.dbwriter"), "<Other/>");
			File.WriteAllText(Path.Combine(folder, "broken.dbwriter"), "<DatabaseProject Version=\"x\"/>");

			Assert.Null(DatabaseProject.Open(Path.Combine(folder, "text.dbwriter")));
			Assert.Null(DatabaseProject.Open(Path.Combine(folder, "other.dbwriter")));
			Assert.Null(DatabaseProject.Open(Path.Combine(folder, "broken.dbwriter")));
			Assert.Throws<FileNotFoundException>(() => DatabaseProject.Open(Path.Combine(folder, "missing.dbwriter")));
		}

		[Fact]
		public void MainFormOpensAProjectAndMarksChanges()
		{
			DatabaseProject project = SampleProject();
			project.Version = 8;
			string file = Path.Combine(TestHost.NewFolder(), "Newer.dbwriter");
			project.Save(file);
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try", "OK", "No", "OK", "Yes", "Cancel", "Save", "OK"))
				using (MainForm window = new MainForm(file))
				{
					Assert.Contains("created with a newer version", dialogs.All);
					Assert.Equal("Newer - TechWriter for Databases (TRIAL)", window.Text);
					// Each option counts as a change, the related views and referenced tables too.
					ISettings opened = TestHost.Part<ISettings>(window, "mProject");
					foreach (string option in new[] { "mIncludeTableViews", "mIncludeViewTables" })
					{
						opened.IsDirty = false;
						typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.Controls.Find(option, true)[0], new object[] { System.EventArgs.Empty });
						Assert.True(opened.IsDirty, option);
					}
					window.UpdateProject();
					Assert.Equal("Newer* - TechWriter for Databases (TRIAL)", window.Text);
					Assert.Equal(file, Properties.Settings.Default.RecentProject0);
					TabControl tabs = (TabControl)window.Controls.Find("mMainTabs", true)[0];
					Assert.Equal(5, tabs.TabPages.Count);

					// Closing leaves nothing to build, import or export.
					TestHost.Part<ToolStripItem>(window, "mCloseProjectItem").PerformClick();
					Assert.Equal("TechWriter for Databases (TRIAL)", window.Text);
					foreach (string item in new[] { "mBuildMenu", "mBarBuild", "mImportItem", "mExportItem" })
					{
						Assert.False(TestHost.Part<ToolStripItem>(window, item).Enabled, item);
					}

					// A new project after another tab was in use shows the Databases page alone.
					TestHost.Part<ToolStripMenuItem>(window, "mRecentProjectsItem").DropDownItems[0].PerformClick();
					Assert.True(TestHost.Part<ToolStripItem>(window, "mBuildMenu").Enabled);
					window.Show();
					tabs.SelectedIndex = 3;
					Application.DoEvents();
					window.Controls.Find("mIncludeDataType", true)[0].Focus();
					Application.DoEvents();
					TestHost.Part<ToolStripItem>(window, "mNewProjectItem").PerformClick();
					Application.DoEvents();
					Assert.Equal("Databases", ((TabPage)Assert.Single(tabs.TabPages)).Text);
					Assert.Equal(0, tabs.SelectedIndex);

					// Cancelling the save that closing asked for keeps the project open.
					window.UpdateProject();
					TestHost.Part<ToolStripItem>(window, "mCloseProjectItem").PerformClick();
					Assert.Contains("Save", dialogs.Seen[dialogs.Seen.Count - 1]);
					Assert.Equal("(Untitled)* - TechWriter for Databases (TRIAL)", window.Text);
					Assert.Equal(6, dialogs.Seen.Count);

					// Saving where the project can't be written says so and keeps it open.
					TestHost.Part<SaveFileDialog>(window, "mSaveFileDialog").FileName = "/sys/Sales.dbwriter";
					TestHost.Part<ToolStripItem>(window, "mSaveProjectAsItem").PerformClick();
					Assert.Contains("Access to the path", dialogs.Seen[7]);
					Assert.Equal("(Untitled)* - TechWriter for Databases (TRIAL)", window.Text);
				}
			});
		}

		[Theory]
		[InlineData("not a project", "The project file appears to be corrupted.")]
		[InlineData(null, "Unable to open the project.")]
		public void MainFormSaysWhyAProjectDoesNotOpen(string content, string message)
		{
			string file = Path.Combine(TestHost.NewFolder(), "Bad.dbwriter");
			if (content != null)
			{
				File.WriteAllText(file, content);
			}
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try", "OK"))
				using (MainForm window = new MainForm(file))
				{
					Assert.Contains(message, dialogs.Seen[1]);
					Assert.Equal("TechWriter for Databases (TRIAL)", window.Text);
				}
			});
		}
	}
}
