using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// One item read from a source: a table, view or procedure, or a column, parameter, index,
	/// foreign key, check constraint or trigger of one.
	/// </summary>
	public class SourceItem
	{
		public SourceItem(string type, string name)
		{
			Type = type;
			Name = name;
			Items = new List<SourceItem>();
			References = new List<string>();
		}

		public string Type { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The text of a view, procedure or trigger, the clause of a check constraint, the columns
		/// of an index or foreign key.
		/// </summary>
		public string Definition { get; set; }
		public string DataType { get; set; }
		public bool Nullable { get; set; }
		public string Default { get; set; }
		public string Direction { get; set; }
		/// <summary>
		/// Columns, parameters, indexes, foreign keys, check constraints and triggers.
		/// </summary>
		public List<SourceItem> Items { get; private set; }
		/// <summary>
		/// The tables a view uses.
		/// </summary>
		public List<string> References { get; private set; }

		/// <summary>
		/// How annotations and the filter name the item: "Table.Column" for a column or parameter.
		/// </summary>
		public string FullName(SourceItem parent)
		{
			return parent == null ? Name : parent.Name + "." + Name;
		}
	}

	/// <summary>
	/// A documented source, with its annotations, the items its filter leaves out and the items
	/// read from it by Load.
	/// </summary>
	public abstract class Source
	{
		public const string Table = "Table";
		public const string View = "View";
		public const string Procedure = "Procedure";
		public const string Column = "Column";
		public const string Parameter = "Parameter";

		private List<Annotation> mAnnotations = new List<Annotation>();
		private List<string> mExcluded = new List<string>();
		private List<SourceItem> mItems;

		public string Name { get; set; }

		/// <summary>
		/// Where the source is: its file, server and database, or data source.
		/// </summary>
		public abstract string Location { get; }

		/// <summary>
		/// The type's name, which names its wizard page "&lt;SourceType&gt;SourcePage".
		/// </summary>
		public abstract string SourceType { get; }

		/// <summary>
		/// This source's annotations; they win over the project's.
		/// </summary>
		public List<Annotation> Annotations
		{
			get { return mAnnotations; }
		}

		/// <summary>
		/// The tables, views and procedures that the filter leaves out, as "Type:Name".
		/// </summary>
		public List<string> Excluded
		{
			get { return mExcluded; }
		}

		/// <summary>
		/// The tables, views and procedures read by Load; null until it succeeds.
		/// </summary>
		public List<SourceItem> Items
		{
			get { return mItems; }
			protected set { mItems = value; }
		}

		public abstract void Load(ISettings settings);

		public virtual Source Clone()
		{
			Source clone = (Source)MemberwiseClone();
			clone.mAnnotations = new List<Annotation>(mAnnotations);
			clone.mExcluded = new List<string>(mExcluded);
			return clone;
		}

		public virtual List<Source> GetDependencies()
		{
			return new List<Source>();
		}

		public bool IsIncluded(SourceItem item)
		{
			return !mExcluded.Contains(item.Type + ":" + item.Name);
		}

		public void SetIncluded(SourceItem item, bool included)
		{
			mExcluded.Remove(item.Type + ":" + item.Name);
			if (!included)
			{
				mExcluded.Add(item.Type + ":" + item.Name);
			}
		}

		/// <summary>
		/// The items that annotations can name, keyed by "Type:FullName", with their parent
		/// (null for a table, view or procedure).
		/// </summary>
		public Dictionary<string, KeyValuePair<SourceItem, SourceItem>> GetDescribableItems()
		{
			Dictionary<string, KeyValuePair<SourceItem, SourceItem>> items = new Dictionary<string, KeyValuePair<SourceItem, SourceItem>>();
			if (mItems == null)
			{
				return items;
			}
			foreach (SourceItem item in mItems)
			{
				items[item.Type + ":" + item.Name] = new KeyValuePair<SourceItem, SourceItem>(item, null);
				foreach (SourceItem child in item.Items)
				{
					if (child.Type == Column || child.Type == Parameter)
					{
						items[child.Type + ":" + child.FullName(item)] = new KeyValuePair<SourceItem, SourceItem>(child, item);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// This source's annotations whose item the loaded source no longer has.
		/// </summary>
		public List<Annotation> GetMismatchedAnnotations()
		{
			List<Annotation> mismatched = new List<Annotation>();
			if (mItems == null)
			{
				return mismatched;
			}
			Dictionary<string, KeyValuePair<SourceItem, SourceItem>> items = GetDescribableItems();
			foreach (Annotation annotation in mAnnotations)
			{
				if (!items.ContainsKey(annotation.Type + ":" + annotation.Item))
				{
					mismatched.Add(annotation);
				}
			}
			return mismatched;
		}

		/// <summary>
		/// The annotation of an item: this source's, else the project's; null when neither has one.
		/// </summary>
		public Annotation FindAnnotation(ISettings project, string type, string item)
		{
			Annotation found = Annotation.Find(mAnnotations, type, item);
			if (found == null && project != null)
			{
				found = Annotation.Find(project.Annotations, type, item);
			}
			return found;
		}

		public static Dictionary<string, Source> ListToDictionary(List<Source> sources)
		{
			Dictionary<string, Source> dictionary = new Dictionary<string, Source>();
			foreach (Source source in sources)
			{
				dictionary[source.Location] = source;
			}
			return dictionary;
		}
	}
}
