/*
 * Startup configuration form variant that turns on the simple input radio button and links it to
 * the input method identifier "OVIMTobacco-simplex".
 */
using System.Drawing;
using System.Windows.Forms;


namespace CallaTro
{
    public class InitConfigUltimate : InitConfigBase
    {
        #region WinFormsComponents
        System.ComponentModel.Container components;
        #endregion
        public InitConfigUltimate()
        {
            InitializeComponent();
            // Enabled after InitializeComponent so the designer setup does not override it.
            rbInputSimple.Enabled = true;
        }

        override public void CreateComponent()
        {
            base.CreateComponent();
            // The base mappings are built first; the returned mapping replaces the field, so the
            // new entry is kept.
            m_DefaultIMStringToRButton =
                PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-simplex", rbInputSimple);
        }

        #region WinFormComponents
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
