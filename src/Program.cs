/*
 * Starts the TechWriter window after reading its command-line arguments. Exception handlers are
 * installed first, so any unhandled exception shows ExceptionDialog and the process exits with
 * code -1. An "/update:" argument shows the result of an update, saves the CheckForUpdates setting
 * and skips the startup update check. An "/updatedby:" argument deletes the named file, and any
 * other argument becomes the file to open.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace Jaltetor.TechWriter
{
	internal class BackgroundException : Exception
	{
		public BackgroundException(Exception innerException) : base(innerException.Message, innerException)
		{			
		}
	}

	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ThreadExceptionFunction);
			// CatchException sends UI-thread exceptions to ThreadExceptionFunction instead of the
			// AppDomain handler; WinForms requires this call before any window is created.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionFunction);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			String file = null;
			// Cleared by any "/update:" argument, so the run right after an update does not check
			// again.
			bool bAllowUpdates = true;

			foreach(string arg in args)
			{
				if (arg.StartsWith("/update:"))
				{
					string dbResult = "TechWriter Database has been successfully updated.";
					string dbMessage = "The updated version of TechWriter is now ready to use. Press OK to continue.";

					// Any other "/update:" value keeps the success text.
					if (arg == "/update:canceled")
					{
						dbResult = "Update Database canceled.";
						dbMessage = "The update process was canceled before it could complete. Press OK to continue.";
					}
					else if (arg == "/update:failed")
					{
						dbResult = "Update of TechWriter Database failed.";
						dbMessage = "The update process failed. Please visit http://www.vendor.example/ to download a complete install package. Press OK to continue to use your older version of TechWriter.";
					}

					UpdateDialog updateDlg = new Jaltetor.TechWriter.UpdateDialog(
						dbResult, dbMessage, false);
					updateDlg.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
					updateDlg.ShowDialog();

					// The dialog may change this choice, so it is written back and saved.
					Properties.Settings.Default["CheckForUpdates"] = updateDlg.CheckForUpdates;
					Properties.Settings.Default.Save();

					bAllowUpdates = false;
				}
				else if (arg.StartsWith("/updatedby:"))
				{
					Thread.Sleep(500);
					// 11 is the length of "/updatedby:", so only the path remains. A file still in
					// use is left behind and the program starts.
					try
					{
						File.Delete(arg.Substring(11));
					}
					catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
					{
					}
				}
				else
				{
					// Each unrecognised argument overwrites the last one, so only the final one is
					// opened.
					file = arg;
				}
			}

			MainForm window;

			// An empty argument falls back to the parameterless MainForm.
			if (file != null && file.Length > 0)
				window = new MainForm(file);
			else
				window = new MainForm();

			if (bAllowUpdates && (bool)Properties.Settings.Default["CheckForUpdates"])
				window.CheckForUpdates(true);

			Application.Run(window);
		}

		static void ThreadExceptionFunction(object sender, ThreadExceptionEventArgs e)
		{
			ExceptionDialog dlg = new ExceptionDialog(e.Exception);
			dlg.ShowDialog();
			// The process ends once the dialog closes instead of resuming after the exception.
			Environment.Exit(-1);
		}

		static void UnhandledExceptionFunction(object sender, UnhandledExceptionEventArgs args)
		{
			// If ExceptionObject is not an Exception, the dialog receives null.
			ExceptionDialog dlg = new ExceptionDialog(args.ExceptionObject as Exception);
			dlg.ShowDialog();
			Environment.Exit(-1);
		}
	}
}
