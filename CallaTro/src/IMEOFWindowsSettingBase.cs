/*
 * Shows a panel of input-window options, fills it from a ConfigHandler, and writes the caret mode
 * and a computed line length back to it. The constructor that takes a handler runs three steps in
 * order. It builds the controls, stores the handler, calls DisableFeature, and then calls
 * LoadSetting. When the Windows caret-follow button gains or loses its check, its CheckedChanged
 * handler disables or enables the font size, direction and color groups. SaveSetting writes only
 * the three caret flags and a maximum line length, which it works out from the current mode and
 * the input-line font size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CallaTro
{
	/// <summary>
	/// The controls are public fields, so derived and outside code can read and set them directly.
	/// </summary>
	public class IMEOFWindowsSettingBase : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Upper bound on the stored line length. Windows caret-follow mode also uses this exact
        /// value.
        /// </summary>
        protected const int MAX_BUFFER_LENGTH = 24;
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components;
        public System.Windows.Forms.GroupBox gbCandiWindowColor;
        public System.Windows.Forms.RadioButton rbCandidateColorBlue;
        public System.Windows.Forms.RadioButton rbCandidateColorWhite;
        public System.Windows.Forms.GroupBox gbCaretMode;
        public System.Windows.Forms.RadioButton rbFollowCaretMode;
        public System.Windows.Forms.RadioButton rbGoingMode;
        public System.Windows.Forms.RadioButton rbPhoneticMode;
        public System.Windows.Forms.GroupBox gbCandiDisplayMode;
        public System.Windows.Forms.RadioButton rbCadiH;
        public System.Windows.Forms.RadioButton rbCadiV;
        public System.Windows.Forms.GroupBox gbCustFontSize;
        public System.Windows.Forms.NumericUpDown nudCandiCustomFontSize;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.NumericUpDown nudCompCustomFontSize;
        public System.Windows.Forms.Label label2;
        /// <summary>
        /// Only the constructor that takes a handler assigns this. With the designer constructor it
        /// stays null, so LoadSetting skips loading, and in SaveSetting the first write throws into
        /// the catch that logs it.
        /// </summary>
        protected ConfigHandler m_configHandler;

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on the Dispose path. On the finalizer path (disposing
			// false), only the base call runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region 元件設計工具產生的程式碼
        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            this.gbCandiWindowColor = new System.Windows.Forms.GroupBox();
            this.rbCandidateColorBlue = new System.Windows.Forms.RadioButton();
            this.rbCandidateColorWhite = new System.Windows.Forms.RadioButton();
            this.gbCaretMode = new System.Windows.Forms.GroupBox();
            this.rbFollowCaretMode = new System.Windows.Forms.RadioButton();
            this.rbGoingMode = new System.Windows.Forms.RadioButton();
            this.rbPhoneticMode = new System.Windows.Forms.RadioButton();
            this.gbCandiDisplayMode = new System.Windows.Forms.GroupBox();
            this.rbCadiH = new System.Windows.Forms.RadioButton();
            this.rbCadiV = new System.Windows.Forms.RadioButton();
            this.gbCustFontSize = new System.Windows.Forms.GroupBox();
            this.nudCandiCustomFontSize = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudCompCustomFontSize = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.gbCandiWindowColor.SuspendLayout();
            this.gbCaretMode.SuspendLayout();
            this.gbCandiDisplayMode.SuspendLayout();
            this.gbCustFontSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCandiCustomFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCompCustomFontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // gbCandiWindowColor
            // 
            this.gbCandiWindowColor.Controls.Add(this.rbCandidateColorBlue);
            this.gbCandiWindowColor.Controls.Add(this.rbCandidateColorWhite);
            this.gbCandiWindowColor.Enabled = false;
            this.gbCandiWindowColor.Location = new System.Drawing.Point(42, 273);
            this.gbCandiWindowColor.Name = "gbCandiWindowColor";
            this.gbCandiWindowColor.Size = new System.Drawing.Size(350, 58);
            this.gbCandiWindowColor.TabIndex = 23;
            this.gbCandiWindowColor.TabStop = false;
            this.gbCandiWindowColor.Text = "選字視窗色彩";
            this.gbCandiWindowColor.Visible = false;
            // 
            // rbCandidateColorBlue
            // 
            this.rbCandidateColorBlue.AutoSize = true;
            this.rbCandidateColorBlue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCandidateColorBlue.Location = new System.Drawing.Point(150, 26);
            this.rbCandidateColorBlue.Name = "rbCandidateColorBlue";
            this.rbCandidateColorBlue.Size = new System.Drawing.Size(59, 16);
            this.rbCandidateColorBlue.TabIndex = 8;
            this.rbCandidateColorBlue.TabStop = true;
            this.rbCandidateColorBlue.Text = "耀眼藍";
            this.rbCandidateColorBlue.UseVisualStyleBackColor = true;
            // 
            // rbCandidateColorWhite
            // 
            this.rbCandidateColorWhite.AutoSize = true;
            this.rbCandidateColorWhite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCandidateColorWhite.Location = new System.Drawing.Point(16, 26);
            this.rbCandidateColorWhite.Name = "rbCandidateColorWhite";
            this.rbCandidateColorWhite.Size = new System.Drawing.Size(59, 16);
            this.rbCandidateColorWhite.TabIndex = 7;
            this.rbCandidateColorWhite.TabStop = true;
            this.rbCandidateColorWhite.Text = "純淨白";
            this.rbCandidateColorWhite.UseVisualStyleBackColor = true;
            // 
            // gbCaretMode
            // 
            this.gbCaretMode.Controls.Add(this.rbFollowCaretMode);
            this.gbCaretMode.Controls.Add(this.rbGoingMode);
            this.gbCaretMode.Controls.Add(this.rbPhoneticMode);
            this.gbCaretMode.Location = new System.Drawing.Point(42, 24);
            this.gbCaretMode.Name = "gbCaretMode";
            this.gbCaretMode.Size = new System.Drawing.Size(350, 86);
            this.gbCaretMode.TabIndex = 20;
            this.gbCaretMode.TabStop = false;
            this.gbCaretMode.Text = "輸入視窗";
            // 
            // rbFollowCaretMode
            // 
            this.rbFollowCaretMode.AutoSize = true;
            this.rbFollowCaretMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbFollowCaretMode.Location = new System.Drawing.Point(16, 26);
            this.rbFollowCaretMode.Name = "rbFollowCaretMode";
            this.rbFollowCaretMode.Size = new System.Drawing.Size(135, 16);
            this.rbFollowCaretMode.TabIndex = 0;
            this.rbFollowCaretMode.Text = "自然游標跟隨模式(&G)";
            this.rbFollowCaretMode.UseVisualStyleBackColor = true;
            // 
            // rbGoingMode
            // 
            this.rbGoingMode.AutoSize = true;
            this.rbGoingMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbGoingMode.Location = new System.Drawing.Point(16, 56);
            this.rbGoingMode.Name = "rbGoingMode";
            this.rbGoingMode.Size = new System.Drawing.Size(133, 16);
            this.rbGoingMode.TabIndex = 2;
            this.rbGoingMode.Text = "固定輸入視窗模式(&F)";
            this.rbGoingMode.UseVisualStyleBackColor = true;
            // 
            // rbPhoneticMode
            // 
            this.rbPhoneticMode.AutoSize = true;
            this.rbPhoneticMode.Checked = true;
            this.rbPhoneticMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbPhoneticMode.Location = new System.Drawing.Point(162, 26);
            this.rbPhoneticMode.Name = "rbPhoneticMode";
            this.rbPhoneticMode.Size = new System.Drawing.Size(158, 16);
            this.rbPhoneticMode.TabIndex = 1;
            this.rbPhoneticMode.TabStop = true;
            this.rbPhoneticMode.Text = "Windows游標跟隨模式(&W)";
            this.rbPhoneticMode.UseVisualStyleBackColor = true;
            this.rbPhoneticMode.CheckedChanged += new System.EventHandler(this.rbPhoneticMode_CheckedChanged);
            // 
            // gbCandiDisplayMode
            // 
            this.gbCandiDisplayMode.Controls.Add(this.rbCadiH);
            this.gbCandiDisplayMode.Controls.Add(this.rbCadiV);
            this.gbCandiDisplayMode.Enabled = false;
            this.gbCandiDisplayMode.Location = new System.Drawing.Point(42, 203);
            this.gbCandiDisplayMode.Name = "gbCandiDisplayMode";
            this.gbCandiDisplayMode.Size = new System.Drawing.Size(350, 57);
            this.gbCandiDisplayMode.TabIndex = 22;
            this.gbCandiDisplayMode.TabStop = false;
            this.gbCandiDisplayMode.Text = "選字視窗顯示方向";
            this.gbCandiDisplayMode.Visible = false;
            // 
            // rbCadiH
            // 
            this.rbCadiH.AutoSize = true;
            this.rbCadiH.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCadiH.Location = new System.Drawing.Point(150, 26);
            this.rbCadiH.Name = "rbCadiH";
            this.rbCadiH.Size = new System.Drawing.Size(71, 16);
            this.rbCadiH.TabIndex = 6;
            this.rbCadiH.TabStop = true;
            this.rbCadiH.Text = "橫式顯示";
            this.rbCadiH.UseVisualStyleBackColor = true;
            // 
            // rbCadiV
            // 
            this.rbCadiV.AutoSize = true;
            this.rbCadiV.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbCadiV.Location = new System.Drawing.Point(16, 26);
            this.rbCadiV.Name = "rbCadiV";
            this.rbCadiV.Size = new System.Drawing.Size(71, 16);
            this.rbCadiV.TabIndex = 5;
            this.rbCadiV.TabStop = true;
            this.rbCadiV.Text = "直式顯示";
            this.rbCadiV.UseVisualStyleBackColor = true;
            // 
            // gbCustFontSize
            // 
            this.gbCustFontSize.Controls.Add(this.nudCandiCustomFontSize);
            this.gbCustFontSize.Controls.Add(this.label3);
            this.gbCustFontSize.Controls.Add(this.nudCompCustomFontSize);
            this.gbCustFontSize.Controls.Add(this.label2);
            this.gbCustFontSize.Enabled = false;
            this.gbCustFontSize.Location = new System.Drawing.Point(42, 127);
            this.gbCustFontSize.Name = "gbCustFontSize";
            this.gbCustFontSize.Size = new System.Drawing.Size(350, 60);
            this.gbCustFontSize.TabIndex = 21;
            this.gbCustFontSize.TabStop = false;
            this.gbCustFontSize.Text = "字體大小";
            this.gbCustFontSize.Visible = false;
            // 
            // nudCandiCustomFontSize
            // 
            this.nudCandiCustomFontSize.Location = new System.Drawing.Point(274, 26);
            this.nudCandiCustomFontSize.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nudCandiCustomFontSize.Minimum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.nudCandiCustomFontSize.Name = "nudCandiCustomFontSize";
            this.nudCandiCustomFontSize.Size = new System.Drawing.Size(43, 22);
            this.nudCandiCustomFontSize.TabIndex = 4;
            this.nudCandiCustomFontSize.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(16, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "輸入行視窗";
            // 
            // nudCompCustomFontSize
            // 
            this.nudCompCustomFontSize.Location = new System.Drawing.Point(90, 26);
            this.nudCompCustomFontSize.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudCompCustomFontSize.Minimum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.nudCompCustomFontSize.Name = "nudCompCustomFontSize";
            this.nudCompCustomFontSize.Size = new System.Drawing.Size(43, 22);
            this.nudCompCustomFontSize.TabIndex = 3;
            this.nudCompCustomFontSize.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(152, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "同音同碼候選字視窗";
            // 
            // IMEOFWindowsSettingBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbCandiWindowColor);
            this.Controls.Add(this.gbCaretMode);
            this.Controls.Add(this.gbCandiDisplayMode);
            this.Controls.Add(this.gbCustFontSize);
            this.Name = "IMEOFWindowsSettingBase";
            this.Size = new System.Drawing.Size(435, 445);
            this.gbCandiWindowColor.ResumeLayout(false);
            this.gbCandiWindowColor.PerformLayout();
            this.gbCaretMode.ResumeLayout(false);
            this.gbCaretMode.PerformLayout();
            this.gbCandiDisplayMode.ResumeLayout(false);
            this.gbCandiDisplayMode.PerformLayout();
            this.gbCustFontSize.ResumeLayout(false);
            this.gbCustFontSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCandiCustomFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCompCustomFontSize)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion        

		/// <summary>
		/// Runs without a handler, DisableFeature or LoadSetting, so the layout keeps
		/// InitializeComponent's defaults. Those defaults already hide and disable the three
		/// optional groups.
		/// </summary>
		public IMEOFWindowsSettingBase()
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();
		}

        public IMEOFWindowsSettingBase(ConfigHandler configHandler) 
        {
            // This must come first, because DisableFeature and LoadSetting both touch the controls
            // it creates.
            InitializeComponent(); 
            m_configHandler = configHandler;    
            // DisableFeature is virtual, so a subclass override runs here, before the subclass
            // constructor body. It sets the groups' state before LoadSetting, so the loaded caret
            // mode can then disable them through rbPhoneticMode_CheckedChanged.
            DisableFeature();
            LoadSetting();
        }
      
        //子類別需override
        protected virtual void DisableFeature() {
            // The base edition hides and disables all three optional groups.
            gbCustFontSize.Visible = false;
            gbCustFontSize.Enabled = false;
            gbCandiDisplayMode.Visible = false;
            gbCandiDisplayMode.Enabled = false;
            gbCandiWindowColor.Visible = false;
            gbCandiWindowColor.Enabled = false;
        }

        /// <summary>
        /// This only ever disables. It never re-enables groups when another mode is checked.
        /// </summary>
        public void SwitchStatus() {
            // Performs the same disabling as the checked branch of the CheckedChanged handler, but
            // can be called from outside.
            if (rbPhoneticMode.Checked) {
                gbCandiWindowColor.Enabled = gbCandiDisplayMode.Enabled = gbCustFontSize.Enabled = false;
            }
        }

        /// <summary>
        /// InitializeComponent wires this to rbPhoneticMode.CheckedChanged. It therefore also runs
        /// when LoadSetting moves the check to or from that button.
        /// </summary>
        protected void rbPhoneticMode_CheckedChanged(object sender, EventArgs e)
        {
            // The font size, direction and color groups apply only outside Windows caret-follow
            // mode.
            if (rbPhoneticMode.Checked)
            {
                gbCandiWindowColor.Enabled = gbCandiDisplayMode.Enabled = gbCustFontSize.Enabled = false;
            }
            else 
            {
                // Only Enabled changes here. A group that DisableFeature hid stays hidden even
                // when it becomes enabled.
                gbCandiWindowColor.Enabled = gbCandiDisplayMode.Enabled = gbCustFontSize.Enabled = true;
            }
        }

        /// <summary>
        /// Returns 24 in Windows caret-follow mode. Otherwise it returns the number of glyphs that
        /// fit across the screen, capped at 24.
        /// </summary>
        protected int CalculateMaxBufferLength() 
        {
            if (rbPhoneticMode.Checked)
            {
                return  MAX_BUFFER_LENGTH;
            }
            else
            { 
                // Line length is how many copies of one glyph fit across the primary screen at the
                // input-line font size.
                Graphics g = this.CreateGraphics();
                string strMsg = "測";

                int iCompFontSize = Convert.ToInt32(nudCompCustomFontSize.Value);

                // The font is given in points but measured in pixels of this control's Graphics,
                // so the result also depends on display DPI.
                Font ft = new Font("PMingLiU", iCompFontSize, GraphicsUnit.Point);
                Size proposedSize = new Size(((Math.Abs(iCompFontSize)) * strMsg.Length), Math.Abs(iCompFontSize));
                TextFormatFlags flags = TextFormatFlags.Default;

                Size sizeText = TextRenderer.MeasureText(g, "測", ft, proposedSize, flags);
                // Both the font and the Graphics are disposed right after the single measurement
                // they are needed for.
                ft.Dispose();
                g.Dispose();
                // Integer division truncates. A glyph 80 px wide on a 1366 px screen gives 17. A
                // 32 px glyph on a 1920 px screen gives 60, which is capped to 24 below.
                int maxBufferLength =  Screen.PrimaryScreen.Bounds.Width / sizeText.Width;                
                
                // Example: a 60-glyph result returns 24, and a 17-glyph result returns 17
                // unchanged.
                if (maxBufferLength > MAX_BUFFER_LENGTH)
                {
                    return MAX_BUFFER_LENGTH;
                }
                else 
                {
                    return maxBufferLength;
                }
            }
        }

        public virtual void LoadSetting() 
        {
            // With no handler or no config file, the designer defaults stay: Windows caret-follow
            // mode and sizes 24 and 12.
            if (m_configHandler != null && m_configHandler.configFileExist)
            {
                try
                {

                    // Every handler value is read into a local first, so a getter that throws does
                    // so before any control has changed.
                    uint customCompDisplayFontSize = m_configHandler.customCompDisplayFontSize;
                    uint customCandiDisplayFontSize = m_configHandler.customCandiDisplayFontSize;
                    bool bCaretFollowCaret = m_configHandler.followCaretMode;
                    bool bCaretPhoneticMode = m_configHandler.caretPhoneticMode;
                    bool bCaretGoingMode = m_configHandler.caretGoingMode;
                    bool isCandidateWindowVertical = m_configHandler.candidateUseVerticalMode;
                    string sCandidateColor = m_configHandler.candidateColor;

                    // Any value other than "Blue", including null, selects white.
                    if (sCandidateColor == "Blue")
                    {
                        // Checking one color button unchecks the other, because both sit in
                        // gbCandiWindowColor.
                        rbCandidateColorBlue.Checked = true;
                    }
                    else
                    {
                        rbCandidateColorWhite.Checked = true;
                    }     

                    // If all three flags are false, the panel falls back to Windows caret-follow
                    // mode.
                    if (!bCaretFollowCaret && !bCaretPhoneticMode && !bCaretGoingMode)
                    {
                        // The designer already checks this button. Setting it to true again raises
                        // no CheckedChanged, so the groups keep the state that DisableFeature gave
                        // them.
                        rbPhoneticMode.Checked = true;
                    }
                    else
                    {
                        // Checking a radio button unchecks its siblings, so if several flags are
                        // true, the last true one in this order stays checked.
                        rbFollowCaretMode.Checked = bCaretFollowCaret;
                        rbPhoneticMode.Checked = bCaretPhoneticMode;
                        // Setting false on a button that is already unchecked does nothing.
                        // Example: flags (true, false, false) check follow mode, which unchecks
                        // Windows mode and fires the handler that enables the groups. The two
                        // false assignments then change nothing.
                        rbGoingMode.Checked = bCaretGoingMode;       
                    }

                    if (isCandidateWindowVertical)
                    {
                        // The vertical and horizontal buttons share gbCandiDisplayMode, so
                        // checking one clears the other.
                        rbCadiV.Checked = true;
                    }
                    else
                    {
                        rbCadiH.Checked = true;
                    }

                    // A size outside the control's range (12–50 here, 12–25 below) throws. The
                    // catch only logs it, so a bad first size leaves the second at its default.
                    nudCompCustomFontSize.Value = customCompDisplayFontSize;
                    nudCandiCustomFontSize.Value = customCandiDisplayFontSize;

                
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed. The panel keeps whatever was applied before
                    // the failure.
                    CSharpShareCode.FileLogController.WriteToErrLog("LoadDataFromConfigXML()", ex);
                }
            }
        }

        /// <summary>
        /// Writes the handler fields and then calls Save. If any step throws, Save is not reached,
        /// but the fields already assigned keep their new values on the handler.
        /// </summary>
        public virtual void SaveSetting() 
        {
            try
            {
                // At most one of these three is true, because the buttons share gbCaretMode.
                m_configHandler.followCaretMode = rbFollowCaretMode.Checked;
                m_configHandler.caretPhoneticMode = rbPhoneticMode.Checked;
                m_configHandler.caretGoingMode = rbGoingMode.Checked;
                // Stored as a string. It is computed from the current mode and the input-line font
                // size.
                m_configHandler.maxBufferLength = CalculateMaxBufferLength().ToString();

                m_configHandler.Save();
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so callers get no sign that the save did
                // not happen.
                CSharpShareCode.FileLogController.WriteToErrLog("SaveDataFromConfigXML()", ex);
            }
        }
	}
}
