/*
 * Defines the interface a project's documentation is written through, and the outputs that write
 * it. Output.Create makes an output for a format. Build calls Begin, lets the caller's delegate
 * write headings, paragraphs, code and tables, then calls End. RtfOutput and DocBookOutput keep
 * their text in a StringBuilder across those calls and write the file only in End.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
	public enum OutputType
	{
		None,
		Pdf,
		Chmx,
		Rtf,
		Web,
		Dbk
	}

	/// <summary>
	/// What the project's documentation is written through; each output writes it in its format.
	/// </summary>
	public interface IDocumentWriter
	{
		void Begin(string path, string title);

		/// <summary>
		/// Level 1 is a source, 2 a group of items, 3 an item, 4 a part of an item.
		/// </summary>
		void Heading(int level, string text);

		void Paragraph(string text);

		void Code(string text);

		void Table(string[] columns, List<string[]> rows);

		void End();
	}

	/// <summary>
	/// One output of a project: a named document of one format built into the output folder.
	/// </summary>
	public abstract class Output : IDocumentWriter
	{
		public string Name { get; set; }

		/// <summary>
		/// The built file's name in the output folder; the format's extension is added.
		/// </summary>
		public string FileName { get; set; }

		public abstract OutputType OutputType { get; }

		protected abstract string Extension { get; }

		public static Output Create(OutputType type, string name)
		{
			Output output = null;
			// Only Pdf, Chmx, Rtf and Dbk map to a class; None and Web throw.
			switch (type)
			{
				case OutputType.Pdf:
					output = new PdfOutput();
					break;
				case OutputType.Chmx:
					output = new ChmOutput();
					break;
				case OutputType.Rtf:
					output = new RtfOutput();
					break;
				case OutputType.Dbk:
					output = new DocBookOutput();
					break;
				default:
					throw new ArgumentException("No output can be made of type " + type + ".");
			}
			output.Name = name;
			return output;
		}

		public string GetFilePath(string folder)
		{
			// The extension is added only when missing, ignoring case: Schema becomes Schema.rtf,
			// while Schema.RTF stays as it is.
			string fileName = FileName.EndsWith(Extension, StringComparison.OrdinalIgnoreCase) ? FileName : FileName + Extension;
			return Path.Combine(folder, fileName);
		}

		/// <summary>
		/// Writes the document into the folder and returns the file built.
		/// </summary>
		public string Build(string folder, string title, Action<IDocumentWriter> document)
		{
			// Begin sets up the state that the writing calls append to, and End writes the file,
			// so this order must hold.
			string path = GetFilePath(folder);
			Begin(path, title);
			document(this);
			End();
			return path;
		}

		public abstract void Begin(string path, string title);
		public abstract void Heading(int level, string text);
		public abstract void Paragraph(string text);
		public abstract void Code(string text);
		public abstract void Table(string[] columns, List<string[]> rows);
		public abstract void End();
	}

	/// <summary>
	/// A Word/RTF document written as plain RTF text.
	/// </summary>
	public class RtfOutput : Output
	{
		private StringBuilder mText;
		private string mPath;

		public override OutputType OutputType
		{
			get { return OutputType.Rtf; }
		}

		protected override string Extension
		{
			get { return ".rtf"; }
		}

		public override void Begin(string path, string title)
		{
			mPath = path;
			// The header declares Arial as font 0 and Courier New as font 1; fs20 is 10 point,
			// since RTF sizes are in half-points.
			mText = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}{\f1\fmodern Courier New;}}\fs20" + "\r\n");
			Heading(0, title);
		}

		public override void Heading(int level, string text)
		{
			// The size is 40 - 4 × level half-points: the title (level 0) is 20 pt, a source 18
			// pt, an item 14 pt and a part 12 pt; keepn keeps the heading with the next paragraph.
			mText.AppendFormat(@"{{\pard\sb240\sa120\keepn\b\fs{0} {1}\par}}" + "\r\n", 40 - 4 * level, Escape(text));
		}

		public override void Paragraph(string text)
		{
			mText.AppendFormat(@"{{\pard\sa120 {0}\par}}" + "\r\n", Escape(text));
		}

		public override void Code(string text)
		{
			// Code is set in font 1 at 9 pt, and line breaks become \line so they stay within one
			// paragraph.
			mText.AppendFormat(@"{{\pard\sa120\f1\fs18 {0}\par}}" + "\r\n", Escape(text).Replace("\n", @"\line "));
		}

		public override void Table(string[] columns, List<string[]> rows)
		{
			List<string[]> all = new List<string[]>();
			all.Add(columns);
			all.AddRange(rows);
			for (int r = 0; r < all.Count; r++)
			{
				// RTF repeats the cell layout for each row. Right edges fall at 9000 × c / n
				// twips, so three columns end at 3000, 6000 and 9000, each cell with a single
				// bottom border.
				mText.Append(@"\trowd\trgaph60");
				for (int c = 1; c <= columns.Length; c++)
				{
					mText.Append(@"\clbrdrb\brdrs\cellx" + (9000 * c / columns.Length));
				}
				mText.Append("\r\n");
				foreach (string cell in all[r])
				{
					// The first row holds the column names in bold.
					mText.AppendFormat(r == 0 ? @"\pard\intbl\b {0}\b0\cell " : @"\pard\intbl {0}\cell ", Escape(cell));
				}
				mText.Append("\\row\r\n");
			}
			mText.Append("\\pard\\par\r\n");
		}

		public override void End()
		{
			mText.Append("}\r\n");
			File.WriteAllText(mPath, mText.ToString(), Encoding.ASCII);
		}

		private static string Escape(string text)
		{
			StringBuilder escaped = new StringBuilder();
			// CRLF becomes LF before escaping.
			foreach (char c in (text ?? "").Replace("\r\n", "\n"))
			{
				if (c == '\\' || c == '{' || c == '}')
				{
					escaped.Append('\\').Append(c);
				}
				else if (c > 127)
				{
					escaped.AppendFormat(@"\u{0}?", (short)c);
				}
				else
				{
					escaped.Append(c);
				}
			}
			return escaped.ToString();
		}
	}

	/// <summary>
	/// A DocBook 5 XML book, with a table of contents and an index when its options say so.
	/// </summary>
	public class DocBookOutput : Output
	{
		private StringBuilder mText;
		private string mPath;
		/// <summary>
		/// The level of the last heading opened, which CloseSections counts down as it closes
		/// elements; 0 when none is open.
		/// </summary>
		private int mOpenLevels;

		public DocBookOutput()
		{
			IncludeToc = true;
			IncludeIndex = true;
		}

		public bool IncludeToc { get; set; }

		public bool IncludeIndex { get; set; }

		public override OutputType OutputType
		{
			get { return OutputType.Dbk; }
		}

		protected override string Extension
		{
			get { return ".xml"; }
		}

		public override void Begin(string path, string title)
		{
			mPath = path;
			mOpenLevels = 0;
			// The title goes into info; unlike the other outputs, Begin writes no heading for it.
			mText = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<book xmlns=\"http://docbook.org/ns/docbook\" version=\"5.0\">\n");
			mText.AppendFormat("<info><title>{0}</title></info>\n", Escape(title));
			if (IncludeToc)
			{
				mText.Append("<toc/>\n");
			}
		}

		public override void Heading(int level, string text)
		{
			// Closes open elements down to the parent level: with levels 1 to 3 open, Heading(2)
			// closes the level 3 and level 2 sections, then opens the new one.
			CloseSections(level - 1);
			mText.AppendFormat("<{0}><title>{1}</title>\n", level == 1 ? "chapter" : "section", Escape(text));
			if (IncludeIndex && level == 3)
			{
				mText.AppendFormat("<indexterm><primary>{0}</primary></indexterm>\n", Escape(text));
			}
			mOpenLevels = level;
		}

		public override void Paragraph(string text)
		{
			mText.AppendFormat("<para>{0}</para>\n", Escape(text));
		}

		public override void Code(string text)
		{
			mText.AppendFormat("<programlisting>{0}</programlisting>\n", Escape(text));
		}

		public override void Table(string[] columns, List<string[]> rows)
		{
			mText.AppendFormat("<informaltable><tgroup cols=\"{0}\">\n<thead>", columns.Length);
			AppendRow(columns);
			mText.Append("</thead>\n<tbody>");
			foreach (string[] row in rows)
			{
				AppendRow(row);
			}
			mText.Append("</tbody>\n</tgroup></informaltable>\n");
		}

		public override void End()
		{
			// Closes every chapter and section still open before the index and the root end tag.
			CloseSections(0);
			if (IncludeIndex)
			{
				mText.Append("<index/>\n");
			}
			mText.Append("</book>\n");
			// Written as UTF-8 without a byte order mark.
			File.WriteAllText(mPath, mText.ToString(), new UTF8Encoding(false));
		}

		private void AppendRow(string[] cells)
		{
			mText.Append("<row>");
			foreach (string cell in cells)
			{
				mText.AppendFormat("<entry>{0}</entry>", Escape(cell));
			}
			mText.Append("</row>\n");
		}

		private void CloseSections(int level)
		{
			for (; mOpenLevels > level; mOpenLevels--)
			{
				mText.AppendFormat("</{0}>\n", mOpenLevels == 1 ? "chapter" : "section");
			}
		}

		private static string Escape(string text)
		{
			return System.Security.SecurityElement.Escape(text ?? "");
		}
	}
}
