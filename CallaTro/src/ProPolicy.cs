/*
 * Builds the settings pages for the Pro build. It mixes Pro-specific pages with the base input and
 * window pages, and all of them share the ConfigHandler that VersionPolicy creates. It reports an
 * output-settings page height of 400.
 */
namespace CallaTro
{
    public class ProPolicy : VersionPolicy
    {
        private int m_OutputSetPageHeight;

        /// <summary>
        /// m_configHandler is already set here, because the base class field initializer runs
        /// before this constructor body.
        /// </summary>
        public ProPolicy()
        {
            //QuickKeyUC,InputMethodsUC,WindowUC,OutputSetUC,TTSUC,ExteriorUC
            this.m_imeOfQuickKeySetting = new IMEOFQuickKeySettingPro(this.m_configHandler);//取得快捷鍵設定
            this.m_imeOfInputSetting = new IMEOFInputSettingBase(this.m_configHandler);//取得輸入法設定
            //不管什麼版本的Window都一樣
            this.m_imeOfWindowsSetting = new IMEOFWindowsSettingBase(this.m_configHandler);//取得視窗設定
            this.m_imeOfOutputSetting = new IMEOFOutputSettingPro(this.m_configHandler);//取得輸出法設定
            this.m_imeOfTTSSetting = new IMEOFTTSSettingPro(this.m_configHandler);//取得語音設定
            this.m_imeofExteriorSetting = new IMEOFExteriorSettingPro(this.m_configHandler);//取得外觀設定

            this.m_OutputSetPageHeight = 400;
        }

        public override int OutputSetPageHeight
        {
            get { return this.m_OutputSetPageHeight; }
        }
    }
}
