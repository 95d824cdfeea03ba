using System.Collections.Generic;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Adds an output to the project: its type and a name that no other output uses.
	/// </summary>
	public class OutputWizard : WizardDialog
	{
		private AddOutputPage mAddOutputPage;

		public OutputWizard(ISettings settings)
		{
			mAddOutputPage = new AddOutputPage();
			mAddOutputPage.Bind(settings.Outputs);
			Pages = new List<WizardPageBase>();
			Pages.Add(mAddOutputPage);
			CurrentPageIndex = 0;
			Text = "Add New Output";
		}

		/// <summary>
		/// A new output of the chosen type and name.
		/// </summary>
		public Output Output
		{
			get { return Output.Create(mAddOutputPage.ItemType, mAddOutputPage.ItemName); }
		}
	}
}
