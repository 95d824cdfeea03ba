/*
 * Base wizard page for editing a data source. Bind is an empty hook that derived pages such as
 * AccessSourcePage override to bind their own controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter {
    public class SourcePage : WizardPageBase 
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Bind a Source to this page, overridden in derived classes to bind dependent properties.
        /// </summary>
        /// <param name="source"></param>
        public virtual void Bind(Jaltetor.TechWriter.Common.Source source)
        {

        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the component container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
        #endregion
    }
}
