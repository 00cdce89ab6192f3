/*
 * Shows a UserControl for input method settings and keeps it in step with a ConfigHandler. The
 * ConfigHandler constructor first builds the controls, then runs DisableFeature, then LoadSetting.
 * LoadSetting reads the radio button choices only from the zhuyin module's attributes and reads
 * the other options from handler properties. SaveSetting writes each radio button choice to every
 * module in m_inputMethodsList, copies the check boxes back into handler properties, and then
 * calls Save. Any exception in loading or saving is logged, and it stops the rest of that pass.
 */
using System;
using CSharpShareCode;
using System.Windows.Forms;

namespace CallaTro
{
    /// <summary>
    /// 輸入法用的設定介面
    /// </summary>
    public partial class IMEOFInputSettingBase : UserControl {
        #region Private Var.
        /// <summary>
        /// 模組名稱...注音模組在OVIM.exe.config裡的ModuleName...
        /// </summary>
        protected string m_ModuleNameZhuYinInput = "OVIMTobacco-bpmf_punctuation";
        protected string m_ModuleNameCangJeiInput = "OVIMTobacco-cj";
        protected string m_ModuleNameHsuInput = "OVIMTobacco-hsu";
        protected string m_ModuleNameEten26Input = "OVIMTobacco-eten26";
        protected string m_ModuleNameEtenInput = "OVIMTobacco-eten";
        protected string m_ModuleNameTongyongInput = "OVIMTobacco-tongyong_gcin";
        protected string m_ModuleNamePinyinInput = "OVIMTobacco-pinyin_gcin";
        /// <summary>
        /// Holds the seven module names that DisableFeature sets. SaveSetting writes the per-module
        /// attributes to each of them.
        /// </summary>
        protected string[] m_inputMethodsList;
        protected ConfigHandler m_configHandler;
        #endregion
        /// <summary>
        /// 使設定面板內的元件disable
        /// </summary>
        protected virtual void DisableFeature() {
            // The hidden radio button can still be checked: LoadSetting checks it when upKeyFunc
            // is 1, and SaveSetting then writes 1 back.
            m_rbBuShou.Visible = false;
            af_lblUpKeyShortCut.Visible = false;
            m_inputMethodsList = new string[]{ m_ModuleNameZhuYinInput,
                m_ModuleNameCangJeiInput,
                m_ModuleNameHsuInput,
                m_ModuleNameEten26Input,
                m_ModuleNameEtenInput,
                m_ModuleNameTongyongInput,
                m_ModuleNamePinyinInput};
        }

        /// <summary>
        /// 設定介面用的constructor
        /// </summary>
        public IMEOFInputSettingBase() {
            InitializeComponent();
           
        }
        /// <summary>
        /// 給輸入法的constructor
        /// </summary>
        public IMEOFInputSettingBase(ConfigHandler configHandler) {
            // InitializeComponent must run first, because DisableFeature and LoadSetting set
            // properties on the controls it creates. The handler is assigned before LoadSetting
            // because LoadSetting does nothing while m_configHandler is null.
            InitializeComponent();
            m_configHandler = configHandler;
            this.DisableFeature();
            this.LoadSetting();
        }
        /// <summary>
        /// 上鍵功能開關
        /// </summary>
        public virtual void Upkey_Function_Switch() {
        }
 
