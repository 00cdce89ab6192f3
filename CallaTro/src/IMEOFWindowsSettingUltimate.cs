/*
 * A settings page that shows and enables the custom font size, candidate display mode and
 * candidate window color groups. On save, it runs the base class save first, then copies these
 * controls into the shared config handler and writes the config out. Any exception from these
 * steps is logged rather than rethrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CallaTro
{
    public class IMEOFWindowsSettingUltimate : IMEOFWindowsSettingBase
    {
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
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

        #region 元件設計工具產生的程式碼
        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        public IMEOFWindowsSettingUltimate(ConfigHandler configHandler) :  base(configHandler) 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike what the name suggests, this override makes all three groups visible and enabled.
        /// </summary>
        protected override void DisableFeature()
        {
            gbCustFontSize.Visible = true;
            gbCustFontSize.Enabled = true;
            gbCandiDisplayMode.Visible = true;
            gbCandiDisplayMode.Enabled = true;
            gbCandiWindowColor.Visible = true;
            gbCandiWindowColor.Enabled = true;
        }

        public override void SaveSetting()
        {
            try
            {
                // The base save runs first, and the single Save call below then persists its
                // values along with these.
                base.SaveSetting();
                // Convert.ToUInt32 rounds the decimal control value, so 12.5 gives 12 because of
                // banker's rounding. A negative value throws, and the catch below handles it.
                m_configHandler.customCompDisplayFontSize = Convert.ToUInt32(nudCompCustomFontSize.Value);
                m_configHandler.customCandiDisplayFontSize = Convert.ToUInt32(nudCandiCustomFontSize.Value);
                m_configHandler.candidateUseVerticalMode = rbCadiV.Checked;
                // Any state other than blue being checked is stored as "White".
                if (rbCandidateColorBlue.Checked) { 
                    m_configHandler.candidateColor = "Blue";  
                }else {
                    m_configHandler.candidateColor = "White";
                }

                m_configHandler.Save();
            }
            catch (Exception ex)
            {
                // Because the error is only logged, a throw before Save leaves the config unsaved
                // without telling the caller.
                CSharpShareCode.FileLogController.WriteToErrLog("SaveDataFromConfigXML()", ex);
            }
        }
    }
}
