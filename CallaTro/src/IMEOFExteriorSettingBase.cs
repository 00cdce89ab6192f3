/*
 * Builds a settings page where the user picks a toolbar skin and the status-bar items it shows,
 * and previews the result as an image. A subclass assigns the two protected delegates and then
 * calls CreateBaseUI. That call fills the skin list, rebuilds the checklist, loads the stored
 * choices and adjusts the layout, in that order. The item choices are stored under one config
 * attribute as a comma-separated list of numeric StatusItem values, and the skin name is stored
 * under a separate attribute. Each check change and each load redraws the preview through
 * IconProvider from the checked items and the selected skin.
 */
#region Using 宣告

using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CSharpShareCode;
using Go9Resources;
using CallaTro;

#endregion

namespace CallaTro
{
    public class IMEOFExteriorSettingBase : UserControl
    {
        #region Windows 設計工具產生的程式碼

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases the designer container only when disposing is true, then lets the base control
        /// release its own resources.
        /// </summary>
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
            this.btnOpenSkinFolder = new System.Windows.Forms.Button();
            this.txtReadme3 = new System.Windows.Forms.TextBox();
            this.txtReadme2 = new System.Windows.Forms.TextBox();
            this.txtReadme = new System.Windows.Forms.TextBox();
            this.lblSkipText = new System.Windows.Forms.Label();
            this.ap_clbStatusItem = new System.Windows.Forms.CheckedListBox();
            this.ap_pnlPreview = new System.Windows.Forms.Panel();
            this.pbxSkinStyle = new System.Windows.Forms.PictureBox();
            this.ap_lblSkinStyle = new System.Windows.Forms.Label();
            this.ap_ddlSkinStyle = new System.Windows.Forms.ComboBox();
            this.ap_lblStatusItem = new System.Windows.Forms.Label();
            this.ap_pnlPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxSkinStyle)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpenSkinFolder
            // 
            this.btnOpenSkinFolder.BackColor = System.Drawing.SystemColors.Control;
            this.btnOpenSkinFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOpenSkinFolder.Location = new System.Drawing.Point(56, 301);
            this.btnOpenSkinFolder.Name = "btnOpenSkinFolder";
            this.btnOpenSkinFolder.Size = new System.Drawing.Size(177, 23);
            this.btnOpenSkinFolder.TabIndex = 23;
            this.btnOpenSkinFolder.Text = "開啟Skin資料夾";
            this.btnOpenSkinFolder.UseVisualStyleBackColor = false;
            // 
            // txtReadme3
            // 
            this.txtReadme3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtReadme3.ForeColor = System.Drawing.Color.Black;
            this.txtReadme3.Location = new System.Drawing.Point(56, 234);
            this.txtReadme3.Multiline = true;
            this.txtReadme3.Name = "txtReadme3";
            this.txtReadme3.Size = new System.Drawing.Size(177, 61);
            this.txtReadme3.TabIndex = 22;
            this.txtReadme3.Text = "完成設計後，\r\n只需在Skin資料夾內\r\n建立您的專屬資料夾名稱\r\n再將圖檔放進資料夾即可！！";
            // 
            // txtReadme2
            // 
            this.txtReadme2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtReadme2.ForeColor = System.Drawing.Color.Black;
            this.txtReadme2.Location = new System.Drawing.Point(56, 182);
            this.txtReadme2.Multiline = true;
            this.txtReadme2.Name = "txtReadme2";
            this.txtReadme2.Size = new System.Drawing.Size(177, 46);
            this.txtReadme2.TabIndex = 21;
            this.txtReadme2.Text = "圖示規格：\r\n一般圖示尺寸：27*27\r\n輔助方塊尺寸：21*27";
            // 
            // txtReadme
            // 
            this.txtReadme.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtReadme.ForeColor = System.Drawing.Color.Blue;
            this.txtReadme.Location = new System.Drawing.Point(56, 148);
            this.txtReadme.Multiline = true;
            this.txtReadme.Name = "txtReadme";
            this.txtReadme.Size = new System.Drawing.Size(177, 35);
            this.txtReadme.TabIndex = 20;
            this.txtReadme.Text = "您可發揮巧思，\r\n設計您的專屬工具列圖示!!";
            // 
            // lblSkipText
            // 
            this.lblSkipText.AutoSize = true;
            this.lblSkipText.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.lblSkipText.ForeColor = System.Drawing.Color.Black;
            this.lblSkipText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSkipText.Location = new System.Drawing.Point(56, 13);
            this.lblSkipText.Name = "lblSkipText";
            this.lblSkipText.Size = new System.Drawing.Size(149, 12);
            this.lblSkipText.TabIndex = 19;
            this.lblSkipText.Text = "請選擇您喜歡的工具列面版";
            // 
            // ap_clbStatusItem
            // 
            this.ap_clbStatusItem.CheckOnClick = true;
            this.ap_clbStatusItem.FormattingEnabled = true;
            this.ap_clbStatusItem.Items.AddRange(new object[] {
            "中英切換",
            "半形/全形",
            "輸出字碼(簡繁)",
            "輸入法",
            "符號表",
            "工具",
            "快打功能",
            "輔助方塊"});
            this.ap_clbStatusItem.Location = new System.Drawing.Point(239, 119);
            this.ap_clbStatusItem.Name = "ap_clbStatusItem";
            this.ap_clbStatusItem.Size = new System.Drawing.Size(135, 157);
            this.ap_clbStatusItem.TabIndex = 17;
            this.ap_clbStatusItem.ThreeDCheckBoxes = true;
            this.ap_clbStatusItem.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ap_clbStatusItem_ItemCheck);
            // 
            // ap_pnlPreview
            // 
            this.ap_pnlPreview.BackColor = System.Drawing.SystemColors.Window;
            this.ap_pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ap_pnlPreview.Controls.Add(this.pbxSkinStyle);
            this.ap_pnlPreview.Location = new System.Drawing.Point(56, 34);
            this.ap_pnlPreview.Name = "ap_pnlPreview";
            this.ap_pnlPreview.Size = new System.Drawing.Size(318, 57);
            this.ap_pnlPreview.TabIndex = 18;
            // 
            // pbxSkinStyle
            // 
            this.pbxSkinStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbxSkinStyle.Location = new System.Drawing.Point(6, 10);
            this.pbxSkinStyle.Name = "pbxSkinStyle";
            this.pbxSkinStyle.Size = new System.Drawing.Size(290, 40);
            this.pbxSkinStyle.TabIndex = 5;
            this.pbxSkinStyle.TabStop = false;
            // 
            // ap_lblSkinStyle
            // 
            this.ap_lblSkinStyle.AutoSize = true;
            this.ap_lblSkinStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ap_lblSkinStyle.Location = new System.Drawing.Point(54, 103);
            this.ap_lblSkinStyle.Name = "ap_lblSkinStyle";
            this.ap_lblSkinStyle.Size = new System.Drawing.Size(59, 12);
            this.ap_lblSkinStyle.TabIndex = 15;
            this.ap_lblSkinStyle.Text = "面板樣式: ";
            // 
            // ap_ddlSkinStyle
            // 
            this.ap_ddlSkinStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ap_ddlSkinStyle.FormattingEnabled = true;
            this.ap_ddlSkinStyle.Location = new System.Drawing.Point(56, 119);
            this.ap_ddlSkinStyle.Name = "ap_ddlSkinStyle";
            this.ap_ddlSkinStyle.Size = new System.Drawing.Size(160, 20);
            this.ap_ddlSkinStyle.TabIndex = 14;
            // 
            // ap_lblStatusItem
            // 
            this.ap_lblStatusItem.AutoSize = true;
            this.ap_lblStatusItem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ap_lblStatusItem.Location = new System.Drawing.Point(237, 103);
            this.ap_lblStatusItem.Name = "ap_lblStatusItem";
            this.ap_lblStatusItem.Size = new System.Drawing.Size(92, 12);
            this.ap_lblStatusItem.TabIndex = 16;
            this.ap_lblStatusItem.Text = "工具列顯示項目:";
            // 
            // IMEOFExteriorSettingBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOpenSkinFolder);
            this.Controls.Add(this.txtReadme3);
            this.Controls.Add(this.txtReadme2);
            this.Controls.Add(this.txtReadme);
            this.Controls.Add(this.lblSkipText);
            this.Controls.Add(this.ap_clbStatusItem);
            this.Controls.Add(this.ap_pnlPreview);
            this.Controls.Add(this.ap_lblSkinStyle);
            this.Controls.Add(this.ap_ddlSkinStyle);
            this.Controls.Add(this.ap_lblStatusItem);
            this.Name = "IMEOFExteriorSettingBase";
            this.Size = new System.Drawing.Size(429, 439);
            this.ap_pnlPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxSkinStyle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        public Button btnOpenSkinFolder;
        public TextBox txtReadme3;
        public TextBox txtReadme2;
        public TextBox txtReadme;
        public Label lblSkipText;

        /// <summary>
        /// CreateStatusBarIconItem replaces the designer items, so each box's position in the list,
        /// not these strings, decides which StatusItem it stands for.
        /// </summary>
        public CheckedListBox ap_clbStatusItem;

        // Panel
        public Panel ap_pnlPreview;

        public PictureBox pbxSkinStyle;
        public Label ap_lblSkinStyle;
        public ComboBox ap_ddlSkinStyle;
        public Label ap_lblStatusItem;

        /// <return> False表示中斷本次事件不在執行，並執行箝制事件</return>
        protected delegate bool StatusBarItemCheckEvent(object sender, ItemCheckEventArgs e, IconProvider.StatusItem statusItem);

        /// <summary>
        /// ap_clbStatusItem_ItemCheck calls this directly once a skin is selected, so a subclass
        /// assigns it before CreateBaseUI runs.
        /// </summary>
        private StatusBarItemCheckEvent m_StatusItemCheckEvent;
        protected StatusBarItemCheckEvent StatusItemCheckEvent
        {
            get { return m_StatusItemCheckEvent; }
            set { m_StatusItemCheckEvent = value; }
        }

        /// <summary>
        /// 用來套用當前InputState的Checkbox顯示狀態
        /// </summary>
        protected delegate void ApplySettingsEvent(List<IconProvider.StatusItem> statusItem);

        /// <summary>
        /// LoadSetting calls this with the stored item list, so it must be assigned before
        /// CreateBaseUI runs.
        /// </summary>
        private ApplySettingsEvent m_ApplyItemSettingsEvent;
        protected ApplySettingsEvent ApplyItemSettingsEvent
        {
            get { return m_ApplyItemSettingsEvent; }
            set { m_ApplyItemSettingsEvent = value; }
        }

        /// <summary>
        /// The skin name and table size are read under this section, while item choices always use
        /// CONST_APPEARANCESETTING. Both start as the same text, but a subclass that changes this
        /// field moves only the former.
        /// </summary>
        protected string m_ModuleNameAppearanceSetting = "AppearanceSetting";
        private const string CONST_APPEARANCESETTING = "AppearanceSetting";
        private const string CONST_STATUSITEMONOFF = "statusItemOnOff";

        /// <summary>
        /// ApplyAppearanceSetting tries to select this name. The base class never assigns it, so a
        /// subclass fills it first.
        /// </summary>
        protected string m_setIMESkinStyle;
        /// <summary>
        /// SetStatusItemOnOff builds the comma list in this buffer before storing it.
        /// </summary>
        protected string result = "";

        protected ConfigHandler m_configHandler;
        /// <summary>
        /// This constructor leaves m_configHandler null, so LoadSetting does nothing for an
        /// instance built this way.
        /// </summary>
        public IMEOFExteriorSettingBase()
        {
            InitializeComponent();
        }

        public IMEOFExteriorSettingBase(ConfigHandler configHandler)
        {
            InitializeComponent();
            m_configHandler = configHandler;
        }
        /// <summary>
        /// The order matters. The skin list and the ten checklist entries must exist before
        /// LoadSetting checks boxes by index and selects a skin, and DisableFeature runs last so it
        /// lays out the final controls.
        /// </summary>
        protected void CreateBaseUI()
        {
            Initialization();
            CreateStatusBarIconItem();
            LoadSetting();
            DisableFeature();
        }

        //子類伴隨自動實作
        protected virtual void Initialization()
        {
            ap_ddlSkinStyle.Items.Add("GoingBlackStyle");
        }
        /// <summary>
        /// 會自動覆寫IMEOFExteriorSetting
        /// </summary>
        protected virtual void DisableFeature()
        {
            ap_ddlSkinStyle.Visible = false;
        }

        /// <summary>
        /// ApplyIMEDefaultSettings
        /// </summary>
        protected virtual void ApplyAppearanceSetting()
        {
            Convert.ToUInt32(m_configHandler.GetAttribute(m_ModuleNameAppearanceSetting, "imeTableSize", "1"));

            if (ap_ddlSkinStyle.Items.Count > 0)
            {
                // If the stored name is not among the items, SelectedIndex comes back as -1 and
                // the first listed skin is selected instead.
                ap_ddlSkinStyle.SelectedItem = m_setIMESkinStyle;
                if (ap_ddlSkinStyle.SelectedIndex == -1)
                {
                    ap_ddlSkinStyle.SelectedIndex = 0;
                }

                if (ap_ddlSkinStyle.SelectedItem != null && !string.IsNullOrEmpty(ap_ddlSkinStyle.SelectedItem.ToString()))
                {
                    // The preview is drawn from the stored item list, not from the current
                    // checkboxes.
                    pbxSkinStyle.Image = IconProvider.GetIMEStatusBarImage(GetStatusItemOnOff(), ap_ddlSkinStyle.SelectedItem.ToString(), GetGoing9InstallDir());
                }
            }
        }

        /// <summary>
        /// 回傳被checked的工具列項目
        /// </summary>
        protected List<IconProvider.StatusItem> GetStatusItemOnOff()
        {
            // The local result shadows the field of the same name. The third argument is the same
            // list that SetStatusItemOnOff writes when it fails.
            string result = m_configHandler.GetAttribute(CONST_APPEARANCESETTING, CONST_STATUSITEMONOFF, "0,1,2,3,4,6,7,8,9");
            return IconProvider.GetStatusItemList(result);
        }
        /// <summary>
        /// Joins the items' numeric values with commas in list order, so values 0, 2 and 5 give
        /// "0,2,5", and an empty list stores an empty string. An out-of-range item ends the loop,
        /// is logged, and the default list is stored instead.
        /// </summary>
        private void SetStatusItemOnOff(List<IconProvider.StatusItem> itemsToShow)
        {
            bool bFirst = true;
            this.result = "";

            try
            {
                foreach (IconProvider.StatusItem itemIndex in itemsToShow)
                {
                    // This assumes the enum values run from 0 without gaps, so a value past the
                    // last name, such as NoItem, is out of range.
                    if ((uint)itemIndex > (Enum.GetNames(typeof(IconProvider.StatusItem))).Length - 1)
                    {
                        throw new Exception("輸入值超出範圍");
                    }

                    if (bFirst)
                    {
                        this.result = ((uint)itemIndex).ToString();
                        bFirst = false;
                    }
                    else
                    {
                        this.result = result + "," + ((uint)itemIndex).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("SetStatusItemOnOff()", ex);
                result = "0,1,2,3,4,6,7,8,9";
            }

            m_configHandler.SetAttribute(CONST_APPEARANCESETTING, CONST_STATUSITEMONOFF, result);
        }

        #region Setting
        /// <summary>
        /// 套用個人喜好設置(直接呼叫即可)
        /// </summary>
        public virtual void LoadSetting()
        {
            // Needs a handler whose config file exists; otherwise the controls keep their initial
            // state. Both calls share one try, so a failure inside the delegate also skips
            // ApplyAppearanceSetting.
            if (m_configHandler != null && m_configHandler.configFileExist == true)
            {
                try
                {
                    ApplyItemSettingsEvent(GetStatusItemOnOff());
                    ApplyAppearanceSetting();
                }
                catch (Exception ex)
                {
                    FileLogController.WriteToErrLog("LoadDataFromConfigXML()", ex);
                }
            }
        }
        /// <summary>
        /// 儲存個人喜好設置(直接呼叫即可)
        /// </summary>
        public virtual void SaveSetting()
        {
            try
            {
                // If no skin is selected, the stored skin name stays as it was.
                if (ap_ddlSkinStyle.SelectedItem != null)
                {
                    m_configHandler.SetAttribute(m_ModuleNameAppearanceSetting, "skinName", ap_ddlSkinStyle.SelectedItem.ToString());
                }

                List<IconProvider.StatusItem> lstStatusBarIconItem = new List<IconProvider.StatusItem>();
                // Each committed checked index is mapped to a StatusItem through the numeric
                // overload before the list is stored.
                foreach (int itemIndex in ap_clbStatusItem.CheckedIndices)
                {
                    lstStatusBarIconItem.Add(IconProvider.GetStatusItemByIndex(Convert.ToUInt32(itemIndex)));
                }
                SetStatusItemOnOff(lstStatusBarIconItem);

                // Save runs only after both attributes are set. An exception before it leaves the
                // file unsaved and is only logged.
                m_configHandler.Save();
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("SaveDataFromConfigXML()", ex);
            }
        }

        #endregion

        #region Exterior Setting Page

        protected void CreateStatusBarIconItem()
        {
            // Replaces the designer entries with ten. ApplyItemSettings checks boxes by casting a
            // StatusItem to int, so each entry's position must equal the numeric value of the item
            // it represents. Entries 0 and 8 start checked.
            ap_clbStatusItem.Items.Clear();
            ap_clbStatusItem.Items.Add("自然輸入標誌", true);
            ap_clbStatusItem.Items.Add("中英切換", false);
            ap_clbStatusItem.Items.Add("半形/全型", false);
            ap_clbStatusItem.Items.Add("輸出字碼(簡繁)", false);
            ap_clbStatusItem.Items.Add("符號表", false);
            ap_clbStatusItem.Items.Add("整篇發音", false);
            ap_clbStatusItem.Items.Add("快打功能", false);
            ap_clbStatusItem.Items.Add("輸入法", false);
            ap_clbStatusItem.Items.Add("工具", true);
            ap_clbStatusItem.Items.Add("輔助方塊", false);
        }

        /// <summary>
        /// 取得檔案路徑。如果Going9有安裝，取得安裝路徑。如果Going9沒安裝，取得Going目錄。
        /// </summary>
        /// <returns>
        /// "C:\aaa\bbb\ccc\"
        /// </returns>
        public static String GetGoing9InstallDir()
        {
            return Go9.GetGoing9InstallDir();
        }

        private void ap_clbStatusItem_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //沒選擇則不做動
            if (ap_ddlSkinStyle.SelectedItem == null || ap_ddlSkinStyle.SelectedItem.ToString() == "")
            {
                // During LoadSetting the item delegate checks boxes before ApplyAppearanceSetting
                // selects a skin, so the ItemCheck events those checks raise stop here without
                // drawing.
                return;
            }

            IconProvider.StatusItem itemCheckedStatus = IconProvider.GetStatusItemByIndex(Convert.ToUInt32(e.Index));

            // A false result ends the handler and leaves the preview as it was.
            bool bResult = StatusItemCheckEvent(sender, e, itemCheckedStatus);
            //若結構要求中立則停止執行
            if (!bResult)
                return;

            // ItemCheck fires before the change is committed, so CheckedIndices still holds the
            // old state. When an item is checked, every old entry is kept and the new one is
            // appended after the loop; when one is unchecked, the entry at e.Index is skipped. For
            // example, with 0 and 8 checked and 1 being checked, the list gets the items for 0, 8
            // and then 1.
            List<IconProvider.StatusItem> lstStatusBarIconItem = new List<IconProvider.StatusItem>();
            IconProvider.StatusItem itemChanged;
            foreach (int itemIndex in ap_clbStatusItem.CheckedIndices)
            {
                itemChanged = ChangeItemCheckToStatusItem(itemIndex.ToString());

                if (e.NewValue == CheckState.Checked)
                {
                    // Items mapping to NoItem are never drawn.
                    if (itemChanged != IconProvider.NoItem)
                        lstStatusBarIconItem.Add(itemChanged);
                }
                else
                {
                    if (!itemIndex.ToString().Equals(e.Index.ToString()))
                    {
                        if (itemChanged != IconProvider.NoItem)
                            lstStatusBarIconItem.Add(itemChanged);
                    }
                }
            }

            if (e.NewValue == CheckState.Checked)
            {
                if (itemCheckedStatus != IconProvider.NoItem)
                {
                    lstStatusBarIconItem.Add(itemCheckedStatus);
                }
            }

            // Sorting orders the items by StatusItem value, so the drawn order does not depend on
            // the order of the clicks.
            lstStatusBarIconItem.Sort();

            pbxSkinStyle.Image = IconProvider.GetIMEStatusBarImage(lstStatusBarIconItem, ap_ddlSkinStyle.SelectedItem.ToString(), GetGoing9InstallDir());
        }

        /// <summary>
        /// Passes the checklist index as text to the string overload of GetStatusItemByIndex.
        /// </summary>
        private IconProvider.StatusItem ChangeItemCheckToStatusItem(string statusItem)
        {
            return IconProvider.GetStatusItemByIndex(statusItem);
        }
        #endregion
    }
}
