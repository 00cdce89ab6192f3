namespace CallaTro
{
    partial class InitDefaultConfigForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel palInitConfig;
        private System.Windows.Forms.Button btnOK;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InitDefaultConfigForm));
            this.palInitConfig = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // palInitConfig
            // 
            this.palInitConfig.Location = new System.Drawing.Point(0, 1);
            this.palInitConfig.Name = "palInitConfig";
            this.palInitConfig.Size = new System.Drawing.Size(428, 365);
            this.palInitConfig.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(177, 372);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 29;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // InitDefaultConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(429, 408);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.palInitConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InitDefaultConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自然輸入9 ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InitDefaultConfigForm_Load);
            this.ResumeLayout(false);
        }
    }
}
