/*
 * Shows the text-to-speech settings controls, loads volume, frequency and voice type from the
 * appearance-setting config module into them, and writes them back. ApplyAppearanceSetting reads
 * each attribute through the config handler, falling back to a default constant, and mirrors the
 * track bar values into their labels. SaveSetting runs the base save first, then stores the
 * toolbar speech flag, volume, frequency and voice type, and commits everything with one Save
 * call. Any exception during saving is logged and not rethrown.
 */
using System;
using System.Windows.Forms;
namespace CallaTro
{
    public class IMEOFTTSSettingUltimate : IMEOFTTSSettingBase
    {
        #region WinFormComponents
        System.ComponentModel.Container components;
        #endregion		

        public IMEOFTTSSettingUltimate(ConfigHandler configHandler)
            : base(configHandler)
        {
            //
            // Windows 窗體設計工具支援所需的
            //
            InitializeComponent();
        }
        #region WinFromComponent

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

        /// <summary>
        /// 停用某些功能
        /// </summary>
        protected override void DisableFeature()
        {
            // Whatever the name says, this only makes the frequency, rest, volume, reset, test and
            // toolbar-speech controls visible.
            this.au_lblFreq.Visible = true;
            this.au_lblFreq1.Visible = true;
            this.au_lblFreq2.Visible = true;
            this.au_lblFreq3.Visible = true;
            this.au_tkbFreq.Visible = true;

            this.au_lblRest.Visible = true;
            this.au_lblRest1.Visible = true;
            this.au_lblRest2.Visible = true;
            this.au_lblVolume3.Visible = true;
            this.au_tkbVolume.Visible = true;

            this.au_btnReset.Visible = true;
            this.au_btnTest.Visible = true;
            /*#477 BUG: 語音設定：工具列聲音發音條件 */
            this.au_ckbToolBoxSpeak.Visible = true;
        }
        protected override void ApplyAppearanceSetting()
        {
            // Stored values must convert to numbers, and the volume and frequency must fall within
            // each track bar's range, or these assignments throw.
            m_setTTSVoiceType = System.Convert.ToUInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "ttsVoiceType", CONST_TTS_VOICETYPE_DEFAULTVALUE));
            au_tkbVolume.Value = System.Convert.ToInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "ttsVolume", CONST_TTS_VOLUME_DEFAULTVALUE));
            au_tkbFreq.Value = System.Convert.ToInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "ttsFreq", CONST_TTS_FREQ_DEFAULTVALUE));
            // Labels are filled after both track bars are set, so they show the loaded values
            // rather than designer defaults.
            au_lblVolume3.Text = au_tkbVolume.Value.ToString();
            au_lblFreq3.Text = au_tkbFreq.Value.ToString();

            // Stored type 0 selects female and 1 selects male; any other number, such as 5, falls
            // back to female.
            switch (m_setTTSVoiceType)
            {
                case 0:
                    au_radFemaleVoice.Checked = true;
                    break;
                case 1:
                    au_radMaleVoice.Checked = true;
                    break;
                default:
                    au_radFemaleVoice.Checked = true;
                    break;

            }

        }



        #region 實做商業邏輯
        public override void SaveSetting()
        {

            try
            {
                // The base save runs first, so its attributes are also committed by the single
                // Save call below.
                base.SaveSetting();
                m_configHandler.enableToolbarTTS = au_ckbToolBoxSpeak.Checked;

                m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsVolume", au_tkbVolume.Value.ToString());
                m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsFreq", au_tkbFreq.Value.ToString());


                // Each radio button is checked separately; when neither is checked, the stored
                // voice type is left as it was.
                if (au_radFemaleVoice.Checked)
                {
                    m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsVoiceType", "0");
                }

                if (au_radMaleVoice.Checked)
                {
                    m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsVoiceType", "1");
                }
                // Attributes set above stay uncommitted until this call.
                m_configHandler.Save();


            }
            catch (Exception e)
            {
                // Failures in any step, including Save, are logged under this label and swallowed,
                // so the caller gets no signal that saving failed.
                CSharpShareCode.FileLogController.WriteToErrLog("SaveDataFromConfigXML()", e);
            }
        }
        #endregion
	}
}
