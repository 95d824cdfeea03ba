using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class BuildTests
	{
		public static TechWriterLicense Trial(double daysAgo)
		{
			TestHost.SetFirstUse(daysAgo);
			return (TechWriterLicense)new TechWriterLicenseProvider().GetLicense(null, typeof(MainForm), new StartTests.Product(), true);
		}

		/// <summary>
		/// A saved project with the three samples loaded and an output of each type.
		/// </summary>
		public static DatabaseProject LoadedProject()
		{
			DatabaseProject project = new DatabaseProject();
			foreach (string type in new[] { "SqlServer", "Oracle", "Access" })
			{
				Source source = SourceTests.Sample(type);
				source.Load(project);
				project.Sources.Add(source);
			}
			foreach (OutputType type in new[] { OutputType.Pdf, OutputType.Chmx, OutputType.Rtf, OutputType.Dbk })
			{
				Output output = Output.Create(type, type.ToString());
				output.FileName = "Docs";
				project.Outputs.Add(output);
			}
			project.Save(Path.Combine(TestHost.NewFolder(), "Docs.dbwriter"));
			Directory.CreateDirectory(project.OutputPath);
			return project;
		}

		/// <summary>
		/// The text of a built file as a reader sees it: pdftotext for a PDF, the extracted pages
		/// for a help file.
		/// </summary>
		public static string Read(string file)
		{
			if (file.EndsWith(".pdf"))
			{
				return Run("pdftotext", "\"" + file + "\" -");
			}
			if (file.EndsWith(".chm"))
			{
				string folder = TestHost.NewFolder();
				Run("extract_chmLib", "\"" + file + "\" \"" + folder + "\"");
				string text = "";
				foreach (string page in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
				{
					text += File.ReadAllText(page);
				}
				return text;
			}
			return File.ReadAllText(file);
		}

		private static string Run(string program, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo(program, arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		[Fact]
		public void EveryOutputHoldsTheSources()
		{
			DatabaseProject project = LoadedProject();
			project.Build(Trial(1), false);

			foreach (string name in new[] { "Docs.pdf", "Docs.chm", "Docs.rtf", "Docs.xml" })
			{
				string text = Read(Path.Combine(project.OutputPath, name));
				foreach (string expected in new[] { "Table Orders", "Order total in dollars.", "IX_Orders_OrderDate", "FK_EMP_DEPT", "CK_EMP_SALARY", "View ProductSales", "Procedure RAISE_SALARY", "P_NEW_SALARY" })
				{
					Assert.True(text.Contains(expected), name + " lacks " + expected);
				}
			}
			string help = Read(Path.Combine(project.OutputPath, "Docs.chm"));
			Assert.Contains("text/sitemap", help);
			string docBook = File.ReadAllText(Path.Combine(project.OutputPath, "Docs.xml"));
			Assert.Contains("<toc/>", docBook);
			Assert.Contains("<indexterm><primary>Table Orders</primary></indexterm>", docBook);
			new System.Xml.XmlDocument().LoadXml(docBook);
		}

		[Fact]
		public void OptionsFilterAndAnnotationsChangeTheOutput()
		{
			DatabaseProject project = LoadedProject();
			project.IncludeIndexes = false;
			project.Sources[0].SetIncluded(project.Sources[0].Items.Find(delegate(SourceItem i) { return i.Name == "Customers"; }), false);
			project.Sources[0].Annotations.Add(new Annotation("Column", "Orders.Total", "Annotated total."));
			project.Annotations.Add(new Annotation("Table", "EMPLOYEES", "Annotated employees."));
			((DocBookOutput)project.Outputs[3]).IncludeToc = false;
			((DocBookOutput)project.Outputs[3]).IncludeIndex = false;
			project.Save(project.Path);
			DatabaseProject opened = DatabaseProject.Open(project.Path);
			foreach (Source source in opened.Sources)
			{
				source.Load(opened);
			}

			opened.Build(Trial(1), "Rtf", false);
			opened.Build(Trial(1), "Dbk", false);

			string text = Read(Path.Combine(opened.OutputPath, "Docs.rtf"));
			Assert.DoesNotContain("IX_Orders_OrderDate", text);
			Assert.DoesNotContain("Table Customers", text);
			Assert.Contains("Table Orders", text);
			Assert.Contains("Annotated total.", text);
			Assert.DoesNotContain("Order total in dollars.", text);
			Assert.Contains("Annotated employees.", text);
			string docBook = Read(Path.Combine(opened.OutputPath, "Docs.xml"));
			Assert.DoesNotContain("<toc/>", docBook);
			Assert.DoesNotContain("indexterm", docBook);
			Assert.False(File.Exists(Path.Combine(opened.OutputPath, "Docs.pdf")));
		}

		[Fact]
		public void AnExpiredTrialBuildsNothing()
		{
			DatabaseProject project = LoadedProject();
			InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => project.Build(Trial(20), false));
			Assert.Contains("trial period for this product has expired", error.Message);
			Assert.Empty(Directory.GetFiles(project.OutputPath));
			TestHost.SetFirstUse(0);
		}

		[Fact]
		public void AMissingHelpCompilerIsReported()
		{
			DatabaseProject project = LoadedProject();
			Properties.Settings.Default["HelpCompiler"] = "no-such-help-compiler";
			try
			{
				InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => project.Build(Trial(1), "Chmx", false));
				Assert.Contains("no-such-help-compiler could not be started", error.Message);
			}
			finally
			{
				Properties.Settings.Default["HelpCompiler"] = "chmcmd";
			}
		}

		[Fact]
		public void TheOutputWizardProposesAUniqueName()
		{
			TestHost.RunUI(delegate
			{
				DatabaseProject project = new DatabaseProject();
				project.Outputs.Add(Output.Create(OutputType.Pdf, "PDF File"));
				using (OutputWizard wizard = new OutputWizard(project))
				{
					wizard.Show();
					TextBox name = (TextBox)wizard.CurrentPage.Controls.Find("mName", true)[0];
					Assert.Equal("PDF File #2", name.Text);
					Assert.True(wizard.CurrentPage.IsValid(true));
					Assert.IsType<PdfOutput>(wizard.Output);
					name.Text = "PDF File";
					Assert.False(wizard.CurrentPage.IsValid(true));
					name.Text = " ";
					Assert.False(wizard.CurrentPage.IsValid(true));
				}

				// Building a project that has no output asks for one, and the project keeps it.
				DatabaseProject saved = ProjectTests.SampleProject();
				saved.Save(Path.Combine(TestHost.NewFolder(), "Sales.dbwriter"));
				using (DialogDriver dialogs = new DialogDriver("Try", "Finish", "Yes", "OK", "Yes", "OK", "OK"))
				using (MainForm window = new MainForm(saved.Path))
				{
					window.Show();
					TestHost.Part<Button>(window, "mBuildButton").PerformClick();
					Assert.Equal("Sales* - TechWriter for Databases (TRIAL)", window.Text);
					Assert.True(File.Exists(Path.Combine(saved.OutputPath, "Sales.pdf")), dialogs.All);

					// An output folder that can't be created for lack of rights is reported, and the project stays open.
					TestHost.Part<ISettings>(window, "mProject").OutputPath = "/sys/techwriter/Output";
					TestHost.Part<Button>(window, "mBuildButton").PerformClick();
					Assert.Contains("unable to create your output path", dialogs.Seen[5]);
					Assert.Equal("Sales* - TechWriter for Databases (TRIAL)", window.Text);
					// One that can't be written to is reported too.
					TestHost.Part<ISettings>(window, "mProject").OutputPath = "/sys";
					TestHost.Part<Button>(window, "mBuildButton").PerformClick();
					Assert.Contains("Unable to build PDF File: Access to the path", dialogs.Seen[6]);
				}
			});
		}
	}
}
