// Stand-in for the vendor's web services on this machine (HTTP on localhost): ProductUpdate
// (latest version and download, from the release list releases.txt, whose downloads it serves
// from downloads/), CrashReport (keeps each report in crash-reports.log and answers with a status
// that names it), the registration service (always refuses) and the store (always unpaid).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace StandIn
{
	public class VendorServices : IDisposable
	{
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string UpdateNamespace = "http://schema.techwriter.example/product/update";
		private const string CrashNamespace = "http://schema.helpvendor.example/reporting/crash";

		private HttpListener mListener;
		private string mFolder;
		private string mBaseUrl;

		/// <summary>
		/// Serves on http://localhost:port/ from the folder that holds releases.txt and downloads/.
		/// </summary>
		public VendorServices(int port, string folder)
		{
			mFolder = folder;
			mBaseUrl = string.Format("http://localhost:{0}/", port);
			mListener = new HttpListener();
			mListener.Prefixes.Add(mBaseUrl);
			mListener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public string BaseUrl
		{
			get { return mBaseUrl; }
		}

		public string CrashLog
		{
			get { return Path.Combine(mFolder, "crash-reports.log"); }
		}

		public void Dispose()
		{
			mListener.Close();
		}

		private void Serve()
		{
			while (mListener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = mListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Reply(context, 500, "text/plain", e.Message);
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			if (path == "/Registration")
			{
				Reply(context, 200, "text/plain", "refused");
			}
			else if (path == "/Store")
			{
				Reply(context, 200, "text/plain", "unpaid");
			}
			else if (path.StartsWith("/download/"))
			{
				string file = Path.Combine(mFolder, "downloads", Path.GetFileName(path));
				if (File.Exists(file))
				{
					Reply(context, 200, "application/octet-stream", File.ReadAllText(file));
				}
				else
				{
					Reply(context, 404, "text/plain", "Not found");
				}
			}
			else if (path == "/ProductUpdate.asmx")
			{
				XmlDocument request = new XmlDocument();
				request.LoadXml(body);
				XmlElement call = (XmlElement)request.GetElementsByTagName("Body", SoapNamespace)[0].FirstChild;
				Reply(context, 200, "text/xml; charset=utf-8", Envelope(ProductUpdate(call)));
			}
			else if (path == "/CrashReport.asmx")
			{
				XmlDocument request = new XmlDocument();
				request.LoadXml(body);
				XmlElement call = (XmlElement)request.GetElementsByTagName("Body", SoapNamespace)[0].FirstChild;
				Reply(context, 200, "text/xml; charset=utf-8", Envelope(CrashReport(call)));
			}
			else
			{
				Reply(context, 404, "text/plain", "Not found");
			}
		}

		/// <summary>
		/// Answers from releases.txt, a line a release: product code, version major.minor.revision,
		/// build, download file name.
		/// </summary>
		private string ProductUpdate(XmlElement call)
		{
			bool version = call.LocalName == "GetLatestVersionRequest";
			string prefix = version ? "GetLatestVersion" : "GetLatestDownload";
			string product = call.FirstChild == null ? "" : call.FirstChild.InnerText;
			string[] release = null;
			foreach (string line in File.ReadAllLines(Path.Combine(mFolder, "releases.txt")))
			{
				string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length == 4 && fields[0] == product)
				{
					release = fields;
				}
			}
			StringBuilder answer = new StringBuilder();
			answer.AppendFormat("<{0}Response xmlns=\"{1}\">", prefix, UpdateNamespace);
			Field(answer, prefix + "Successful", release != null ? "true" : "false");
			Field(answer, prefix + "Status", release != null ? "OK" : "Unknown product code " + product);
			if (release != null && version)
			{
				string[] numbers = release[1].Split('.');
				Field(answer, "GetLatestVersionMajor", numbers[0]);
				Field(answer, "GetLatestVersionMinor", numbers[1]);
				Field(answer, "GetLatestVersionBuild", release[2]);
				Field(answer, "GetLatestVersionRevision", numbers[2]);
			}
			else if (release != null)
			{
				Field(answer, "GetLatestDownloadUrl", mBaseUrl + "download/" + release[3]);
			}
			answer.AppendFormat("</{0}Response>", prefix);
			return answer.ToString();
		}

		private string CrashReport(XmlElement call)
		{
			StringBuilder report = new StringBuilder("Report received " + DateTime.Now.ToString("u") + "\n");
			foreach (XmlNode field in call.ChildNodes)
			{
				report.AppendFormat("{0}: {1}\n", field.LocalName, field.InnerText);
			}
			int number;
			lock (this)
			{
				File.AppendAllText(CrashLog, report + "\n");
				number = File.ReadAllText(CrashLog).Split(new string[] { "Report received " }, StringSplitOptions.None).Length - 1;
			}
			StringBuilder answer = new StringBuilder();
			answer.AppendFormat("<SendResponse xmlns=\"{0}\">", CrashNamespace);
			Field(answer, "SendSuccessful", "true");
			Field(answer, "SendStatus", string.Format("Thank you. Your error report was received as report number {0}.", number));
			answer.Append("</SendResponse>");
			return answer.ToString();
		}

		private static void Field(StringBuilder answer, string name, string value)
		{
			answer.AppendFormat("<{0}>{1}</{0}>", name, System.Security.SecurityElement.Escape(value));
		}

		private static string Envelope(string body)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
		}

		private static void Reply(HttpListenerContext context, int status, string type, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
