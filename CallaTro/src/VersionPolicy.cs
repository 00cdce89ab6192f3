/*
 * Groups the six preference pages of one product build behind common accessors and a single save.
 * Subclasses assign every page in their constructor and pass each one the single ConfigHandler
 * this class creates, so all pages read and write the same configuration object. SaveSetting then
 * asks each page to save in a fixed order. It assumes every field has been assigned, since a null
 * page throws when reached.
 */
using CSharpShareCode;

namespace CallaTro
{
    public abstract class VersionPolicy
    {
        protected IMEOFQuickKeySettingBase m_imeOfQuickKeySetting;
        protected IMEOFInputSettingBase m_imeOfInputSetting;
        protected IMEOFWindowsSettingBase m_imeOfWindowsSetting;
        protected IMEOFOutputSettingBase m_imeOfOutputSetting;
        protected IMEOFTTSSettingBase m_imeOfTTSSetting;
        protected IMEOFExteriorSettingBase m_imeofExteriorSetting;

        /// <summary>
        /// There is one instance per policy, created before any subclass constructor runs, so the
        /// pages built there can receive it.
        /// </summary>
        protected ConfigHandler m_configHandler = new ConfigHandler();

        public IMEOFQuickKeySettingBase ImeOfQuickKeySetting{get{return this.m_imeOfQuickKeySetting;}}
        public IMEOFInputSettingBase ImeOfInputSetting { get { return this.m_imeOfInputSetting; } }
        public IMEOFWindowsSettingBase ImeOfWindowsSetting { get { return this.m_imeOfWindowsSetting; } }
        public IMEOFOutputSettingBase ImeOfOutputSetting { get { return this.m_imeOfOutputSetting; } }
        public IMEOFTTSSettingBase ImeOfTTSSetting { get { return this.m_imeOfTTSSetting; } }
        public IMEOFExteriorSettingBase ImeofExteriorSetting { get { return this.m_imeofExteriorSetting; } }

        /// <summary>
        /// The height each build wants for the output-settings page. The Pro and Ultimate policies
        /// return 400 and 450.
        /// </summary>
        public abstract int OutputSetPageHeight { get; }

        public void SaveSetting()
        {
            // Pages save in the order listed. If one throws, the pages after it are not saved.
            this.m_imeOfQuickKeySetting.SaveSetting();
            this.m_imeOfInputSetting.SaveSetting();
            this.m_imeOfWindowsSetting.SaveSetting();
            this.m_imeOfOutputSetting.SaveSetting();
            this.m_imeOfTTSSetting.SaveSetting();
            this.m_imeofExteriorSetting.SaveSetting();
        }
    }
    /// <summary>
    /// The Ultimate build uses an Ultimate-specific class for every page, unlike ProPolicy, which
    /// reuses the base input and window pages.
    /// </summary>
    public class UltimatePolicy : VersionPolicy
    {
        private int m_OutputSetPageHeight;
        public UltimatePolicy()
        {
            this.m_imeOfQuickKeySetting = new IMEOFQuickKeySettingUltimate(this.m_configHandler);//取得快捷鍵設定
            this.m_imeOfInputSetting = new IMEOFInputSettingUltimate(this.m_configHandler);//取得輸入法設定
            this.m_imeOfWindowsSetting = new IMEOFWindowsSettingUltimate(this.m_configHandler);//取得視窗設定
            this.m_imeOfOutputSetting = new IMEOFOutputSettingUltimate(this.m_configHandler);//取得輸出法設定
            this.m_imeOfTTSSetting = new IMEOFTTSSettingUltimate(this.m_configHandler);//取得語音設定
            this.m_imeofExteriorSetting = new IMEOFExteriorSettingUltimate(this.m_configHandler);//取得外觀設定

            this.m_OutputSetPageHeight = 450;
        }

        public override int OutputSetPageHeight
        {
            get { return this.m_OutputSetPageHeight; }
        }
    }
}
