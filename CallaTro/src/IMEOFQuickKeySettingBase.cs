/*
 * A WinForms user control with two groups of check boxes. The upper group lists input methods in
 * three quick-key groups (注音, 拼音, 拆碼); the lower group lists output filters reached with
 * Ctrl+Alt+H. The ConfigHandler constructor builds dictionaries that map module identifier strings
 * to their check boxes and then loads the saved skip lists through them. SaveSetting writes the
 * same four dictionaries back through PreferenceShareLibrary and saves the handler. CheckedChanged
 * handlers make sure each input-method group keeps at least one box checked.
 */
using Go9Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CSharpShareCode;

namespace CallaTro
{
    public class IMEOFQuickKeySettingBase : UserControl
    {
        #region 元件宣告

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.CheckBox cbOfTC2SCHanYuCode;
        public System.Windows.Forms.CheckBox cbOfTC2SCTongYong;
        public System.Windows.Forms.CheckBox cbOfTC2SCBpmf;
        public System.Windows.Forms.CheckBox cbOfTCHanYu;
        public System.Windows.Forms.CheckBox cbOfTCTongYong;
        public System.Windows.Forms.CheckBox cbOfTCBpmf;
        public System.Windows.Forms.CheckBox cbOfTongYong;
        public System.Windows.Forms.CheckBox cbOfHanYu;
        public System.Windows.Forms.CheckBox cbOfBraille;
        public System.Windows.Forms.CheckBox cbOfBpmf;
        public System.Windows.Forms.CheckBox cbOfTCtoSC;
        public System.Windows.Forms.CheckBox cbOfTChinese;
        public System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label label7;
        public System.Windows.Forms.CheckBox cbInputSimple;
        public System.Windows.Forms.CheckBox cbInputCJ;
        public System.Windows.Forms.CheckBox cbInputTone;
        public System.Windows.Forms.CheckBox cbInputHan;
        public System.Windows.Forms.CheckBox cbInputEten26;
        public System.Windows.Forms.CheckBox cbInputEten;
        public System.Windows.Forms.CheckBox cbInputHsu;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.CheckBox cbInputBPMF;

