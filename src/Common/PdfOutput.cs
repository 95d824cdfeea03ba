/*
 * Lays headings, wrapped text, code lines and pipe-separated tables onto PDF pages through
 * PDFsharp, moving a shared cursor mTop down each page. Begin must run first: it creates the
 * document and writes the title, whose Write opens page one. WriteLine starts a new page whenever
 * a line would cross the bottom margin, and End saves to the path given to Begin.
 */
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// An Adobe Acrobat document written with PDFsharp: headings, wrapped text and tables, page
	/// after page.
	/// </summary>
	public class PdfOutput : Output
	{
		private const double Margin = 50;

		private PdfDocument mDocument;
		private XGraphics mGraphics;
		private double mTop;
		private string mPath;

		public override OutputType OutputType
		{
			get { return OutputType.Pdf; }
		}

		protected override string Extension
		{
			get { return ".pdf"; }
		}

		public override void Begin(string path, string title)
		{
			// The font resolver is process-wide, so it is set under a lock, and only when none is
			// set yet.
			lock (typeof(GlobalFontSettings))
			{
				if (GlobalFontSettings.FontResolver == null)
				{
					GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
				}
			}
			mPath = path;
			mDocument = new PdfDocument();
			mDocument.Info.Title = title;
			mGraphics = null;
			Heading(0, title);
		}

		public override void Heading(int level, string text)
		{
			// Levels 0 and 1 start a new page, except the first heading, which has no page yet and
			// lets Write open one.
			if (level <= 1 && mGraphics != null)
			{
				NewPage();
			}
			mTop += 6;
			// Size drops two points per level: 20 at level 0, 18 at level 1, 12 at level 4.
			Write(text, new XFont("Arial", 20 - 2 * level, XFontStyleEx.Bold), 0);
			mTop += 4;
		}

		public override void Paragraph(string text)
		{
			Write(text, new XFont("Arial", 10), 0);
			mTop += 4;
		}

		public override void Code(string text)
		{
			XFont font = new XFont("Courier New", 8);
			foreach (string line in (text ?? "").Replace("\r\n", "\n").Split('\n'))
			{
				Write(line, font, 10);
			}
			mTop += 4;
		}

		public override void Table(string[] columns, List<string[]> rows)
		{
			Write(string.Join("  |  ", columns), new XFont("Arial", 9, XFontStyleEx.Bold), 10);
			XFont font = new XFont("Arial", 9);
			foreach (string[] row in rows)
			{
				Write(string.Join("  |  ", row), font, 10);
			}
			mTop += 6;
		}

		public override void End()
		{
			mDocument.Save(mPath);
			mDocument.Dispose();
		}

		private void NewPage()
		{
			if (mGraphics != null)
			{
				mGraphics.Dispose();
			}
			mGraphics = XGraphics.FromPdfPage(mDocument.AddPage());
			mTop = Margin;
		}

		/// <summary>
		/// Writes the text in lines that fit the page, starting a new page where one is full.
		/// </summary>
		private void Write(string text, XFont font, double indent)
		{
			if (mGraphics == null)
			{
				NewPage();
			}
			double width = mGraphics.PageSize.Width - 2 * Margin - indent;
			double height = font.GetHeight() * 1.2;
			string line = "";
			foreach (string word in (text ?? "").Split(' '))
			{
				string longer = line.Length == 0 ? word : line + " " + word;
				// A word that would overflow ends the current line, but a lone word wider than the
				// page still gets a line of its own. Null or empty text writes one blank line.
				if (line.Length > 0 && mGraphics.MeasureString(longer, font).Width > width)
				{
					WriteLine(line, font, indent, height);
					line = word;
				}
				else
				{
					line = longer;
				}
			}
			WriteLine(line, font, indent, height);
		}

		private void WriteLine(string line, XFont font, double indent, double height)
		{
			// A line whose bottom would pass 50 points above the lower edge moves to a new page,
			// where drawing restarts at mTop 50.
			if (mTop + height > mGraphics.PageSize.Height - Margin)
			{
				NewPage();
			}
			mGraphics.DrawString(line, font, XBrushes.Black, new XRect(Margin + indent, mTop, mGraphics.PageSize.Width - 2 * Margin - indent, height), XStringFormats.TopLeft);
			mTop += height;
		}
	}
}
