/*
 * Adjusts the quick-key settings page for the Pro build. Each override runs the base mapping first
 * and then edits what the base built. The simplex module's checkbox is registered in the
 * radical-based skip map and then disabled. The output-filter checkboxes are only disabled and are
 * not added to the output-filter skip map here.
 */
using CSharpShareCode;
using Go9Resources;

namespace CallaTro
{    
    public partial class IMEOFQuickKeySettingPro : IMEOFQuickKeySettingBase
    {
        public IMEOFQuickKeySettingPro(ConfigHandler configHandler)
            : base(configHandler)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base call must come first. AddQuickKeySkipMapping creates the dictionary only while
        /// it is still null and otherwise adds to whatever the base built. A key that is already
        /// present makes Dictionary.Add throw.
        /// </summary>
        public override void CreateIMSkipMapping()
        {
            //先繼承父系拉
            base.CreateIMSkipMapping();

            //不適用項目
            this.m_QKSkipRadicalBasedIMStringToRButton = PreferenceShareLibrary<System.Windows.Forms.CheckBox>.AddQuickKeySkipMapping
                                                                (this.m_QKSkipRadicalBasedIMStringToRButton, "OVIMTobacco-simplex", this.cbInputSimple);
            // The checkbox is disabled after it is registered. It therefore keeps its entry under
            // "OVIMTobacco-simplex", and its Checked state still decides whether that name is
            // written to the skip list.
            this.SetCheckBoxDisable(ref this.cbInputSimple);
        }

        /// <summary>
        /// This override only disables controls. Unless the base mapping already holds these
        /// checkboxes, their state never reaches the output-filter skip string.
        /// </summary>
        protected override void CreateOutputFilterSkipMapping()
        {
            //先繼承父系拉
            base.CreateOutputFilterSkipMapping();

            //不適用項目
            this.SetCheckBoxDisable(ref this.cbOfBpmf);
            this.SetCheckBoxDisable(ref this.cbOfTongYong);
            this.SetCheckBoxDisable(ref this.cbOfHanYu);
            this.SetCheckBoxDisable(ref this.cbOfBraille);
            this.SetCheckBoxDisable(ref this.cbOfTCBpmf);
            this.SetCheckBoxDisable(ref this.cbOfTCHanYu);
            this.SetCheckBoxDisable(ref this.cbOfTC2SCBpmf);
            this.SetCheckBoxDisable(ref this.cbOfTCTongYong);
            this.SetCheckBoxDisable(ref this.cbOfTC2SCTongYong);
            this.SetCheckBoxDisable(ref this.cbOfTC2SCHanYuCode);
            this.SetCheckBoxDisable(ref this.cbOfTC2SCHanYuCode);
        }
    }
}
