using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class WizardTests
	{
		private static void Type(Control page, string field, string text)
		{
			// Takes the first control of that name at any depth; with none, indexing the empty
			// array throws.
			page.Controls.Find(field, true)[0].Text = text;
		}

		/// <summary>
		/// Every control the page shows lies inside it, where it can be clicked.
		/// </summary>
		private static void AssertInside(Control page)
		{
			// Only direct children are checked; Bounds and ClientRectangle are both in the page's
			// coordinates.
			foreach (Control control in page.Controls)
			{
				Assert.True(!control.Visible || page.ClientRectangle.Contains(control.Bounds), control.Name + " " + control.Bounds + " outside " + page.ClientRectangle);
			}
		}

		[Fact]
		public void AddSourceWizardStepsThroughItsPages()
		{
			TestHost.RunUI(delegate
			{
				DatabaseProject project = new DatabaseProject();
				using (SourceWizard wizard = new SourceWizard(project, project.Sources))
				{
					// Show is modeless, so the test keeps control and steps through the pages
					// itself.
					wizard.Show();
					Assert.IsType<AddSourcePage>(wizard.CurrentPage);
					Assert.True(wizard.FirstPage);
					AssertInside(wizard.CurrentPage);

					wizard.OnPageNext();
					Assert.IsType<AccessSourcePage>(wizard.CurrentPage);
					Assert.False(wizard.FirstPage);
					AssertInside(wizard.CurrentPage);
					// The file is checked in steps: no file, a missing file, and an existing file
					// with a missing workgroup file all fail, while an empty workgroup name
					// passes.
					Assert.False(wizard.CurrentPage.IsValid(true));
					Type(wizard.CurrentPage, "mAccessFile", "/nowhere/missing.mdb");
					Assert.False(wizard.CurrentPage.IsValid(true));
					Type(wizard.CurrentPage, "mAccessFile", Path.Combine(TestHost.Databases, "Sales-data.mdb"));
					Type(wizard.CurrentPage, "mWorkGroupFile", "/nowhere/missing.mdw");
					Assert.False(wizard.CurrentPage.IsValid(true));
					Type(wizard.CurrentPage, "mWorkGroupFile", "");
					Assert.True(wizard.CurrentPage.IsValid(true));

					wizard.OnPageNext();
					Assert.IsType<VerifyConnectionPage>(wizard.CurrentPage);
					Assert.True(wizard.CurrentPage.IsValid(true), wizard.CurrentPage.Controls.Find("mError", true)[0].Text);

					wizard.OnPageNext();
					Assert.IsType<SourceNamePage>(wizard.CurrentPage);
					Assert.True(wizard.LastPage);
					// The name comes from the file name, Sales-data.mdb giving Sales data.
					Assert.Equal("Sales data", wizard.Source.Name);
					Assert.Empty(wizard.Dependencies);

					wizard.OnPageBack();
					Assert.IsType<VerifyConnectionPage>(wizard.CurrentPage);
					wizard.OnPageBack();
					Assert.IsType<AccessSourcePage>(wizard.CurrentPage);
					wizard.OnPageBack();
					Assert.IsType<AddSourcePage>(wizard.CurrentPage);
					// Going back from the first page leaves the wizard there.
					wizard.OnPageBack();
					Assert.IsType<AddSourcePage>(wizard.CurrentPage);
				}
			});
		}

		[Fact]
		public void AServerWithoutTheDatabaseStopsTheWizardAtVerify()
		{
			TestHost.RunUI(delegate
			{
				DatabaseProject project = new DatabaseProject();
				using (SourceWizard wizard = new SourceWizard(project, project.Sources))
				{
					wizard.Show();
					// Item 0, selected at first, leads to the Access page; item 1 leads to SQL
					// Server.
					ListView types = (ListView)wizard.CurrentPage.Controls.Find("mItemList", true)[0];
					types.Items[0].Selected = false;
					types.Items[1].Selected = true;
					wizard.OnPageNext();
					Assert.IsType<SqlServerSourcePage>(wizard.CurrentPage);
					AssertInside(wizard.CurrentPage);
					Assert.False(wizard.CurrentPage.IsValid(true));
					Type(wizard.CurrentPage, "mServerName", "localhost");
					Assert.False(wizard.CurrentPage.IsValid(true));
					Type(wizard.CurrentPage, "mDatabaseName", "Nowhere");

					wizard.OnPageNext();
					// Next still reaches the verify page, which is invalid and shows the server's
					// error in mError.
					Assert.False(wizard.CurrentPage.IsValid(true));
					Assert.Contains("Cannot open database \"Nowhere\"", wizard.CurrentPage.Controls.Find("mError", true)[0].Text);

					wizard.OnPageBack();
					Assert.IsType<SqlServerSourcePage>(wizard.CurrentPage);
					Type(wizard.CurrentPage, "mDatabaseName", "Sales");
					wizard.OnPageNext();
					Assert.True(wizard.CurrentPage.IsValid(true));
				}
			});
		}

		[Fact]
		public void EditingOpensOnTheSourcePageOfACopy()
		{
			TestHost.RunUI(delegate
			{
				DatabaseProject project = new DatabaseProject();
				Source source = SourceTests.Sample("Oracle");
				project.Sources.Add(source);
				using (SourceWizard wizard = new SourceWizard(project, source))
				{
					Assert.IsType<OracleSourcePage>(wizard.CurrentPage);
					Assert.True(wizard.FirstPage);
					Type(wizard.CurrentPage, "mDataSource", " ");
					Assert.False(wizard.CurrentPage.IsValid(true));
					// The original keeps its data source and the wizard holds another object, so
					// edits reach only the copy.
					Assert.Equal("ORCL", ((OracleSource)source).DataSource);
					Assert.NotSame(source, wizard.Source);
				}
			});
		}
	}
}
