/*
 * Sets up the input-method settings page for the build that adds the "OVIMTobacco-simplex" module.
 * DisableFeature shows the radical radio button, hides the up-key shortcut label and replaces
 * m_inputMethodsList with eight module names, the simplex one last. Upkey_Function_Switch moves
 * the selection between the two radio buttons.
 */
using CSharpShareCode;

namespace CallaTro
{
    public partial class IMEOFInputSettingUltimate : IMEOFInputSettingBase
    {
        /// <summary>
        /// This module name is the last entry of m_inputMethodsList. The quick-key pages use the
        /// same literal string as a key in their skip mapping.
        /// </summary>
        protected string m_ModuleNameSimplexInput = "OVIMTobacco-simplex";

        public IMEOFInputSettingUltimate(ConfigHandler configHandler)
            : base(configHandler)
        {
            InitializeComponent();
        }

        //停用 注音拼音 & 獲得模組名稱
        protected override void DisableFeature()
        {
            base.m_rbBuShou.Visible = true;
            this.af_lblUpKeyShortCut.Visible = false;

            this.m_inputMethodsList = new string[] {
                m_ModuleNameZhuYinInput,
                m_ModuleNameCangJeiInput,
				m_ModuleNameHsuInput,
                m_ModuleNameEten26Input,
                m_ModuleNameEtenInput,
                m_ModuleNameTongyongInput,
                m_ModuleNamePinyinInput,
				m_ModuleNameSimplexInput,
            };
        }

        // 上鍵開關
        public override void Upkey_Function_Switch()
        {
            // If neither button is checked, the else branch runs and selects m_rbJinYin. Both
            // buttons are set explicitly, so after this method exactly one of the pair is checked.
            if (m_rbJinYin.Checked)
            {
                m_rbJinYin.Checked = false;
                m_rbBuShou.Checked = true;
            }
            else
            {
                m_rbJinYin.Checked = true;
                m_rbBuShou.Checked = false;
            }
        }
    }
}
