/*
 * A wizard dialog that either adds a new source or edits a clone of an existing one. Its page list
 * runs: the add-source chooser, the product's source-type pages, then connection check,
 * dependencies and naming. OnPageNext and OnPageBack override plain stepping to jump straight to
 * the page for mSource's type. They also reuse the naming page once for the main source and once
 * for each dependency the user includes. mDependentIndex tracks that position: -1 on the
 * dependencies page, 0 while naming the main source, and n while showing the nth included
 * dependency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public class SourceWizard : WizardDialog
    {
        public Source Source
        {
            get { return mSource; }
            set { mSource = value; }
        }

        public List<Source> Dependencies
        {
            get { return mIncluded; }
        }

        /// <summary>
        /// Edit mode works on the object returned by source.Clone() and opens on the page for its
        /// source type; mEditSource marks that page as the first one.
        /// </summary>
        public SourceWizard(ISettings settings, Source source) : this()
        {
            mSettings = settings;
            mSource = source.Clone();
            mEditSource = true;
            GoToSourcePage();

            this.Text = String.Format("Modify {0} {1} Source", source.Name, ProductConfiguration.SourceTypeLabel);
        }

        /// <summary>
        /// Add mode. mSource is non-null here only when the parameterless constructor already
        /// picked the single source type, and that earlier Bind ran while mSettings was still
        /// unset, so it is repeated with the settings.
        /// </summary>
        public SourceWizard(ISettings settings, List<Source> sources) : this()
        {
            mSettings = settings;
            mAddSourcePage.Bind(sources);
            if (mSource != null)
                mVerifyConnectionPage.Bind(mSettings, mSource);
        }

        public SourceWizard()
        {
            InitializeComponent();

            mAddSourcePage = new AddSourcePage();
            mVerifyConnectionPage = new VerifyConnectionPage();
            mSourceNamePage = new SourceNamePage();
            mDependenciesPage = new DependenciesPage();

            Pages = new List<WizardPageBase>();

            Pages.Add(mAddSourcePage);
            ProductConfiguration.AddSourcePages(Pages);
            // This counts the product-supplied pages, that is, everything added after the chooser.
            int sourcePageCount = Pages.Count - 1;
            Pages.Add(mVerifyConnectionPage);
            Pages.Add(mDependenciesPage);
            Pages.Add(mSourceNamePage);

            CurrentPageIndex = 0;

            // With a single source type there is nothing to choose, so the wizard starts on that
            // type's page with a freshly created source.
            if (sourcePageCount == 1)
            {
                CurrentPageIndex = 1;
                mSource = ProductConfiguration.CreateSource(mAddSourcePage.ItemType);
                SourcePage page = Pages[CurrentPageIndex] as SourcePage;
                page.Bind(mSource);
                mVerifyConnectionPage.Bind(mSettings, mSource);
            }

            this.Text = String.Format("Add New {0} Source", ProductConfiguration.SourceTypeLabel);
        }

        public override void OnPageBack()
        {
            // Back from the connection check returns to mSource's own type page rather than the
            // previous list entry, which may belong to another type.
            if (Pages[CurrentPageIndex] == mVerifyConnectionPage)
            {
                GoToSourcePage();
                return;
            }

            // This steps back through the included dependencies; for example, going from index 3
            // to 2 rebinds the page to mIncluded[1].
            if (Pages[CurrentPageIndex] == mSourceNamePage && mDependentIndex > 1)
            {
                mDependentIndex--;
                mSourceNamePage.Bind(mIncluded[mDependentIndex - 1]);
                LastPage = false;
                return;
            }

            // Back from the first dependency shows the main source's name again and resets the
            // index to 0.
            if (Pages[CurrentPageIndex] == mSourceNamePage && mDependentIndex == 1)
            {
                mSourceNamePage.Bind(mSource);             
                mDependentIndex--;
                LastPage = false;  
                return;
            }

            // Back from the main source's name recomputes which dependencies have no configured
            // source with the same Location. The dependencies page is shown only if some are
            // missing; otherwise the recursive call, now sitting on the dependencies page, steps
            // back past it.
            if (Pages[CurrentPageIndex] == mSourceNamePage)
            {
                List<Source> dependencies = mSource.GetDependencies();
                List<Source> excluded = new List<Source>();
                Dictionary<string, Source> existingSources = 
                    Source.ListToDictionary(mSettings.Sources);

                foreach (Source source in dependencies)
                {
                    if (!existingSources.ContainsKey(source.Location))
                        excluded.Add(source);
                }

                CurrentPageIndex -= 1;

                if (excluded.Count > 0)
                {
                    mDependentIndex = -1;
                    mDependenciesPage.Bind(excluded);                  
                }
                else
                {
                    OnPageBack();
                }

                return;
            }

            // Pages after the connection check step back normally, and landing on the naming page
            // rebinds it to the main source.
            if (CurrentPageIndex > Pages.IndexOf(mVerifyConnectionPage))
            {
                mDependentIndex = -1;
                base.OnPageBack();

                if (CurrentPageIndex == Pages.IndexOf(mSourceNamePage))
                    mSourceNamePage.Bind(mSource);
                return;
            }

            // The only pages left here are the chooser and the source-type pages, and both return
            // to the chooser.
            CurrentPageIndex = 0;
        }

        private void GoToSourcePage()
        {
            CurrentPageIndex = IndexOfSourcePage(mSource.SourceType);
            SourcePage page = Pages[CurrentPageIndex] as SourcePage;
            page.Bind(mSource);
            mVerifyConnectionPage.Bind(mSettings, mSource);
            FirstPage = mEditSource;
        }

        /// <summary>
        /// The match is by class name, so type "Oracle" needs a page whose class is
        /// OracleSourcePage; if none exists, InvalidOperationException is thrown.
        /// </summary>
        private int IndexOfSourcePage(string sourceType)
        {
            for (int i = 0; i < Pages.Count; i++)
            {
                WizardPageBase page = Pages[i];
                if (page.GetType().Name == sourceType + "SourcePage")
                    return i;
            }

            throw new InvalidOperationException("Source page not found.");
        }

        public override void OnPageNext()
        {
            // Leaving the chooser always creates a new source of the chosen type, replacing any
            // earlier one.
            if (Pages[CurrentPageIndex] == mAddSourcePage)
            {
                mSource = ProductConfiguration.CreateSource(mAddSourcePage.ItemType);
                GoToSourcePage();
                return;
            }

            // From a source-type page, Next skips the other types' pages and goes to the
            // connection check, creating and binding a source if none exists yet.
            if (CurrentPageIndex < Pages.IndexOf(mVerifyConnectionPage))
            {
                CurrentPageIndex = Pages.IndexOf(mVerifyConnectionPage);
                if (mSource == null)
                {
                    mSource = ProductConfiguration.CreateSource(mAddSourcePage.ItemType);
                    mVerifyConnectionPage.Bind(mSettings, mSource);
                }

                return;
            }

            if (Pages[CurrentPageIndex] == mDependenciesPage)
            {
                // The naming page first shows the main source (the index goes from -1 to 0), and
                // it is the last page only when no dependency was included.
                mIncluded = mDependenciesPage.IncludedSources;

                base.OnPageNext();

                mSourceNamePage.Bind(mSource);
                mDependentIndex++;

                LastPage = (mIncluded.Count == 0);

                return;
            }

            // Each Next on the naming page shows the next included dependency. With two included,
            // index 0 shows mIncluded[0] and becomes 1; the next step shows mIncluded[1] and
            // becomes 2, which marks the last page.
            if (Pages[CurrentPageIndex] == mSourceNamePage &&
                mDependentIndex < mIncluded.Count)
            {
                mSourceNamePage.Bind(mIncluded[mDependentIndex++]);
                CurrentPageIndex = CurrentPageIndex;
                LastPage = (mIncluded.Count == mDependentIndex);
                return;
            }

            base.OnPageNext();

            if (Pages[CurrentPageIndex] == mSourceNamePage)
            {
                // The default name comes from the location's file name: "sales-data.xml" becomes
                // "Sales data", with the first letter upper-cased, the rest lower-cased and
                // hyphens turned into spaces. A one-character name is kept as it is.
                if (mSource.Name == null || mSource.Name.Length == 0)
                {
                    string name = System.IO.Path.GetFileNameWithoutExtension(mSource.Location);

                    if (name.Length > 1)
                        name = name.Substring(0, 1).ToUpper() +
                            name.Substring(1).ToLower().Replace('-', ' ');

                    mSource.Name = name;
                }

                mSourceNamePage.Bind(mSource);
                return;
            }

            if (Pages[CurrentPageIndex] == mDependenciesPage)
            {
                // Only dependencies whose Location is not already a key among the configured
                // sources are offered. When there are none, the inclusion list is emptied and the
                // wizard advances again instead of showing the page.
                mDependentIndex = -1;
                List<Source> dependencies = mSource.GetDependencies();
                List<Source> excluded = new List<Source>();
                Dictionary<string, Source> existingSources =
                    Source.ListToDictionary(mSettings.Sources);

                foreach (Source source in dependencies)
                {
                    if (!existingSources.ContainsKey(source.Location))
                        excluded.Add(source);
                }

                if (excluded.Count > 0)
                {
                    mDependenciesPage.Bind(excluded);
                }
                else
                {
                    mIncluded = new List<Source>();
                    mDependentIndex++;
                    CurrentPageIndex++;
                    OnPageNext();
                }

                return;
            }
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 354);
            this.Name = "AddDatabaseWizard";
            this.Text = "AddDatabaseWizard";
            this.ResumeLayout(false);
        }

        private IContainer components;

        #endregion

        #region Variables

        private AddSourcePage mAddSourcePage;
        private VerifyConnectionPage mVerifyConnectionPage;
        private SourceNamePage mSourceNamePage;
        private DependenciesPage mDependenciesPage;
        private Source mSource;
        /// <summary>
        /// These are the dependencies the user chose to add, exposed to callers through
        /// Dependencies.
        /// </summary>
        private List<Source> mIncluded;
        private bool mEditSource;
        private ISettings mSettings;
        private int mDependentIndex;

        #endregion
    }
}
