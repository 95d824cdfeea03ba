/*
 * Holds a documentation project's sources, outputs, annotations and Include options, and turns
 * them into documentation. Open and Save map the project to an XML file by reflection: the options
 * and the settable string and bool properties of each source and output become attributes, and
 * annotations and exclusions become child elements. Build checks the license, then asks each
 * chosen output to build into OutputPath, handing it Document as the callback. Document walks each
 * loaded source's tables, views and procedures and writes them through an IDocumentWriter, as the
 * options, each source's filter and the annotations decide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// A database documentation project: its sources, outputs, annotations and the options that
	/// say what the documentation includes. Saved as an XML *.dbwriter file.
	/// </summary>
	public class DatabaseProject : ISettings
	{
		private const string RootElement = "DatabaseProject";

		private string mPath;
		private int mVersion = 7;
		/// <summary>
		/// The default is relative; OutputPath resolves it against the project file's folder.
		/// </summary>
		private string mOutputPath = "Output";
		private List<Source> mSources = new List<Source>();
		private List<Output> mOutputs = new List<Output>();
		private List<Annotation> mAnnotations = new List<Annotation>();

		/// <summary>
		/// Every Include option starts true, so a new project documents everything until options
		/// are turned off.
		/// </summary>
		public DatabaseProject()
		{
			foreach (PropertyInfo option in Options)
			{
				option.SetValue(this, true, null);
			}
		}

		#region Options

		public bool IncludeConstraints { get; set; }
		public bool IncludeColumnComments { get; set; }
		public bool IncludeColumnNullability { get; set; }
		public bool IncludeColumnDefault { get; set; }
		public bool IncludeColumnDataType { get; set; }
		public bool IncludeForeignKeys { get; set; }
		public bool IncludeIndexes { get; set; }
		public bool IncludeTableComments { get; set; }
		public bool IncludeViewComments { get; set; }
		public bool IncludeProcedureComments { get; set; }
		public bool IncludeParameterComments { get; set; }
		public bool IncludeTableTriggers { get; set; }
		public bool IncludeViewTriggers { get; set; }
		public bool IncludeViewDefinitions { get; set; }
		public bool IncludeProcedureDefinitions { get; set; }
		public bool IncludeParameterDirection { get; set; }
		public bool IncludeParameterType { get; set; }
		public bool IncludeTableViews { get; set; }
		public bool IncludeViewTables { get; set; }

		/// <summary>
		/// Found by reflection as each public bool property whose name starts with Include, so a
		/// new option of that shape is defaulted, saved and read without further code.
		/// </summary>
		private static IEnumerable<PropertyInfo> Options
		{
			get
			{
				foreach (PropertyInfo property in typeof(DatabaseProject).GetProperties())
				{
					if (property.Name.StartsWith("Include") && property.PropertyType == typeof(bool))
					{
						yield return property;
					}
				}
			}
		}

		#endregion

		#region ISettings

		/// <summary>
		/// Null until the project has a path; Build then titles the output "(Untitled)".
		/// </summary>
		public string Name
		{
			get { return mPath == null ? null : System.IO.Path.GetFileNameWithoutExtension(mPath); }
		}

		public string Path
		{
			get { return mPath; }
			set { mPath = value; }
		}

		public int Version
		{
			get { return mVersion; }
			set { mVersion = value; }
		}

		public List<Source> Sources
		{
			get { return mSources; }
		}

		public List<Output> Outputs
		{
			get { return mOutputs; }
		}

		public List<Annotation> Annotations
		{
			get { return mAnnotations; }
		}

		public string OutputPath
		{
			get
			{
				// A null or rooted path, or an unsaved project, returns the stored value as is.
				// Otherwise, with the project at D:\Work\shop.dbwriter and the default Output, the
				// result is D:\Work\Output.
				if (mOutputPath == null || System.IO.Path.IsPathRooted(mOutputPath) || mPath == null)
				{
					return mOutputPath;
				}
				return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(mPath)), mOutputPath);
			}
			set { mOutputPath = value; }
		}

		public bool IsDirty { get; set; }

		#endregion

		#region Open and Save

		/// <summary>
		/// Reads a project file; null when the file is not a project. I/O errors propagate.
		/// </summary>
		public static DatabaseProject Open(string fileName)
		{
			XmlDocument document = new XmlDocument();
			try
			{
				using (Stream stream = File.OpenRead(fileName))
				{
					document.Load(stream);
				}
			}
			catch (XmlException)
			{
				return null;
			}
			XmlElement root = document.DocumentElement;
			// Well-formed XML with another root element is not a project either.
			if (root.Name != RootElement)
			{
				return null;
			}

			// Missing Options, OutputPath, Sources or Outputs elements raise
			// NullReferenceException, and bad numbers, booleans or type names raise format,
			// overflow or argument errors. All of these end in null below rather than a partly
			// read project.
			try
			{
				DatabaseProject project = new DatabaseProject();
				project.mPath = fileName;
				// A missing Version attribute reads as an empty string, which int.Parse rejects.
				project.mVersion = int.Parse(root.GetAttribute("Version"));
				ReadProperties(root["Options"], project);
				project.mOutputPath = root["OutputPath"].InnerText;
				foreach (XmlElement element in root["Sources"].ChildNodes)
				{
					// Each source is created from its stored type name, and its attributes then
					// set its properties.
					Source source = ProductConfiguration.CreateSource(element.GetAttribute("Type"));
					ReadProperties(element, source);
					ReadAnnotations(element, source.Annotations);
					// Excluded entries are kept exactly as stored, in the "Type:Name" form that
					// the source's filter compares.
					foreach (XmlElement excluded in element.GetElementsByTagName("Excluded"))
					{
						source.Excluded.Add(excluded.InnerText);
					}
					project.mSources.Add(source);
				}
				foreach (XmlElement element in root["Outputs"].ChildNodes)
				{
					Output output = Output.Create((OutputType)Enum.Parse(typeof(OutputType), element.GetAttribute("Type")), null);
					ReadProperties(element, output);
					project.mOutputs.Add(output);
				}
				// Only Annotation elements directly under the root are project annotations; those
				// inside a Source element were read into that source above.
				ReadAnnotations(root, project.mAnnotations);
				return project;
			}
			catch (SystemException e) when (e is FormatException || e is NullReferenceException || e is ArgumentException || e is OverflowException)
			{
				return null;
			}
		}

		public void Save(string path)
		{
			XmlDocument document = new XmlDocument();
			// Elements are written in the order Open reads them back.
			XmlElement root = document.CreateElement(RootElement);
			document.AppendChild(root);
			root.SetAttribute("Version", mVersion.ToString());
			WriteProperties(Append(root, "Options"), this, Options);
			// A null output path is saved as empty; once reopened, it resolves to the project
			// file's own folder.
			Append(root, "OutputPath").InnerText = mOutputPath ?? "";

			XmlElement sources = Append(root, "Sources");
			foreach (Source source in mSources)
			{
				XmlElement element = Append(sources, "Source");
				element.SetAttribute("Type", source.SourceType);
				// Every public property is offered here, but WriteProperties keeps only the
				// settable string and bool ones.
				WriteProperties(element, source, source.GetType().GetProperties());
				WriteAnnotations(element, source.Annotations);
				foreach (string excluded in source.Excluded)
				{
					Append(element, "Excluded").InnerText = excluded;
				}
			}

			XmlElement outputs = Append(root, "Outputs");
			foreach (Output output in mOutputs)
			{
				XmlElement element = Append(outputs, "Output");
				element.SetAttribute("Type", output.OutputType.ToString());
				WriteProperties(element, output, output.GetType().GetProperties());
			}
			WriteAnnotations(root, mAnnotations);

			// The path and the clean state change only after the file is written, so a failed save
			// leaves the project marked as before.
			document.Save(path);
			mPath = path;
			IsDirty = false;
		}

		private static XmlElement Append(XmlElement parent, string name)
		{
			return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}

		/// <summary>
		/// Writes the object's settable string and bool properties as attributes.
		/// </summary>
		private static void WriteProperties(XmlElement element, object target, IEnumerable<PropertyInfo> properties)
		{
			foreach (PropertyInfo property in properties)
			{
				if (property.CanWrite && (property.PropertyType == typeof(string) || property.PropertyType == typeof(bool)))
				{
					object value = property.GetValue(target, null);
					// Null values are left out, so reading the file back leaves those properties
					// at their defaults.
					if (value != null)
					{
						element.SetAttribute(property.Name, Convert.ToString(value));
					}
				}
			}
		}

		private static void ReadProperties(XmlElement element, object target)
		{
			foreach (XmlAttribute attribute in element.Attributes)
			{
				// Attributes that name no settable property are ignored. Each value is converted
				// to the property's type, so "True" sets a bool.
				PropertyInfo property = target.GetType().GetProperty(attribute.Name);
				if (property != null && property.CanWrite)
				{
					property.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType), null);
				}
			}
		}

		private static void WriteAnnotations(XmlElement parent, List<Annotation> annotations)
		{
			foreach (Annotation annotation in annotations)
			{
				XmlElement element = Append(parent, "Annotation");
				element.SetAttribute("Type", annotation.Type);
				element.SetAttribute("Item", annotation.Item);
				element.InnerText = annotation.Text;
			}
		}

		private static void ReadAnnotations(XmlElement parent, List<Annotation> annotations)
		{
			// Only direct children are read, so the annotations of nested elements stay with their
			// own parent.
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null && element.Name == "Annotation")
				{
					annotations.Add(new Annotation(element.GetAttribute("Type"), element.GetAttribute("Item"), element.InnerText));
				}
			}
		}

		#endregion

		#region Build

		public void Build(TechWriterLicense license, bool view)
		{
			Build(license, null, view);
		}

		/// <summary>
		/// Writes the named output, or every output when the name is null, into the output folder.
		/// </summary>
		public void Build(TechWriterLicense license, string outputName, bool view)
		{
			// A null license, or a trial whose TrialDays has reached 15, stops the build before
			// anything is written: 14.5 days builds, 15 does not.
			if (license == null || (license.LicenseType == LicenseType.Trial && license.TrialDays >= 15d))
			{
				throw new InvalidOperationException("Your trial period for this product has expired. The documentation was not built.");
			}

			List<string> files = new List<string>();
			foreach (Output output in mOutputs)
			{
				// A null name builds every output; otherwise only the outputs with exactly that
				// name are built.
				if (outputName != null && output.Name != outputName)
				{
					continue;
				}
				try
				{
					files.Add(output.Build(OutputPath, Name ?? "(Untitled)", Document));
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
					// File errors are rewrapped with the output's name. Outputs built before the
					// failure stay on disk, and none are opened.
					throw new InvalidOperationException(string.Format("Unable to build {0}: {1}", output.Name, e.Message), e);
				}
			}
			// Files are opened only after every chosen output was built, and only when view is
			// set. The first file that cannot be opened stops the rest.
			foreach (string file in view ? files : new List<string>())
			{
				try
				{
					Process.Start(file);
				}
				catch (Exception e) when (e is Win32Exception || e is FileNotFoundException || e is InvalidOperationException)
				{
					throw new InvalidOperationException(string.Format("{0} was built, but it could not be opened: {1}", file, e.Message), e);
				}
			}
		}

		/// <summary>
		/// Walks the documentation of every source, as the options, the filter and the annotations
		/// say, and writes it.
		/// </summary>
		public void Document(IDocumentWriter writer)
		{
			foreach (Source source in mSources)
			{
				// Each source begins with a level 1 heading, which PdfOutput starts on a new page.
				writer.Heading(1, source.Name + " database");
				writer.Paragraph("Location: " + source.Location);
				// A source whose Load did not succeed still gets its heading and location, with a
				// note in place of its items.
				if (source.Items == null)
				{
					writer.Paragraph("The database could not be read when the project was opened.");
					continue;
				}
				// Sections come in a fixed order, each headed by the type plus "s". A type with no
				// included items gets no heading.
				foreach (string type in new string[] { Source.Table, Source.View, Source.Procedure })
				{
					List<SourceItem> items = source.Items.FindAll(delegate(SourceItem i) { return i.Type == type && source.IsIncluded(i); });
					if (items.Count == 0)
					{
						continue;
					}
					writer.Heading(2, type + "s");
					foreach (SourceItem item in items)
					{
						writer.Heading(3, type + " " + item.Name);
						if (type == Source.Table)
						{
							DocumentTable(writer, source, item);
						}
						else if (type == Source.View)
						{
							DocumentView(writer, source, item);
						}
						else
						{
							DocumentProcedure(writer, source, item);
						}
					}
				}
			}
		}

		private void DocumentTable(IDocumentWriter writer, Source source, SourceItem table)
		{
			if (IncludeTableComments)
			{
				WriteDescription(writer, source, table, null);
			}
			// Headers and cells are added under the same options in the same order, so each row
			// has as many cells as there are headers.
			List<string> columns = new List<string>(new string[] { "Column" });
			AddIf(columns, IncludeColumnDataType, "Data Type");
			AddIf(columns, IncludeColumnNullability, "Nullable");
			AddIf(columns, IncludeColumnDefault, "Default");
			AddIf(columns, IncludeColumnComments, "Description");
			List<string[]> rows = new List<string[]>();
			foreach (SourceItem column in table.Items.FindAll(delegate(SourceItem i) { return i.Type == Source.Column; }))
			{
				List<string> row = new List<string>(new string[] { column.Name });
				AddIf(row, IncludeColumnDataType, column.DataType);
				AddIf(row, IncludeColumnNullability, column.Nullable ? "Yes" : "No");
				AddIf(row, IncludeColumnDefault, column.Default);
				AddIf(row, IncludeColumnComments, Describe(source, column, table));
				rows.Add(row.ToArray());
			}
			writer.Table(columns.ToArray(), rows);

			// Each part section is skipped when its option is off or the table has none of that
			// part.
			WriteParts(writer, table, "Index", "Indexes", IncludeIndexes);
			WriteParts(writer, table, "Foreign Key", "Foreign Keys", IncludeForeignKeys);
			WriteParts(writer, table, "Check Constraint", "Check Constraints", IncludeConstraints);
			WriteParts(writer, table, "Trigger", "Triggers", IncludeTableTriggers);

			if (IncludeTableViews)
			{
				List<string> views = new List<string>();
				foreach (SourceItem view in source.Items)
				{
					// Related views are the included views whose References list holds this
					// table's name exactly, case included.
					if (view.Type == Source.View && source.IsIncluded(view) && view.References.Contains(table.Name))
					{
						views.Add(view.Name);
					}
				}
				if (views.Count > 0)
				{
					writer.Heading(4, "Related Views");
					writer.Paragraph(string.Join(", ", views.ToArray()));
				}
			}
		}

		private void DocumentView(IDocumentWriter writer, Source source, SourceItem view)
		{
			if (IncludeViewComments)
			{
				WriteDescription(writer, source, view, null);
			}
			if (IncludeViewTables && view.References.Count > 0)
			{
				writer.Heading(4, "Referenced Tables");
				writer.Paragraph(string.Join(", ", view.References.ToArray()));
			}
			if (IncludeViewDefinitions)
			{
				writer.Heading(4, "Definition");
				writer.Code(view.Definition);
			}
			WriteParts(writer, view, "Trigger", "Triggers", IncludeViewTriggers);
		}

		private void DocumentProcedure(IDocumentWriter writer, Source source, SourceItem procedure)
		{
			if (IncludeProcedureComments)
			{
				WriteDescription(writer, source, procedure, null);
			}
			// The parameter table and its heading are written only when the procedure has
			// parameters.
			List<SourceItem> parameters = procedure.Items.FindAll(delegate(SourceItem i) { return i.Type == Source.Parameter; });
			if (parameters.Count > 0)
			{
				List<string> columns = new List<string>(new string[] { "Parameter" });
				AddIf(columns, IncludeParameterDirection, "Direction");
				AddIf(columns, IncludeParameterType, "Data Type");
				AddIf(columns, IncludeParameterComments, "Description");
				List<string[]> rows = new List<string[]>();
				foreach (SourceItem parameter in parameters)
				{
					List<string> row = new List<string>(new string[] { parameter.Name });
					AddIf(row, IncludeParameterDirection, parameter.Direction);
					AddIf(row, IncludeParameterType, parameter.DataType);
					AddIf(row, IncludeParameterComments, Describe(source, parameter, procedure));
					rows.Add(row.ToArray());
				}
				writer.Heading(4, "Parameters");
				writer.Table(columns.ToArray(), rows);
			}
			if (IncludeProcedureDefinitions)
			{
				writer.Heading(4, "Definition");
				writer.Code(procedure.Definition);
			}
		}

		private static void WriteParts(IDocumentWriter writer, SourceItem parent, string type, string heading, bool include)
		{
			List<SourceItem> parts = parent.Items.FindAll(delegate(SourceItem i) { return i.Type == type; });
			if (!include || parts.Count == 0)
			{
				return;
			}
			writer.Heading(4, heading);
			List<string[]> rows = new List<string[]>();
			foreach (SourceItem part in parts)
			{
				// An index row shows its columns from Definition and its uniqueness from DataType;
				// other parts show their name and definition.
				rows.Add(type == "Index" ? new string[] { part.Name, part.Definition, part.DataType } : new string[] { part.Name, part.Definition });
			}
			writer.Table(type == "Index" ? new string[] { "Name", "Columns", "Unique" } : new string[] { "Name", "Definition" }, rows);
		}

		private void WriteDescription(IDocumentWriter writer, Source source, SourceItem item, SourceItem parent)
		{
			string description = Describe(source, item, parent);
			// An empty description writes nothing, so no blank paragraph appears.
			if (description.Length > 0)
			{
				writer.Paragraph(description);
			}
		}

		/// <summary>
		/// The source's annotation of the item, else the project's, else the database description.
		/// </summary>
		private string Describe(Source source, SourceItem item, SourceItem parent)
		{
			// Columns and parameters are looked up as Parent.Name, and tables, views and
			// procedures by their own name: column OrderId of table Orders is found as Column with
			// item Orders.OrderId.
			Annotation annotation = source.FindAnnotation(this, item.Type, item.FullName(parent));
			// A found annotation replaces the database description, even when its text is empty.
			return annotation != null ? annotation.Text : (item.Description ?? "");
		}

		private static void AddIf(List<string> list, bool include, string value)
		{
			if (include)
			{
				// Null becomes empty, so no table cell is null.
				list.Add(value ?? "");
			}
		}

		#endregion
	}
}
