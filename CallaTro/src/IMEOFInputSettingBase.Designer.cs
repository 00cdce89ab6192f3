using CSharpShareCode;

namespace CallaTro {
    partial class IMEOFInputSettingBase {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected  override void Dispose( bool disposing )
        {
            // The container is only created when the designer adds components that need it, so it
            // can be null here.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的任何內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTYToleranceSubstitute = new System.Windows.Forms.CheckBox();
            this.cbHYToleranceSubstitute = new System.Windows.Forms.CheckBox();
            this.m_gbCapslockSwitch = new System.Windows.Forms.GroupBox();
            this.m_rdBnSwitchWithCapslock = new System.Windows.Forms.RadioButton();
            this.m_rdBnSwitchWithShift = new System.Windows.Forms.RadioButton();
            this.m_gbUpKeyFunc = new System.Windows.Forms.GroupBox();
            this.lblCtrlUpKeyNote = new System.Windows.Forms.Label();
            this.af_lblUpKeyShortCut = new System.Windows.Forms.Label();
            this.m_rbBuShou = new System.Windows.Forms.RadioButton();
            this.m_rbJinYin = new System.Windows.Forms.RadioButton();
            this.m_gbSpaceKeyFunc = new System.Windows.Forms.GroupBox();
            this.m_rbSwitch5Word = new System.Windows.Forms.RadioButton();
            this.m_InputSpace = new System.Windows.Forms.RadioButton();
            this.m_rbOpenCandi = new System.Windows.Forms.RadioButton();
            this.m_gbGenSetting = new System.Windows.Forms.GroupBox();
            this.lblSearchTypeIINote = new System.Windows.Forms.Label();
            this.cbChineseSearchTypingII = new System.Windows.Forms.CheckBox();
            this.m_cbWarningBeep = new System.Windows.Forms.CheckBox();
            this.m_cbClearOnError = new System.Windows.Forms.CheckBox();
            this.m_cbChineseSearchTypingSetting = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbSubSeqMode = new System.Windows.Forms.CheckBox();
            this.m_cbAcronymMode = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.m_gbCapslockSwitch.SuspendLayout();
            this.m_gbUpKeyFunc.SuspendLayout();
            this.m_gbSpaceKeyFunc.SuspendLayout();
            this.m_gbGenSetting.SuspendLayout();
            this.m_cbChineseSearchTypingSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbTYToleranceSubstitute);
            this.groupBox1.Controls.Add(this.cbHYToleranceSubstitute);
            this.groupBox1.Location = new System.Drawing.Point(39, 173);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(351, 61);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "拼音容錯";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(109, 473);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(320, 16);
            this.label5.TabIndex = 12;
            this.label5.Text = "「拼音容錯」功能選取後．將自動關閉「第二代中文快打」";
            this.label5.Visible = false;
            // 
            // cbTYToleranceSubstitute
            // 
            this.cbTYToleranceSubstitute.AutoSize = true;
            this.cbTYToleranceSubstitute.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbTYToleranceSubstitute.Location = new System.Drawing.Point(176, 28);
            this.cbTYToleranceSubstitute.Name = "cbTYToleranceSubstitute";
            this.cbTYToleranceSubstitute.Size = new System.Drawing.Size(96, 16);
            this.cbTYToleranceSubstitute.TabIndex = 9;
            this.cbTYToleranceSubstitute.Text = "通用拼音容錯";
            this.cbTYToleranceSubstitute.UseVisualStyleBackColor = true;
            // 
            // cbHYToleranceSubstitute
            // 
            this.cbHYToleranceSubstitute.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbHYToleranceSubstitute.Location = new System.Drawing.Point(29, 26);
            this.cbHYToleranceSubstitute.Name = "cbHYToleranceSubstitute";
            this.cbHYToleranceSubstitute.Size = new System.Drawing.Size(141, 23);
            this.cbHYToleranceSubstitute.TabIndex = 8;
            this.cbHYToleranceSubstitute.Text = "漢語拼音容錯";
            this.cbHYToleranceSubstitute.UseVisualStyleBackColor = true;
            // 
            // m_gbCapslockSwitch
            // 
            this.m_gbCapslockSwitch.Controls.Add(this.m_rdBnSwitchWithCapslock);
            this.m_gbCapslockSwitch.Controls.Add(this.m_rdBnSwitchWithShift);
            this.m_gbCapslockSwitch.Location = new System.Drawing.Point(39, 100);
            this.m_gbCapslockSwitch.Name = "m_gbCapslockSwitch";
            this.m_gbCapslockSwitch.Size = new System.Drawing.Size(350, 61);
            this.m_gbCapslockSwitch.TabIndex = 14;
            this.m_gbCapslockSwitch.TabStop = false;
            this.m_gbCapslockSwitch.Text = "用來切換中英文的按鍵";
            // 
            // m_rdBnSwitchWithCapslock
            // 
            this.m_rdBnSwitchWithCapslock.AutoSize = true;
            this.m_rdBnSwitchWithCapslock.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rdBnSwitchWithCapslock.Location = new System.Drawing.Point(176, 27);
            this.m_rdBnSwitchWithCapslock.Name = "m_rdBnSwitchWithCapslock";
            this.m_rdBnSwitchWithCapslock.Size = new System.Drawing.Size(76, 16);
            this.m_rdBnSwitchWithCapslock.TabIndex = 7;
            this.m_rdBnSwitchWithCapslock.Text = "&Caps Lock ";
            this.m_rdBnSwitchWithCapslock.UseVisualStyleBackColor = true;
            // 
            // m_rdBnSwitchWithShift
            // 
            this.m_rdBnSwitchWithShift.AutoSize = true;
            this.m_rdBnSwitchWithShift.Checked = true;
            this.m_rdBnSwitchWithShift.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rdBnSwitchWithShift.Location = new System.Drawing.Point(28, 27);
            this.m_rdBnSwitchWithShift.Name = "m_rdBnSwitchWithShift";
            this.m_rdBnSwitchWithShift.Size = new System.Drawing.Size(45, 16);
            this.m_rdBnSwitchWithShift.TabIndex = 6;
            this.m_rdBnSwitchWithShift.TabStop = true;
            this.m_rdBnSwitchWithShift.Text = "Shift";
            this.m_rdBnSwitchWithShift.UseVisualStyleBackColor = true;
            // 
            // m_gbUpKeyFunc
            // 
            this.m_gbUpKeyFunc.Controls.Add(this.lblCtrlUpKeyNote);
            this.m_gbUpKeyFunc.Controls.Add(this.af_lblUpKeyShortCut);
            this.m_gbUpKeyFunc.Controls.Add(this.m_rbBuShou);
            this.m_gbUpKeyFunc.Controls.Add(this.m_rbJinYin);
            this.m_gbUpKeyFunc.Location = new System.Drawing.Point(39, 28);
            this.m_gbUpKeyFunc.Name = "m_gbUpKeyFunc";
            this.m_gbUpKeyFunc.Size = new System.Drawing.Size(351, 60);
            this.m_gbUpKeyFunc.TabIndex = 13;
            this.m_gbUpKeyFunc.TabStop = false;
            this.m_gbUpKeyFunc.Text = "按方向鍵「↑」開啟";
            // 
            // lblCtrlUpKeyNote
            // 
            this.lblCtrlUpKeyNote.AutoSize = true;
            this.lblCtrlUpKeyNote.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.lblCtrlUpKeyNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblCtrlUpKeyNote.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCtrlUpKeyNote.Location = new System.Drawing.Point(29, 38);
            this.lblCtrlUpKeyNote.Name = "lblCtrlUpKeyNote";
            this.lblCtrlUpKeyNote.Size = new System.Drawing.Size(320, 16);
            this.lblCtrlUpKeyNote.TabIndex = 11;
            this.lblCtrlUpKeyNote.Text = "旗艦版按「Ctrl」+「↑」可切換至搜尋/翻譯/字典網站查詢";
            // 
            // af_lblUpKeyShortCut
            // 
            this.af_lblUpKeyShortCut.AutoSize = true;
            this.af_lblUpKeyShortCut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.af_lblUpKeyShortCut.Location = new System.Drawing.Point(228, 0);
            this.af_lblUpKeyShortCut.Name = "af_lblUpKeyShortCut";
            this.af_lblUpKeyShortCut.Size = new System.Drawing.Size(60, 12);
            this.af_lblUpKeyShortCut.TabIndex = 1;
            this.af_lblUpKeyShortCut.Text = "Ctrl+Alt+W";
            // 
            // m_rbBuShou
            // 
            this.m_rbBuShou.AutoSize = true;
            this.m_rbBuShou.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbBuShou.Location = new System.Drawing.Point(176, 18);
            this.m_rbBuShou.Name = "m_rbBuShou";
            this.m_rbBuShou.Size = new System.Drawing.Size(83, 16);
            this.m_rbBuShou.TabIndex = 1;
            this.m_rbBuShou.Text = "部首筆劃表";
            this.m_rbBuShou.UseVisualStyleBackColor = true;
            // 
            // m_rbJinYin
            // 
            this.m_rbJinYin.AutoSize = true;
            this.m_rbJinYin.Checked = true;
            this.m_rbJinYin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbJinYin.Location = new System.Drawing.Point(29, 18);
            this.m_rbJinYin.Name = "m_rbJinYin";
            this.m_rbJinYin.Size = new System.Drawing.Size(59, 16);
            this.m_rbJinYin.TabIndex = 0;
            this.m_rbJinYin.TabStop = true;
            this.m_rbJinYin.Text = "近音表";
            this.m_rbJinYin.UseVisualStyleBackColor = true;
            // 
            // m_gbSpaceKeyFunc
            // 
            this.m_gbSpaceKeyFunc.Controls.Add(this.m_rbSwitch5Word);
            this.m_gbSpaceKeyFunc.Controls.Add(this.m_InputSpace);
            this.m_gbSpaceKeyFunc.Controls.Add(this.m_rbOpenCandi);
            this.m_gbSpaceKeyFunc.Location = new System.Drawing.Point(39, 246);
            this.m_gbSpaceKeyFunc.Name = "m_gbSpaceKeyFunc";
            this.m_gbSpaceKeyFunc.Size = new System.Drawing.Size(351, 79);
            this.m_gbSpaceKeyFunc.TabIndex = 11;
            this.m_gbSpaceKeyFunc.TabStop = false;
            this.m_gbSpaceKeyFunc.Text = "空白鍵功能";
            // 
            // m_rbSwitch5Word
            // 
            this.m_rbSwitch5Word.AutoSize = true;
            this.m_rbSwitch5Word.Checked = true;
            this.m_rbSwitch5Word.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbSwitch5Word.Location = new System.Drawing.Point(176, 25);
            this.m_rbSwitch5Word.Name = "m_rbSwitch5Word";
            this.m_rbSwitch5Word.Size = new System.Drawing.Size(156, 16);
            this.m_rbSwitch5Word.TabIndex = 3;
            this.m_rbSwitch5Word.TabStop = true;
            this.m_rbSwitch5Word.Text = "快速切換常用字-前5字(&T)";
            this.m_rbSwitch5Word.UseVisualStyleBackColor = true;
            // 
            // m_InputSpace
            // 
            this.m_InputSpace.AutoSize = true;
            this.m_InputSpace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_InputSpace.Location = new System.Drawing.Point(29, 51);
            this.m_InputSpace.Name = "m_InputSpace";
            this.m_InputSpace.Size = new System.Drawing.Size(85, 16);
            this.m_InputSpace.TabIndex = 4;
            this.m_InputSpace.Text = "輸入空白(&S)";
            this.m_InputSpace.UseVisualStyleBackColor = true;
            // 
            // m_rbOpenCandi
            // 
            this.m_rbOpenCandi.AutoSize = true;
            this.m_rbOpenCandi.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbOpenCandi.Location = new System.Drawing.Point(29, 25);
            this.m_rbOpenCandi.Name = "m_rbOpenCandi";
            this.m_rbOpenCandi.Size = new System.Drawing.Size(111, 16);
            this.m_rbOpenCandi.TabIndex = 2;
            this.m_rbOpenCandi.Text = "開啟候選列表(&D)";
            this.m_rbOpenCandi.UseVisualStyleBackColor = true;
            // 
            // m_gbGenSetting
            // 
            this.m_gbGenSetting.Controls.Add(this.lblSearchTypeIINote);
            this.m_gbGenSetting.Controls.Add(this.m_cbWarningBeep);
            this.m_gbGenSetting.Controls.Add(this.m_cbClearOnError);
            this.m_gbGenSetting.Location = new System.Drawing.Point(39, 403);
            this.m_gbGenSetting.Name = "m_gbGenSetting";
            this.m_gbGenSetting.Size = new System.Drawing.Size(351, 56);
            this.m_gbGenSetting.TabIndex = 12;
            this.m_gbGenSetting.TabStop = false;
            this.m_gbGenSetting.Text = "設定";
            // 
            // lblSearchTypeIINote
            // 
            this.lblSearchTypeIINote.AutoSize = true;
            this.lblSearchTypeIINote.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.lblSearchTypeIINote.ForeColor = System.Drawing.Color.DimGray;
            this.lblSearchTypeIINote.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSearchTypeIINote.Location = new System.Drawing.Point(29, 70);
            this.lblSearchTypeIINote.Name = "lblSearchTypeIINote";
            this.lblSearchTypeIINote.Size = new System.Drawing.Size(296, 16);
            this.lblSearchTypeIINote.TabIndex = 13;
            this.lblSearchTypeIINote.Text = "如要使用「第二代中文快打」，請先取消「拼音容錯」";
            this.lblSearchTypeIINote.Visible = false;
            // 
            // m_cbWarningBeep
            // 
            this.m_cbWarningBeep.AutoSize = true;
            this.m_cbWarningBeep.Checked = true;
            this.m_cbWarningBeep.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbWarningBeep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_cbWarningBeep.Location = new System.Drawing.Point(176, 22);
            this.m_cbWarningBeep.Name = "m_cbWarningBeep";
            this.m_cbWarningBeep.Size = new System.Drawing.Size(132, 16);
            this.m_cbWarningBeep.TabIndex = 9;
            this.m_cbWarningBeep.Text = "輸入錯誤時發出嗶聲";
            this.m_cbWarningBeep.UseVisualStyleBackColor = true;
            // 
            // m_cbClearOnError
            // 
            this.m_cbClearOnError.Checked = true;
            this.m_cbClearOnError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbClearOnError.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_cbClearOnError.Location = new System.Drawing.Point(29, 20);
            this.m_cbClearOnError.Name = "m_cbClearOnError";
            this.m_cbClearOnError.Size = new System.Drawing.Size(141, 23);
            this.m_cbClearOnError.TabIndex = 8;
            this.m_cbClearOnError.Text = "輸入錯誤時自動清除";
            this.m_cbClearOnError.UseVisualStyleBackColor = true;
            // 
            // m_cbChineseSearchTypingSetting
            // 
            this.m_cbChineseSearchTypingSetting.Controls.Add(this.label1);
            this.m_cbChineseSearchTypingSetting.Controls.Add(this.m_cbSubSeqMode);
            this.m_cbChineseSearchTypingSetting.Controls.Add(this.m_cbAcronymMode);
            this.m_cbChineseSearchTypingSetting.Location = new System.Drawing.Point(39, 337);
            this.m_cbChineseSearchTypingSetting.Name = "m_cbChineseSearchTypingSetting";
            this.m_cbChineseSearchTypingSetting.Size = new System.Drawing.Size(351, 56);
            this.m_cbChineseSearchTypingSetting.TabIndex = 14;
            this.m_cbChineseSearchTypingSetting.TabStop = false;
            this.m_cbChineseSearchTypingSetting.Text = "中文快打功能設定";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(29, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 16);
            this.label1.TabIndex = 13;
            this.label1.Text = "如要使用「第二代中文快打」，請先取消「拼音容錯」";
            this.label1.Visible = false;
            // 
            // m_cbSubSeqMode
            // 
            this.m_cbSubSeqMode.AutoSize = true;
            this.m_cbSubSeqMode.Checked = true;
            this.m_cbSubSeqMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbSubSeqMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_cbSubSeqMode.Location = new System.Drawing.Point(29, 22);
            this.m_cbSubSeqMode.Name = "m_cbSubSeqMode";
            this.m_cbSubSeqMode.Size = new System.Drawing.Size(96, 16);
            this.m_cbSubSeqMode.TabIndex = 9;
            this.m_cbSubSeqMode.Text = "開啟詞庫快打";
            this.m_cbSubSeqMode.UseVisualStyleBackColor = true;
            // 
            // m_cbAcronymMode
            // 
            this.m_cbAcronymMode.AutoSize = true;
            this.m_cbAcronymMode.Checked = true;
            this.m_cbAcronymMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cbAcronymMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_cbAcronymMode.Location = new System.Drawing.Point(176, 22);
            this.m_cbAcronymMode.Name = "m_cbAcronymMode";
            this.m_cbAcronymMode.Size = new System.Drawing.Size(96, 16);
            this.m_cbAcronymMode.TabIndex = 8;
            this.m_cbAcronymMode.Text = "開啟記憶快打";
            this.m_cbAcronymMode.UseVisualStyleBackColor = true;
            // 
            // cbChineseSearchTypingII
            // 
            this.cbChineseSearchTypingII.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbChineseSearchTypingII.Location = new System.Drawing.Point(51, 487);
            this.cbChineseSearchTypingII.Name = "cbChineseSearchTypingII";
            this.cbChineseSearchTypingII.Size = new System.Drawing.Size(141, 23);
            this.cbChineseSearchTypingII.TabIndex = 10;
            this.cbChineseSearchTypingII.Text = "啟動第二代中文快打";
            this.cbChineseSearchTypingII.UseVisualStyleBackColor = true;
            this.cbChineseSearchTypingII.Visible = false;
            // 
            // IMEOFInputSettingBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_cbChineseSearchTypingSetting );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.cbChineseSearchTypingII );
            this.Controls.Add( this.groupBox1 );
            this.Controls.Add( this.m_gbCapslockSwitch );
            this.Controls.Add( this.m_gbUpKeyFunc );
            this.Controls.Add( this.m_gbSpaceKeyFunc );
            this.Controls.Add( this.m_gbGenSetting );
            this.Name = "IMEOFInputSettingBase";
            this.Size = new System.Drawing.Size(429, 515);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.m_gbCapslockSwitch.ResumeLayout(false);
            this.m_gbCapslockSwitch.PerformLayout();
            this.m_gbUpKeyFunc.ResumeLayout(false);
            this.m_gbUpKeyFunc.PerformLayout();
            this.m_gbSpaceKeyFunc.ResumeLayout(false);
            this.m_gbSpaceKeyFunc.PerformLayout();
            this.m_gbGenSetting.ResumeLayout(false);
            this.m_gbGenSetting.PerformLayout();
            this.m_cbChineseSearchTypingSetting.ResumeLayout(false);
            this.m_cbChineseSearchTypingSetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Designer MSG Code
        /// <summary>
        /// Starts hidden, like the other notes about the second-generation quick typing.
        /// </summary>
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.CheckBox cbTYToleranceSubstitute;
        public System.Windows.Forms.CheckBox cbHYToleranceSubstitute;
        /// <summary>
        /// Both switch-key buttons sit in m_gbCapslockSwitch, so checking one clears the other.
        /// Shift is the default until a setting is loaded.
        /// </summary>
        public System.Windows.Forms.RadioButton m_rdBnSwitchWithCapslock;
        public System.Windows.Forms.RadioButton m_rdBnSwitchWithShift;
        public System.Windows.Forms.Label lblCtrlUpKeyNote;
        /// <summary>
        /// DisableFeature hides this label together with m_rbBuShou.
        /// </summary>
        public System.Windows.Forms.Label af_lblUpKeyShortCut;
        public System.Windows.Forms.RadioButton m_rbBuShou;
        public System.Windows.Forms.RadioButton m_rbJinYin;
        /// <summary>
        /// Checked by default. It stays checked when loading fails or the saved value matches no
        /// case.
        /// </summary>
        public System.Windows.Forms.RadioButton m_rbSwitch5Word;
        public System.Windows.Forms.RadioButton m_InputSpace;
        public System.Windows.Forms.RadioButton m_rbOpenCandi;
        public System.Windows.Forms.Label lblSearchTypeIINote;
        /// <summary>
        /// Starts hidden, and SaveSetting always clears it.
        /// </summary>
        public System.Windows.Forms.CheckBox cbChineseSearchTypingII;
        public System.Windows.Forms.CheckBox m_cbWarningBeep;
        public System.Windows.Forms.CheckBox m_cbClearOnError;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.GroupBox m_gbCapslockSwitch;
        public System.Windows.Forms.GroupBox m_gbUpKeyFunc;
        public System.Windows.Forms.GroupBox m_gbSpaceKeyFunc;
        public System.Windows.Forms.GroupBox m_gbGenSetting;
        #endregion
        /// <summary>
        /// Despite the prefix, this is a GroupBox holding the two quick-typing checkboxes.
        /// </summary>
        public System.Windows.Forms.GroupBox m_cbChineseSearchTypingSetting;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.CheckBox m_cbSubSeqMode;
        public System.Windows.Forms.CheckBox m_cbAcronymMode;

    }
}
