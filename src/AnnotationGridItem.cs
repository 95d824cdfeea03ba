using System.Collections.Generic;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// An item that an annotation can name: its name as annotations give it, and the item.
	/// </summary>
	public class DescribablePair
	{
		public DescribablePair(string name, SourceItem item)
		{
			Name = name;
			Item = item;
		}

		public string Name { get; private set; }

		public SourceItem Item { get; private set; }
	}

	/// <summary>
	/// A row of the annotation grid: an annotation of a source (or of the project, when the source
	/// is null) and the list it lives in.
	/// </summary>
	public class AnnotationGridItem
	{
		private ISettings mProject;
		private Source mSource;
		private Annotation mAnnotation;
		private List<Annotation> mList;

		public AnnotationGridItem(ISettings project, Source source, Annotation annotation)
			: this(project, source, annotation, source == null ? project.Annotations : source.Annotations)
		{
		}

		public AnnotationGridItem(ISettings project, Source source, Annotation annotation, List<Annotation> list)
		{
			mProject = project;
			mSource = source;
			mAnnotation = annotation;
			mList = list;
		}

		public string Source
		{
			get { return mSource == null ? "(All)" : mSource.Name; }
		}

		public string Type
		{
			get { return mAnnotation.Type; }
		}

		public string Item
		{
			get { return mAnnotation.Item; }
		}

		/// <summary>
		/// The description from the source that the annotation replaces.
		/// </summary>
		public string Overrides
		{
			get
			{
				foreach (Source source in Sources)
				{
					KeyValuePair<SourceItem, SourceItem> item;
					if (source.GetDescribableItems().TryGetValue(Type + ":" + Item, out item))
					{
						return item.Key.Description;
					}
				}
				return "";
			}
		}

		/// <summary>
		/// The annotation's source, or every source for a project annotation.
		/// </summary>
		private List<Source> Sources
		{
			get { return mSource == null ? mProject.Sources : new List<Source>(new Source[] { mSource }); }
		}

		public string Text
		{
			get { return mAnnotation.Text; }
			set { mAnnotation.Text = value; }
		}

		public void Remove()
		{
			mList.Remove(mAnnotation);
			(mSource == null ? mProject.Annotations : mSource.Annotations).Remove(mAnnotation);
		}

		/// <summary>
		/// Points the annotation at the chosen item; false when none is chosen.
		/// </summary>
		public bool RemapTo(DescribablePair pair)
		{
			if (pair == null)
			{
				return false;
			}
			mAnnotation.Item = pair.Name;
			return true;
		}

		/// <summary>
		/// The items of the annotation's type in its source (in every source for a project
		/// annotation).
		/// </summary>
		public List<DescribablePair> GetDescribableItems()
		{
			List<DescribablePair> pairs = new List<DescribablePair>();
			List<string> names = new List<string>();
			foreach (Source source in Sources)
			{
				foreach (KeyValuePair<string, KeyValuePair<SourceItem, SourceItem>> entry in source.GetDescribableItems())
				{
					string name = entry.Key.Substring(entry.Key.IndexOf(':') + 1);
					if (entry.Value.Key.Type == Type && !names.Contains(name))
					{
						names.Add(name);
						pairs.Add(new DescribablePair(name, entry.Value.Key));
					}
				}
			}
			return pairs;
		}
	}
}
