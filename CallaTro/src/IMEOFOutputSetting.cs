/*
 * A WinForms settings panel for an input method's output options, loaded from and saved to a
 * shared ConfigHandler. The base control builds two group boxes: one for how pinyin tones are
 * marked and one for which mapping code to display. Its ConfigHandler constructor loads saved
 * choices into the radio buttons, then calls the virtual ArrangeUILayout so each subclass can
 * show, hide or move the boxes. The Pro variant hides the tone box and handles only the mapping
 * code. The Ultimate variant also reads and writes the pinyin output style across six config
 * nodes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using CSharpShareCode;

namespace CallaTro
{
    public class IMEOFOutputSettingBase : UserControl
    {
        private System.ComponentModel.IContainer components;
        public GroupBox op_gbxOutputCode;
        public Label label13;
        public RadioButton rbOutputNoSymbolTone;
        public Label label10;
        public Label label9;
        public Label label8;
        public RadioButton rbOutputPinYinNumber;
        public RadioButton rbOutputPinYinEnglishOnly;
        public RadioButton rbOutputSymbolTone;
        public Label label4;
        public GroupBox mc_gbxShowMapCode;
        public CheckBox checkBox1;
        public Label op_lblMapCodeShortCut;
        public RadioButton m_rbZhuYin;
        public RadioButton m_rbTon;
        public RadioButton m_rbHan;
        public RadioButton m_rbCangJei;
        public RadioButton m_rbNone;
        public ToolTip toolTip1;

        /// <summary>
        /// The integer values (0 to 3) are what gets written to the PinyinOutputStyle attribute, so
        /// reordering members would change the meaning of existing config files.
        /// </summary>
        protected enum OutputFilterStyle
        {
            OFPinyinNumber = 0,
            OFSymbolTone,
            OFPinyinEnglishOnly,
            OFNoSymbolTone
        }

        /// <summary>
        /// May be null when the parameterless constructor is used; LoadSetting then does nothing.
        /// </summary>
        protected ConfigHandler m_configHandler;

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
        /// 此為設計工具支援所必須的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.op_gbxOutputCode = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.rbOutputNoSymbolTone = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.rbOutputPinYinNumber = new System.Windows.Forms.RadioButton();
            this.rbOutputPinYinEnglishOnly = new System.Windows.Forms.RadioButton();
            this.rbOutputSymbolTone = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.mc_gbxShowMapCode = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.op_lblMapCodeShortCut = new System.Windows.Forms.Label();
            this.m_rbZhuYin = new System.Windows.Forms.RadioButton();
            this.m_rbTon = new System.Windows.Forms.RadioButton();
            this.m_rbHan = new System.Windows.Forms.RadioButton();
            this.m_rbCangJei = new System.Windows.Forms.RadioButton();
            this.m_rbNone = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.op_gbxOutputCode.SuspendLayout();
            this.mc_gbxShowMapCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // op_gbxOutputCode
            // 
            this.op_gbxOutputCode.Controls.Add(this.label13);
            this.op_gbxOutputCode.Controls.Add(this.rbOutputNoSymbolTone);
            this.op_gbxOutputCode.Controls.Add(this.label10);
            this.op_gbxOutputCode.Controls.Add(this.label9);
            this.op_gbxOutputCode.Controls.Add(this.label8);
            this.op_gbxOutputCode.Controls.Add(this.rbOutputPinYinNumber);
            this.op_gbxOutputCode.Controls.Add(this.rbOutputPinYinEnglishOnly);
            this.op_gbxOutputCode.Controls.Add(this.rbOutputSymbolTone);
            this.op_gbxOutputCode.Controls.Add(this.label4);
            this.op_gbxOutputCode.Location = new System.Drawing.Point(34, 13);
            this.op_gbxOutputCode.Name = "op_gbxOutputCode";
            this.op_gbxOutputCode.Size = new System.Drawing.Size(367, 219);
            this.op_gbxOutputCode.TabIndex = 16;
            this.op_gbxOutputCode.TabStop = false;
            this.op_gbxOutputCode.Text = "拼音聲調標示方式";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Lucida Sans Unicode", 10F);
            this.label13.ForeColor = System.Drawing.Color.Blue;
            this.label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label13.Location = new System.Drawing.Point(31, 76);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 17);
            this.label13.TabIndex = 17;
            this.label13.Text = "例：nǚ顯示nu ";
            // 
            // rbOutputNoSymbolTone
            // 
            this.rbOutputNoSymbolTone.AutoSize = true;
            this.rbOutputNoSymbolTone.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.rbOutputNoSymbolTone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbOutputNoSymbolTone.Location = new System.Drawing.Point(16, 59);
            this.rbOutputNoSymbolTone.Name = "rbOutputNoSymbolTone";
            this.rbOutputNoSymbolTone.Size = new System.Drawing.Size(273, 20);
            this.rbOutputNoSymbolTone.TabIndex = 16;
            this.rbOutputNoSymbolTone.Text = "簡易標示，不標示聲調，漢語拼音ü以u取代(&N)";
            this.rbOutputNoSymbolTone.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Lucida Sans Unicode", 10F);
            this.label10.ForeColor = System.Drawing.Color.Blue;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(30, 150);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(107, 17);
            this.label10.TabIndex = 13;
            this.label10.Text = "例：nǚ顯示nv3";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Lucida Sans Unicode", 10F);
            this.label9.ForeColor = System.Drawing.Color.Blue;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(30, 113);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(98, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = "例：nǚ顯示nv";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Lucida Sans Unicode", 10F);
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(31, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(104, 17);
            this.label8.TabIndex = 11;
            this.label8.Text = "例：nǚ顯示nǚ ";
            // 
            // rbOutputPinYinNumber
            // 
            this.rbOutputPinYinNumber.AutoSize = true;
            this.rbOutputPinYinNumber.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.rbOutputPinYinNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbOutputPinYinNumber.Location = new System.Drawing.Point(16, 133);
            this.rbOutputPinYinNumber.Name = "rbOutputPinYinNumber";
            this.rbOutputPinYinNumber.Size = new System.Drawing.Size(349, 20);
            this.rbOutputPinYinNumber.TabIndex = 10;
            this.rbOutputPinYinNumber.Text = "依輸入字根標示，以12345標示聲調，漢語拼音ü以v取代(&M)";
            this.rbOutputPinYinNumber.UseVisualStyleBackColor = true;
            // 
            // rbOutputPinYinEnglishOnly
            // 
            this.rbOutputPinYinEnglishOnly.AutoSize = true;
            this.rbOutputPinYinEnglishOnly.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.rbOutputPinYinEnglishOnly.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbOutputPinYinEnglishOnly.Location = new System.Drawing.Point(16, 96);
            this.rbOutputPinYinEnglishOnly.Name = "rbOutputPinYinEnglishOnly";
            this.rbOutputPinYinEnglishOnly.Size = new System.Drawing.Size(306, 20);
            this.rbOutputPinYinEnglishOnly.TabIndex = 9;
            this.rbOutputPinYinEnglishOnly.Text = "依輸入字根標示，不標示聲調，漢語拼音ü以v取代(&E)";
            this.rbOutputPinYinEnglishOnly.UseVisualStyleBackColor = true;
            // 
            // rbOutputSymbolTone
            // 
            this.rbOutputSymbolTone.AutoSize = true;
            this.rbOutputSymbolTone.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.rbOutputSymbolTone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbOutputSymbolTone.Location = new System.Drawing.Point(16, 21);
            this.rbOutputSymbolTone.Name = "rbOutputSymbolTone";
            this.rbOutputSymbolTone.Size = new System.Drawing.Size(148, 20);
            this.rbOutputSymbolTone.TabIndex = 8;
            this.rbOutputSymbolTone.Text = "標準標示，標示聲調(&S)";
            this.rbOutputSymbolTone.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(16, 171);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(236, 32);
            this.label4.TabIndex = 7;
            this.label4.Text = "請將文件字型改為可支援聲調符號的字型，\r\n如 : Lucida Scans Unicode";
            // 
            // mc_gbxShowMapCode
            // 
            this.mc_gbxShowMapCode.Controls.Add(this.checkBox1);
            this.mc_gbxShowMapCode.Controls.Add(this.op_lblMapCodeShortCut);
            this.mc_gbxShowMapCode.Controls.Add(this.m_rbZhuYin);
            this.mc_gbxShowMapCode.Controls.Add(this.m_rbTon);
            this.mc_gbxShowMapCode.Controls.Add(this.m_rbHan);
            this.mc_gbxShowMapCode.Controls.Add(this.m_rbCangJei);
            this.mc_gbxShowMapCode.Controls.Add(this.m_rbNone);
            this.mc_gbxShowMapCode.Location = new System.Drawing.Point(34, 245);
            this.mc_gbxShowMapCode.Name = "mc_gbxShowMapCode";
            this.mc_gbxShowMapCode.Size = new System.Drawing.Size(367, 96);
            this.mc_gbxShowMapCode.TabIndex = 15;
            this.mc_gbxShowMapCode.TabStop = false;
            this.mc_gbxShowMapCode.Text = "顯示對應碼(含破音字)";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Enabled = false;
            this.checkBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox1.Location = new System.Drawing.Point(16, 21);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(183, 16);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "注音、拼音 標示所有可能發音";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // op_lblMapCodeShortCut
            // 
            this.op_lblMapCodeShortCut.AutoSize = true;
            this.op_lblMapCodeShortCut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.op_lblMapCodeShortCut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.op_lblMapCodeShortCut.Location = new System.Drawing.Point(244, 1);
            this.op_lblMapCodeShortCut.Name = "op_lblMapCodeShortCut";
            this.op_lblMapCodeShortCut.Size = new System.Drawing.Size(59, 12);
            this.op_lblMapCodeShortCut.TabIndex = 1;
            this.op_lblMapCodeShortCut.Text = "Ctrl+Alt+M";
            // 
            // m_rbZhuYin
            // 
            this.m_rbZhuYin.AutoSize = true;
            this.m_rbZhuYin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbZhuYin.Location = new System.Drawing.Point(131, 71);
            this.m_rbZhuYin.Name = "m_rbZhuYin";
            this.m_rbZhuYin.Size = new System.Drawing.Size(59, 16);
            this.m_rbZhuYin.TabIndex = 5;
            this.m_rbZhuYin.Text = "注音碼";
            this.m_rbZhuYin.UseVisualStyleBackColor = true;
            // 
            // m_rbTon
            // 
            this.m_rbTon.AutoSize = true;
            this.m_rbTon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbTon.Location = new System.Drawing.Point(232, 46);
            this.m_rbTon.Name = "m_rbTon";
            this.m_rbTon.Size = new System.Drawing.Size(71, 16);
            this.m_rbTon.TabIndex = 3;
            this.m_rbTon.Text = "通用拼音";
            this.m_rbTon.UseVisualStyleBackColor = true;
            // 
            // m_rbHan
            // 
            this.m_rbHan.AutoSize = true;
            this.m_rbHan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbHan.Location = new System.Drawing.Point(16, 71);
            this.m_rbHan.Name = "m_rbHan";
            this.m_rbHan.Size = new System.Drawing.Size(71, 16);
            this.m_rbHan.TabIndex = 4;
            this.m_rbHan.Text = "漢語拼音";
            this.m_rbHan.UseVisualStyleBackColor = true;
            // 
            // m_rbCangJei
            // 
            this.m_rbCangJei.AutoSize = true;
            this.m_rbCangJei.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbCangJei.Location = new System.Drawing.Point(131, 46);
            this.m_rbCangJei.Name = "m_rbCangJei";
            this.m_rbCangJei.Size = new System.Drawing.Size(59, 16);
            this.m_rbCangJei.TabIndex = 2;
            this.m_rbCangJei.Text = "倉頡碼";
            this.m_rbCangJei.UseVisualStyleBackColor = true;
            // 
            // m_rbNone
            // 
            this.m_rbNone.AutoSize = true;
            this.m_rbNone.Checked = true;
            this.m_rbNone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_rbNone.Location = new System.Drawing.Point(16, 46);
            this.m_rbNone.Name = "m_rbNone";
            this.m_rbNone.Size = new System.Drawing.Size(59, 16);
            this.m_rbNone.TabIndex = 1;
            this.m_rbNone.TabStop = true;
            this.m_rbNone.Text = "不顯示";
            this.m_rbNone.UseVisualStyleBackColor = true;
            // 
            // IMEOFOutputSettingBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.op_gbxOutputCode);
            this.Controls.Add(this.mc_gbxShowMapCode);
            this.Name = "IMEOFOutputSettingBase";
            this.Size = new System.Drawing.Size(435, 445);
            this.op_gbxOutputCode.ResumeLayout(false);
            this.op_gbxOutputCode.PerformLayout();
            this.mc_gbxShowMapCode.ResumeLayout(false);
            this.mc_gbxShowMapCode.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds the controls only, without loading settings or calling ArrangeUILayout.
        /// </summary>
        public IMEOFOutputSettingBase()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent must run first because LoadSetting sets Checked on the controls it
        /// creates; ArrangeUILayout then positions the group boxes after the values are set. Both
        /// virtual calls dispatch to subclass overrides before the subclass constructor body runs.
        /// </summary>
        public IMEOFOutputSettingBase(ConfigHandler configHandler)
        {
            InitializeComponent();
            m_configHandler = configHandler;
            LoadSetting();
            ArrangeUILayout();

            toolTip1.IsBalloon = true;
            toolTip1.SetToolTip(op_lblMapCodeShortCut, "使用 Ctrl+Alt+M 快速切換顯示對應碼。");
        }
        /// <summary>
        /// Throws unless overridden, and it is called only from the ConfigHandler constructor, so
        /// every subclass built through that constructor must override it.
        /// </summary>
        virtual protected void ArrangeUILayout()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Does nothing when there is no handler or no config file, which leaves the designer
        /// default, m_rbNone, checked.
        /// </summary>
        virtual public void LoadSetting()
        {
            if (m_configHandler != null && m_configHandler.configFileExist)
            {
                try
                {
                    // Load Mapping Setting
                    switch (m_configHandler.mappingCodeType)
                    {
                        // Stored codes map as 1 to CangJie, 2 to Han, 3 to Ton and 4 to ZhuYin.
                        // Any other value, such as 0 or 7, falls to the default and selects
                        // m_rbNone.
                        case 1:
                            m_rbCangJei.Checked = true;
                            break;
                        case 2:
                            m_rbHan.Checked = true;
                            break;
                        case 3:
                            m_rbTon.Checked = true;
                            break;
                        case 4:
                            m_rbZhuYin.Checked = true;
                            break;
                        default:
                            m_rbNone.Checked = true;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    FileLogController.WriteToErrLog("LoadDataFromConfigXML()", ex);
                }
            }
        }  // LoadSetting
        virtual public void SaveSetting()
        {
            try
            {
                // Stays 0 when m_rbNone is checked, which LoadSetting reads back as the default
                // case. The five buttons share one group box, so WinForms keeps at most one of
                // them checked.
                uint mapCodeType = 0;
                if (m_rbTon.Checked)
                {
                    mapCodeType = 3;
                }
                else if (m_rbCangJei.Checked)
                {
                    mapCodeType = 1;
                }
                else if (m_rbZhuYin.Checked)
                {
                    mapCodeType = 4;
                }
                else if (m_rbHan.Checked)
                {
                    mapCodeType = 2;
                }
                m_configHandler.mappingCodeType = mapCodeType;
                m_configHandler.Save();
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("SaveDataFromConfigXML()", ex);
            }
        }  // SaveSetting
        /// <summary>
        /// Writes one style value to all six output-filter nodes. For example, with
        /// rbOutputPinYinEnglishOnly checked, every node gets "2". Nothing is saved here; the
        /// caller must call Save afterwards.
        /// </summary>
        protected void SetOFOutputStyle(ref ConfigHandler ovConfDomHandler)
        {
            int outputStyleValue;
            if (rbOutputSymbolTone.Checked)
            {
                outputStyleValue = Convert.ToInt32(OutputFilterStyle.OFSymbolTone);
            }
            else if (rbOutputPinYinEnglishOnly.Checked)
            {
                outputStyleValue = Convert.ToInt32(OutputFilterStyle.OFPinyinEnglishOnly);
            }
            else if (rbOutputNoSymbolTone.Checked)
            {
                outputStyleValue = Convert.ToInt32(OutputFilterStyle.OFNoSymbolTone);
            }
            else
            {
                // Reached when rbOutputPinYinNumber is checked or none of the four is, giving 0.
                outputStyleValue = Convert.ToInt32(OutputFilterStyle.OFPinyinNumber);
            }
            string[] ofNodeElemList = {
                                        "OVOFTongYongCode",
                                        "OVOFHanYuCode",
                                        "OVOFTCTongYongCode",
                                        "OVOFTCHanYuCode",
                                        "OVOFTC2SCTongYongCode",
                                        "OVOFTC2SCHanYuCode"};
            foreach (string key in ofNodeElemList)
            {
                ovConfDomHandler.SetAttribute(key, "PinyinOutputStyle", outputStyleValue.ToString());
            }
        }  // SetOFOutputStyle
        protected void LoadOFOutputStyle(ref ConfigHandler ovConfDomHandler)
        {
            // Only the OVOFTongYongCode node is read, on the basis that SetOFOutputStyle keeps all
            // six nodes equal. A missing attribute defaults to "1", which selects
            // rbOutputSymbolTone. A non-numeric value makes Convert.ToInt32 throw.
            int outputStyleValue = Convert.ToInt32(ovConfDomHandler.GetAttribute("OVOFTongYongCode", "PinyinOutputStyle", "1"));

            if (outputStyleValue == Convert.ToInt32(OutputFilterStyle.OFSymbolTone))
            {
                rbOutputSymbolTone.Checked = true;
            }
            else if (outputStyleValue == Convert.ToInt32(OutputFilterStyle.OFPinyinEnglishOnly))
            {
                rbOutputPinYinEnglishOnly.Checked = true;
            }
            else if (outputStyleValue == Convert.ToInt32(OutputFilterStyle.OFNoSymbolTone))
            {
                rbOutputNoSymbolTone.Checked = true;
            }
            else
            {
                // Covers 0 and any unrecognised number, for example 9.
                rbOutputPinYinNumber.Checked = true;
            }
        }  // LoadOFOutputStyle
    }  // class IMEOFOutputSettingBase

    /// <summary>
    /// 自由輸入法輸出樣式控制項 Pro 版
    /// </summary>
    public class IMEOFOutputSettingPro : IMEOFOutputSettingBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The base constructor has already loaded settings and arranged the layout before this
        /// InitializeComponent runs. It only creates this class's own container.
        /// </summary>
        public IMEOFOutputSettingPro(ConfigHandler configHandler) : base(configHandler)
        {
            InitializeComponent();
        }
        protected override void ArrangeUILayout()
        {
            // Hiding the box with zero height makes the next line place the mapping box at the
            // tone box's original point (34, 13).
            op_gbxOutputCode.Height = 0;
            op_gbxOutputCode.Visible = false;
            mc_gbxShowMapCode.Location = new System.Drawing.Point(op_gbxOutputCode.Location.X, op_gbxOutputCode.Location.Y + op_gbxOutputCode.Height);
        }
        #region 元件設計工具產生的程式碼
        /// <summary> 
        /// 此為設計工具支援所必須的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        /// <summary>
        /// Disposes this subclass's own container, then lets the base dispose its controls and
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// 自由輸入法輸出樣式控制項 Ultimate 版
    /// </summary>
    public class IMEOFOutputSettingUltimate : IMEOFOutputSettingBase
    {
        private System.ComponentModel.IContainer components;

        public IMEOFOutputSettingUltimate(ConfigHandler configHandler) : base(configHandler)
        {
            InitializeComponent();
        }
        protected override void ArrangeUILayout()
        {
            // The mapping box then moves to Y = 13 + 220 + 9 = 242, just below the tone box.
            op_gbxOutputCode.Height = 220;
            mc_gbxShowMapCode.Location = new System.Drawing.Point(op_gbxOutputCode.Location.X, op_gbxOutputCode.Location.Y + op_gbxOutputCode.Height + 9);
        }
        /// <summary>
        /// Repeats the null and file checks because LoadOFOutputStyle dereferences the handler. The
        /// base logs its own errors; this catch handles failures from LoadOFOutputStyle, such as an
        /// unparsable style value.
        /// </summary>
        override public void LoadSetting()
        {
            if (m_configHandler != null && m_configHandler.configFileExist)
            {
                try
                {
                    base.LoadSetting();
                    LoadOFOutputStyle(ref m_configHandler);
                }
                catch (Exception ex)
                {
                    FileLogController.WriteToErrLog("LoadDataFromConfigXML()", ex);
                }
            }
        }  // LoadSetting
        /// <summary>
        /// base.SaveSetting already stores the mapping code and saves once. The style attributes
        /// are written afterwards, so Save is called a second time to persist them. If the base
        /// save fails, it logs the error itself, and this method still attempts the style write.
        /// </summary>
        override public void SaveSetting()
        {
            try
            {
                base.SaveSetting();
                SetOFOutputStyle(ref m_configHandler);
                m_configHandler.Save();
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("SaveDataFromConfigXML()", ex);
            }
        }  // SaveSetting

        /// <summary>
        /// Disposes this subclass's own container before the base control's resources.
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
        /// 此為設計工具支援所必須的方法 - 不要使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
