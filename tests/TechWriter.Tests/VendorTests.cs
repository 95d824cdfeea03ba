/*
 * Runs the program against the vendor services that TestHost serves from its folder: the update
 * check reads releases.txt there, a crash report lands in the service's log, and a purchase with
 * no key fails. Outages are made by pointing the service settings at a port where nothing listens,
 * then restoring them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class VendorTests
	{
		/// <summary>
		/// The first answer takes the splash and the second takes the window the check ends with,
		/// so Seen[1] is that window's text.
		/// </summary>
		private static string CheckForUpdates(string release, string answer)
		{
			File.WriteAllText(Path.Combine(TestHost.ServicesFolder, "releases.txt"), release);
			string seen = null;
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try", answer))
				using (MainForm window = new MainForm())
				{
					window.CheckForUpdates(false);
					seen = dialogs.Seen[1];
				}
			});
			return seen;
		}

		[Fact]
		public void TheUpdateCheckComparesVersions()
		{
			TestHost.SetFirstUse(0);
			// The release line's product code must match and its version must outrank 7.0.0 Build
			// 0: 7.1.0 build 12 is offered, while the same version and another code's 9.0.0 are
			// not.
			Assert.Contains("Version 7.1.0 Build 12 of TechWriter for Databases is now available.", CheckForUpdates("TW07DBE 7.1.0 12 update.txt\n", "No"));
			Assert.Contains("There are no new updates at this time.", CheckForUpdates("TW07DBE 7.0.0 0 update.txt\n", "OK"));
			Assert.Contains("There are no new updates at this time.", CheckForUpdates("OTHER 9.0.0 0 update.txt\n", "OK"));

			// Cancelling the save that updating asked for keeps the program and the project.
			File.WriteAllText(Path.Combine(TestHost.ServicesFolder, "releases.txt"), "TW07DBE 7.1.0 12 update.txt\n");
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("Try", "Yes", "Yes", "Cancel", "OK"))
				using (MainForm window = new MainForm())
				{
					window.UpdateProject();
					window.CheckForUpdates(false);
					Assert.Equal(4, dialogs.Seen.Count);
					// The asterisk shows the project still has unsaved changes; only four windows
					// open, so the last OK stays unused.
					Assert.Equal("(Untitled)* - TechWriter for Databases (TRIAL)", window.Text);
				}
			});
		}

		[Fact]
		public void WithNoServerTheUpdateCheckSaysSo()
		{
			WithoutServices(delegate
			{
				// The release text is empty because the service is never reached.
				Assert.Contains("Unable to check server for updates at this time", CheckForUpdates("", "OK"));
			});
		}

		/// <summary>
		/// Runs the code with the services' settings pointing where nothing listens.
		/// </summary>
		private static void WithoutServices(Action code)
		{
			TestHost.PointServicesAt(1);
			try
			{
				code();
			}
			finally
			{
				// In finally, so later tests reach the services even when the code throws.
				TestHost.PointServicesAt(new Uri(TestHost.Services.BaseUrl).Port);
			}
		}

		[Fact]
		public void ACrashReportReachesTheService()
		{
			string seen = null;
			TestHost.RunUI(delegate
			{
				Exception crash;
				try
				{
					// Thrown and caught so the exception carries a stack trace, which puts this
					// test's name in the log.
					throw new InvalidOperationException("Something broke.");
				}
				catch (InvalidOperationException e)
				{
					crash = e;
				}
				using (DialogDriver dialogs = new DialogDriver("Send Error Report", "OK"))
				using (ExceptionDialog dialog = new ExceptionDialog(new BackgroundException(crash)))
				{
					dialog.ShowDialog();
					seen = dialogs.Seen[1];
				}
			});
			string log = File.ReadAllText(TestHost.Services.CrashLog);
			Assert.Contains("SendProductCode: TW07DBE", log);
			Assert.Contains("SendProductVersion: 7.0.0 Build 0", log);
			Assert.Contains("SendMessage: Something broke.", log);
			Assert.Contains("SendExceptionCategory: InvalidOperationException", log);
			Assert.Contains("ACrashReportReachesTheService", log);
			Assert.Contains("Your error report was received", seen);

			// With the service out of reach, sending still closes the dialog, and nothing else opens.
			WithoutServices(delegate
			{
				TestHost.RunUI(delegate
				{
					// The spare answers would close any further window, and it would show up in
					// Seen.
					using (DialogDriver dialogs = new DialogDriver("Send Error Report", "(close)", "(close)"))
					using (ExceptionDialog dialog = new ExceptionDialog(new InvalidOperationException("Something broke.")))
					{
						Assert.Equal(DialogResult.OK, dialog.ShowDialog());
						Assert.Single(dialogs.Seen);
					}
				});
			});
		}

		[Fact]
		public void NoKeyIsAcceptedAndNothingIsBought()
		{
			TechWriterLicense license = BuildTests.Trial(2);
			StartTests.Product product = new StartTests.Product();
			// The key is refused, so the license is still a trial at the end.
			Assert.False(license.Update(product, "TW07-1234-5678", "A User"));
			int result = 0;
			string seen = null;
			TestHost.RunUI(delegate
			{
				using (DialogDriver dialogs = new DialogDriver("OK"))
				{
					result = TechWriterLicenseProvider.Buy(product, license);
					seen = dialogs.All;
				}
			});
			// A failed purchase gives a nonzero result and a message, which OK answers.
			Assert.NotEqual(0, result);
			Assert.Contains("The purchase was not completed.", seen);
			Assert.Equal(LicenseType.Trial, license.LicenseType);
		}
	}
}