        /// <summary>
        /// Each dictionary maps a module identifier string to the check box that shows its state.
        /// LoadSetting and SaveSetting pass the dictionaries to PreferenceShareLibrary under one
        /// QuickKeyType each. A box with no entry here is neither loaded nor saved.
        /// </summary>
        protected Dictionary<string, CheckBox> m_QKSkipBPMFIMStringToRButton;
        protected Dictionary<string, CheckBox> m_QKSkipRadicalBasedIMStringToRButton;
        protected Dictionary<string, CheckBox> m_QKSkipBPinyinIMStringToRButton;
        protected Dictionary<string, CheckBox> m_QKSkipOutputFilterStringToRButton;
        /// <summary>
        /// Stays null when the parameterless constructor is used. In that case LoadSetting reads
        /// nothing.
        /// </summary>
        protected ConfigHandler m_configHandler;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every check box starts checked, so these are the states shown when no config file is
        /// loaded. Layout is suspended while children are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbOfTC2SCHanYuCode = new System.Windows.Forms.CheckBox();
            this.cbOfTC2SCTongYong = new System.Windows.Forms.CheckBox();
            this.cbOfTC2SCBpmf = new System.Windows.Forms.CheckBox();
            this.cbOfTCHanYu = new System.Windows.Forms.CheckBox();
            this.cbOfTCTongYong = new System.Windows.Forms.CheckBox();
            this.cbOfTCBpmf = new System.Windows.Forms.CheckBox();
            this.cbOfTongYong = new System.Windows.Forms.CheckBox();
            this.cbOfHanYu = new System.Windows.Forms.CheckBox();
            this.cbOfBraille = new System.Windows.Forms.CheckBox();
            this.cbOfBpmf = new System.Windows.Forms.CheckBox();
            this.cbOfTCtoSC = new System.Windows.Forms.CheckBox();
            this.cbOfTChinese = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbInputSimple = new System.Windows.Forms.CheckBox();
            this.cbInputCJ = new System.Windows.Forms.CheckBox();
            this.cbInputTone = new System.Windows.Forms.CheckBox();
            this.cbInputHan = new System.Windows.Forms.CheckBox();
            this.cbInputEten26 = new System.Windows.Forms.CheckBox();
            this.cbInputEten = new System.Windows.Forms.CheckBox();
            this.cbInputHsu = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbInputBPMF = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.cbOfTC2SCHanYuCode);
            this.groupBox2.Controls.Add(this.cbOfTC2SCTongYong);
            this.groupBox2.Controls.Add(this.cbOfTC2SCBpmf);
            this.groupBox2.Controls.Add(this.cbOfTCHanYu);
            this.groupBox2.Controls.Add(this.cbOfTCTongYong);
            this.groupBox2.Controls.Add(this.cbOfTCBpmf);
            this.groupBox2.Controls.Add(this.cbOfTongYong);
            this.groupBox2.Controls.Add(this.cbOfHanYu);
            this.groupBox2.Controls.Add(this.cbOfBraille);
            this.groupBox2.Controls.Add(this.cbOfBpmf);
            this.groupBox2.Controls.Add(this.cbOfTCtoSC);
            this.groupBox2.Controls.Add(this.cbOfTChinese);
            this.groupBox2.Location = new System.Drawing.Point(6, 165);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(352, 166);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "常用輸出碼快速鍵 ( Ctrl + Alt + H )";
            //
            // cbOfTC2SCHanYuCode
            //
            this.cbOfTC2SCHanYuCode.AutoSize = true;
            this.cbOfTC2SCHanYuCode.Checked = true;
            this.cbOfTC2SCHanYuCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTC2SCHanYuCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTC2SCHanYuCode.Location = new System.Drawing.Point(188, 69);
            this.cbOfTC2SCHanYuCode.Name = "cbOfTC2SCHanYuCode";
            this.cbOfTC2SCHanYuCode.Size = new System.Drawing.Size(126, 16);
            this.cbOfTC2SCHanYuCode.TabIndex = 16;
            this.cbOfTC2SCHanYuCode.Text = "簡體字+漢語拼音碼";
            this.cbOfTC2SCHanYuCode.UseVisualStyleBackColor = true;
            //
            // cbOfTC2SCTongYong
            //
            this.cbOfTC2SCTongYong.AutoSize = true;
            this.cbOfTC2SCTongYong.Checked = true;
            this.cbOfTC2SCTongYong.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTC2SCTongYong.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTC2SCTongYong.Location = new System.Drawing.Point(188, 93);
            this.cbOfTC2SCTongYong.Name = "cbOfTC2SCTongYong";
            this.cbOfTC2SCTongYong.Size = new System.Drawing.Size(126, 16);
            this.cbOfTC2SCTongYong.TabIndex = 17;
            this.cbOfTC2SCTongYong.Text = "簡體字+通用拼音碼";
            this.cbOfTC2SCTongYong.UseVisualStyleBackColor = true;
            //
            // cbOfTC2SCBpmf
            //
            this.cbOfTC2SCBpmf.AutoSize = true;
            this.cbOfTC2SCBpmf.Checked = true;
            this.cbOfTC2SCBpmf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTC2SCBpmf.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTC2SCBpmf.Location = new System.Drawing.Point(188, 45);
            this.cbOfTC2SCBpmf.Name = "cbOfTC2SCBpmf";
            this.cbOfTC2SCBpmf.Size = new System.Drawing.Size(102, 16);
            this.cbOfTC2SCBpmf.TabIndex = 15;
            this.cbOfTC2SCBpmf.Text = "簡體字+注音碼";
            this.cbOfTC2SCBpmf.UseVisualStyleBackColor = true;
            //
            // cbOfTCHanYu
            //
            this.cbOfTCHanYu.AutoSize = true;
            this.cbOfTCHanYu.Checked = true;
            this.cbOfTCHanYu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTCHanYu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTCHanYu.Location = new System.Drawing.Point(32, 69);
            this.cbOfTCHanYu.Name = "cbOfTCHanYu";
            this.cbOfTCHanYu.Size = new System.Drawing.Size(126, 16);
            this.cbOfTCHanYu.TabIndex = 10;
            this.cbOfTCHanYu.Text = "正體字+漢語拼音碼";
            this.cbOfTCHanYu.UseVisualStyleBackColor = true;
            //
            // cbOfTCTongYong
            //
            this.cbOfTCTongYong.AutoSize = true;
            this.cbOfTCTongYong.Checked = true;
            this.cbOfTCTongYong.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTCTongYong.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTCTongYong.Location = new System.Drawing.Point(32, 93);
            this.cbOfTCTongYong.Name = "cbOfTCTongYong";
            this.cbOfTCTongYong.Size = new System.Drawing.Size(126, 16);
            this.cbOfTCTongYong.TabIndex = 11;
            this.cbOfTCTongYong.Text = "正體字+通用拼音碼";
            this.cbOfTCTongYong.UseVisualStyleBackColor = true;
            //
            // cbOfTCBpmf
            //
            this.cbOfTCBpmf.AutoSize = true;
            this.cbOfTCBpmf.Checked = true;
            this.cbOfTCBpmf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTCBpmf.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTCBpmf.Location = new System.Drawing.Point(32, 45);
            this.cbOfTCBpmf.Name = "cbOfTCBpmf";
            this.cbOfTCBpmf.Size = new System.Drawing.Size(102, 16);
            this.cbOfTCBpmf.TabIndex = 9;
            this.cbOfTCBpmf.Text = "正體字+注音碼";
            this.cbOfTCBpmf.UseVisualStyleBackColor = true;
            //
            // cbOfTongYong
            //
            this.cbOfTongYong.AutoSize = true;
            this.cbOfTongYong.Checked = true;
            this.cbOfTongYong.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTongYong.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTongYong.Location = new System.Drawing.Point(188, 115);
            this.cbOfTongYong.Name = "cbOfTongYong";
            this.cbOfTongYong.Size = new System.Drawing.Size(84, 16);
            this.cbOfTongYong.TabIndex = 18;
            this.cbOfTongYong.Text = "通用拼音碼";
            this.cbOfTongYong.UseVisualStyleBackColor = true;
            //
            // cbOfHanYu
            //
            this.cbOfHanYu.AutoSize = true;
            this.cbOfHanYu.Checked = true;
            this.cbOfHanYu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfHanYu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfHanYu.Location = new System.Drawing.Point(31, 115);
            this.cbOfHanYu.Name = "cbOfHanYu";
            this.cbOfHanYu.Size = new System.Drawing.Size(84, 16);
            this.cbOfHanYu.TabIndex = 12;
            this.cbOfHanYu.Text = "漢語拼音碼";
            this.cbOfHanYu.UseVisualStyleBackColor = true;
            //
            // cbOfBraille
            //
            this.cbOfBraille.AutoSize = true;
            this.cbOfBraille.Checked = true;
            this.cbOfBraille.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfBraille.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfBraille.Location = new System.Drawing.Point(32, 137);
            this.cbOfBraille.Name = "cbOfBraille";
            this.cbOfBraille.Size = new System.Drawing.Size(60, 16);
            this.cbOfBraille.TabIndex = 13;
            this.cbOfBraille.Text = "點字碼";
            this.cbOfBraille.UseVisualStyleBackColor = true;
            //
            // cbOfBpmf
            //
            this.cbOfBpmf.AutoSize = true;
            this.cbOfBpmf.Checked = true;
            this.cbOfBpmf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfBpmf.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfBpmf.Location = new System.Drawing.Point(188, 137);
            this.cbOfBpmf.Name = "cbOfBpmf";
            this.cbOfBpmf.Size = new System.Drawing.Size(60, 16);
            this.cbOfBpmf.TabIndex = 19;
            this.cbOfBpmf.Text = "注音碼";
            this.cbOfBpmf.UseVisualStyleBackColor = true;
            //
            // cbOfTCtoSC
            //
            this.cbOfTCtoSC.AutoSize = true;
            this.cbOfTCtoSC.Checked = true;
            this.cbOfTCtoSC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTCtoSC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTCtoSC.Location = new System.Drawing.Point(188, 23);
            this.cbOfTCtoSC.Name = "cbOfTCtoSC";
            this.cbOfTCtoSC.Size = new System.Drawing.Size(60, 16);
            this.cbOfTCtoSC.TabIndex = 14;
            this.cbOfTCtoSC.Text = "簡體字";
            this.cbOfTCtoSC.UseVisualStyleBackColor = true;
            //
            // cbOfTChinese
            //
            this.cbOfTChinese.AutoSize = true;
            this.cbOfTChinese.Checked = true;
            this.cbOfTChinese.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOfTChinese.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbOfTChinese.Location = new System.Drawing.Point(31, 23);
            this.cbOfTChinese.Name = "cbOfTChinese";
            this.cbOfTChinese.Size = new System.Drawing.Size(60, 16);
            this.cbOfTChinese.TabIndex = 8;
            this.cbOfTChinese.Text = "正體字";
            this.cbOfTChinese.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cbInputSimple);
            this.groupBox1.Controls.Add(this.cbInputCJ);
            this.groupBox1.Controls.Add(this.cbInputTone);
            this.groupBox1.Controls.Add(this.cbInputHan);
            this.groupBox1.Controls.Add(this.cbInputEten26);
            this.groupBox1.Controls.Add(this.cbInputEten);
            this.groupBox1.Controls.Add(this.cbInputHsu);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cbInputBPMF);
            this.groupBox1.Location = new System.Drawing.Point(6, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 147);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "常用輸入法快速鍵";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(6, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 12);
            this.label7.TabIndex = 13;
            //
            // cbInputSimple
            //
            this.cbInputSimple.AutoSize = true;
            this.cbInputSimple.Checked = true;
            this.cbInputSimple.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputSimple.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputSimple.Location = new System.Drawing.Point(110, 118);
            this.cbInputSimple.Name = "cbInputSimple";
            this.cbInputSimple.Size = new System.Drawing.Size(48, 16);
            this.cbInputSimple.TabIndex = 7;
            this.cbInputSimple.Text = "簡易";
            this.cbInputSimple.UseVisualStyleBackColor = true;
            this.cbInputSimple.CheckedChanged += new System.EventHandler(this.cbInputSimple_CheckedChanged);
            //
            // cbInputCJ
            //
            this.cbInputCJ.AutoSize = true;
            this.cbInputCJ.Checked = true;
            this.cbInputCJ.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputCJ.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputCJ.Location = new System.Drawing.Point(32, 118);
            this.cbInputCJ.Name = "cbInputCJ";
            this.cbInputCJ.Size = new System.Drawing.Size(48, 16);
            this.cbInputCJ.TabIndex = 6;
            this.cbInputCJ.Text = "倉頡";
            this.cbInputCJ.UseVisualStyleBackColor = true;
            this.cbInputCJ.CheckedChanged += new System.EventHandler(this.cbInputCJ_CheckedChanged);
            //
            // cbInputTone
            //
            this.cbInputTone.AutoSize = true;
            this.cbInputTone.Checked = true;
            this.cbInputTone.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputTone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputTone.Location = new System.Drawing.Point(110, 80);
            this.cbInputTone.Name = "cbInputTone";
            this.cbInputTone.Size = new System.Drawing.Size(72, 16);
            this.cbInputTone.TabIndex = 5;
            this.cbInputTone.Text = "通用拼音";
            this.cbInputTone.UseVisualStyleBackColor = true;
            this.cbInputTone.CheckedChanged += new System.EventHandler(this.cbInputTone_CheckedChanged);
            //
            // cbInputHan
            //
            this.cbInputHan.AutoSize = true;
            this.cbInputHan.Checked = true;
            this.cbInputHan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputHan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputHan.Location = new System.Drawing.Point(32, 80);
            this.cbInputHan.Name = "cbInputHan";
            this.cbInputHan.Size = new System.Drawing.Size(72, 16);
            this.cbInputHan.TabIndex = 4;
            this.cbInputHan.Text = "漢語拼音";
            this.cbInputHan.UseVisualStyleBackColor = true;
            this.cbInputHan.CheckedChanged += new System.EventHandler(this.cbInputHan_CheckedChanged);
            //
            // cbInputEten26
            //
            this.cbInputEten26.AutoSize = true;
            this.cbInputEten26.Checked = true;
            this.cbInputEten26.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputEten26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputEten26.Location = new System.Drawing.Point(266, 42);
            this.cbInputEten26.Name = "cbInputEten26";
            this.cbInputEten26.Size = new System.Drawing.Size(72, 16);
            this.cbInputEten26.TabIndex = 3;
            this.cbInputEten26.Text = "倚天26鍵";
            this.cbInputEten26.UseVisualStyleBackColor = true;
            this.cbInputEten26.CheckedChanged += new System.EventHandler(this.cbInputEten26_CheckedChanged);
            //
            // cbInputEten
            //
            this.cbInputEten.AutoSize = true;
            this.cbInputEten.Checked = true;
            this.cbInputEten.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputEten.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputEten.Location = new System.Drawing.Point(188, 42);
            this.cbInputEten.Name = "cbInputEten";
            this.cbInputEten.Size = new System.Drawing.Size(72, 16);
            this.cbInputEten.TabIndex = 2;
            this.cbInputEten.Text = "倚天鍵盤";
            this.cbInputEten.UseVisualStyleBackColor = true;
            this.cbInputEten.CheckedChanged += new System.EventHandler(this.cbInputEten_CheckedChanged);
            //
            // cbInputHsu
            //
            this.cbInputHsu.AutoSize = true;
            this.cbInputHsu.Checked = true;
            this.cbInputHsu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputHsu.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputHsu.Location = new System.Drawing.Point(110, 42);
            this.cbInputHsu.Name = "cbInputHsu";
            this.cbInputHsu.Size = new System.Drawing.Size(72, 16);
            this.cbInputHsu.TabIndex = 1;
            this.cbInputHsu.Text = "許氏鍵盤";
            this.cbInputHsu.UseVisualStyleBackColor = true;
            this.cbInputHsu.CheckedChanged += new System.EventHandler(this.cbInputHsu_CheckedChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(6, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "拆碼類 ( Ctrl + \\ ) ：";
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(6, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "拼音類 ( Ctrl + - ) ：";
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(6, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "注音類 ( Ctrl + = ) ：";
            //
            // cbInputBPMF
            //
            this.cbInputBPMF.AutoSize = true;
            this.cbInputBPMF.Checked = true;
            this.cbInputBPMF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInputBPMF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbInputBPMF.Location = new System.Drawing.Point(32, 42);
            this.cbInputBPMF.Name = "cbInputBPMF";
            this.cbInputBPMF.Size = new System.Drawing.Size(72, 16);
            this.cbInputBPMF.TabIndex = 0;
            this.cbInputBPMF.Text = "標準鍵盤";
            this.cbInputBPMF.UseVisualStyleBackColor = true;
            this.cbInputBPMF.CheckedChanged += new System.EventHandler(this.cbInputBPMF_CheckedChanged);
            //
            // IMEOFQuickKeySettingBase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "IMEOFQuickKeySettingBase";
            this.Size = new System.Drawing.Size(366, 340);
            this.Load += new System.EventHandler(this.IMEOFQuickKeySetting_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Leaves the config handler and all four dictionaries unset. The Load event still calls
        /// LoadSetting, which returns without reading.
        /// </summary>
        public IMEOFQuickKeySettingBase()
        {
            InitializeComponent();
        }

        public IMEOFQuickKeySettingBase(ConfigHandler configHandler)
        {
            this.InitializeComponent();

            m_configHandler = configHandler;

            // The mappings must exist before LoadSetting runs, because it passes these
            // dictionaries to the library.
            CreateIMSkipMapping();
            CreateOutputFilterSkipMapping();

            // The Load event calls LoadSetting again, so with a config file the settings are
            // applied twice.
            this.LoadSetting();
        }

        #region CheckBox戴Skip的對照表繼承的主要區域

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived class's
        /// constructor body and cannot rely on fields that body sets. Each call passes in the
        /// current dictionary and stores the returned one. Four boxes go to the 注音 group, two to
        /// the pinyin group and one to the radical-based group. cbInputSimple gets no entry here.
        /// </summary>
        public virtual void CreateIMSkipMapping()
        {
            m_QKSkipBPMFIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipBPMFIMStringToRButton, "OVIMTobacco-bpmf_punctuation", cbInputBPMF);
            m_QKSkipBPMFIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipBPMFIMStringToRButton, "OVIMTobacco-hsu", cbInputHsu);
            m_QKSkipBPMFIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipBPMFIMStringToRButton, "OVIMTobacco-eten", cbInputEten);
            m_QKSkipBPMFIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipBPMFIMStringToRButton, "OVIMTobacco-eten26", cbInputEten26);

            m_QKSkipBPinyinIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipBPinyinIMStringToRButton, "OVIMTobacco-tongyong_gcin", cbInputTone);
            m_QKSkipBPinyinIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipBPinyinIMStringToRButton, "OVIMTobacco-pinyin_gcin", cbInputHan);

            m_QKSkipRadicalBasedIMStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipRadicalBasedIMStringToRButton, "OVIMTobacco-cj", cbInputCJ);
        }

        /// <summary>
        /// Only the 正體字 and 簡體字 boxes are mapped here. The other ten output-filter boxes take part
        /// only if an override adds them.
        /// </summary>
        protected virtual void CreateOutputFilterSkipMapping()
        {
            m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipOutputFilterStringToRButton, "TraditionalChinese", cbOfTChinese);
            m_QKSkipOutputFilterStringToRButton = PreferenceShareLibrary<CheckBox>.AddQuickKeySkipMapping(
                m_QKSkipOutputFilterStringToRButton, "OVOFConvTC2SC", cbOfTCtoSC);
        }

        /// <summary>
        /// Unchecks the box before disabling it, so the disabled box reads as unchecked to any
        /// later save. A null reference is ignored.
        /// </summary>
        protected virtual void SetCheckBoxDisable(ref CheckBox control)
        {
            if (control == null)
            {
                return;
            }

            control.Checked = false;
            control.Enabled = false;
        }
        #endregion

        protected virtual void IMEOFQuickKeySetting_Load(object sender, EventArgs e)
        {
            LoadSetting();
        }

        public virtual void LoadSetting()
        {
            // Without a handler or an existing config file, the boxes keep their designer
            // defaults, which are all checked.
            if (m_configHandler != null && m_configHandler.configFileExist)
            {
                // Setting Checked from the loaded values raises the CheckedChanged handlers below.
                // An all-unchecked group is therefore corrected as soon as it is loaded.
                PreferenceShareLibrary<CheckBox>.LoadQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.InputMethodNextBPMFSkipList,
                    m_configHandler, m_QKSkipBPMFIMStringToRButton);

                PreferenceShareLibrary<CheckBox>.LoadQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.InputMethodNextRadicalBasedSkipList,
                    m_configHandler, m_QKSkipRadicalBasedIMStringToRButton);

                PreferenceShareLibrary<CheckBox>.LoadQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.InputMethodNextPinyinSkipList,
                    m_configHandler, m_QKSkipBPinyinIMStringToRButton);

                PreferenceShareLibrary<CheckBox>.LoadQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.NextOutputFilterSkipList,
                    m_configHandler, m_QKSkipOutputFilterStringToRButton);
            }
        }

        /// <summary>
        /// All four skip lists are written into the handler first, then Save is called once. An
        /// exception from any step stops the remaining steps and is only logged, so the caller is
        /// not told that saving failed.
        /// </summary>
        public virtual void SaveSetting()
        {
            try
            {
                PreferenceShareLibrary<CheckBox>.SetQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.InputMethodNextBPMFSkipList,
                    m_configHandler, m_QKSkipBPMFIMStringToRButton);

                PreferenceShareLibrary<CheckBox>.SetQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.InputMethodNextRadicalBasedSkipList,
                    m_configHandler, m_QKSkipRadicalBasedIMStringToRButton);

                PreferenceShareLibrary<CheckBox>.SetQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.InputMethodNextPinyinSkipList,
                    m_configHandler, m_QKSkipBPinyinIMStringToRButton);

                PreferenceShareLibrary<CheckBox>.SetQuickKeyIMSetting(PreferenceShareLibrary<CheckBox>.QuickKeyType.NextOutputFilterSkipList,
                    m_configHandler, m_QKSkipOutputFilterStringToRButton);

                m_configHandler.Save();
            }
            catch (Exception e)
            {
                FileLogController.WriteToErrLog("SaveDataFromConfigXML()", e);
            }
        }

        #region Event of 常用輸入法快速鍵

        /// <summary>
        /// The four 注音 boxes share one check, so unchecking any of them can trigger the re-check.
        /// </summary>
        protected virtual void cbInputBPMF_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_BPMF();
        }

        protected virtual void cbInputHsu_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_BPMF();
        }

        protected virtual void cbInputEten_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_BPMF();
        }

        protected virtual void cbInputEten26_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_BPMF();
        }

        /// <summary>
        /// cbInputHan and cbInputTone both feed the pinyin group check.
        /// </summary>
        protected virtual void cbInputHan_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_PinYing();
        }

        protected virtual void cbInputTone_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_PinYing();
        }

        /// <summary>
        /// cbInputCJ and cbInputSimple both feed the radical-based check.
        /// </summary>
        protected virtual void cbInputCJ_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_RadicalBased();
        }

        protected virtual void cbInputSimple_CheckedChanged(object sender, EventArgs e)
        {
            QuickKeyRollCheck_RadicalBased();
        }

        #endregion

        #region QuickKey Roll Check
        /// <summary>
        /// Keeps at least one 注音 layout selected. Example: only Hsu is checked and the user
        /// unchecks it, so all four are false. cbInputBPMF is then set true, which raises its own
        /// CheckedChanged. This second pass finds one box checked and stops.
        /// </summary>
        protected virtual void QuickKeyRollCheck_BPMF()
        {
            if (!cbInputBPMF.Checked && !cbInputHsu.Checked && !cbInputEten26.Checked && !cbInputEten.Checked)
            {
                cbInputBPMF.Checked = true;
            }
        }

        /// <summary>
        /// The same rule for pinyin: if both boxes are cleared, 漢語拼音 is re-checked.
        /// </summary>
        protected virtual void QuickKeyRollCheck_PinYing()
        {
            if (!cbInputHan.Checked && !cbInputTone.Checked)
            {
                cbInputHan.Checked = true;
            }
        }

        /// <summary>
        /// The same rule for the radical-based group: if both boxes are cleared, 倉頡 is re-checked.
        /// </summary>
        protected virtual void QuickKeyRollCheck_RadicalBased()
        {
            if (!cbInputCJ.Checked && !cbInputSimple.Checked)
            {
                cbInputCJ.Checked = true;
            }
        }
        #endregion
    }
}
