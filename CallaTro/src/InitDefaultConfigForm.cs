/*
 * A dialog that hosts an InitConfigUltimate control, loads the configuration into it and saves it
 * when OK is clicked. The constructor builds the policy control and places it in the panel, and
 * the Load handler reads the configuration. In silent mode the form minimizes, saves straight away
 * and closes itself, so the step needs no user input.
 */
using System.Windows.Forms;

namespace CallaTro
{
    public partial class InitDefaultConfigForm : Form
    {
        /// <summary>
        /// Extra client height below the panel for the OK button row, and extra width beside the
        /// panel.
        /// </summary>
        private const int ADD_HEIGHT = 35;
        private const int ADD_WIDTH = 5;
        bool m_isSilentMode;

        //版本相依Class
        private InitConfigBase m_Policy = new InitConfigUltimate();

        public InitDefaultConfigForm(bool isSilentMode)
        {
            //
            // Windows Form 設計工具支援的必要項
            //
            this.m_isSilentMode = isSilentMode;
            this.CreateComponent();
            // CreateComponent has already built the policy's components, so ResizeForm reads the
            // control's final size.
            this.palInitConfig.Controls.Add(this.m_Policy);
            this.ResizeForm();
        }
        /// <summary>
        /// Sizes the form around the policy control. For example, a 428 x 365 control gives a client
        /// area of 433 x 400.
        /// </summary>
        private void ResizeForm()
        {
            this.palInitConfig.Height = this.m_Policy.Height;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.palInitConfig.Height + InitDefaultConfigForm.ADD_HEIGHT);//還有按鈕要多個35塑

            this.palInitConfig.Width = this.m_Policy.Width;
            this.ClientSize = new System.Drawing.Size(this.palInitConfig.Width + InitDefaultConfigForm.ADD_WIDTH, this.ClientSize.Height);
        }

        /// <summary>
        /// This constructor leaves m_isSilentMode false and does not call ResizeForm. The form
        /// therefore keeps the designer's 429 x 408 client size.
        /// </summary>
        public InitDefaultConfigForm()
        {
            this.CreateComponent();
            this.palInitConfig.Controls.Add(this.m_Policy);
        }
        private void CreateComponent()
        {
            this.InitializeComponent();
            this.m_Policy.CreateComponent();
        }

        private void InitDefaultConfigForm_Load(object sender, System.EventArgs e)
        {
            if (this.m_isSilentMode)
            {
                this.WindowState = FormWindowState.Minimized;
            }
            this.m_Policy.IsImportGoing8();
            this.m_Policy.LoadConfig();

            //自動化製作安裝檔
            if (this.m_isSilentMode)
            {
                this.m_Policy.SaveSetting();
                // Close is posted with BeginInvoke instead of being called directly. It runs after
                // the Load handler has returned and the form has finished opening.
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            this.m_Policy.SaveSetting();
            this.Close();
        }
    }
}
