using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A TechWriter project: its sources, outputs and annotations, saved as one file.
	/// </summary>
	public interface ISettings
	{
		/// <summary>
		/// The project file's name without its extension; null until the project is saved.
		/// </summary>
		string Name { get; }

		string Path { get; set; }

		int Version { get; set; }

		List<Source> Sources { get; }

		List<Output> Outputs { get; }

		/// <summary>
		/// The project annotations, which apply to their item in every source.
		/// </summary>
		List<Annotation> Annotations { get; }

		/// <summary>
		/// The output folder, relative to the project file when it is not rooted.
		/// </summary>
		string OutputPath { get; set; }

		bool IsDirty { get; set; }

		void Save(string path);

		void Build(TechWriterLicense license, bool view);

		void Build(TechWriterLicense license, string outputName, bool view);
	}
}
