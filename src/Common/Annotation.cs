/*
 * Keeps each item's annotation text and the operations on annotation lists. Find and Set look up
 * and change an annotation by type and item name. Export and Import move all of a project's
 * annotations through a CSV file, where a blank Source column marks a project annotation, and
 * AppendCsvLine and ReadCsv write and parse that CSV. SortableBindingList lets a bound grid sort
 * its rows by a column's values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The user's text for one item, which replaces the item's description from the source.
	/// </summary>
	public class Annotation
	{
		private static readonly string[] CsvColumns = { "Source", "Type", "Item", "Text" };

		public Annotation()
		{
		}

		public Annotation(string type, string item, string text)
		{
			Type = type;
			Item = item;
			Text = text;
		}

		/// <summary>
		/// The annotated item's type: Table, View, Procedure, Column or Parameter.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// The annotated item's name; "Table.Column" for a column or parameter.
		/// </summary>
		public string Item { get; set; }

		public string Text { get; set; }

		/// <summary>
		/// Linear search for the first annotation whose type and item both match exactly and
		/// case-sensitively; null when there is none.
		/// </summary>
		public static Annotation Find(List<Annotation> annotations, string type, string item)
		{
			foreach (Annotation annotation in annotations)
			{
				if (annotation.Type == type && annotation.Item == item)
				{
					return annotation;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets the text of an item's annotation in the list; blank text removes it.
		/// </summary>
		public static void Set(List<Annotation> annotations, string type, string item, string text)
		{
			Annotation annotation = Find(annotations, type, item);
			// Blank means null or whitespace only; with no matching annotation there is nothing to
			// remove.
			if (text == null || text.Trim().Length == 0)
			{
				annotations.Remove(annotation);
			}
			else if (annotation == null)
			{
				annotations.Add(new Annotation(type, item, text));
			}
			else
			{
				annotation.Text = text;
			}
		}

		/// <summary>
		/// Writes every annotation as CSV: Source, Type, Item, Text; a blank Source is a project
		/// annotation.
		/// </summary>
		public static void Export(ISettings project, string fileName)
		{
			StringBuilder csv = new StringBuilder();
			AppendCsvLine(csv, CsvColumns);
			foreach (Annotation annotation in project.Annotations)
			{
				// Project annotations come first, with an empty Source field.
				AppendCsvLine(csv, new string[] { "", annotation.Type, annotation.Item, annotation.Text });
			}
			foreach (Source source in project.Sources)
			{
				foreach (Annotation annotation in source.Annotations)
				{
					AppendCsvLine(csv, new string[] { source.Name, annotation.Type, annotation.Item, annotation.Text });
				}
			}
			File.WriteAllText(fileName, csv.ToString(), Encoding.UTF8);
		}

		/// <summary>
		/// Reads annotations written by Export into the project. Nothing changes unless the whole
		/// file reads; otherwise an IOException says what is wrong.
		/// </summary>
		public static void Import(ISettings project, string fileName)
		{
			List<string[]> rows = ReadCsv(File.ReadAllText(fileName));
			if (rows.Count == 0 || string.Join(",", rows[0]) != string.Join(",", CsvColumns))
			{
				throw new IOException(string.Format("{0} is not an annotation file: its first line must be {1}.", fileName, string.Join(",", CsvColumns)));
			}

			// Every row is checked and resolved to its target list before any is applied, so a bad
			// row anywhere leaves the project unchanged.
			List<KeyValuePair<List<Annotation>, string[]>> imports = new List<KeyValuePair<List<Annotation>, string[]>>();
			for (int i = 1; i < rows.Count; i++)
			{
				string[] row = rows[i];
				if (row.Length != CsvColumns.Length)
				{
					throw new IOException(string.Format("Line {0} of {1} does not have the four columns {2}.", i + 1, fileName, string.Join(",", CsvColumns)));
				}
				List<Annotation> annotations = project.Annotations;
				// A blank Source sends the row to the project's own annotations; otherwise the
				// source must exist under exactly that name.
				if (row[0].Length > 0)
				{
					Source source = project.Sources.Find(delegate(Source s) { return s.Name == row[0]; });
					if (source == null)
					{
						throw new IOException(string.Format("Line {0} of {1} names the source {2}, which is not in this project.", i + 1, fileName, row[0]));
					}
					annotations = source.Annotations;
				}
				imports.Add(new KeyValuePair<List<Annotation>, string[]>(annotations, row));
			}

			foreach (KeyValuePair<List<Annotation>, string[]> import in imports)
			{
				// Rows apply in file order through Set, so a later row for the same item wins and
				// a blank Text removes the annotation.
				Set(import.Key, import.Value[1], import.Value[2], import.Value[3]);
			}
		}

		private static void AppendCsvLine(StringBuilder csv, string[] fields)
		{
			for (int i = 0; i < fields.Length; i++)
			{
				string field = fields[i] ?? "";
				if (i > 0)
				{
					csv.Append(',');
				}
				// Only fields with a comma, quote or line break are quoted, with inner quotes
				// doubled: He said "hi" becomes "He said ""hi""".
				if (field.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
				{
					field = "\"" + field.Replace("\"", "\"\"") + "\"";
				}
				csv.Append(field);
			}
			csv.Append("\r\n");
		}

		/// <summary>
		/// Parses the CSV with one flag: quoted is true between an opening quote and its closing
		/// one, where commas and line breaks are kept as text.
		/// </summary>
		private static List<string[]> ReadCsv(string text)
		{
			List<string[]> rows = new List<string[]>();
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else if (c == '"')
					{
						quoted = false;
					}
					else
					{
						field.Append(c);
					}
				}
				else if (c == '"')
				{
					// A quote in the middle of a bare field also switches to quoted text, so
					// ab"c,d" reads as the single field abc,d.
					quoted = true;
				}
				else if (c == ',')
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else if (c == '\n' || (c == '\r' && (i + 1 == text.Length || text[i + 1] != '\n')))
				{
					// A row ends at LF, at CRLF (its CR is skipped) or at a lone CR; a blank line
					// therefore becomes a one-field row, which Import rejects for its column
					// count.
					fields.Add(field.ToString());
					field.Length = 0;
					rows.Add(fields.ToArray());
					fields.Clear();
				}
				else if (c != '\r' && c != '\uFEFF')
				{
					field.Append(c);
				}
			}
			if (quoted)
			{
				throw new IOException("The annotation file ends inside a quoted field.");
			}
			// Keeps a last row that has no line break after it; a trailing line break adds no
			// empty row.
			if (field.Length > 0 || fields.Count > 0)
			{
				fields.Add(field.ToString());
				rows.Add(fields.ToArray());
			}
			return rows;
		}
	}

	/// <summary>
	/// A binding list that a grid sorts by the clicked column.
	/// </summary>
	public class SortableBindingList<T> : BindingList<T>
	{
		private bool mIsSorted;
		private ListSortDirection mSortDirection;
		private PropertyDescriptor mSortProperty;

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override bool IsSortedCore
		{
			get { return mIsSorted; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return mSortDirection; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return mSortProperty; }
		}

		protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
		{
			// Values are compared through IComparable, nulls first when ascending. Writing the
			// sorted copy back into Items raises no per-item events, so the single Reset event
			// afterwards makes the grid redraw.
			List<T> items = new List<T>(Items);
			items.Sort(delegate(T a, T b)
			{
				int result = Comparer<object>.Default.Compare(property.GetValue(a), property.GetValue(b));
				return direction == ListSortDirection.Ascending ? result : -result;
			});
			for (int i = 0; i < items.Count; i++)
			{
				Items[i] = items[i];
			}
			mSortProperty = property;
			mSortDirection = direction;
			mIsSorted = true;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		protected override void RemoveSortCore()
		{
			// Only the flag is cleared; the rows keep their sorted order.
			mIsSorted = false;
		}
	}
}
