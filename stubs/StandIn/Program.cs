// Stand-in launcher: runs TechWriter.exe with the database stand-in in place of the built-in
// provider names (StandIn.exe path/TechWriter.exe [arguments...]), or serves the vendor's web
// services (StandIn.exe --services port folder) until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace StandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 3 && args[0] == "--services")
			{
				using (new VendorServices(int.Parse(args[1]), Path.GetFullPath(args[2])))
				{
					Console.WriteLine("Vendor services listening on http://localhost:{0}/", args[1]);
					Thread.Sleep(Timeout.Infinite);
				}
			}
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: StandIn.exe path/TechWriter.exe [arguments...] | --services port folder");
				return 2;
			}

			string program = Path.GetFullPath(args[0]);
			// The program sees the launcher as its executable; the updater stand-in restarts this.
			Environment.SetEnvironmentVariable("TECHWRITER_PROGRAM", program);
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Path.GetDirectoryName(program);
			setup.ConfigurationFile = program + ".config";
			AppDomain domain = AppDomain.CreateDomain("TechWriter", null, setup);
			domain.DoCallBack(StandInFactory.Install);
			string[] rest = new string[args.Length - 1];
			Array.Copy(args, 1, rest, 0, rest.Length);
			return domain.ExecuteAssembly(program, rest);
		}
	}
}
