/*
 * A small fixed-size dialog that states the Ctrl+Shift+0 hot key and closes from its single
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Go9ManualAddIme
{
    /// <summary>
    /// The window shown after the per-user setup: tells the hot key and closes.
    /// </summary>
    public class MainForm : Form
    {
        private Label lblHotkey;
        private Button btnClose;

        public MainForm()
        {
            this.lblHotkey = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblHotkey.AutoSize = true;
            this.lblHotkey.Location = new Point(20, 20);
            this.lblHotkey.Name = "lblHotkey";
            this.lblHotkey.Text = "自然輸入9的快速鍵為 Ctrl+Shift+0";
            this.btnClose.Location = new Point(120, 60);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(80, 27);
            this.btnClose.Text = "關閉";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // Making the button both AcceptButton and CancelButton lets Enter and Esc close the
            // window, as well as a click.
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(320, 105);
            this.Controls.Add(this.lblHotkey);
            this.Controls.Add(this.btnClose);
            // The fixed border and the missing maximize box keep the window at its 320 by 105
            // client size.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "自然輸入9啟動設定";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close is the button's only action; nothing is saved or returned from this window.
            this.Close();
        }
    }
}
