// Stand-in for the vendor's updater program: downloads the update it is given, then starts the
// program again, through the stand-in launcher when TECHWRITER_STANDIN names it (as stubs/start
// does; the program is then TECHWRITER_PROGRAM, since under the launcher the program names the
// launcher as its executable), with /update:success or /update:failed, /updatedby:<its own path>
// and the project.
// Usage: ProductUpdater.exe download-url path/TechWriter.exe [project]
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

namespace ProductUpdater
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string result = "/update:success";
			try
			{
				string download = Path.Combine(Path.GetTempPath(), "TechWriter-update-" + Guid.NewGuid().ToString("N"));
				new WebClient().DownloadFile(args[0], download);
				File.Delete(download);
			}
			catch (WebException e)
			{
				Console.Error.WriteLine("Download failed: " + e.Message);
				result = "/update:failed";
			}

			string program = args[1];
			string arguments = string.Format("{0} \"/updatedby:{1}\"", result, Assembly.GetExecutingAssembly().Location);
			if (args.Length > 2 && args[2].Length > 0)
			{
				arguments += " \"" + args[2] + "\"";
			}
			string launcher = Environment.GetEnvironmentVariable("TECHWRITER_STANDIN");
			if (launcher != null && launcher.Length > 0)
			{
				arguments = "\"" + (Environment.GetEnvironmentVariable("TECHWRITER_PROGRAM") ?? program) + "\" " + arguments;
				program = launcher;
			}
			ProcessStartInfo info = new ProcessStartInfo(program, arguments);
			info.UseShellExecute = false;
			info.WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(args[1]));
			Process.Start(info);
			return 0;
		}
	}
}
