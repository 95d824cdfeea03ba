using System;
using System.Collections.Generic;

using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Provides access to product-specific information.
    /// </summary>
    class ProductConfiguration
    {
        // General Data
        public const string ProductCode = "TW07DBE";
        public const string StoreCode = "ES4593484216";
        public const string PreviewCode = "PC4593484216-7752";
        public const double Version = 7.0;
        public const string Edition = "Database";

        // Main Form Display Data
        public const string MainFormIcon = "Jaltetor.TechWriter.Icons.DatabaseIcon.ico";
        /// <summary>
        /// This uses the file dialog filter format "description|pattern".
        /// </summary>
        public const string ProjectFilter = "TechWriter database projects (*.dbwriter)|*.dbwriter";

        // Project Tree Source
        public const string SourceTabText = "Databases";
        public const int SourceTabImage = 0;

        // Project Tree Sub-nodes
        public const int AnnotationViewImage = 6;

        // Add Source Wizard
        public const string ProductLogo = "Jaltetor.TechWriter.Icons.DatabaseLogo.png";
        public const int AddSourceImage = 0;
        public const string AddSourceHeading = "Add a Database Source";
        public const string AddSourceSummary = "Select the type of database you wish to add from the list.";
        public const string SourceTypeLabel = "Database";
        public const string SourceLabelText = "Select the databases to document:";
        public const string PreviewText = "A preview of the tables found in this database are shown below.";
        public const string PreviewItem = "Table";
        public const string SourceTypeText = "database";

        // Documentation and Help
        public const string SplashImage = "Jaltetor.TechWriter.Icons.DatabaseWriterSplash.png";
        public const string HelpFile = "TechWriterDBE.chm";

        /// <summary>
        /// Creates the options tab to use in the options dialog.
        /// </summary>
        public static OptionsTab CreateOptionsTab()
        {
            return new DatabaseOptionsTab();
        }

        /// <summary>
        /// Creates a new project object.
        /// </summary>
        public static ISettings NewProject()
        {
            // Each call returns a new, unsaved project.
            return new DatabaseProject();
        }

        /// <summary>
        /// Opens a project object.
        /// </summary>
        public static ISettings OpenProject(string fileName)
        {
            // The file name is passed straight to DatabaseProject.Open.
            return DatabaseProject.Open(fileName);
        }

        /// <summary>
        /// Gets the list of supported source types.
        /// </summary>
        public static Dictionary<string, string> GetSourceItems()
        {
            // Each key is a DatabaseType name and each value is its display text. Keys must match
            // the cases in CreateSource, or that source type cannot be created.
            Dictionary<string, string> sourceItems = new Dictionary<string, string>();
            sourceItems.Add(DatabaseType.Access.ToString(), "Access");
            sourceItems.Add(DatabaseType.SqlServer.ToString(), "SQL Server");
            sourceItems.Add(DatabaseType.Oracle.ToString(), "Oracle");
            return sourceItems;
        }

        /// <summary>
        /// Returns a new source object with the specified type.
        /// </summary>
        public static Source CreateSource(string sourceType)
        {
            // Keys are DatabaseType names, the keys from GetSourceItems. Display text such as "SQL
            // Server" matches no case, and any unmatched value returns null, so callers must check
            // for it.
            switch (sourceType)
            {
                case "Access":
                    return new AccessSource();
                case "Oracle":
                    return new OracleSource();
                case "SqlServer":
                    return new SqlServerSource();
            }
            return null;
        }

        /// <summary>
        /// One wizard page is appended per source type to the caller's list, which must not be
        /// null.
        /// </summary>
        public static void AddSourcePages(List<WizardPageBase> pages)
        {
            pages.Add(new AccessSourcePage());
            pages.Add(new OracleSourcePage());
            pages.Add(new SqlServerSourcePage());
        }
    }
}
