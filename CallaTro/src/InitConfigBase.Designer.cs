namespace CallaTro
{
    partial class InitConfigBase
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.GroupBox gbDefaultInputMethod;
        protected System.Windows.Forms.RadioButton rbInputBPMF;
        protected System.Windows.Forms.RadioButton rbInputHsu;
        protected System.Windows.Forms.RadioButton rbInputEten;
        protected System.Windows.Forms.RadioButton rbInputEten26;
        protected System.Windows.Forms.RadioButton rbInputTone;
        protected System.Windows.Forms.RadioButton rbInputHan;
        protected System.Windows.Forms.RadioButton rbInputCJ;
        protected System.Windows.Forms.RadioButton rbInputSimple;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.gbDefaultInputMethod = new System.Windows.Forms.GroupBox();
            this.rbInputBPMF = new System.Windows.Forms.RadioButton();
            this.rbInputHsu = new System.Windows.Forms.RadioButton();
            this.rbInputEten = new System.Windows.Forms.RadioButton();
            this.rbInputEten26 = new System.Windows.Forms.RadioButton();
            this.rbInputTone = new System.Windows.Forms.RadioButton();
            this.rbInputHan = new System.Windows.Forms.RadioButton();
            this.rbInputCJ = new System.Windows.Forms.RadioButton();
            this.rbInputSimple = new System.Windows.Forms.RadioButton();
            this.gbDefaultInputMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(20, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "請選擇您的預設輸入法：";
            // 
            // gbDefaultInputMethod
            // 
            this.gbDefaultInputMethod.Controls.Add(this.rbInputBPMF);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputHsu);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputEten);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputEten26);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputTone);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputHan);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputCJ);
            this.gbDefaultInputMethod.Controls.Add(this.rbInputSimple);
            this.gbDefaultInputMethod.Location = new System.Drawing.Point(20, 50);
            this.gbDefaultInputMethod.Name = "gbDefaultInputMethod";
            this.gbDefaultInputMethod.Size = new System.Drawing.Size(388, 200);
            this.gbDefaultInputMethod.TabIndex = 0;
            this.gbDefaultInputMethod.TabStop = false;
            this.gbDefaultInputMethod.Text = "預設輸入法";
            // 
            // rbInputBPMF
            // 
            this.rbInputBPMF.AutoSize = true;
            this.rbInputBPMF.Checked = true;
            this.rbInputBPMF.Location = new System.Drawing.Point(20, 30);
            this.rbInputBPMF.Name = "rbInputBPMF";
            this.rbInputBPMF.TabIndex = 0;
            this.rbInputBPMF.Text = "標準鍵盤";
            this.rbInputBPMF.UseVisualStyleBackColor = true;
            // 
            // rbInputHsu
            // 
            this.rbInputHsu.AutoSize = true;
            this.rbInputHsu.Location = new System.Drawing.Point(220, 30);
            this.rbInputHsu.Name = "rbInputHsu";
            this.rbInputHsu.TabIndex = 1;
            this.rbInputHsu.Text = "許氏鍵盤";
            this.rbInputHsu.UseVisualStyleBackColor = true;
            // 
            // rbInputEten
            // 
            this.rbInputEten.AutoSize = true;
            this.rbInputEten.Location = new System.Drawing.Point(20, 70);
            this.rbInputEten.Name = "rbInputEten";
            this.rbInputEten.TabIndex = 2;
            this.rbInputEten.Text = "倚天鍵盤";
            this.rbInputEten.UseVisualStyleBackColor = true;
            // 
            // rbInputEten26
            // 
            this.rbInputEten26.AutoSize = true;
            this.rbInputEten26.Location = new System.Drawing.Point(220, 70);
            this.rbInputEten26.Name = "rbInputEten26";
            this.rbInputEten26.TabIndex = 3;
            this.rbInputEten26.Text = "倚天26鍵";
            this.rbInputEten26.UseVisualStyleBackColor = true;
            // 
            // rbInputTone
            // 
            this.rbInputTone.AutoSize = true;
            this.rbInputTone.Location = new System.Drawing.Point(20, 110);
            this.rbInputTone.Name = "rbInputTone";
            this.rbInputTone.TabIndex = 4;
            this.rbInputTone.Text = "通用拼音";
            this.rbInputTone.UseVisualStyleBackColor = true;
            // 
            // rbInputHan
            // 
            this.rbInputHan.AutoSize = true;
            this.rbInputHan.Location = new System.Drawing.Point(220, 110);
            this.rbInputHan.Name = "rbInputHan";
            this.rbInputHan.TabIndex = 5;
            this.rbInputHan.Text = "漢語拼音";
            this.rbInputHan.UseVisualStyleBackColor = true;
            // 
            // rbInputCJ
            // 
            this.rbInputCJ.AutoSize = true;
            this.rbInputCJ.Location = new System.Drawing.Point(20, 150);
            this.rbInputCJ.Name = "rbInputCJ";
            this.rbInputCJ.TabIndex = 6;
            this.rbInputCJ.Text = "倉頡";
            this.rbInputCJ.UseVisualStyleBackColor = true;
            // 
            // rbInputSimple
            // 
            this.rbInputSimple.AutoSize = true;
            this.rbInputSimple.Location = new System.Drawing.Point(220, 150);
            this.rbInputSimple.Name = "rbInputSimple";
            this.rbInputSimple.TabIndex = 7;
            this.rbInputSimple.Text = "簡易";
            this.rbInputSimple.UseVisualStyleBackColor = true;
            // 
            // InitConfigBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbDefaultInputMethod);
            this.Controls.Add(this.lblTitle);
            this.Name = "InitConfigBase";
            this.Size = new System.Drawing.Size(428, 365);
            this.gbDefaultInputMethod.ResumeLayout(false);
            this.gbDefaultInputMethod.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
