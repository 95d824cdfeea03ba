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
		private ISettings mSettings;

		public OutputWizard(ISettings settings)
		{
			mSettings = settings;
			mAddOutputPage = new AddOutputPage();
			Pages = new List<WizardPageBase>();
			Pages.Add(mAddOutputPage);
			CurrentPageIndex = 0;
			Text = "Add New Output";
		}

		/// <summary>
		/// Binds the outputs once the page's list can tell its selection, so that the name it
		/// proposes is checked against them.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			mAddOutputPage.Bind(mSettings.Outputs);
		}

		/// <summary>
		/// A new output of the chosen type and name, whose file is named after the project.
		/// </summary>
		public Output Output
		{
			get
			{
				Output output = Output.Create(mAddOutputPage.ItemType, mAddOutputPage.ItemName);
				output.FileName = mSettings.Name;
				return output;
			}
		}
	}
}
