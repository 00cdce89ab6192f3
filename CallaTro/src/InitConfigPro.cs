using System.Windows.Forms;
using System.ComponentModel;

namespace CallaTro
{
    /// <summary>
    /// CallaTro.exe Pro 版本時，使用的設定檔建構器
    /// </summary>
    public class InitConfigPro : InitConfigBase
    {
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components is created in InitializeComponent; it is disposed here only on an
            // explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        /// <summary>
        /// Class Construct
        /// </summary>
        public InitConfigPro()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //讓簡體輸出未開發完畢前，只能使用繁體
            rbInputSimple.Enabled = false;
        }


        #region Override Function
        /// <summary>
        /// Create function
        /// </summary>
        public override void CreateComponent()
        {
            // The base call must come first so the mapping table exists; the returned table
            // replaces the field, adding the mapping that only this build uses.
            base.CreateComponent();
            //新增只有此EXE在使用的內碼原始名稱與介面項目之對照关係
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-simplex", rbInputBPMF);
        }
        #endregion
    }

}
