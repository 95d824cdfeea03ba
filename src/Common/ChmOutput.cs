/*
 * Builds a compiled HTML Help file in a new temporary folder. Begin starts the title page, and
 * each heading of level 3 or less starts a new HTML page, while deeper headings stay on the
 * current page. End writes the last page and the contents, index and project files, runs the
 * compiler named in the settings and copies its result to the target path. mPages and mPage carry
 * the page list and the current page between these calls, so Begin must come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An HTML Help 1.x file: one HTML page a heading, a contents file, an index of the items and
	/// a project, compiled by the HTML Help compiler that the program's settings name.
	/// </summary>
	public class ChmOutput : Output
	{
		private string mPath;
		private string mTitle;
		private string mFolder;
		/// <summary>
		/// One entry per page in page order, holding its heading level and text; the entry's index
		/// names the page file.
		/// </summary>
		private List<KeyValuePair<int, string>> mPages;
		private StringBuilder mPage;

		public override OutputType OutputType
		{
			get { return OutputType.Chmx; }
		}

		protected override string Extension
		{
			get { return ".chm"; }
		}

		public override void Begin(string path, string title)
		{
			mPath = path;
			mTitle = title;
			// A new GUID per build keeps separate builds from sharing files.
			mFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "techwriter-chm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(mFolder);
			mPages = new List<KeyValuePair<int, string>>();
			mPage = null;
			Heading(0, title);
		}

		public override void Heading(int level, string text)
		{
			if (level <= 3)
			{
				FlushPage();
				mPages.Add(new KeyValuePair<int, string>(level, text));
				mPage = new StringBuilder();
			}
			// Level 0, the title, is written as h1; a level 4 heading lands inside its item's
			// page.
			mPage.AppendFormat("<h{0}>{1}</h{0}>\n", Math.Max(1, level), Escape(text));
		}

		public override void Paragraph(string text)
		{
			mPage.AppendFormat("<p>{0}</p>\n", Escape(text));
		}

		public override void Code(string text)
		{
			mPage.AppendFormat("<pre>{0}</pre>\n", Escape(text));
		}

		public override void Table(string[] columns, List<string[]> rows)
		{
			mPage.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n<tr>");
			foreach (string column in columns)
			{
				mPage.AppendFormat("<th>{0}</th>", Escape(column));
			}
			mPage.Append("</tr>\n");
			foreach (string[] row in rows)
			{
				mPage.Append("<tr>");
				foreach (string cell in row)
				{
					mPage.AppendFormat("<td>{0}</td>", Escape(cell));
				}
				mPage.Append("</tr>\n");
			}
			mPage.Append("</table>\n");
		}

		public override void End()
		{
			try
			{
				FlushPage();
				WriteProject();
				Compile();
				File.Copy(System.IO.Path.Combine(mFolder, "help.chm"), mPath, true);
			}
			finally
			{
				// The temporary folder is deleted whether or not compiling and copying succeeded.
				Directory.Delete(mFolder, true);
			}
		}

		private string PageName(int index)
		{
			return string.Format("page{0}.html", index);
		}

		private void FlushPage()
		{
			if (mPage != null)
			{
				// The page being written belongs to the last heading added, so its file is
				// page{n}.html with n = mPages.Count - 1.
				string title = Escape(mPages[mPages.Count - 1].Value);
				File.WriteAllText(System.IO.Path.Combine(mFolder, PageName(mPages.Count - 1)),
					"<html><head><title>" + title + "</title></head><body>\n" + mPage + "</body></html>\n", Encoding.UTF8);
			}
		}

		private void WriteProject()
		{
			StringBuilder contents = new StringBuilder("<html><body>\n<ul>\n");
			StringBuilder index = new StringBuilder("<html><body>\n<ul>\n");
			int depth = 0;
			for (int i = 0; i < mPages.Count; i++)
			{
				int level = mPages[i].Key;
				// Nested lists follow heading levels: going from level 1 to 3 opens two lists, and
				// going back to 1 closes two.
				for (; depth < level; depth++)
				{
					contents.Append("<ul>\n");
				}
				for (; depth > level; depth--)
				{
					contents.Append("</ul>\n");
				}
				string entry = string.Format("<li><object type=\"text/sitemap\"><param name=\"Name\" value=\"{0}\"><param name=\"Local\" value=\"{1}\"></object>\n", Escape(mPages[i].Value), PageName(i));
				contents.Append(entry);
				// Only items (level 3) go into the index.
				if (level == 3)
				{
					index.Append(entry);
				}
			}
			// Closes the nested lists and the outer one; after a last page of level 3 that is four
			// closing tags.
			for (; depth >= 0; depth--)
			{
				contents.Append("</ul>\n");
			}
			File.WriteAllText(System.IO.Path.Combine(mFolder, "help.hhc"), contents + "</body></html>\n");
			File.WriteAllText(System.IO.Path.Combine(mFolder, "help.hhk"), index + "</ul>\n</body></html>\n");

			StringBuilder project = new StringBuilder();
			project.Append("[OPTIONS]\r\nCompatibility=1.1 or later\r\nCompiled file=help.chm\r\nContents file=help.hhc\r\nIndex file=help.hhk\r\n");
			project.AppendFormat("Default topic={0}\r\nTitle={1}\r\nLanguage=0x409 English (United States)\r\n\r\n[FILES]\r\n", PageName(0), mTitle);
			for (int i = 0; i < mPages.Count; i++)
			{
				project.Append(PageName(i) + "\r\n");
			}
			File.WriteAllText(System.IO.Path.Combine(mFolder, "help.hhp"), project.ToString());
		}

		private void Compile()
		{
			string compiler = Properties.Settings.Default.HelpCompiler;
			ProcessStartInfo info = new ProcessStartInfo(compiler, "help.hhp");
			info.WorkingDirectory = mFolder;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.CreateNoWindow = true;
			try
			{
				using (Process process = Process.Start(info))
				{
					// Both streams are read in full so their text can go into the error message.
					string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
					process.WaitForExit();
					// A non-zero exit code or a missing help.chm counts as failure.
					if (process.ExitCode != 0 || !File.Exists(System.IO.Path.Combine(mFolder, "help.chm")))
					{
						throw new InvalidOperationException(string.Format("The HTML Help compiler could not build {0}:\n\n{1}", mPath, output.Trim()));
					}
				}
			}
			catch (Win32Exception e)
			{
				// Raised when the compiler can't be started at all, for example a wrong path in
				// the settings.
				throw new InvalidOperationException(string.Format("The HTML Help compiler {0} could not be started: {1}", compiler, e.Message), e);
			}
		}

		private static string Escape(string text)
		{
			// Replaces <, >, &, quote and apostrophe with XML entities; null becomes empty.
			return System.Security.SecurityElement.Escape(text ?? "");
		}
	}
}
