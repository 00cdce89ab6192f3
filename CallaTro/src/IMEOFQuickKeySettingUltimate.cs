/*
 * Extends the quick-key settings page for the Ultimate build by registering more checkboxes in the
 * two skip dictionaries inherited from the base page. Each entry pairs a module name with the
 * checkbox that controls it. A later save writes the names of unchecked boxes into the
 * configuration, and a load clears those boxes again. Each override runs the base mapping first
 * and adds on top of it, so a name the base already holds would make the add throw.
 */
using CSharpShareCode;
using Go9Resources;

namespace CallaTro
{
    public partial class IMEOFQuickKeySettingUltimate : IMEOFQuickKeySettingBase
    {
        public IMEOFQuickKeySettingUltimate(ConfigHandler configHandler)
            : base(configHandler)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the Pro page, this page leaves the simplex checkbox enabled, so the user can
        /// choose whether the quick key skips that module.
        /// </summary>
        public override void CreateIMSkipMapping()
        {
            //先繼承父系拉
            base.CreateIMSkipMapping();

            //倉頡簡易
            this.m_QKSkipRadicalBasedIMStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipRadicalBasedIMStringToRButton, "OVIMTobacco-simplex", this.cbInputSimple);
        }

        /// <summary>
        /// The keys are the literal module names stored in the configuration. If one of these
        /// strings changes, previously saved skip lists no longer match its checkbox, and on load
        /// that checkbox stays as it was instead of being cleared.
        /// </summary>
        protected override void CreateOutputFilterSkipMapping()
        {
            //先繼承父系拉
            base.CreateOutputFilterSkipMapping();

            //注音
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFBpmfCode", this.cbOfBpmf);
            //通用
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTongYongCode", this.cbOfTongYong);
            //漢語
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFHanYuCode", this.cbOfHanYu);
            //凸點
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFBrailleCode", this.cbOfBraille);
            //繁體半全
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTCBpmfCode", this.cbOfTCBpmf);
            // For example, if only cbOfBraille and cbOfTCTongYong are unchecked,
            // SetQuickKeyIMSetting writes "OVOFBrailleCode" and "OVOFTCTongYongCode". They are
            // joined by a comma in dictionary enumeration order.
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTCTongYongCode", this.cbOfTCTongYong);
            //繁轉漢
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTCHanYuCode", this.cbOfTCHanYu);
            //繁體轉簡體半全
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTC2SCBpmfCode", this.cbOfTC2SCBpmf);
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTC2SCTongYongCode", this.cbOfTC2SCTongYong);
            //繁體轉簡體漢語
            this.m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                            (this.m_QKSkipOutputFilterStringToRButton, "OVOFTC2SCHanYuCode", this.cbOfTC2SCHanYuCode);
        }
    }
}