        /// <summary>
        /// 把Config.xml的設定值讀出來...
        /// </summary>
        public virtual void LoadSetting() {
            // With no handler or no config file, the controls keep their designer defaults: Shift,
            // near-sound table and top-5 switching.
            if (m_configHandler != null && m_configHandler.configFileExist) {
                try {
                    // Text that is not a number, or a negative value such as "-1", makes Convert
                    // throw. The catch then skips every setting after this point.
                    uint upKeyFunc = Convert.ToUInt32(m_configHandler.GetAttribute(m_ModuleNameZhuYinInput, "upKeyFunc", "0"));
                    uint spaceBehavior, frequentCharTopN;
                    // Any value other than 1 falls back to the near-sound table. For example, 7
                    // checks m_rbJinYin.
                    switch (upKeyFunc) {
                        case 0:
                            m_rbJinYin.Checked = true;
                            break;
                        case 1:
                            m_rbBuShou.Checked = true;
                            break;
                        default:
                            m_rbJinYin.Checked = true;
                            break;
                    }
                    spaceBehavior = Convert.ToUInt32(m_configHandler.GetAttribute(m_ModuleNameZhuYinInput, "spaceBehavior", "0"));
                    // The default is "5", so a config that lacks frequentCharTopN but has
                    // spaceBehavior 2 still selects the top-5 radio button.
                    frequentCharTopN = Convert.ToUInt32(m_configHandler.GetAttribute(m_ModuleNameZhuYinInput, "frequentCharTopN", "5"));
                    switch (spaceBehavior) {
                        case 0:
                            m_rbOpenCandi.Checked = true;
                            break;
                        case 1:
                            m_InputSpace.Checked = true;
                            break;
                        case 2:
                            // If frequentCharTopN is anything other than 5, no radio button in the
                            // group changes, and the one checked before stays checked.
                            if (frequentCharTopN == 5) m_rbSwitch5Word.Checked = true;
                            break;
                        default:
                            m_rbOpenCandi.Checked = true;
                            break;
                    }
                    this.cbHYToleranceSubstitute.Checked = m_configHandler.toleranceSubstituteKeystroke_PinYin;
                    this.cbTYToleranceSubstitute.Checked = m_configHandler.toleranceSubstituteKeystroke_TongYong;

                    // Choosing one radio button in the group unchecks the other, so the flag alone
                    // decides between Caps Lock and Shift.
                    if (m_configHandler.capslockSwitch) m_rdBnSwitchWithCapslock.Checked = true;
                    else m_rdBnSwitchWithShift.Checked = true;

                    this.cbChineseSearchTypingII.Checked = m_configHandler.enableChineseSearchTypingII;
                    //輸入錯誤，清除輸入
                    this.m_cbClearOnError.Checked = m_configHandler.clearSequenceOnError;
                    this.m_cbWarningBeep.Checked = m_configHandler.warningBeep;
                    this.m_cbAcronymMode.Checked = m_configHandler.enableAcronymMode;
                    this.m_cbSubSeqMode.Checked = m_configHandler.enableSubSeqMode;
                } catch (Exception e) {
                    FileLogController.WriteToErrLog("LoadDataFromConfigXML()", e);
                }
            }
        }
        /// <summary>
        /// 把使用者的設定值寫回config.xml
        /// </summary>
        public virtual void SaveSetting() {
            try {
                // Each module gets the same values. For example, choosing 部首筆劃表 writes upKeyFunc
                // "1" into all seven modules, while LoadSetting reads it back only from the zhuyin
                // module.
                for (int i = 0; i < m_inputMethodsList.Length; i++) {
                    if (m_rbOpenCandi.Checked)
                        m_configHandler.SetAttribute(m_inputMethodsList[i], "spaceBehavior", "0");
                    if (m_InputSpace.Checked)
                        m_configHandler.SetAttribute(m_inputMethodsList[i], "spaceBehavior", "1");
                    // The top-5 choice writes two attributes, frequentCharTopN "5" and
                    // spaceBehavior "2", which together match what LoadSetting needs before it
                    // checks this radio button.
                    if (m_rbSwitch5Word.Checked) {
                        m_configHandler.SetAttribute(m_inputMethodsList[i], "frequentCharTopN", "5");
                        m_configHandler.SetAttribute(m_inputMethodsList[i], "spaceBehavior", "2");
                    }
                    if (m_rbBuShou.Checked)
                        m_configHandler.SetAttribute(m_inputMethodsList[i], "upKeyFunc", "1");
                    if (m_rbJinYin.Checked)
                        m_configHandler.SetAttribute(m_inputMethodsList[i], "upKeyFunc", "0");
                }
                // The module names are used only in the loop above; these options are written as
                // handler properties once.
                m_configHandler.toleranceSubstituteKeystroke_PinYin = cbHYToleranceSubstitute.Checked;
                m_configHandler.toleranceSubstituteKeystroke_TongYong = cbTYToleranceSubstitute.Checked;
                m_configHandler.capslockSwitch = this.m_rdBnSwitchWithCapslock.Checked;
                m_configHandler.clearSequenceOnError = this.m_cbClearOnError.Checked;
                m_configHandler.warningBeep = this.m_cbWarningBeep.Checked;
                m_configHandler.enableChineseSearchTypingII = this.cbChineseSearchTypingII.Checked = false;
                m_configHandler.enableAcronymMode = m_cbAcronymMode.Checked;
                m_configHandler.enableSubSeqMode = m_cbSubSeqMode.Checked;
                // Called after every property is assigned, so an exception on any earlier line
                // means Save is never reached.
                m_configHandler.Save();
            } catch (Exception e) {
                FileLogController.WriteToErrLog("SaveDataFromConfigXML()", e);
            }
        }
    }
}
