using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class AnnotationTests
	{
		[Fact]
		public void ExportThenImportKeepsEveryAnnotation()
		{
			DatabaseProject project = ProjectTests.SampleProject();
			project.Annotations.Add(new Annotation("Table", "Orders", "Every order, \"quoted\", on\ntwo lines."));
			project.Sources[0].Annotations.Add(new Annotation("Parameter", "GetCustomerOrders.@CustomerID", "Whose orders"));
			string file = Path.Combine(TestHost.NewFolder(), "annotations.csv");
			Annotation.Export(project, file);

			DatabaseProject other = ProjectTests.SampleProject();
			other.Sources[0].Annotations.Add(new Annotation("Parameter", "GetCustomerOrders.@CustomerID", "Old text"));
			Annotation.Import(other, file);

			Assert.StartsWith("Source,Type,Item,Text\r\n", File.ReadAllText(file));
			Assert.Equal("Every order, \"quoted\", on\ntwo lines.", Assert.Single(other.Annotations).Text);
			Assert.Equal("Whose orders", Assert.Single(other.Sources[0].Annotations).Text);

			// Imported through the main window, the texts count as a change to save.
			string saved = Path.Combine(TestHost.NewFolder(), "Other.dbwriter");
			ProjectTests.SampleProject().Save(saved);
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try", "Open", "Save", "OK"))
				using (MainForm window = new MainForm(saved))
				{
					TestHost.Part<OpenFileDialog>(window, "mImportFileDialog").FileName = file;
					TestHost.Part<ToolStripItem>(window, "mImportItem").PerformClick();
					Assert.Equal("Other* - TechWriter for Databases (TRIAL)", window.Text);

					// Exporting where the file can't be written says so and keeps the project open.
					TestHost.Part<SaveFileDialog>(window, "mExportFileDialog").FileName = "/sys/annotations.csv";
					TestHost.Part<ToolStripItem>(window, "mExportItem").PerformClick();
					Assert.Contains("Access to the path", dialogs.Seen[3]);
					Assert.Equal("Other* - TechWriter for Databases (TRIAL)", window.Text);
				}
			});
		}

		[Theory]
		[InlineData("Type,Item,Text\r\nTable,Orders,x\r\n")]
		[InlineData("Source,Type,Item,Text\r\n,Table,Orders,x\r\nElsewhere,Table,Orders,y\r\n")]
		[InlineData("Source,Type,Item,Text\r\n,Table,Orders,x\r\n,Table,Orders\r\n")]
		[InlineData("Source,Type,Item,Text\r\n,Table,Orders,\"x\r\n")]
		public void AFileThatIsNotAnnotationsChangesNothing(string csv)
		{
			DatabaseProject project = ProjectTests.SampleProject();
			string file = Path.Combine(TestHost.NewFolder(), "bad.csv");
			File.WriteAllText(file, csv);
			IOException error = Assert.Throws<IOException>(() => Annotation.Import(project, file));
			Assert.NotEmpty(error.Message);
			Assert.Empty(project.Annotations);
		}

		[Fact]
		public void AMismatchedAnnotationIsFoundAndReassigned()
		{
			DatabaseProject project = ProjectTests.SampleProject();
			Source source = project.Sources[0];
			Annotation renamed = new Annotation("Table", "OldOrders", "Orders kept");
			source.Annotations.Add(renamed);
			source.Annotations.Add(new Annotation("Column", "Orders.Gone", "Gone"));
			source.Annotations.Add(new Annotation("Column", "Orders.Total", "Kept"));
			project.Save(Path.Combine(TestHost.NewFolder(), "Mismatch.dbwriter"));

			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try", "OK"))
				using (MainForm window = new MainForm(project.Path))
				{
					Assert.Contains("mismatched annotations", dialogs.All);
					Assert.Equal("Annotations", ((TabControl)window.Controls.Find("mMainTabs", true)[0]).SelectedTab.Text);
					Assert.Equal("Items for the annotations listed below could not be found.", window.Controls.Find("mGridHeading", true)[0].Text);
					DataGridView grid = (DataGridView)window.Controls.Find("mGrid", true)[1];
					Assert.Equal(2, grid.Rows.Count);

					// Removing the first leaves the other listed, and out of the saved project.
					window.Show();
					((Button)grid.Parent.Controls.Find("mRemoveButton", false)[0]).PerformClick();
					Assert.Equal("Orders.Gone", Assert.Single(((IList<AnnotationGridItem>)grid.DataSource)).Item);
					Assert.Equal(1, grid.Rows.Count);
					Assert.Equal("Orders.Gone", grid.Rows[0].Cells["mItem"].Value);
					TestHost.Part<ToolStripItem>(window, "mSaveProjectItem").PerformClick();
				}
			});
			Assert.Null(Annotation.Find(DatabaseProject.Open(project.Path).Sources[0].Annotations, "Table", "OldOrders"));

			source.Load(project);
			List<Annotation> mismatched = source.GetMismatchedAnnotations();
			Assert.Equal(2, mismatched.Count);
			AnnotationGridItem item = new AnnotationGridItem(project, source, renamed, mismatched);
			List<DescribablePair> tables = item.GetDescribableItems();
			Assert.Equal(new[] { "Customers", "Orders" }, tables.ConvertAll(delegate(DescribablePair p) { return p.Name; }).ToArray());
			Assert.False(item.RemapTo(null));
			Assert.True(item.RemapTo(tables[1]));
			Assert.Equal("Orders placed by customers.", item.Overrides);
			new AnnotationGridItem(project, source, mismatched[1]).Remove();
			Assert.Empty(source.GetMismatchedAnnotations());
			Assert.Equal(2, source.Annotations.Count);
		}
	}
}
