/*
 * A settings dialog whose tabs host the controls of an UltimatePolicy. The constructor builds the
 * designer layout, then puts each policy control into the empty host panel on its tab. The window
 * height follows the selected tab, and Load can preselect a tab named by Program.OpenTabPageName.
 * Shown gives the tab control focus before reading the Windows setting status. OK saves through
 * the policy and closes, while Cancel or Escape only closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using CSharpShareCode;

namespace CallaTro
{
	/// <summary>
	/// OVSetting Form
	/// </summary>
	public class CallaTro : Form
	{
		// 輸入法屬性頁面是較高的，其他頁面都比較矮
		private const int INPUT_SET_PAGE_HEIGHT = 590;
        /// <summary>
        /// Declared as VersionPolicy but set to an UltimatePolicy in the constructor. The tab
        /// contents, the output page height and saving all go through this one object.
        /// </summary>
        private VersionPolicy m_Policy;
        /// <summary>
        /// Released in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer m_components;
        public System.Windows.Forms.Panel panelOptions;
        private System.Windows.Forms.Button m_btOk;
        private System.Windows.Forms.Button m_btCancel;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Panel panelModuleList;
        private System.Windows.Forms.TabPage tabDisplaySettingPage;
        /// <summary>
        /// Each pnlImeOF* panel is placed on its tab by the designer with nothing in it. The
        /// constructor then adds the matching policy control, so the panel's layout from resources
        /// sets where that control sits.
        /// </summary>
        private System.Windows.Forms.Panel pnlImeOFExteriorSetting;
        private System.Windows.Forms.TabPage tabOutputSettingPage;
        private System.Windows.Forms.TabPage tabInputSettingPage;
        /// <summary>
        /// Tab order is input (index 0), window, output, TTS, quick settings, then display. Tabs
        /// are looked up by their Name strings both in the height switch and in Load.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabWindowSettingPage;
        private System.Windows.Forms.Panel pnlImeOFWindowsSetting;
        private System.Windows.Forms.Panel pnlImeOFInputSetting;
        private System.Windows.Forms.TabPage tabImOfSetting;
        private System.Windows.Forms.Panel pnlImeOFQuickSetting;
        private System.Windows.Forms.TabPage tabTTSSetting;
        private System.Windows.Forms.Panel pnlImeOFTTSSetting;
        private System.Windows.Forms.Panel pnlImeOFOutputSetting;

        public CallaTro()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();//初始化各個控件

            // The policy owns every settings panel placed on the tabs and is also what SaveSetting
            // writes out, so it must exist before the panels are added below.
            m_Policy = new UltimatePolicy();
            //OV Quick常用設定頁面
            pnlImeOFQuickSetting.Controls.Add(m_Policy.ImeOfQuickKeySetting);
            //初始化並取得OV輸入相關設定
            pnlImeOFInputSetting.Controls.Add(m_Policy.ImeOfInputSetting);
            //初始化並取得Windows系統相關設定
            pnlImeOFWindowsSetting.Controls.Add(m_Policy.ImeOfWindowsSetting);
            //初始化並取得OV輸出相關設定
            pnlImeOFOutputSetting.Controls.Add(m_Policy.ImeOfOutputSetting);
            //初始化並取得OV文字轉語音(TTS)相關設定
            pnlImeOFTTSSetting.Controls.Add(m_Policy.ImeOfTTSSetting);
            //初始化並取得OV外觀顯示相關設定
            pnlImeOFExteriorSetting.Controls.Add(m_Policy.ImeofExteriorSetting);
            // This button lives inside the policy's exterior control, not in the designer layout,
            // so its Click is hooked here once that control exists.
            m_Policy.ImeofExteriorSetting.btnOpenSkinFolder.Click += new EventHandler(this.btnOpenSkinFolder_Click);
            this.Width = 460;
            // Starts at the input page height because the input tab sits at index 0 and is
            // selected first; the width stays 460 for every tab.
            this.Height = INPUT_SET_PAGE_HEIGHT;
        }

        /// <summary>
        /// Static wrappers that return Go9's results unchanged and need no form instance.
        /// </summary>
        public static string GetGoing9InstallDir()
        {
            return Go9.GetGoing9InstallDir();
        }

        public static string GetAppDataGoing32Dir()
        {
            return Go9.GetAppDataGoing32Dir();
        }

        /// <summary>
        /// Matches the tab Name values set in InitializeComponent; a renamed tab silently falls to
        /// the default height of 450.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //依選取的頁籤調整視窗高度
            switch (tabControl1.SelectedTab.Name)
            {
                // The output page height is taken from the policy rather than fixed here.
                case "tabOutputSettingPage": this.Height = m_Policy.OutputSetPageHeight; break;
                case "tabInputSettingPage": this.Height = INPUT_SET_PAGE_HEIGHT; break;
                // The quick-settings tab gets 470. The window, TTS and display tabs all fall to
                // the default of 450.
                case "tabImOfSetting": this.Height = 470; break;
                default: this.Height = 450; break;
            }
        }

        /// <summary>
        /// Called only from the OK handler, before the dialog closes.
        /// </summary>
        private void SaveData()
        {
            try
            {
                m_Policy.SaveSetting();
            }
            catch (Exception ex)
            {
                // A failed save is only logged; OK still closes the dialog, so the user sees no
                // error.
                FileLogController.WriteToErrLog("LoadDataFromConfigXML()", ex);
            }
        }


        //CallaTro_Shown事件有觸發
        //選取顯示，才進行取得輸入法開關狀態
        //否則OV Setting一啟動就取得狀態，但Wind8.1因為輸入法登錄會造成錯誤
        private void CallaTro_Shown(object sender, EventArgs e)
        {
            tabControl1.Focus();    //屬性表要正常取得焦點
            //最後開始取得輸入法狀態
            m_Policy.ImeOfWindowsSetting.SwitchStatus();
        }

        /// <summary>
        /// Index 0 is skipped since the input tab is already selected; an unknown name gives -1 and
        /// leaves the default tab open.
        /// </summary>
        private void CallaTro_Load(object sender, EventArgs e)
        {
            //若有指定的開啟頁籤時
            if (!String.IsNullOrEmpty(Program.OpenTabPageName)
                && tabControl1.TabPages.IndexOfKey(Program.OpenTabPageName) > 0)
            {
                //設定要開啟的頁籤
                tabControl1.SelectTab(Program.OpenTabPageName);
            }
        }

        /// <summary>
        /// Only Alt and Control are checked alongside W. Shift is not tested, so Ctrl+Alt+Shift+W
        /// also runs the switch.
        /// </summary>
        private void tabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Only seen while the tab control has focus, which the Shown handler gives it.
            if (e.Alt && e.Control && e.KeyCode == Keys.W)  //設定屬性頁時, 按 Ctrl+Alt+W
            {
                m_Policy.ImeOfInputSetting.Upkey_Function_Switch();
            }

        }


        /// <summary>
        /// m_btOk is the form's AcceptButton, so Enter takes this path too. SaveData catches any
        /// exception, so Close is still reached after a failed save.
        /// </summary>
        private void m_btOk_Click(object sender, EventArgs e)
        {
            SaveData();
            this.Close();
        }

        private void m_btCancel_Click(object sender, EventArgs e)
        {
            // Nothing is saved; the designer also makes this the CancelButton, so Escape takes the
            // same path.
            this.Close();
        }

        /// <summary>
        /// Combines the install directory with "Skin" and hands the path to the system file
        /// explorer. For example, an install directory of C:\Going9 gives C:\Going9\Skin.
        /// </summary>
        private void btnOpenSkinFolder_Click(object sender, EventArgs e)
        {
            //呼叫系統檔案總管
            ExternalApplication.CallOS_ExplorerAp(Path.Combine(Go9.GetGoing9InstallDir(), "Skin"));
        }

        private void cbTYToleranceSubstitute_CheckedChanged(object sender, EventArgs e)
        {
            // The TY and HY checkbox handlers both route to the same shared method.
            changeChineseSearchTypingIIStatus();
        }

        private void cbHYToleranceSubstitute_CheckedChanged(object sender, EventArgs e)
        {
            changeChineseSearchTypingIIStatus();
        }

        private void changeChineseSearchTypingIIStatus()
        {
            
        }
        #region Windows Form 設計工具產生的程式碼
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true when Dispose is called explicitly. On the finalizer path, managed
            // components are skipped and only the base cleanup runs.
            if (disposing)
            {
                if (m_components != null)
                {
                    m_components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the Form base class always releases its
            // own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 此為設計工具支援所必须的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的内容
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CallaTro));
            this.panelOptions = new System.Windows.Forms.Panel();
            this.m_btOk = new System.Windows.Forms.Button();
            this.m_btCancel = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.panelModuleList = new System.Windows.Forms.Panel();
            this.tabDisplaySettingPage = new System.Windows.Forms.TabPage();
            this.pnlImeOFExteriorSetting = new System.Windows.Forms.Panel();
            this.tabOutputSettingPage = new System.Windows.Forms.TabPage();
            this.pnlImeOFOutputSetting = new System.Windows.Forms.Panel();
            this.tabInputSettingPage = new System.Windows.Forms.TabPage();
            this.pnlImeOFInputSetting = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabWindowSettingPage = new System.Windows.Forms.TabPage();
            this.pnlImeOFWindowsSetting = new System.Windows.Forms.Panel();
            this.tabTTSSetting = new System.Windows.Forms.TabPage();
            this.pnlImeOFTTSSetting = new System.Windows.Forms.Panel();
            this.tabImOfSetting = new System.Windows.Forms.TabPage();
            this.pnlImeOFQuickSetting = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.tabDisplaySettingPage.SuspendLayout();
            this.tabOutputSettingPage.SuspendLayout();
            this.tabInputSettingPage.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabWindowSettingPage.SuspendLayout();
            this.tabTTSSetting.SuspendLayout();
            this.tabImOfSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelOptions
            // 
            resources.ApplyResources(this.panelOptions, "panelOptions");
            this.panelOptions.Name = "panelOptions";
            // 
            // m_btOk
            // 
            resources.ApplyResources(this.m_btOk, "m_btOk");
            this.m_btOk.Name = "m_btOk";
            this.m_btOk.Tag = "";
            this.m_btOk.UseVisualStyleBackColor = true;
            this.m_btOk.Click += new System.EventHandler(this.m_btOk_Click);
            // 
            // m_btCancel
            // 
            resources.ApplyResources(this.m_btCancel, "m_btCancel");
            this.m_btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btCancel.Name = "m_btCancel";
            this.m_btCancel.UseVisualStyleBackColor = true;
            this.m_btCancel.Click += new System.EventHandler(this.m_btCancel_Click);
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.Name = "trackBar1";
            // 
            // panelModuleList
            // 
            resources.ApplyResources(this.panelModuleList, "panelModuleList");
            this.panelModuleList.Name = "panelModuleList";
            // 
            // tabDisplaySettingPage
            // 
            this.tabDisplaySettingPage.Controls.Add(this.pnlImeOFExteriorSetting);
            resources.ApplyResources(this.tabDisplaySettingPage, "tabDisplaySettingPage");
            this.tabDisplaySettingPage.Name = "tabDisplaySettingPage";
            this.tabDisplaySettingPage.UseVisualStyleBackColor = true;
            //
            // pnlImeOFExteriorSetting
            // 
            resources.ApplyResources(this.pnlImeOFExteriorSetting, "pnlImeOFExteriorSetting");
            this.pnlImeOFExteriorSetting.Name = "pnlImeOFExteriorSetting";
            // 
            // tabOutputSettingPage
            // 
            this.tabOutputSettingPage.Controls.Add(this.pnlImeOFOutputSetting);
            resources.ApplyResources(this.tabOutputSettingPage, "tabOutputSettingPage");
            this.tabOutputSettingPage.Name = "tabOutputSettingPage";
            this.tabOutputSettingPage.UseVisualStyleBackColor = true;
            // 
            // pnlImeOFOutputSetting
            // 
            resources.ApplyResources(this.pnlImeOFOutputSetting, "pnlImeOFOutputSetting");
            this.pnlImeOFOutputSetting.Name = "pnlImeOFOutputSetting";
            // 
            // tabInputSettingPage
            // 
            this.tabInputSettingPage.Controls.Add(this.pnlImeOFInputSetting);
            resources.ApplyResources(this.tabInputSettingPage, "tabInputSettingPage");
            this.tabInputSettingPage.Name = "tabInputSettingPage";
            this.tabInputSettingPage.UseVisualStyleBackColor = true;
            // 
            // pnlImeOFInputSetting
            // 
            resources.ApplyResources(this.pnlImeOFInputSetting, "pnlImeOFInputSetting");
            this.pnlImeOFInputSetting.Name = "pnlImeOFInputSetting";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabInputSettingPage);
            this.tabControl1.Controls.Add(this.tabWindowSettingPage);
            this.tabControl1.Controls.Add(this.tabOutputSettingPage);
            this.tabControl1.Controls.Add(this.tabTTSSetting);
            this.tabControl1.Controls.Add(this.tabImOfSetting);
            this.tabControl1.Controls.Add(this.tabDisplaySettingPage);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
            // 
            // tabWindowSettingPage
            // 
            this.tabWindowSettingPage.Controls.Add(this.pnlImeOFWindowsSetting);
            resources.ApplyResources(this.tabWindowSettingPage, "tabWindowSettingPage");
            this.tabWindowSettingPage.Name = "tabWindowSettingPage";
            this.tabWindowSettingPage.UseVisualStyleBackColor = true;
            // 
            // pnlImeOFWindowsSetting
            // 
            resources.ApplyResources(this.pnlImeOFWindowsSetting, "pnlImeOFWindowsSetting");
            this.pnlImeOFWindowsSetting.Name = "pnlImeOFWindowsSetting";
            // 
            // tabTTSSetting
            // 
            this.tabTTSSetting.Controls.Add(this.pnlImeOFTTSSetting);
            resources.ApplyResources(this.tabTTSSetting, "tabTTSSetting");
            this.tabTTSSetting.Name = "tabTTSSetting";
            this.tabTTSSetting.UseVisualStyleBackColor = true;
            // 
            // pnlImeOFTTSSetting
            // 
            resources.ApplyResources(this.pnlImeOFTTSSetting, "pnlImeOFTTSSetting");
            this.pnlImeOFTTSSetting.Name = "pnlImeOFTTSSetting";
            // 
            // tabImOfSetting
            // 
            this.tabImOfSetting.Controls.Add(this.pnlImeOFQuickSetting);
            resources.ApplyResources(this.tabImOfSetting, "tabImOfSetting");
            this.tabImOfSetting.Name = "tabImOfSetting";
            this.tabImOfSetting.UseVisualStyleBackColor = true;
            // 
            // pnlImeOFQuickSetting
            // 
            resources.ApplyResources(this.pnlImeOFQuickSetting, "pnlImeOFQuickSetting");
            this.pnlImeOFQuickSetting.Name = "pnlImeOFQuickSetting";
            // 
            // CallaTro
            // 
            this.AcceptButton = this.m_btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.m_btCancel;
            this.Controls.Add(this.m_btCancel);
            this.Controls.Add(this.m_btOk);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelOptions);
            this.Controls.Add(this.panelModuleList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CallaTro";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CallaTro_Load);
            this.Shown += new System.EventHandler(this.CallaTro_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.tabDisplaySettingPage.ResumeLayout(false);
            this.tabDisplaySettingPage.PerformLayout();
            this.tabOutputSettingPage.ResumeLayout(false);
            this.tabOutputSettingPage.PerformLayout();
            this.tabInputSettingPage.ResumeLayout(false);
            this.tabInputSettingPage.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabWindowSettingPage.ResumeLayout(false);
            this.tabWindowSettingPage.PerformLayout();
            this.tabTTSSetting.ResumeLayout(false);
            this.tabImOfSetting.ResumeLayout(false);
            this.tabImOfSetting.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion


    }
}
