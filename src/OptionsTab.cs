using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// The Options tab of a product: binds its check boxes to the project's options.
	/// </summary>
	public class OptionsTab : UserControl
	{
		public virtual void Bind(ISettings project)
		{
		}
	}
}
