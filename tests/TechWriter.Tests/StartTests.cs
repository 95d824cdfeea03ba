/*
 * Checks what a start shows under the trial rules: the splash text and button for a given age of
 * first use, the main window's title and tab, and that the license keeps its first-use date. Each
 * test dates first use with TestHost.SetFirstUse before the license is read, and window code runs
 * through TestHost.RunUI so a DialogDriver can answer the splash on the UI thread.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTrialSplashThenUntitledProject()
		{
			// With the 15 days that the zero-day case expects, three days back leaves 12.
			TestHost.SetFirstUse(3);
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try"))
				using (MainForm window = new MainForm())
				{
					Assert.Contains("There are 12 days left in your trial.", dialogs.All);
					Assert.Equal("(Untitled) - TechWriter for Databases (TRIAL)", window.Text);
					Assert.NotNull(window.Icon);
					TabControl tabs = (TabControl)window.Controls.Find("mMainTabs", true)[0];
					Assert.Single(tabs.TabPages);
					Assert.Equal("Databases", tabs.TabPages[0].Text);
				}
			});
		}

		[Theory]
		[InlineData(0, "There are 15 days left in your trial. [Try]", "Try")]
		[InlineData(20, "Your trial period has expired. [Try]", "Try")]
		[InlineData(31, "Your trial period has expired. [Cancel]", "(close)")]
		public void TrialRulesSetTheSplash(double daysAgo, string label, string button)
		{
			TestHost.SetFirstUse(daysAgo);
			TechWriterLicense license = null;
			TestHost.RunUI(delegate
			{
				license = (TechWriterLicense)new TechWriterLicenseProvider().GetLicense(null, typeof(MainForm), new Product(), true);
				using (SplashForm splash = new SplashForm(new Product(), license))
				using (DialogDriver dialogs = new DialogDriver(button, "OK"))
				{
					splash.ShowDialog();
					Assert.Contains(label, dialogs.Seen[0]);
					// Only the 20-day case gives true: pressing Try on an expired trial opens a
					// second window saying so, which OK answers.
					Assert.Equal(daysAgo >= 15 && daysAgo <= 30, dialogs.Seen.Count == 2 && dialogs.Seen[1].Contains("has expired"));
				}
			});
			Assert.Equal(LicenseType.Trial, license.LicenseType);
			// Back to today, so later tests start in a fresh trial.
			TestHost.SetFirstUse(0);
		}

		[Fact]
		public void FirstUseIsKeptAcrossStarts()
		{
			TestHost.SetFirstUse(4);
			TechWriterLicense first = (TechWriterLicense)new TechWriterLicenseProvider().GetLicense(null, typeof(MainForm), new Product(), true);
			TechWriterLicense second = (TechWriterLicense)new TechWriterLicenseProvider().GetLicense(null, typeof(MainForm), new Product(), true);
			double firstDays = first.TrialDays;
			double secondDays = second.TrialDays;
			// The 0.01-day margin, about 14 minutes, allows for time passing since SetFirstUse.
			Assert.InRange(firstDays, 4, 4.01);
			Assert.True(secondDays >= firstDays);
		}

		internal class Product : ILicensedProduct
		{
			public string ProductCode
			{
				get { return ProductConfiguration.ProductCode; }
			}

			public string StoreCode
			{
				get { return ProductConfiguration.StoreCode; }
			}
		}
	}
}
