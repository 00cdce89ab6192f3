/*
 * Speech settings tab for this edition, built on IMEOFTTSSettingBase with a shared ConfigHandler.
 * DisableFeature hides the toolbar speech checkbox and the TTS group box. Loading reads voice
 * type, volume and frequency from the AppearanceSetting module. Saving writes fixed voice and
 * volume values over the user's, forces toolbar speech off, and then writes the file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CallaTro;
using Go9Resources;
using CSharpShareCode;

namespace CallaTro
{
    public class IMEOFTTSSettingPro : IMEOFTTSSettingBase
    {
        
        private System.ComponentModel.IContainer components;

        public IMEOFTTSSettingPro(ConfigHandler configHandler):base(configHandler)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the base behaviour and does not call it; the checkbox is cleared as well as
        /// hidden, so a later save sees it unchecked.
        /// </summary>
        protected override void DisableFeature()
        {
            au_ckbToolBoxSpeak.Checked = false;
            au_ckbToolBoxSpeak.Visible = false;

            gbTTSSetting.Visible = false;
        }


        /// <summary>
        /// 預載外觀設定
        /// </summary>
        protected override void ApplyAppearanceSetting()
        {
            // IME ebtity TTS specfic setting
            m_setTTSVoiceType = Convert.ToUInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "ttsVoiceType", "0"));
            // TrackBar.Value throws ArgumentOutOfRangeException when the parsed number is outside
            // the bar's Minimum and Maximum, and Convert.ToInt32 throws on non-numeric text.
            au_tkbVolume.Value = Convert.ToInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "ttsVolume", CONST_TTS_VOLUME_DEFAULTVALUE));
            au_tkbFreq.Value = Convert.ToInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "ttsFreq", CONST_TTS_FREQ_DEFAULTVALUE));

            // The female voice option is always selected, whatever ttsVoiceType holds.
            au_radFemaleVoice.Checked = true;
        }

        /// <summary>
        /// Runs the base save first and then writes over some of its values. Toolbar speech is
        /// forced off, frequency comes from the slider, and voice type and volume are set to fixed
        /// values. Save then writes everything to disk. Any exception is logged and not rethrown;
        /// because Save is the last step, a failure earlier leaves the file unwritten.
        /// </summary>
        public override void SaveSetting()
        {
            try
            {
                base.SaveSetting();

                //當元件EngTTS發音未啟用時，強制把此選項設定為關。
                m_configHandler.enableToolbarTTS = false;

                m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsFreq", au_tkbFreq.Value.ToString());

                // IME entity TTS specfic setting
                m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsVoiceType", "0");//勿須儲存，因預設為女聲線1at1.0.6.43。
                m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "ttsVolume", CONST_TTS_VOLUME_DEFAULTVALUE);//勿須儲存，因預設為最大值。

                m_configHandler.Save();
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("SaveDataFromConfigXML()", ex);
            }
        }

        /// <summary>
        /// 清除使用中的所有資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 組件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }
}
