/*
 * Specialises the skin settings page so that skin choices come from the subfolders of Skin under
 * the install directory. The stored skin name is read before the base selects it. The constructor
 * wires the designer handler and both delegates, then calls CreateBaseUI, so the overrides here
 * run inside that sequence. The item delegate keeps two entries always checked and entries that
 * map to NoItem always unchecked. A change of skin redraws the preview from the stored item list.
 */
#region Using 宣告

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using CSharpShareCode;
using Go9Resources;

#endregion

namespace CallaTro
{
    public class IMEOFExteriorSettingUltimate : IMEOFExteriorSettingBase
    {
        #region Windows 設計工具程式碼

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            ap_pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbxSkinStyle)).BeginInit();
            this.SuspendLayout();
            // 
            // ap_ddlSkinStyle
            // 
            this.ap_ddlSkinStyle.SelectedIndexChanged += new System.EventHandler(this.ddlSkinStyle_SelectedIndexChanged);
            // 
            // IMEOFExteriorSettingUltimate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IMEOFExteriorSettingUltimate";
            ap_pnlPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pbxSkinStyle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        public IMEOFExteriorSettingUltimate(ConfigHandler configHandler)
            : base(configHandler)
        {
            InitializeComponent();
            // The base constructor has already built the controls and stored the handler. Both
            // delegates are set before CreateBaseUI because LoadSetting and item checks call them.
            StatusItemCheckEvent = ap_clbStatusItem_ItemCheck;
            ApplyItemSettingsEvent = ApplyItemSettings;

            CreateBaseUI();
        }

        //覆寫Initialization可增列其他ui項目
        protected override void Initialization()
        {
            // Without a Skin folder the list stays empty: no skin is selected, no preview is
            // drawn, and saving keeps the stored skin name.
            if (Directory.Exists(Path.Combine(GetGoing9InstallDir(), "Skin")))
            {
                DirectoryInfo root = new DirectoryInfo(Path.Combine(GetGoing9InstallDir(), "Skin"));
                foreach (DirectoryInfo d in root.GetDirectories())
                {
                    // Each subfolder name becomes one skin entry, in the order GetDirectories
                    // returns them.
                    this.ap_ddlSkinStyle.Items.Add(d.Name);
                }
            }
        }
        /// <summary>
        /// ApplyIMEDefaultSettings
        /// </summary>
        protected override void ApplyAppearanceSetting()
        {
            // LightBlue is passed as the fallback argument. If no folder has that name, the base
            // selects the first listed skin.
            this.m_setIMESkinStyle = m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "skinName", "LightBlue");

            base.ApplyAppearanceSetting();
        }

        /// <summary>
        /// 會自動覆寫IMEOFExteriorSettingBase的內容
        /// </summary>
        protected override void DisableFeature()
        {
            base.DisableFeature();

            #region disable用到的控制項
            // Moves both labels to 10 pixels below the preview panel, and each control to 3 pixels
            // below its label and 2 pixels to the right. With the designer values (panel Y 34,
            // height 57), the labels land at Y 101.
            this.ap_lblStatusItem.Location = new System.Drawing.Point(this.ap_lblStatusItem.Location.X, this.ap_pnlPreview.Location.Y + this.ap_pnlPreview.Height + 10);
            this.ap_clbStatusItem.Location = new System.Drawing.Point(this.ap_lblStatusItem.Location.X + 2, this.ap_lblStatusItem.Location.Y + this.ap_lblStatusItem.Height + 3);
            this.ap_lblSkinStyle.Location = new System.Drawing.Point(this.ap_lblSkinStyle.Location.X, this.ap_pnlPreview.Location.Y + this.ap_pnlPreview.Height + 10);
            this.ap_ddlSkinStyle.Location = new System.Drawing.Point(this.ap_lblSkinStyle.Location.X + 2, this.ap_lblSkinStyle.Location.Y + this.ap_lblSkinStyle.Height + 3);
            // Undoes the hiding done by base.DisableFeature.
            this.ap_ddlSkinStyle.Visible = true;
            this.ap_lblSkinStyle.Visible = true;
            #endregion
        }

        private void ddlSkinStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Draws from the stored item list rather than the current checkboxes, so unsaved check
            // changes do not appear after a skin change.
            if (ap_ddlSkinStyle.SelectedItem != null && !string.IsNullOrEmpty(ap_ddlSkinStyle.SelectedItem.ToString()))
            {
                pbxSkinStyle.Image = IconProvider.GetIMEStatusBarImage(GetStatusItemOnOff(), ap_ddlSkinStyle.SelectedItem.ToString(), IMEOFExteriorSettingBase.GetGoing9InstallDir());
            }
        }

        private bool ap_clbStatusItem_ItemCheck(object sender, ItemCheckEventArgs e, IconProvider.StatusItem statusItem)
        {
            // Forcing NewValue and returning false keeps these entries fixed and makes the base
            // handler return without redrawing.
            switch (statusItem)
            {
                case IconProvider.StatusItem.自然輸入:
                case IconProvider.StatusItem.工具:
                    //下列是必選自動顯示
                    e.NewValue = CheckState.Checked;
                    return false;
                case IconProvider.NoItem:
                    //下列不可勾選
                    e.NewValue = CheckState.Unchecked;
                    return false;
            }

            return true;
        }

        //若工具列勾選狀態需與實際不同步則將這段修改
        private void ApplyItemSettings(List<IconProvider.StatusItem> statusItem)
        {
            // Only sets checks and never clears them, so entries missing from the list keep the
            // state CreateStatusBarIconItem gave them. The enum value is used directly as the
            // checklist index, and values not named in the switch, such as 自然輸入, are skipped.
            foreach (IconProvider.StatusItem tmpItemToCheck in statusItem)
            {
                switch (tmpItemToCheck)
                {
                    case IconProvider.StatusItem.中英切換:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.半全形切換:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.輸出字碼:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.符號表:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.整篇發音:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.快打功能:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.輸入法:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.工具:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                    case IconProvider.StatusItem.輔助方塊:
                        ap_clbStatusItem.SetItemChecked((int)tmpItemToCheck, true);
                        break;
                }
            }
        }
    }
}
