/*
 * Appearance tab for this edition of the settings program, built on IMEOFExteriorSettingBase and
 * sharing its ConfigHandler. The constructor sets two hooks before the base UI is built: one
 * decides which status-bar items the user may toggle, and one forces some items to show as
 * checked. The skin name is read before the base applies the appearance, and DisableFeature moves
 * the remaining controls up to fill the space left by the hidden skin label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CSharpShareCode;
using Go9Resources;
using StatusItem = Go9Resources.IconProvider.StatusItem;

namespace CallaTro
{
    public class IMEOFExteriorSettingPro : IMEOFExteriorSettingBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清除任何使用中的資源。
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

        /// <summary>
        /// The two hooks are assigned before CreateBaseUI, so they are already set when it runs.
        /// </summary>
        public IMEOFExteriorSettingPro(ConfigHandler configHandler):base(configHandler)
        {

            InitializeComponent();
            StatusItemCheckEvent = new StatusBarItemCheckEvent(ap_clbStatusItem_ItemCheck);
            ApplyItemSettingsEvent = new ApplySettingsEvent(ApplyItemSettings);
            CreateBaseUI();
        }

        protected override void ApplyAppearanceSetting()
        {

            // Assigned before base.ApplyAppearanceSetting, so the base call sees the skin read
            // here, with "GoingBlackStyle" passed as the fallback.
            m_setIMESkinStyle = m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "skinName", "GoingBlackStyle");

            base.ApplyAppearanceSetting();
        }

        protected override void DisableFeature()
        {
            base.DisableFeature();
            //#internet mode: fill space.
            txtReadme.Location = new Point(txtReadme.Location.X, txtReadme.Location.Y - 30);
            // Each control moves up by the same 30 pixels so they keep their spacing relative to
            // each other.
            txtReadme2.Location = new Point(txtReadme2.Location.X, txtReadme2.Location.Y - 30);
            txtReadme3.Location = new Point(txtReadme3.Location.X, txtReadme3.Location.Y - 30);
            btnOpenSkinFolder.Location = new Point(btnOpenSkinFolder.Location.X, btnOpenSkinFolder.Location.Y - 30);
            ap_lblSkinStyle.Visible = false;
        }

        /// <summary>
        /// Decides a user's check or uncheck on a status item. The phonetic and punctuation items
        /// are forced back to checked, and the all-document and internet-mode items are forced to
        /// unchecked after a message box; both cases return false. Any other item returns true and
        /// leaves e.NewValue unchanged.
        /// </summary>
        private bool ap_clbStatusItem_ItemCheck(object sender, ItemCheckEventArgs e, StatusItem statusItem)
        {
            switch (statusItem)
            {
                case StatusItem.SHOW_PHONETIC_STATUS:
                case StatusItem.SHOW_ENGLISH_PUNCTUATION_LABEL_STATUS:
                    e.NewValue = CheckState.Checked;
                    return false;
                case StatusItem.SHOW_ALL_DOCUMENT:
                case StatusItem.SHOW_INTERNET_MODE:
                    MessageBox.Show(this, "整篇發音能提升華語學習效果，如需此功能請升級至旗艦版.", Text);
                    e.NewValue = CheckState.Unchecked;
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Checks each listed item whose kind is in the case list, using the enum value as the
        /// index into ap_clbStatusItem, so the enum order must match the list order. Items not in
        /// the list are neither checked nor unchecked here.
        /// </summary>
        void ApplyItemSettings(List<StatusItem> statusItem) 
        {
            foreach (StatusItem item in statusItem)
            {
                switch (item)
                {
                    case StatusItem.SHOW_DISPLAY_SIMPLIFIED_STATUS:
                    case StatusItem.SHOW_GOING_DOWN_PERCENTAGE_STATUS:
                    case StatusItem.SHOW_FUZZY_MODE_STATUS:
                    case StatusItem.SHOW_SKIN_STATUS:
                    case StatusItem.SHOW_HI_DUPLICATE_WORD_STATUS:
                    case StatusItem.SHOW_REMINDED_PHONETIC:
                    case StatusItem.SHOW_DUPLICATE_STATUS:
                    case StatusItem.SHOW_TTS_SETTDING:
                        ap_clbStatusItem.SetItemChecked((int)item, true);
                        break;
                }

            }
        }

    }



}
