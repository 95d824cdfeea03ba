using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Jaltetor.TechWriter.Tests
{
	/// <summary>
	/// What every test runs with: the database stand-in in place of the providers, the vendor's
	/// services on the port the settings name, a trial started today, and one UI thread.
	/// </summary>
	public static class TestHost
	{
		public static readonly VendorServices Services;
		public static readonly string ServicesFolder;

		static TestHost()
		{
			StandInFactory.Install();
			ServicesFolder = NewFolder();
			Directory.CreateDirectory(Path.Combine(ServicesFolder, "downloads"));
			File.WriteAllText(Path.Combine(ServicesFolder, "releases.txt"), "TW07DBE 7.1.0 12 update.txt\n");
			System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Services = new VendorServices(port, ServicesFolder);
			PointServicesAt(port);
		}

		/// <summary>
		/// Points the program's service settings at the port on this machine.
		/// </summary>
		public static void PointServicesAt(int port)
		{
			Properties.Settings settings = Properties.Settings.Default;
			settings["TechWriter2007XSE_CrashReport_CrashReport"] = string.Format("http://localhost:{0}/CrashReport.asmx", port);
			settings["TechWriter2007XSE_ProductUpdate_ProductUpdate"] = string.Format("http://localhost:{0}/ProductUpdate.asmx", port);
			settings["RegistrationService"] = string.Format("http://localhost:{0}/Registration", port);
			settings["StoreService"] = string.Format("http://localhost:{0}/Store", port);
		}

		public static string Databases
		{
			get { return StandInFactory.DatabaseFolder; }
		}

		/// <summary>
		/// The main window's part (menu item, dialog, control) that the field of that name holds.
		/// </summary>
		public static T Part<T>(MainForm window, string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "techwriter-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Dates the first use of the product the given number of days back.
		/// </summary>
		public static void SetFirstUse(double daysAgo)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Jaltetor\TechWriter\" + ProductConfiguration.ProductCode))
			{
				key.SetValue("FirstUse", DateTime.Now.AddDays(-daysAgo).ToString("o"));
			}
		}

		private static readonly System.Collections.Concurrent.BlockingCollection<Action> UIWork = new System.Collections.Concurrent.BlockingCollection<Action>();

		/// <summary>
		/// Runs the code on the one thread that serves as the program's UI thread, as its message
		/// loop would, and throws what it threw.
		/// </summary>
		public static void RunUI(Action code)
		{
			lock (UIWork)
			{
				if (UIThread == null)
				{
					UIThread = new Thread(delegate()
					{
						foreach (Action work in UIWork.GetConsumingEnumerable())
						{
							work();
						}
					});
					UIThread.IsBackground = true;
					UIThread.SetApartmentState(ApartmentState.STA);
					UIThread.Start();
				}
			}
			Exception error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			UIWork.Add(delegate()
			{
				try
				{
					code();
				}
				catch (Exception e)
				{
					error = e;
				}
				done.Set();
			});
			if (!done.WaitOne(TimeSpan.FromSeconds(120)))
			{
				throw new TimeoutException("The UI code did not finish.");
			}
			if (error != null)
			{
				throw new Exception(error.Message, error);
			}
		}

		private static Thread UIThread;
	}

	/// <summary>
	/// Answers the modal windows the program shows, one answer a window, as a user would: each
	/// answer presses the button with that text. What each window said is kept in Seen.
	/// </summary>
	public class DialogDriver : IDisposable
	{
		private System.Windows.Forms.Timer mTimer;
		private Queue<string> mAnswers;

		public List<string> Seen = new List<string>();

		public DialogDriver(params string[] answers)
		{
			mAnswers = new Queue<string>(answers);
			mTimer = new System.Windows.Forms.Timer();
			mTimer.Interval = 300;
			mTimer.Tick += new EventHandler(Tick);
			mTimer.Start();
		}

		public string All
		{
			get { return string.Join("\n", Seen.ToArray()); }
		}

		private void Tick(object sender, EventArgs e)
		{
			Form form = TopDialog();
			if (form != null && mAnswers.Count > 0)
			{
				Seen.Add(Describe(form));
				string answer = mAnswers.Dequeue();
				// Pressed once this tick is over, so the windows it opens get answered too.
				form.BeginInvoke((MethodInvoker)delegate { Press(form, answer); });
			}
		}

		/// <summary>
		/// The newest modal window, message boxes included (Mono lists those in no collection but
		/// its table of native windows).
		/// </summary>
		private static Form TopDialog()
		{
			Type hwndType = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
			System.Collections.Hashtable windows = (System.Collections.Hashtable)hwndType.GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Form top = null;
			lock (windows)
			{
				foreach (System.Collections.DictionaryEntry entry in windows)
				{
					Form form = Control.FromHandle((IntPtr)hwndType.GetProperty("Handle").GetValue(entry.Value, null)) as Form;
					if (form != null && form.Visible && form.Modal && !form.IsDisposed && (top == null || form.Handle.ToInt64() > top.Handle.ToInt64()))
					{
						top = form;
					}
				}
			}
			return top;
		}

		private static string Describe(Form form)
		{
			string text = form.Text;
			FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (message != null)
			{
				text += " | " + message.GetValue(form);
			}
			foreach (Control control in Controls(form))
			{
				if (control is Label || control is TextBox)
				{
					text += " | " + control.Text;
				}
				else if (control is Button && control.Visible)
				{
					text += " [" + control.Text.Replace("&", "") + "]";
				}
			}
			return text;
		}

		/// <summary>
		/// Presses the button with the answer's text; the answer "(close)" closes the window.
		/// </summary>
		private static void Press(Form form, string answer)
		{
			if (answer == "(close)")
			{
				form.Close();
				return;
			}
			foreach (Control control in Controls(form))
			{
				if (control is Button && control.Visible && control.Text.Replace("&", "") == answer)
				{
					((Button)control).PerformClick();
					return;
				}
			}
			throw new InvalidOperationException("No button " + answer + " in " + Describe(form));
		}

		private static List<Control> Controls(Control parent)
		{
			List<Control> controls = new List<Control>();
			foreach (Control control in parent.Controls)
			{
				controls.Add(control);
				controls.AddRange(Controls(control));
			}
			return controls;
		}

		public void Dispose()
		{
			mTimer.Dispose();
		}
	}
}
