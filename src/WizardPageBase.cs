using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// A page of a wizard: its heading and summary show in the wizard's header, and the wizard
	/// moves on only when the page is valid.
	/// </summary>
	public class WizardPageBase : UserControl
	{
		private string mHeading;
		private string mSummary;

		public string Heading
		{
			get { return mHeading; }
			set { mHeading = value; }
		}

		public string Summary
		{
			get { return mSummary; }
			set { mSummary = value; }
		}

		/// <summary>
		/// True when the page's fields let the wizard go on; unless suppressed, a message says what
		/// is wrong.
		/// </summary>
		public virtual bool IsValid(bool suppressMessages)
		{
			return true;
		}

		/// <summary>
		/// Asks the hosting wizard to refresh its buttons.
		/// </summary>
		public void UpdateUI()
		{
			WizardDialog wizard = FindForm() as WizardDialog;
			if (wizard != null)
			{
				wizard.UpdateUI();
			}
		}
	}
}
