/*
 * Imports an older input method's user dictionary, phrases and symbol table into the newer
 * version's per-user SQLite databases and symbol file. The source is either the old version found
 * on this machine or a tar pack the user picks. The "/auto" argument, the detect button or the
 * start button launches TransThread on a worker thread, while the UI thread pumps messages until
 * that thread ends. The worker first calls Transfer, which runs native loaders from the tool
 * folder and merges symbols through AppendSymbol, then IntoSQL, which reads user.dic, udd.txt and
 * idm.txt from the tool folder into profile.db, phrase.db and idom.db. The counts travel in an
 * ImportResult to TransThreadCallback, and the intermediate files are deleted on exit and on
 * dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using CSharpShareCode;
using System.Threading;
using System.Diagnostics;

namespace Going8to9
{
    /// <summary>
    /// Form1 的摘要描述。
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Upper limit on the number of newly inserted user dictionary rows in one UserToSQL run.
        /// When it is exceeded, a warning box is shown, but the rows stay imported because they are
        /// already committed by then.
        /// </summary>
        private const int CONST_MAXALLOWED_USERDIC = 20000;

        /// <summary>
        /// Per-category counts handed from the worker thread to TransThreadCallback. A category
        /// that was not run keeps its default of 0, so a zero can mean "skipped" as well as
        /// "nothing new".
        /// </summary>
        public struct ImportResult
        {
            public int phraseImportCount;
            public int userDicImportCount;
            /// <summary>
            /// Filled by TransThread from Transfer's return value after IntoSQL has built the rest
            /// of the struct. IntoSQL itself never sets it.
            /// </summary>
            public int symbolImportCount;
            /// <summary>
            /// Set only by IdmToSQL. TransThreadCallback's summary prints the other three counts
            /// but not this one.
            /// </summary>
            public int idiomImportCount;
        }


        #region 函式庫區域
        /// <summary>
        /// 輸入法模式編號。
        /// </summary>
        private delegate int Going8LoadTable(int mode, string packfolder, string TablePath);

        /// <summary>
        /// 首詞處理函式(使用者詞庫匯入)
        /// </summary>
        private delegate int Going8LoadUserph(string packfolder, string TablePath);
        #endregion

        #region System.Windows.Forms.Form1 的方法
        private System.Windows.Forms.Label lb_SelectPack;
        private System.Windows.Forms.TextBox txt_PackPath;
        private System.Windows.Forms.Button Btn_browser;
        private System.Windows.Forms.OpenFileDialog SelectPackFile;
        private System.Windows.Forms.Button btn_exit;
        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.FolderBrowserDialog SelectSetupFolder;
        private System.Windows.Forms.CheckBox chkuser;
        private System.Windows.Forms.CheckBox chkidm;
        private System.Windows.Forms.CheckBox chkUdd;
        private System.Windows.Forms.CheckBox chksymbol;
        private System.Windows.Forms.StatusStrip StatusBar;
        /// <summary>
        /// Created here rather than in InitializeComponent and added to StatusBar in Form1_Load.
        /// The worker changes its text only through setStatusText.
        /// </summary>
        public System.Windows.Forms.ToolStripStatusLabel ts_now = new ToolStripStatusLabel("");
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Scratch array that AppendSymbol overwrites for each line of the old symbol table with
        /// the split [macro, contents]. Nothing else reads it and no value carries over between
        /// lines.
        /// </summary>
        private string[] symbol;
        /// <summary>
        /// Static so that Main can set it before the form exists. btnAuto_Click also sets it, which
        /// switches both TransThread and IntoSQL from the checkbox choices to the fixed automatic
        /// set.
        /// </summary>
        public static bool IsAutomated = false;
        /// <summary>
        /// Third argument to Transfer in automatic runs. It is true by default, so a run started
        /// from the detect button merges symbols, while "/auto" turns it off before the form is
        /// created.
        /// </summary>
        public static bool SymbolTransfer = true;
        /// <summary>
        /// Folder of the executable. tar.exe, both native DLLs and the intermediate files user.dic,
        /// udd.txt and idm.txt are all addressed relative to it.
        /// </summary>
        private string startpath;
        /// <summary>
        /// Holds the most recent worker. The stop branch of btn_Start_Click aborts whatever thread
        /// this field points to at that moment.
        /// </summary>
        private Thread myThread;
        /// <summary>
        /// Filled through the out parameter of the install check in Form1_Load, and replaced by the
        /// fallback folder when that check fails. Transfer, AppendSymbol and the table copies in
        /// btn_Start_Click all build their paths from it.
        /// </summary>
        private string m_goingSerialPath;//GoingSerialPath is without trailing back slash
        /// <summary>
        /// Set once in Form1_Load. btnAuto_Click and Transfer read the stored value instead of
        /// detecting again, so an install made after startup is not noticed.
        /// </summary>
        private bool IsGoingSerialInstalled;
        /// <summary>
        /// Detected once in Form1_Load. btn_Start_Click and btnAuto_Click refuse to run the import
        /// when it is false.
        /// </summary>
        private bool IsGoing9Installed;
        /// <summary>
        /// Stays empty until Form1_Load fills it. WriteLog calls made before then fail inside
        /// WriteLog's own catch, and those lines are lost.
        /// </summary>
        public string Going8to9LogPath = "";
        /// <summary>
        /// Set by "/silent". It makes the automatic run answer Yes without asking, and
        /// TransThreadCallback skip the summary box.
        /// </summary>
        public static bool m_IsSilentMode = false;

        private System.Windows.Forms.Button btnAuto;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Lays out two group boxes, one for automatic detection with btnAuto and one for manual
        /// pack import with the path box, checkboxes and start button, and wires the click and Load
        /// handlers. chkidm is created disabled and hidden, and btn_exit doubles as the form's
        /// CancelButton, so Escape runs btn_exit_Click.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.Btn_browser = new System.Windows.Forms.Button();
            this.txt_PackPath = new System.Windows.Forms.TextBox();
            this.lb_SelectPack = new System.Windows.Forms.Label();
            this.chkUdd = new System.Windows.Forms.CheckBox();
            this.chkidm = new System.Windows.Forms.CheckBox();
            this.chkuser = new System.Windows.Forms.CheckBox();
            this.btn_Start = new System.Windows.Forms.Button();
            this.chksymbol = new System.Windows.Forms.CheckBox();
            this.SelectPackFile = new System.Windows.Forms.OpenFileDialog();
            this.btn_exit = new System.Windows.Forms.Button();
            this.SelectSetupFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.label1 = new System.Windows.Forms.Label();
            this.btnAuto = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Btn_browser
            // 
            this.Btn_browser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Btn_browser.Location = new System.Drawing.Point(15, 53);
            this.Btn_browser.Name = "Btn_browser";
            this.Btn_browser.Size = new System.Drawing.Size(70, 27);
            this.Btn_browser.TabIndex = 1;
            this.Btn_browser.Text = "瀏覽(&O)";
            this.Btn_browser.Click += new System.EventHandler(this.Btn_browser_Click);
            // 
            // txt_PackPath
            // 
            this.txt_PackPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_PackPath.Location = new System.Drawing.Point(91, 56);
            this.txt_PackPath.Name = "txt_PackPath";
            this.txt_PackPath.Size = new System.Drawing.Size(332, 22);
            this.txt_PackPath.TabIndex = 2;
            // 
            // lb_SelectPack
            // 
            this.lb_SelectPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lb_SelectPack.AutoSize = true;
            this.lb_SelectPack.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_SelectPack.Location = new System.Drawing.Point(13, 17);
            this.lb_SelectPack.Name = "lb_SelectPack";
            this.lb_SelectPack.Size = new System.Drawing.Size(391, 12);
            this.lb_SelectPack.TabIndex = 0;
            this.lb_SelectPack.Text = "本功能可匯入自然輸入8[我的詞語資料]備份檔案，請選擇備份檔案位置：";
            this.lb_SelectPack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkUdd
            // 
            this.chkUdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkUdd.Location = new System.Drawing.Point(112, 105);
            this.chkUdd.Name = "chkUdd";
            this.chkUdd.Size = new System.Drawing.Size(90, 24);
            this.chkUdd.TabIndex = 4;
            this.chkUdd.Text = "使用者片語";
            // 
            // chkidm
            // 
            this.chkidm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkidm.Enabled = false;
            this.chkidm.Location = new System.Drawing.Point(208, 79);
            this.chkidm.Name = "chkidm";
            this.chkidm.Size = new System.Drawing.Size(77, 24);
            this.chkidm.TabIndex = 6;
            this.chkidm.Text = "成語詞庫";
            this.chkidm.Visible = false;
            // 
            // chkuser
            // 
            this.chkuser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkuser.Location = new System.Drawing.Point(15, 105);
            this.chkuser.Name = "chkuser";
            this.chkuser.Size = new System.Drawing.Size(91, 24);
            this.chkuser.TabIndex = 3;
            this.chkuser.Text = "使用者詞庫";
            // 
            // btn_Start
            // 
            this.btn_Start.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Start.Location = new System.Drawing.Point(330, 92);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(86, 30);
            this.btn_Start.TabIndex = 7;
            this.btn_Start.Text = "開始轉換(&T)";
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // chksymbol
            // 
            this.chksymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chksymbol.Location = new System.Drawing.Point(208, 106);
            this.chksymbol.Name = "chksymbol";
            this.chksymbol.Size = new System.Drawing.Size(64, 24);
            this.chksymbol.TabIndex = 5;
            this.chksymbol.Text = "符號表";
            // 
            // btn_exit
            // 
            this.btn_exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_exit.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_exit.Location = new System.Drawing.Point(175, 243);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(86, 26);
            this.btn_exit.TabIndex = 8;
            this.btn_exit.Text = "關閉(&C)";
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // StatusBar
            // 
            this.StatusBar.Location = new System.Drawing.Point(0, 278);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(455, 22);
            this.StatusBar.SizingGrip = false;
            this.StatusBar.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(13, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "請選擇要匯入的項目：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAuto
            // 
            this.btnAuto.Location = new System.Drawing.Point(137, 45);
            this.btnAuto.Name = "btnAuto";
            this.btnAuto.Size = new System.Drawing.Size(161, 27);
            this.btnAuto.TabIndex = 9;
            this.btnAuto.Text = "開始偵測(&D)";
            this.btnAuto.UseVisualStyleBackColor = true;
            this.btnAuto.Click += new System.EventHandler(this.btnAuto_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnAuto);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 78);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "自動偵測匯入";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(13, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "並加以匯入。";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(13, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(383, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "本功能可自動偵測系統內自然輸入8之使用者詞庫、片語以及符號表資料";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblNote);
            this.groupBox2.Controls.Add(this.Btn_browser);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.chkUdd);
            this.groupBox2.Controls.Add(this.chksymbol);
            this.groupBox2.Controls.Add(this.btn_Start);
            this.groupBox2.Controls.Add(this.chkuser);
            this.groupBox2.Controls.Add(this.txt_PackPath);
            this.groupBox2.Controls.Add(this.lb_SelectPack);
            this.groupBox2.Controls.Add(this.chkidm);
            this.groupBox2.Location = new System.Drawing.Point(12, 101);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 133);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "匯入隨身包";
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.ForeColor = System.Drawing.Color.Red;
            this.lblNote.Location = new System.Drawing.Point(13, 34);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(401, 12);
            this.lblNote.TabIndex = 8;
            this.lblNote.Text = "請注意：若檔案名稱及放置目錄之路徑含有中文或特殊符號，將無法匯入。";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.CancelButton = this.btn_exit;
            this.ClientSize = new System.Drawing.Size(455, 300);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.btn_exit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "詞庫、片語、符號表匯入工具";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region static void Main()
        /// <summary>
        /// Windows Forms and the common dialogs such as OpenFileDialog need a single-threaded
        /// apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] argv)
        {
            // Each argument is compared after ToLower, so "/AUTO" and "/Silent" also match. Any
            // other argument is ignored without a message.
            foreach (string arg in argv)
            {
                // "/auto" turns on automatic import with symbols excluded; "/silent" suppresses
                // confirmation and summary boxes.
                if (arg.ToLower().Equals("/auto"))
                {
                    IsAutomated = true;
                    SymbolTransfer = false;
                }
                else if (arg.ToLower().Equals("/silent"))
                {
                    m_IsSilentMode = true;
                }
            }
            // Application.Run blocks until the form closes. In automatic mode Form1_Load closes
            // the form itself after the worker finishes, so the process ends without any click.
            Application.Run(new Form1());
        }
        #endregion

        public Form1()
        {
            // Windows Form 設計工具支援此
            InitializeComponent();
        }


        #region About DLL by Windows API

        /// <summary>
        /// Transfer uses these to load each native loader from the tool folder at run time and bind
        /// its export to one of the delegates declared above. Each handle is released with
        /// FreeLibrary after the native call returns.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr lib, string funcName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern IntPtr FreeLibrary(IntPtr library);

        #endregion

        #region main procedure
        /// <summary>
        /// Runs every detection step once at startup, in this order: log path, old-version folder,
        /// new-version install. In automatic mode it then performs the whole import inside this
        /// handler and closes the form, so the window never waits for input.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            #region <<搬移explorer.exe.config>>
            // An existing explorer.exe.config in the Windows folder is renamed to .bak.
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe.config");
            if (File.Exists(fileName))
            {
                File.Move(fileName, fileName.Replace("explorer.exe.config", "explorer.exe.bak"));
            }
            #endregion

            // Must be set before anything below builds a path from it. btnAuto_Click assigns the
            // same value again.
            startpath = Application.StartupPath;
            // The status label is attached here, so status text set by the worker becomes visible
            // only after the form has loaded.
            StatusBar.Items.Add(ts_now);

            // The log path is resolved before the first WriteLog below, because WriteLog silently
            // drops lines while the path is still empty.
            Going8to9LogPath = GetGoing8to9LogPath();

            IsGoingSerialInstalled = CSharpShareCode.Go9.IsGoingSerialInstalled(out m_goingSerialPath);
            if (!IsGoingSerialInstalled)
            {
                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "IsGoing8Installed Check Fail!");
                // The fallback folder is used later by the native loaders and for registry data
                // when the old version is not found.
                m_goingSerialPath = @"C:\Going32";
                // Close only requests closing, so the rest of this handler still runs. The
                // automatic branch below sees IsGoingSerialInstalled as false and closes again
                // instead of importing.
                if (IsAutomated)
                {
                    this.Close();
                }
            }
            IsGoing9Installed = CSharpShareCode.Go9.IsGoing9Installed();
            if (!IsGoing9Installed)
            {

                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "找不到自然九安裝位置");
                // In manual mode the user is told why the tool is closing. Automatic mode closes
                // with only the log entry.
                if (!IsAutomated)
                {


                    MessageBox.Show(this, "對不起！系統找不到您自然九的安裝位置，所以無法進行轉換匯入的動作。\n\n請確認自然九輸入法已安裝正確。", "找不到自然輸入法九", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                this.Close();
            }
            // The automatic import needs both installs. With either one missing, every path
            // through this branch ends in Close without starting the worker.
            if (IsAutomated)
            {
                System.Windows.Forms.DialogResult result;
                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "自動轉換開始");
                if (IsGoingSerialInstalled && IsGoing9Installed)
                {
                    // Silent mode takes the answer as Yes, so "/auto /silent" imports without any
                    // prompt.
                    if (!m_IsSilentMode)
                    {
                        result = MessageBox.Show(this, "是否匯入自然輸入8使用者詞庫以及片語？", "已偵測到您的電腦有舊版自然輸入8", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else
                    {
                        result = System.Windows.Forms.DialogResult.Yes;
                    }
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The manual-pack controls are disabled so that nothing can start a second
                        // import while the loop below pumps user input.
                        Btn_browser.Enabled = false;
                        txt_PackPath.Enabled = false;
                        chkidm.Enabled = false;
                        chksymbol.Enabled = false;
                        chkUdd.Enabled = false;
                        chkuser.Enabled = false;
                        btn_Start.Enabled = false;
                        // Uses a ParameterizedThreadStart so the completion callback can travel as
                        // the thread's start parameter.
                        myThread = new Thread(new ParameterizedThreadStart(TransThread));
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始轉換");
                        ts_now.Text = "轉換中.....";
                        // TransThread casts this parameter back to ThreadFinish and calls it as
                        // its last step.
                        myThread.Start(new ThreadFinish(TransThreadCallback));
                        // The UI thread pumps messages while the worker runs, so the worker's
                        // Invoke calls can complete instead of blocking forever.
                        while (myThread.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        myThread.Abort();
                        // Reached only after the worker has ended. Because the worker's Invoke of
                        // the summary box blocks until the user dismisses it, the form closes
                        // after the summary has been read.
                        this.Close();
                    }
                    else
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.Close();
                }
            }
        }
        #endregion

        #region some basic button click events

        private void Btn_browser_Click(object sender, System.EventArgs e)
        {
            // Shares the picker with btn_Start_Click, which opens it when no valid pack path has
            // been entered.
            ProcessPackSelection();
        }

        /// <summary>
        /// Removes the intermediate files before closing. Dispose repeats the same deletes, and
        /// DeleteFile skips missing files, so the second pass does nothing.
        /// </summary>
        private void btn_exit_Click(object sender, System.EventArgs e)
        {
            DeleteFile(startpath + "\\user.dic");
            DeleteFile(startpath + "\\udd.txt");
            DeleteFile(startpath + "\\idm.txt");
            this.Close();
        }

        /// <summary>
        /// The button caption serves as the mode switch. With the start caption, this handler
        /// validates the input, extracts the pack, refreshes five lookup tables in the old-version
        /// folder and runs the worker. With the stop caption, it aborts the running worker.
        /// </summary>
        private void btn_Start_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsGoing9Installed)
                {
                    // The comparison depends on the exact caption text set in InitializeComponent
                    // and restored by TransThread. If one caption changes without the others, this
                    // start path no longer runs.
                    if (btn_Start.Text == "開始轉換(&T)")
                    {
                        // The path must name an existing file. Otherwise the picker opens, and the
                        // user has to click start again after choosing a pack.
                        if (txt_PackPath.Text == "" || !File.Exists(txt_PackPath.Text))
                        {
                            MessageBox.Show(this, "請選擇隨身包檔案位置！", "自然9訊息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            ProcessPackSelection();
                            return;
                        }
                        // At least one visible option has to be ticked. chkidm is not part of this
                        // check because it can never be ticked from the form.
                        if (!chksymbol.Checked && !chkUdd.Checked && !chkuser.Checked)
                        {
                            MessageBox.Show(this, "請選擇欲轉入自然9的項目！", "自然9訊息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.chkuser.Focus();
                            return;
                        }

                        // tar.exe from the tool folder extracts the pack into the current
                        // directory and the call blocks until it exits.
                        unzip(this.txt_PackPath.Text);

                        // These two log lines are written only after extraction has finished,
                        // because unzip waits for tar to exit.
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "檢查完隨身包位置");
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "檢查完安裝目錄位置");

                        // 新版輸入法內已經夾帶正確的查碼表，改成由安裝目錄直接複製
                        File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "PhTab\\Camn.tab"), Path.Combine(m_goingSerialPath, "PhTab\\Camn.tab"), true);
                        // Each copy overwrites the old folder's table with the newer install's
                        // version. A missing source or target folder throws into the catch below,
                        // so no worker starts and the caption stays unchanged.
                        File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "PhTab\\Env.tab"), Path.Combine(m_goingSerialPath, "PhTab\\Env.tab"), true);
                        File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "PhTab\\Gnrule.tab"), Path.Combine(m_goingSerialPath, "PhTab\\Gnrule.tab"), true);
                        File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "PhTab\\Going.tab"), Path.Combine(m_goingSerialPath, "PhTab\\Going.tab"), true);
                        File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "PhTab\\P2b.tab"), Path.Combine(m_goingSerialPath, "PhTab\\P2b.tab"), true);
                    }

                    // In the start case this is true again right after the copies. Only the stop
                    // caption set further down leads to the else branch.
                    if (btn_Start.Text == "開始轉換(&T)")
                    {
                        myThread = new Thread(new ParameterizedThreadStart(TransThread));
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始轉換");
                        // The caption is switched before the thread starts, so a click that
                        // arrives through the DoEvents loop below re-enters this handler and takes
                        // the stop branch.
                        btn_Start.Text = "停止轉換(&S)";
                        ts_now.Text = "轉換中.....";
                        // Closing is blocked during the run. TransThread re-enables the button
                        // through setTargetEnabled when it finishes normally.
                        btn_exit.Enabled = false;
                        myThread.Start(new ThreadFinish(TransThreadCallback));
                        // Pumping messages here keeps the form responsive and lets the worker's
                        // Invoke calls for status text and the summary run on this thread.
                        while (myThread.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        myThread.Abort();
                    }
                    else
                    {
                        // Reached only by a click that re-enters this handler from the DoEvents
                        // loop above while the stop caption is showing. It puts the start caption
                        // back and re-enables Exit before aborting the worker.
                        ts_now.Text = "停止轉換(&S)";
                        btn_Start.Text = "開始轉換(&T)";
                        btn_exit.Enabled = true;
                        myThread.Abort();
                        System.Windows.Forms.Cursor current = System.Windows.Forms.Cursor.Current;

                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                        // Waits on the UI thread, with the wait cursor shown, until the aborted
                        // worker has ended. No messages are pumped during this wait.
                        do
                        {
                        } while (myThread.IsAlive);

                        this.Cursor = System.Windows.Forms.Cursors.Default;
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "停止轉換");

                        btn_exit.Enabled = true;
                    }
                }
                else
                {
                    // Runs only when the newer install was not detected at startup; the form then
                    // closes.
                    MessageBox.Show(this, "找不到您的輸入法安裝路徑！請確定輸入法皆安裝正確。", "轉換中斷", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, extraction, the table copies or the worker wait
                // is logged and reported here. The caption is left as it was at the moment of the
                // failure.
                FileLogController.WriteToErrLog("Going8to9.轉換失敗", ex);
                MessageBox.Show(this, "轉換失敗！", "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts the same automatic import as "/auto", but from the button. Unless "/auto" was
        /// also given, SymbolTransfer is still true, so a run started here also merges the symbol
        /// table.
        /// </summary>
        private void btnAuto_Click(object sender, System.EventArgs e)
        {
            // Assigned again so the worker's paths do not depend on Form1_Load having set it.
            startpath = Application.StartupPath;

            // Uses the detection results stored at startup. If either install is missing, only the
            // warning below is shown.
            if (IsGoingSerialInstalled && IsGoing9Installed)
            {
                System.Windows.Forms.DialogResult res = MessageBox.Show(
                    this,
                    "是否要繼續進行自動匯入?",
                    "已偵測到您的自然8輸入法",
                    System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question);
                if (res == System.Windows.Forms.DialogResult.Yes)
                {
                    // Setting the static flag before the thread starts makes TransThread and
                    // IntoSQL ignore the checkboxes. Answering No resets the flag so later manual
                    // runs use the checkboxes again.
                    IsAutomated = true;
                    Btn_browser.Enabled = false;
                    txt_PackPath.Enabled = false;
                    chkidm.Enabled = false;
                    chksymbol.Enabled = false;
                    chkUdd.Enabled = false;
                    chkuser.Enabled = false;
                    btn_Start.Enabled = false;
                    myThread = new Thread(new ParameterizedThreadStart(TransThread));
                    WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始轉換");
                    ts_now.Text = "轉換中.....";
                    myThread.Start(new ThreadFinish(TransThreadCallback));
                    while (myThread.IsAlive)
                    {
                        Application.DoEvents();
                    }
                    myThread.Abort();
                    // The form closes after the run, the same way automatic runs started from
                    // Form1_Load do.
                    this.Close();
                }
                else
                {
                    IsAutomated = false;
                }
            }
            else
            {
                MessageBox.Show(this, "偵測不到您的自然8，請使用手動匯入隨身包的方式進行匯入，謝謝。", "偵測不到您的自然8輸入法", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region some procedure used by main procedure
        // 清除使用者資源。
        protected override void Dispose(bool disposing)
        {
            // The intermediate files written next to the executable are removed whenever the form
            // is disposed.
            DeleteFile(startpath + "\\user.dic");
            DeleteFile(startpath + "\\udd.txt");
            DeleteFile(startpath + "\\idm.txt");
            // Designer components are released only for an explicit Dispose, not when called from
            // a finalizer. The file deletions above run in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Blocks the caller until tar.exe has exited, so the table copies and the import in
        /// btn_Start_Click only start after extraction. The pack path is wrapped in double quotes
        /// so that a path with spaces reaches tar as one argument.
        /// </summary>
        private void unzip(string PackName)
        {
            ProcessStartInfo tarStartInfo = new ProcessStartInfo(startpath + "\\tar.exe", "-xf \"" + PackName + "\"");
            // Keeps the console window of tar.exe minimised while it runs.
            tarStartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            Process tarProcess = new Process();
            tarProcess.StartInfo = tarStartInfo;
            tarProcess.Start();
            tarProcess.WaitForExit();
        }

        /// <summary>
        /// Adds each line of idm.txt as an idiom to idmTable in idom.db, skipping texts that are
        /// already stored, and returns how many rows it added. Any failure is logged and the count
        /// reached so far is returned.
        /// </summary>
        private int IdmToSQL()
        {
            WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始匯入成語");
            setStatusText("開始匯入成語");
            SQLiteConnection sql_conn;
            int successCount = 0;
            try
            {
                // Unlike the phrase and profile databases, which live in the per-user AppData
                // folder, this database sits in the newer install folder.
                string dir = CSharpShareCode.Go9.GetGoing9InstallDir() + "\\idom.db";
                // The two connection strings differ only in the New flag, which is chosen by
                // whether the database file exists yet.
                if (!File.Exists(dir))
                {
                    sql_conn = new SQLiteConnection("Data Source=" + dir + ";Version=3;New=True;Compress=False;");
                }
                else
                {
                    sql_conn = new SQLiteConnection("Data Source=" + dir + ";Version=3;New=False;Compress=False;");
                }
                sql_conn.Open();

                SQLiteCommand sql_cmd = sql_conn.CreateCommand();

                //從無idmtextd的語法錯誤問題判斷，這個資料庫檔案可能有問題，所以每回合必須嘗試建立資料表
                sql_cmd.CommandText = "CREATE TABLE IF NOT EXISTS idmTable (idmtext text,timestamp integer);";
                // Creating the table on every run means an existing database without the table
                // still gets one before the lookups below.
                sql_cmd.ExecuteNonQuery();

                // A missing idm.txt throws FileNotFoundException here, which the catch logs, and
                // the method returns 0.
                FileStream MyFileStream = new FileStream(startpath + "\\idm.txt", FileMode.Open);
                // Reads with the system's ANSI code page (Encoding.Default), so idm.txt is
                // expected in that encoding rather than UTF-8.
                StreamReader str = new StreamReader(MyFileStream, System.Text.Encoding.Default);

                // Unlike the phrase and dictionary imports this loop has no transaction, so each
                // new idiom is committed one at a time and a failure keeps the rows already
                // written.
                while (str.Peek() >= 0)
                {
                    string value = str.ReadLine();



                    // The lookup before each insert is what keeps idiom texts unique; the table
                    // itself is created without a unique constraint.
                    sql_cmd.CommandText = "select * from idmTable where idmtext=@idmtext";
                    sql_cmd.Parameters.Clear();
                    sql_cmd.Parameters.AddWithValue("@idmtext", value);
                    SQLiteDataReader sql_rd = sql_cmd.ExecuteReader();
                    bool isFound = sql_rd.Read();
                    sql_rd.Close();
                    if (!isFound)
                    {
                        sql_cmd.CommandText = "INSERT INTO idmTable (idmtext,timestamp) VALUES (@idmtext, @timestamp)";
                        sql_cmd.Parameters.Clear();
                        sql_cmd.Parameters.AddWithValue("@idmtext", value);
                        // Each row is stamped with the current UTC time converted by the shared
                        // helper, so rows from one run can carry slightly different stamps.
                        sql_cmd.Parameters.AddWithValue("@timestamp", CSharpShareCode.Go9.ConvertDateTimeToUnixTimestamp(DateTime.Now.ToUniversalTime()));
                        sql_cmd.ExecuteNonQuery();
                        successCount++;
                    }
                }

                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "完成匯入成語" + successCount + "筆");
                str.Close();
                MyFileStream.Close();

                sql_conn.Close();
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("Going8to9.IdmToSQL", ex);
            }
            return successCount;
        }

        /// <summary>
        /// Reads "key text" pairs from udd.txt into uddTable of the per-user phrase.db inside one
        /// transaction, and returns the number of pairs it inserted.
        /// </summary>
        private int UddToSQL()
        {
            WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始匯入片語");
            setStatusText("開始匯入片語");
            #region 找或建立使用者AppData存放片語資料的位置

            SQLiteTransaction transaction;
            SQLiteConnection sql_conn;
            int successCount = 0;
            // The path lives in the per-user AppData folder that the shared helper returns.
            string dir = Path.Combine(CSharpShareCode.Go9.GetAppDataGoing32Dir(), "phrase.db");
            // The per-user phrase database is seeded from the install copy when missing; if that
            // copy fails, a new empty database is created below instead.
            if (!File.Exists(dir))
            {
                //如果 User AppData 裡沒有資料，就從 going9.exe 目錄下把資料複製過去
                try
                {
                    File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "phrase.db"), dir);
                }
                catch (Exception ex)
                {
                    FileLogController.WriteToErrLog("Going8to9.UddToSQL",
                        ex, "試著從安裝目錄下複製一份片語資料庫到 User AppData");
                }
            }
            // Checked again because the copy above may have created the file. If it did not, the
            // folder is created and a new database is opened instead.
            if (!File.Exists(dir))
            {
                Directory.CreateDirectory(CSharpShareCode.Go9.GetAppDataGoing32Dir());
                sql_conn = new SQLiteConnection("Data Source=" + dir + ";Version=3;New=True;Compress=False;");
            }
            else
            {
                sql_conn = new SQLiteConnection("Data Source=" + dir + ";Version=3;New=False;Compress=False;");
            }
            #endregion
            // Opening the connection and starting the transaction sit outside the try below, so
            // failures here propagate out of UddToSQL instead of being logged here.
            sql_conn.Open();
            transaction = sql_conn.BeginTransaction();
            SQLiteCommand sql_cmd = sql_conn.CreateCommand();
            try
            {
                //從無uddTabled的語法錯誤問題判斷，這個資料庫檔案可能有問題，所以每回合必須嘗試建立資料表
                sql_cmd.CommandText = "CREATE TABLE IF NOT EXISTS uddTable (uddkey text,uddtext text,timestamp integer);";
                sql_cmd.ExecuteNonQuery();

                // A missing udd.txt throws here, the catch rolls back the still-empty transaction,
                // and the method returns 0.
                FileStream MyFileStream = new FileStream(startpath + "\\udd.txt", FileMode.Open);
                StreamReader str = new StreamReader(MyFileStream, System.Text.Encoding.Default);

                try
                {
                    string[] value;

                    while (str.Peek() >= 0)
                    {
                        // Each line is split on single spaces and only value[0] and value[1] are
                        // used; a line without a space throws, which rolls back every phrase from
                        // this file.
                        value = str.ReadLine().Split(' ');

                        sql_cmd.CommandText = "select * from uddTable where uddkey = @uddkey and uddtext = @uddtext";
                        sql_cmd.Parameters.Clear();
                        sql_cmd.Parameters.AddWithValue("@uddkey", value[0]);
                        sql_cmd.Parameters.AddWithValue("@uddtext", value[1]);
                        SQLiteDataReader sql_rd = sql_cmd.ExecuteReader();
                        bool isFound = sql_rd.Read();
                        sql_rd.Close();
                        // A key/text pair already present is skipped and not counted, so running
                        // the import twice adds nothing the second time.
                        if (!isFound)
                        {
                            sql_cmd.CommandText = "INSERT INTO uddTable (uddkey,uddtext,timestamp) VALUES (@uddkey, @uddtext, @timestamp)";
                            sql_cmd.Parameters.Clear();
                            sql_cmd.Parameters.AddWithValue("@uddkey", value[0]);
                            sql_cmd.Parameters.AddWithValue("@uddtext", value[1]);
                            sql_cmd.Parameters.AddWithValue("@timestamp", CSharpShareCode.Go9.ConvertDateTimeToUnixTimestamp(DateTime.Now.ToUniversalTime()));
                            sql_cmd.ExecuteNonQuery();
                            successCount++;
                        }
                    }
                }
                finally
                {
                    // The reader is closed before the outer catch rolls back, so udd.txt is
                    // released even when a line fails.
                    str.Close();
                    MyFileStream.Close();
                }
                // Commit happens only after the whole file has been read; an exception rolls back
                // the transaction so no partial phrase set is saved.
                transaction.Commit();
                sql_conn.Close();
                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "匯入片語結束" + successCount + "筆");
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                FileLogController.WriteToErrLog("Going8to9.UddToSQL", ex);
            }
            finally
            {
                // Closes the connection on the failure path, where the success path's own Close
                // was skipped.
                if (sql_conn.State != System.Data.ConnectionState.Closed)
                {
                    sql_conn.Close();
                }
            }
            return successCount;
        }

        /// <summary>
        /// Reads user.dic into the profile table of the per-user profile.db inside one transaction.
        /// Each usable line gives a word (pattern) and its keystrokes. A new word is inserted with
        /// hits 3 and isCustom 1, and a word already stored is updated to those values. The return
        /// value is the number of inserted words.
        /// </summary>
        private int UserToSQL()
        {
            SQLiteTransaction transaction;
            FileStream MyFileStream;
            StreamReader str;

            SQLiteConnection sql_conn;
            int successCount = 0;
            // Created on demand with its folder, so the first import on a machine also creates
            // profile.db.
            string dir = Path.Combine(CSharpShareCode.Go9.GetAppDataGoing32Dir(), "profile.db");
            if (!File.Exists(dir))
            {
                Directory.CreateDirectory(CSharpShareCode.Go9.GetAppDataGoing32Dir());
                sql_conn = new SQLiteConnection("Data Source=" + dir + ";Version=3;New=True;Compress=False;");
            }
            else
            {
                sql_conn = new SQLiteConnection("Data Source=" + dir + ";Version=3;New=False;Compress=False;");
            }
            sql_conn.Open();
            // The transaction starts before the user.dic check, so when the file is missing
            // nothing is written and the transaction is never committed.
            transaction = sql_conn.BeginTransaction();
            SQLiteCommand sql_cmd = sql_conn.CreateCommand();
            try
            {
                // A missing user.dic is logged in the else branch and the method returns 0; unlike
                // udd.txt, it is not treated as an error.
                if (File.Exists(startpath + "\\user.dic"))
                {
                    using (MyFileStream = new FileStream(startpath + "\\user.dic", FileMode.Open))
                    using (str = new StreamReader(MyFileStream, System.Text.Encoding.Default))
                    {
                        DateTime now = DateTime.Now;
                        WriteLog(now.ToString("yyyy-MM-dd hh:mm:ss") + "開始匯入使用者詞庫");
                        setStatusText("開始匯入使用者詞庫");
                        // The table is only created when user.dic exists, so a run without the
                        // file leaves a database that lacks the table in that state.
                        sql_cmd.CommandText = "CREATE TABLE IF NOT EXISTS profile (keystrokes text,pattern text,hits integer,isCustom integer,timestamp integer);";
                        sql_cmd.ExecuteNonQuery();

                        char[] splitChars = { ' ' };
                        while (str.Peek() >= 0)
                        {
                            string value;
                            string pattern, keystrokes;
                            int i;
                            value = str.ReadLine();
                            // Lines starting with "****" are skipped.
                            if (value != "" && !value.StartsWith("****"))
                            {
                                // "%" is turned into a space so it also acts as a field separator:
                                // the first field is the word and the rest are joined with "-", so
                                // "詞 ㄘˊ" gives pattern "詞" and keystrokes "ㄘˊ".
                                value = value.Replace("%", " ");

                                // RemoveEmptyEntries merges runs of spaces, so "詞  ㄘˊ" splits into
                                // the same two fields as "詞 ㄘˊ".
                                string[] splittedValue = value.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                                // A line with only the word has no splittedValue[1]. The exception
                                // that follows rolls back the whole dictionary import through the
                                // outer catch.
                                if (splittedValue.Length > 0)
                                {
                                    pattern = splittedValue[0];
                                    keystrokes = splittedValue[1];
                                    // Every field after the keystrokes is joined with "-". For
                                    // example, fields ["電腦", "ㄉㄧㄢˋ", "ㄋㄠˇ"] give pattern "電腦" and
                                    // keystrokes "ㄉㄧㄢˋ-ㄋㄠˇ".
                                    for (i = 2; i <= splittedValue.GetUpperBound(0); i++)
                                    {
                                        keystrokes = keystrokes + "-" + splittedValue[i];
                                    }
                                    // Single-character entries are never imported into the
                                    // profile.
                                    if (pattern.Length != 1)
                                    {
                                        #region 特例：避免匯入使用者新增閣揆姓名
                                        // For these two three-character names the pattern is
                                        // rebuilt when the third syllable matches, so its third
                                        // character is replaced; splittedValue[3] exists only when
                                        // the line has at least four fields, otherwise the throw
                                        // rolls back the import.
                                        if (pattern.Length == 3)
                                        {
                                            if (pattern.Substring(0, 2).Equals("王建") && splittedValue[3].Equals("ㄒㄩㄢ"))
                                            {
                                                pattern = "王建煊";
                                            }
                                            if (pattern.Substring(0, 2).Equals("游錫") && splittedValue[3].Equals("ㄎㄨㄣ"))
                                            {
                                                pattern = "游錫堃";
                                            }
                                        }
                                        #endregion
                                        // The lookup matches on the pattern alone, so a word that
                                        // is already stored with different keystrokes keeps its
                                        // old keystrokes and only gets the update below.
                                        sql_cmd.CommandText = "select * from profile where pattern=@pattern";
                                        sql_cmd.Parameters.Clear();
                                        sql_cmd.Parameters.AddWithValue("@pattern", pattern);
                                        SQLiteDataReader sql_rd = sql_cmd.ExecuteReader();
                                        bool isFound = sql_rd.Read();
                                        sql_rd.Close();
                                        // A word already in profile is not inserted again but has
                                        // hits set to 3 and isCustom set to 1, and is not counted
                                        // in successCount.
                                        if (!isFound)
                                        {
                                            sql_cmd.CommandText = "INSERT INTO profile (keystrokes,pattern,hits,isCustom,timestamp) VALUES (@keystrokes, @pattern, @hits, @isCustom, @timestamp)";
                                            sql_cmd.Parameters.Clear();
                                            sql_cmd.Parameters.AddWithValue("@keystrokes", keystrokes);
                                            sql_cmd.Parameters.AddWithValue("@pattern", pattern);
                                            // The values are passed as the strings "3" and "1";
                                            // SQLite's integer affinity stores them as integers in
                                            // the hits and isCustom columns.
                                            sql_cmd.Parameters.AddWithValue("@hits", "3");
                                            sql_cmd.Parameters.AddWithValue("@isCustom", "1");
                                            sql_cmd.Parameters.AddWithValue("@timestamp", CSharpShareCode.Go9.ConvertDateTimeToUnixTimestamp(DateTime.Now.ToUniversalTime()));
                                            sql_cmd.ExecuteNonQuery();
                                            successCount++;
                                        }
                                        else
                                        {
                                            sql_cmd.CommandText = "UPDATE profile SET hits = 3, isCustom = 1 WHERE pattern =@pattern";
                                            sql_cmd.Parameters.Clear();
                                            sql_cmd.Parameters.AddWithValue("@pattern", pattern);
                                            sql_cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                        // All inserts and updates are committed together; any exception before
                        // this point rolls back the whole user dictionary import.
                        transaction.Commit();
                    }
                    // On the success path the connection is closed inside this branch, and the
                    // finally below then finds it already closed.
                    sql_conn.Close();

                    WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "匯入使用者詞庫結束" + successCount + "筆");
                    // The warning uses only newly inserted rows, so a file that mostly updates
                    // existing words can exceed the limit without it.
                    if (successCount > CONST_MAXALLOWED_USERDIC)
                    {
                        MessageBox.Show(this, "匯入使用者詞庫已經超出上限，將會影響學習功能，請透過詞庫編輯功能刪除非必要或不常用的詞彙。");
                    }
                }
                else
                {
                    // The logged path shows exactly where the user dictionary loader was expected
                    // to leave its output.
                    WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "匯入使用者詞庫時找不到 " + startpath + "\\user.dic");
                }
            }
            catch (Exception ex)
            {
                // Undoes every insert and update from this file; successCount still holds the
                // number reached before the failure.
                transaction.Rollback();
                FileLogController.WriteToErrLog("Going8to9.UserToSQL", ex);
            }
            finally
            {
                if (sql_conn.State != System.Data.ConnectionState.Closed)
                {
                    sql_conn.Close();
                }
            }
            return successCount;
        }

        /// <summary>
        /// Runs the database imports chosen for this run in a fixed order: idioms, then phrases,
        /// then the user dictionary. Each one opens and closes its own connection, so a failure in
        /// one does not affect the next. The symbol count is left at 0 for TransThread to fill.
        /// </summary>
        private ImportResult IntoSQL(string setupfolder)
        {
            ImportResult resultCount = new ImportResult();
            // Automatic mode imports phrases and the user dictionary regardless of the checkboxes,
            // and never the idiom table.
            if (IsAutomated)
            {
                resultCount.phraseImportCount = UddToSQL();
                resultCount.userDicImportCount = UserToSQL();
            }
            else
            {
                // Only the manual path can run the idiom import, and only when chkidm is ticked.
                if (chkidm.Checked == true)
                {
                    resultCount.idiomImportCount = IdmToSQL();
                }
                if (chkUdd.Checked == true)
                {
                    resultCount.phraseImportCount = UddToSQL();
                }
                if (chkuser.Checked == true)
                {
                    resultCount.userDicImportCount = UserToSQL();
                }
            }
            WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "匯入資料庫結束");
            return resultCount;
        }

        /// <summary>
        /// Converts an old-format symbol file in place into lines of the form "macro   entry entry
        /// ". The whole file is read with Encoding.Default and converted in memory before the file
        /// is overwritten. Any exception is logged. The file stays as it was unless the failure
        /// happens after FileMode.Create has truncated it.
        /// </summary>
        private void NormalSymtbl(string fileName)
        {
            try
            {
                FileStream MyFileStream = new FileStream(fileName, FileMode.Open);
                StreamReader str = new StreamReader(MyFileStream, System.Text.Encoding.Default);
                StringBuilder MyStr = new StringBuilder();
                // An empty file makes ReadLine return null. The IndexOf call then throws, the
                // exception is logged, and the file is left unchanged.
                string strLine = str.ReadLine();
                // A first line that already contains four spaces is taken as already normalised
                // and the file is left untouched, so calling this twice on the same file does not
                // convert it twice.
                if (strLine.IndexOf("    ") == -1)
                {
                    // Each double space becomes "-" and the line is rebuilt as first field + "   "
                    // + remaining fields each followed by " ": "A  b  c" gives "A   b c ".
                    strLine = strLine.Replace("  ", "-");
                    string[] splittedValue = strLine.Split(new char[] { '-' });
                    int i = 1;
                    string value = splittedValue[0] + "   ";
                    for (; i <= splittedValue.GetUpperBound(0); i++)
                    {
                        value += splittedValue[i];
                        value += " ";
                    }
                    value += "\r\n";
                    MyStr.Append(value);
                    
                    // The remaining lines get the same double-space conversion as the first one,
                    // appended to the same buffer.
                    while (str.Peek() >= 0)
                    {
                        strLine = str.ReadLine();

                        // Empty lines after the first are dropped; an empty first line is still
                        // written out as "   \r\n".
                        if (strLine != "")
                        {
                            strLine = strLine.Replace("  ", "-");
                            splittedValue = strLine.Split(new char[] { '-' });
                            i = 1;
                            value = splittedValue[0] + "   ";
                            for (; i <= splittedValue.GetUpperBound(0); i++)
                            {
                                value += splittedValue[i];
                                value += " ";
                            }
                            value += "\r\n";
                            MyStr.Append(value);
                        }
                    }

                    str.Close();
                    MyFileStream.Close();
                    // The file is rewritten in UTF-8 only after the reader is closed, because
                    // FileMode.Create on the same path would fail while it is still open.
                    FileStream MyFileStream2 = new FileStream(fileName, FileMode.Create);
                    StreamWriter MyStreamWriter = new StreamWriter(MyFileStream2, System.Text.Encoding.UTF8);
                    MyStreamWriter.Write(MyStr.ToString());
                    MyStr.Remove(0, MyStr.Length);

                    MyStreamWriter.Close();
                    MyFileStream2.Close();
                }
                else
                {
                    // The already-converted file is only closed, not rewritten.
                    str.Close();
                    MyFileStream.Close();
                }
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("Going8to9.NormalSymtbl", ex);
            }
        }

        /// <summary>
        /// 讀取Go9符號表的資料寫入到 Go9SymbolList 裡
        /// </summary>
        /// <param name="Go9SymbolFilePath">需要合併的Go9符號表路徑</param>
        /// <param name="ForValidation">做為驗證的用途，如果是的話，發生任何錯誤就原路傳回，此時的 Go9SymbolList 應該會是個空的 List</param>
        /// <returns></returns>
        private List<string[]> GetGo9SymbolList(string Go9SymbolFilePath, bool ForValidation)
        {
            /*格式
             * 巨集的前面要空一格tab
             * 巨集和巨集內容中間也是一格tab
             * 例：
             * ZZZZZ問号\t？		
             */
            string line = "";
            // Parses a symbol table of "macro<TAB>entries" lines into [macro, entries] pairs. Both
            // branches parse each line the same way and differ only in how errors are handled. For
            // example, "AB\tx  y\t" gives macro "AB" and entries "x y ". A line that starts with a
            // tab, or has no tab at all (where Substring gets a length of -1), counts as a format
            // error.
            string item = "";
            string value = "";
            string[] value2 = null;

            // Duplicate macros stay as separate entries. AppendSymbol updates only the first of
            // them that it meets.
            List<string[]> Go9SymbolList = new List<string[]>();
            // In validation mode any malformed line aborts the read and returns an empty list,
            // which callers treat as failure; in normal mode a bad line is only logged and the
            // rest are kept.
            if (ForValidation)
            {
                try
                {
                    // The using block closes the file even when a format error jumps to the catch.
                    using (StreamReader sr = new StreamReader(Go9SymbolFilePath, System.Text.Encoding.UTF8))
                    {
                        while (sr.Peek() >= 0)
                        {
                            line = sr.ReadLine();
                            if (!string.IsNullOrEmpty(line))
                            {

                                //空白替代成單一tab in Value
                                if (line.IndexOf("\t") != 0)
                                {
                                    // The macro is trimmed, so spaces around it before the tab do
                                    // not affect matching in AppendSymbol.
                                    item = line.Substring(0, line.IndexOf("\t")).Trim();
                                }
                                else
                                {
                                    throw new Exception("資料格式錯誤");
                                }
                                // Everything after the first tab is the contents; every further
                                // tab is removed, not replaced with a space, before splitting on
                                // spaces.
                                value = line.Remove(0, line.IndexOf("\t") + 1);
                                while (value.IndexOf("\t") != -1)
                                {
                                    value = value.Remove(value.IndexOf("\t"), 1);
                                }
                                value2 = value.Split(
                                    new char[] { ' ' },
                                    StringSplitOptions.RemoveEmptyEntries);
                                value = "";
                                if (value2.Length > 0)
                                {
                                    foreach (string VALS in value2)
                                    {
                                        // Each stored value ends with one trailing space ("a b "),
                                        // the same shape AppendSymbol builds, so values from both
                                        // tables compare equal with Equals.
                                        value = value + VALS + " ";
                                        if (VALS.Length < 1)
                                        {
                                            throw new Exception("資料格式錯誤");
                                        }
                                    }
                                    // Only lines with at least one non-empty entry reach the list;
                                    // a macro with nothing after its tab is a format error.
                                    Go9SymbolList.Add(new string[] { item, value });
                                }
                                else
                                {
                                    throw new Exception("資料格式錯誤");
                                }
                            }
                            else
                            {
                                //空白行沒有任何動作
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Replacing the list throws away any pairs already read, so validation can
                    // only pass for a file in which every line parses.
                    Go9SymbolList = new List<string[]>();
                    FileLogController.WriteToErrLog(
                        "Going8to9.GetGo9SymbolList.把Go9符號表的資料寫入到 Go9SymbolList 裡", ex);
                }
            }
            else
            {
                // The reader is created outside the try, so a missing or locked file throws to the
                // caller. AppendSymbol's outer catch logs it and skips the merge.
                StreamReader sr = new StreamReader(Go9SymbolFilePath, System.Text.Encoding.UTF8);
                try
                {
                    while (sr.Peek() >= 0)
                    {
                        line = sr.ReadLine();
                        // Each line has its own try, so a bad line is logged together with its
                        // text and the loop moves on to the next line.
                        try
                        {
                            if (!string.IsNullOrEmpty(line))
                            {

                                //空白替代成單一tab in Value
                                if (line.IndexOf("\t") != 0)
                                {
                                    item = line.Substring(0, line.IndexOf("\t")).Trim();
                                }
                                else
                                {
                                    throw new Exception("資料格式錯誤");
                                }
                                value = line.Remove(0, line.IndexOf("\t") + 1);
                                while (value.IndexOf("\t") != -1)
                                {
                                    value = value.Remove(value.IndexOf("\t"), 1);
                                }
                                value2 = value.Split(
                                    new char[] { ' ' },
                                    StringSplitOptions.RemoveEmptyEntries);
                                value = "";
                                if (value2.Length > 0)
                                {
                                    foreach (string VALS in value2)
                                    {
                                        value = value + VALS + " ";
                                        if (VALS.Length < 1)
                                        {
                                            throw new Exception("資料格式錯誤");
                                        }
                                    }
                                    Go9SymbolList.Add(new string[] { item, value });
                                }
                                else
                                {
                                    throw new Exception("資料格式錯誤");
                                }
                            }
                            else
                            {
                                //空白行沒有任何動作
                            }
                        }
                        catch (Exception ex)
                        {
                            // The bad line is left out of the returned list. Because AppendSymbol
                            // rewrites the whole table from that list, the line is absent from the
                            // rewritten file.
                            FileLogController.WriteToErrLog(
                                "Going8to9.GetGo9SymbolList.把Go9符號表的資料寫入到 Go9SymbolList 裡", ex, "錯誤行: " + line);
                        }
                    }
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Dispose();
                    }
                }
            }

            // In normal mode this may be shorter than the file; in validation mode it is either
            // every line or empty.
            return Go9SymbolList;
        }

        /// <summary>
        /// Merges the old version's Gosymbol.tbl into the per-user Go9symbol.tbl. It normalises and
        /// parses the old file, updates macros that exist in both and appends new ones, rewrites
        /// the Go9 file, then re-reads it strictly and restores the backup if the result no longer
        /// parses. It returns the number of macros added or changed.
        /// </summary>
        private int AppendSymbol()
        {
            #region <<變數宣告>>
            string Going8_symbolpath = "";
            try
            {
                // Checks the folder rather than the file; Transfer has already checked that
                // Gosymbol.tbl exists before calling.
                if (System.IO.Directory.Exists(m_goingSerialPath))
                {
                    Going8_symbolpath = m_goingSerialPath;
                }
                else
                {
                    // When the old-version folder is missing, Going8_symbolpath stays empty and
                    // the combined path below becomes just "Gosymbol.tbl", resolved against the
                    // current directory.
                    throw new Exception("AppendSymbol: cannot find m_going8Path");
                }
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("Going8to9.AppendSymbol", ex);
            }

            string Go9_symbolpath = "";
            string value = "";
            string[] value2 = null;

            List<string[]> Go9SymbolList1 = new List<string[]>();
            List<string[]> Go9SymbolList2 = new List<string[]>();
            List<string> newGo9Symbol;
            /*格式
             * 巨集的前面要空一格tab
             * 巨集和巨集內容中間也是一格tab
             * 例：
             * ZZZZZ問号\t？		
             */
            // 空白替代成單一tab
            string[] MyTemp;
            // True only when the current Go9 table parsed to at least one pair. An empty or
            // unreadable table stops the merge before anything is written.
            bool isAppendOldData = false;
            bool isFirstLine = true;
            // Counts macros appended plus existing macros whose entries changed. For example, with
            // Go9 {A:"x ", B:"y "} and old {A:"x ", B:"z ", C:"w "}, B changes and C is added, so
            // the result is 2.
            int countAppendedCount = 0;
            StringBuilder IntoFileStr = new StringBuilder(); //用於寫入檔案的字串
            #endregion

            #region 找或建立使用者AppData存放符號表的位置
            // The per-user copy is the one that gets rewritten; the install copy is only used to
            // seed it.
            Go9_symbolpath = Path.Combine(CSharpShareCode.Go9.GetAppDataGoing32Dir(), "Go9symbol.tbl");
            Going8_symbolpath = Path.Combine(Going8_symbolpath, "Gosymbol.tbl");

            // When the per-user table is absent, the copy shipped with the Go9 install seeds it;
            // if that copy fails too, the File.Exists check below skips the symbol merge and
            // returns 0.
            if (!File.Exists(Go9_symbolpath))
            {
                //如果 User AppData 裡沒有資料，就從 going9.exe 目錄下把資料複製過去
                try
                {
                    File.Copy(Path.Combine(CSharpShareCode.Go9.GetGoing9InstallDir(), "Go9symbol.tbl"), Go9_symbolpath);
                }
                catch (Exception ex)
                {
                    FileLogController.WriteToErrLog("Going8to9.AppendSymbol", ex, "試著從安裝目錄下複製一份符號表到 User AppData");
                }
            }
            #endregion

            if (System.IO.File.Exists(Go9_symbolpath))
            {
                // Takes a backup of the current Go9 symbol table before anything is rewritten; the
                // validation step further down restores from this copy and then deletes it.
                File.Copy(Go9_symbolpath, Go9_symbolpath.Replace(".tbl", ".bak"), true);
                #region <<程式流程>>
                try
                {
                    // Rewrites the old-version symbol file in place as UTF-8 with "   " between
                    // macro and contents, and it is then read below with Encoding.Default, so the
                    // two encodings must stay in step for non-ASCII macros to compare equal.
                    NormalSymtbl(Going8_symbolpath);
                    // Lines of the Go9 table that fail to parse here are left out of
                    // Go9SymbolList1, so they are absent from the table when it is written back.
                    Go9SymbolList1 = GetGo9SymbolList(Go9_symbolpath, false);
                    //取得Go9符號表中的所有巨集巨集內容存在Go9SymbolList1裡，供等一下做比對

                    if (Go9SymbolList1.Count > 0)
                    {
                        isAppendOldData = true;
                    }
                    else
                    {
                        isAppendOldData = false;
                    }

                    // Read with Encoding.Default after NormalSymtbl has rewritten the file, as the
                    // comment above that call explains.
                    using (FileStream MyFileStream = new FileStream(Going8_symbolpath, FileMode.Open))
                    using (StreamReader str = new StreamReader(MyFileStream, System.Text.Encoding.Default))
                    {
                        // Each line has its own try, so a malformed line is logged and skipped
                        // without ending the merge.
                        while (str.Peek() >= 0)
                        {
                            try
                            {
                                //取得Going8的符號表一行，存到 symbol 陣列裡
                                value = str.ReadLine();
                                // Strips trailing spaces and tabs in alternation until neither is
                                // left, so a tail such as " \t \t" is fully removed before
                                // splitting.
                                while (value.EndsWith(" ") || value.EndsWith("\t"))
                                {
                                    value = value.TrimEnd(new char[] { ' ' });
                                    value = value.TrimEnd(new char[] { '\t' });
                                }
                                // Runs of two spaces become "-" and "--" then collapses to "-", so
                                // "AB    x y" becomes "AB-x y" and splits into macro "AB" and
                                // contents "x y"; a line with no double space yields a single
                                // element and symbol[1] throws, which the per-line catch logs and
                                // skips.
                                value = value.Replace("  ", "-");
                                value = value.Replace("--", "-");
                                symbol = value.Split(new char[] { '-' });

                                //去掉\t和開頭結尾的空白
                                symbol[0] = symbol[0].Trim().Replace("\t", "").Replace(" ", "");
                                symbol[1] = symbol[1].TrimEnd(new char[] { ' ' });
                                symbol[1] = symbol[1].TrimStart(new char[] { ' ' });

                                //處理特殊符號
                                if (symbol[0].StartsWith("數字1"))
                                {
                                    symbol[0] = "";
                                }
                                else if (symbol[0].StartsWith("日文1"))
                                {
                                    symbol[0] = "";
                                }
                                else if (symbol[0].StartsWith("日文2"))
                                {
                                    symbol[0] = "";
                                }
                                else if (symbol[0].StartsWith("日文3"))
                                {
                                    symbol[0] = "";
                                }
                                else if (symbol[0].StartsWith("日文4"))
                                {
                                    symbol[0] = "";
                                }
                                else if (symbol[0].StartsWith("日文5"))
                                {
                                    symbol[0] = "";
                                }
                                else if (symbol[0].StartsWith("日文6"))
                                {
                                    symbol[0] = "";
                                }


                                //這一行是符號表的巨集
                                if (symbol[0].Length > 0)
                                {

                                    //將Value內容依空白分割，存在MyTemp裡
                                    MyTemp = symbol[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                                    // The filters for these three groups drop entries equal to the
                                    // listed strings before the row is stored; a group whose
                                    // entries are all dropped ends with an empty MyTemp and throws
                                    // as a format error.
                                    if (symbol[0].StartsWith("箭頭"))
                                    {
                                        newGo9Symbol = new List<string>();
                                        foreach (string columnValue in MyTemp)
                                        {
                                            if (!columnValue.Equals("") &&
                                                !columnValue.Equals("") &&
                                                !columnValue.Equals(""))
                                            {
                                                newGo9Symbol.Add(columnValue);
                                            }
                                        }
                                        MyTemp = new string[newGo9Symbol.Count];
                                        newGo9Symbol.CopyTo(MyTemp, 0);
                                    }
                                    else if (symbol[0].StartsWith("標記"))
                                    {
                                        newGo9Symbol = new List<string>();
                                        foreach (string columnValue in MyTemp)
                                        {
                                            if (!columnValue.Equals("") &&
                                                !columnValue.Equals("") &&
                                                !columnValue.Equals("") &&
                                                !columnValue.Equals(""))
                                            {
                                                newGo9Symbol.Add(columnValue);
                                            }
                                        }
                                        MyTemp = new string[newGo9Symbol.Count];
                                        newGo9Symbol.CopyTo(MyTemp, 0);
                                    }
                                    else if (symbol[0].StartsWith("單位"))
                                    {
                                        newGo9Symbol = new List<string>();
                                        foreach (string columnValue in MyTemp)
                                        {
                                            if (!columnValue.Equals(""))
                                            {
                                                newGo9Symbol.Add(columnValue);
                                            }
                                        }
                                        MyTemp = new string[newGo9Symbol.Count];
                                        newGo9Symbol.CopyTo(MyTemp, 0);
                                    }


                                    // Rebuilt into the same trailing-space shape that
                                    // GetGo9SymbolList produces, so that Equals in the comparison
                                    // below is meaningful.
                                    value = "";
                                    if (MyTemp.Length > 0)
                                    {
                                        foreach (string VALS in MyTemp)
                                        {
                                            value = value + VALS.Trim().Replace("\t", "") + " ";
                                            // After a split with RemoveEmptyEntries no VALS is
                                            // empty, so this check only fires if an entry list is
                                            // built some other way.
                                            if (VALS.Length < 1)
                                            {
                                                throw new Exception("資料格式錯誤");
                                            }
                                        }
                                        // Old-file order is kept; the comparison below walks this
                                        // list in that order.
                                        Go9SymbolList2.Add(new string[] { symbol[0], value });
                                    }
                                    else
                                    {
                                        throw new Exception("資料格式錯誤");
                                    }
                                }
                                else
                                {
                                    //空白行沒有任何動作
                                }
                            }
                            catch (Exception ex)
                            {
                                FileLogController.WriteToErrLog("Going8to9.AppendSymbol.讀取Gosymbol.tbl", ex);
                            }
                        }//至此讀取Gosymbol.tbl完畢
                        str.Close();
                        MyFileStream.Close();
                    }

                    //比較兩個符號表List，取的不同的項目
                    if (isAppendOldData == true) //判斷Go9符號表是否為正確格式，是就執行接下去的程式
                    {
                        isFirstLine = true;
                        // For each old macro, the Go9 list is searched for the first pair with an
                        // equal name. Old macros are matched one at a time, so the same Go9 pair
                        // can be overwritten more than once if the old file repeats a macro.
                        foreach (string[] Go8Value in Go9SymbolList2)
                        {
                            bool isGo9SymbolFound = false;
                            foreach (string[] Go9Value in Go9SymbolList1)
                            {
                                //如果找得到相符的巨集字母就更新它
                                if (Go8Value[0].Equals(Go9Value[0]))
                                {
                                    // An entry list identical to Go9's is still assigned but not
                                    // counted, so rerunning the merge on unchanged files returns
                                    // 0.
                                    if (!Go9Value[1].Equals(Go8Value[1]))
                                    {
                                        countAppendedCount++;
                                    }
                                    // Go9Value is the same array object held in Go9SymbolList1, so
                                    // this assignment updates the list that is written back below.
                                    Go9Value[1] = Go8Value[1];
                                    isGo9SymbolFound = true;
                                    break;
                                }
                            }
                            //如果找不到符合的巨集字母則新增一筆到Go9中
                            if (!isGo9SymbolFound)
                            {
                                // New macros go to the end of the list, so existing Go9 macros
                                // keep their order in the rewritten file.
                                Go9SymbolList1.Add(new string[] { Go8Value[0], Go8Value[1] });
                                countAppendedCount++;
                            }
                        }
                    }
                    else //判斷Go9符號表是否為正確格式，不是就丟到catch
                    {
                        // This jumps to the catch below before anything is written. The Go9 file
                        // stays untouched and the .bak copy remains on disk, because the delete
                        // further down is skipped.
                        throw new Exception("讀取Go9符號表出現問題");
                    }

                    // The file is overwritten (append is false) in UTF-8, the encoding
                    // GetGo9SymbolList reads it with.
                    using (StreamWriter MyStreamWriter2 = new StreamWriter(Go9_symbolpath, false, System.Text.Encoding.UTF8))
                    {
                        //接下去就將兩個List的內容寫回Go9符號表
                        isFirstLine = true;
                        foreach (string[] columnValue in Go9SymbolList1)
                        {
                            // A newline goes before every line except the first, so the file ends
                            // without a trailing newline.
                            if (isFirstLine)
                            {
                                MyStreamWriter2.Write(columnValue[0] + "\t" + columnValue[1]);
                            }
                            else
                            {
                                MyStreamWriter2.Write(MyStreamWriter2.NewLine
                                    + columnValue[0] + "\t" + columnValue[1]);
                            }
                            isFirstLine = false;
                        }
                    }

                    //如果寫入後的Go9符號表的資料格式驗證不正確，就把 Go9 符號表改回原本的
                    Go9SymbolList1 = GetGo9SymbolList(Go9_symbolpath, true);
                    // The strict re-read fails on any malformed line, including one that came from
                    // the old table, and the restore below then brings back the previous table as
                    // a whole.
                    if (Go9SymbolList1.Count <= 0)
                    {
                        //當驗證失敗時回復原本的Go9符號表
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "轉換符號表出現錯誤，還原成原本的Go9符號表");
                        // Restores from the backup taken before NormalSymtbl ran, overwriting the
                        // merged file.
                        if (File.Exists(Go9_symbolpath.Replace(".tbl", ".bak")))
                        {
                            File.Copy(Go9_symbolpath.Replace(".tbl", ".bak"), Go9_symbolpath, true);
                        }
                    }
                    // The .bak copy is deleted whether or not it was restored, so after this step
                    // no backup of the previous Go9 symbol table remains on disk.
                    if (File.Exists(Go9_symbolpath.Replace(".tbl", ".bak")))
                    {
                        File.Delete(Go9_symbolpath.Replace(".tbl", ".bak"));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from normalisation, writing or validation are logged here.
                    // countAppendedCount keeps whatever value it had reached.
                    FileLogController.WriteToErrLog("Going8to9.AppendSymbol", ex);
                }
                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "轉換符號表結束");

                #endregion
            }
            else
            {
                // Reached when neither the per-user table nor the install copy could be found or
                // copied; the method returns 0.
                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "找不到Go9符號表資料庫");
            }

            return countAppendedCount;
        }

        /// <summary>
        /// 寫Log的Function
        /// </summary>
        /// <param name="LogText">記錄訊息內容</param>
        private void WriteLog(string LogText)
        {
            // Opens the log in append mode, writes one line and closes it on every call, so each
            // line is on disk as soon as WriteLog returns. Any failure is swallowed, so logging
            // never interrupts an import.
            try
            {
                using (StreamWriter logWriter = new StreamWriter(Going8to9LogPath, true, System.Text.Encoding.UTF8))
                {
                    logWriter.WriteLine(LogText);
                }
            }
            catch { }
        }

        /// <summary>
        /// Missing files are skipped and delete failures are only logged, which lets btn_Exit_Click
        /// and Dispose both call this on the same paths.
        /// </summary>
        private void DeleteFile(string FileName)
        {
            try
            {
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
            }
            catch (Exception ex)
            {
                FileLogController.WriteToErrLog("Going8to9.DeleteFile", ex);
            }
        }

        private bool GetCheckBox_CheckedStatus(CheckBox target)
        {

            // Marshals the read to the UI thread when called from the worker, because checkbox
            // state must be read on the thread that owns it.
            if (this.InvokeRequired)
            {
                // The delegate points back at this method, so when it runs on the UI thread it
                // takes the else branch and reads Checked directly.
                MethodInvoke_GetCBCheckStatus d = new MethodInvoke_GetCBCheckStatus(GetCheckBox_CheckedStatus);
                return (bool)this.Invoke(d, new object[] { target });
            }
            else
            {
                return target.Checked;
            }
        }


        /// <summary>
        /// Opens or creates the old version's key under HKEY_LOCAL_MACHINE and stores the given
        /// folder as Directory32. Writing there needs administrative rights, and a failure throws
        /// into Transfer's catch.
        /// </summary>
        public void Create_Going8RegistryData(string going8path)
        {
            using (Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine)
            using (Microsoft.Win32.RegistryKey going32Key = hklm.CreateSubKey(@"Software\SytaTro\IME\Going32"))
            {
                // An existing Directory32 value is never overwritten.
                if (going32Key.GetValue("Directory32") == null)
                {
                    going32Key.SetValue("Directory32", going8path);
                }
            }
        }

        /// <summary>
        /// Removes the whole key together with all its values and subkeys, not just Directory32.
        /// When the key is absent, the method returns without doing anything.
        /// </summary>
        public void Delete_Going8RegistryData()
        {
            using (Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine)
            using (Microsoft.Win32.RegistryKey going32Key = hklm.OpenSubKey(@"Software\SytaTro\IME\Going32"))
            {
                if (going32Key == null)
                {
                    return;
                }
                hklm.DeleteSubKeyTree(@"Software\SytaTro\IME\Going32");
            }
        }

        /// <summary>
        /// Runs the old-version steps chosen by the three flags, in a fixed order: user dictionary
        /// loader, phrase loader, symbol merge. Each step has its own try, so one failure does not
        /// stop the next. Only the symbol merge's count is returned; the dictionary and phrase
        /// counts come later from IntoSQL.
        /// </summary>
        private int Transfer(bool userDic, bool userUdd, bool userSymbol)
        {
            int successCount = 0;
            IntPtr libHandle;
            IntPtr fnPtr;
            Going8LoadUserph loadUserph; //使用者詞庫匯入
            if (userDic)
            {
                WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始載入使用者詞庫");
                try
                {
                    // If the DLL cannot be loaded, the handle and the resolved pointer are both
                    // zero. GetDelegateForFunctionPointer then throws, and the catch below handles
                    // it.
                    libHandle = LoadLibrary(startpath + "\\GoLoadUserPh.dll");

                    fnPtr = GetProcAddress(libHandle, "LoadUserph");

                    loadUserph = (Going8LoadUserph)Marshal.GetDelegateForFunctionPointer(
                                          fnPtr,
                                          typeof(Going8LoadUserph));
                    /*思考模式
                     *  匯入使用者詞庫功能必須寫入自然輸入8的Registry
                     *  因此如果有使用者偵測不到自然輸入8的Registry，就必須找出他的自然輸入8名稱位置
                     *  如果偵測的到就不用離開RunInDesktop執行，因為RunInDesktop不整機重新啟動就無法讀取到Registry
                     *  如果偵測的到，就讀入電腦上的Registry
                     *  如果沒有，先發動Registry寫入，寫入完畢後重新讀取電腦的Registry
                     */
                    if (IsGoingSerialInstalled)//因為原本得Registry存在，把它的路徑讀出來
                    {
                        // The native loader is passed the old-version folder and this tool's
                        // folder; the UserToSQL step later reads user.dic from startpath.
                        loadUserph(m_goingSerialPath, startpath);
                    }
                    else
                    {
                        // When no old version is registered, a registry value pointing at the
                        // fallback folder is created for the native call and its key is deleted
                        // afterwards, also on failure in the catch below.
                        Create_Going8RegistryData(m_goingSerialPath);
                        // The registry value exists only for the length of this native call; the
                        // next line deletes the key again.
                        loadUserph(m_goingSerialPath, startpath);
                        Delete_Going8RegistryData();
                    }

                    FreeLibrary(libHandle);
                    WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "載入使用者詞庫完畢");
                }
                catch (Exception ex)
                {
                    // The temporary key is removed on failure as well, but only when it was
                    // created by this run.
                    if (!IsGoingSerialInstalled)
                    {
                        Delete_Going8RegistryData();
                    }
                    FileLogController.WriteToErrLog("Going8to9.Transfer.使用者詞庫", ex);
                }
            }
            Going8LoadTable loadTable; //使用者片語匯入
            if (userUdd)
            {
                // Without gobox.udd in the old folder the phrase loader is skipped entirely and
                // nothing is logged for this step.
                if (File.Exists(m_goingSerialPath + "\\gobox.udd"))
                {
                    WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始載入片語");
                    try
                    {
                        libHandle = LoadLibrary(startpath + "\\GoTable.dll");

                        fnPtr = GetProcAddress(libHandle, "Go_LoadTable");

                        loadTable = (Going8LoadTable)Marshal.GetDelegateForFunctionPointer(
                                              fnPtr,
                                              typeof(Going8LoadTable));

                        // Mode 1 is passed unchanged to the native table loader; the phrase import
                        // later reads udd.txt from startpath.
                        loadTable(1, m_goingSerialPath, startpath);
                        // The handle is released right after the table is loaded, so each run
                        // loads the DLL afresh.
                        FreeLibrary(libHandle);
                        WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "載入片語完畢");
                    }
                    catch (Exception ex)
                    {
                        FileLogController.WriteToErrLog("Going8to9.Transfer.片語", ex);
                    }
                }
            }

            #region << 符號表 >>
            if (userSymbol)
            {
                // The symbol merge runs only when the old folder actually contains Gosymbol.tbl;
                // otherwise the count stays 0.
                if (File.Exists(m_goingSerialPath + "\\Gosymbol.tbl"))
                {
                    WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始轉換符號表");
                    try
                    {
                        successCount = AppendSymbol();
                    }
                    catch (Exception ex)
                    {
                        FileLogController.WriteToErrLog("Going8to9.Transfer.符號表", ex);
                    }
                }
            }
            #endregion
            // Returns 0 whenever the symbol step was not requested, was skipped or threw.
            return successCount;
        }


        /// <summary>
        /// Parameterless delegate that setStatusText uses to wrap its own call for Invoke.
        /// </summary>
        private delegate void CrossThreadOperationControl();

        /// <summary>
        /// Sets a button's caption from any thread. When called off the UI thread, it re-enters
        /// itself through Invoke and waits until the caption has been set.
        /// </summary>
        private void setTargetText(Button target, string text)
        {
            if (this.InvokeRequired)
            {
                MethodInvoke d = new MethodInvoke(setTargetText);
                this.Invoke(d, new object[] { target, text });
            }
            else
            {
                target.Text = text;
            }
        }

        /// <summary>
        /// ToolStripStatusLabel is not a Control, so InvokeRequired is checked on the form, whose
        /// thread owns the status strip.
        /// </summary>
        private void setStatusText(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CrossThreadOperationControl(delegate { setStatusText(text); }));
            }
            else
            {
                ts_now.Text = text;
            }
        }

        /// <summary>
        /// Uses the same re-entering Invoke pattern as setTargetText, here for Enabled.
        /// </summary>
        private void setTargetEnabled(Button target, bool isEnabled)
        {
            if (this.InvokeRequired)
            {
                MethodInvoke_SetEnabled d = new MethodInvoke_SetEnabled(setTargetEnabled);
                this.Invoke(d, new object[] { target, isEnabled });
            }
            else
            {
                target.Enabled = isEnabled;
            }
        }


        /// <summary>
        /// 宣告跨執行緒方法。
        /// </summary>
        public delegate void MethodInvoke(Button target, string text);

        public delegate void MethodInvoke_SetEnabled(Button target, bool isEnabled);

        public delegate bool MethodInvoke_GetCBCheckStatus(CheckBox target);


        /// <summary>
        /// Signature of TransThreadCallback. An instance of it is what each Start call passes to
        /// TransThread as the thread parameter.
        /// </summary>
        public delegate void ThreadFinish(ImportResult result);

        /// <summary>
        /// Called from the worker thread; it re-enters itself on the UI thread through Invoke so
        /// the summary box is shown by the form.
        /// </summary>
        private void TransThreadCallback(ImportResult transResult)
        {
            if (this.InvokeRequired)
            {
                ThreadFinish d = new ThreadFinish(TransThreadCallback);
                this.Invoke(d, new object[] { transResult });
            }
            else
            {
                // The summary lists the dictionary, phrase and symbol counts; the idiom count is
                // not included.
                StringBuilder messagefinal = new StringBuilder();
                messagefinal.Append("使用者詞庫匯入：");
                messagefinal.Append(transResult.userDicImportCount);
                messagefinal.Append("筆");
                messagefinal.Append(Environment.NewLine);
                messagefinal.Append("使用者片語匯入：");
                messagefinal.Append(transResult.phraseImportCount);
                messagefinal.Append("筆");
                messagefinal.Append(Environment.NewLine);
                messagefinal.Append("符號表匯入：");
                messagefinal.Append(transResult.symbolImportCount);
                messagefinal.Append("筆");
                // In silent mode no box is shown, so the worker returns from Invoke at once and
                // the waiting UI loop ends without user input.
                if (!m_IsSilentMode)
                {
                    MessageBox.Show(this, messagefinal.ToString(), "自然9訊息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Worker body. It sets the status, runs the native loaders and the symbol merge through
        /// Transfer, imports the intermediate files through IntoSQL, restores the manual buttons,
        /// and finally calls the completion callback.
        /// </summary>
        private void TransThread(Object param)
        {
            // Each Start call passes a ThreadFinish, which makes this cast valid.
            ThreadFinish threadFinish = (ThreadFinish)param;
            ImportResult transResult = new ImportResult();
            int symbolImportCount;


            setStatusText("開始匯入資料庫");
            WriteLog(DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss") + "開始匯入資料庫");
            if (IsAutomated)
            {
                #region For Auto
                // Automatic runs always ask for the dictionary and phrases; symbols follow
                // SymbolTransfer, which "/auto" sets to false.
                symbolImportCount = Transfer(true, true, SymbolTransfer);
                #endregion
            }
            else
            {
                #region For Manual
                // The checkbox states are read through Invoke because this method runs on a worker
                // thread.
                symbolImportCount = Transfer(
                    this.GetCheckBox_CheckedStatus(this.chkuser),
                    this.GetCheckBox_CheckedStatus(this.chkUdd),
                    this.GetCheckBox_CheckedStatus(this.chksymbol));
                #endregion
            }

            // The native loaders must run first, since they produce the intermediate files that
            // IntoSQL imports into the databases.
            transResult = IntoSQL(CSharpShareCode.Go9.GetGoing9InstallDir() + "\\");
            // Copied in after IntoSQL because IntoSQL returns a fresh struct with this field still
            // 0.
            transResult.symbolImportCount = symbolImportCount;
            if (!IsAutomated)
            {
                // Only manual runs change the buttons; automatic runs close the form right after
                // the worker ends, so no reset is needed.
                setTargetText(btn_Start, "開始轉換(&T)");
                setTargetEnabled(this.btn_exit, true);
            }
            setStatusText("轉換完成");
            // Called last. Its Invoke blocks until the summary box is dismissed, which keeps this
            // thread alive and the UI thread's wait loop running until then.
            threadFinish(transResult);
        }

        /// <summary>
        /// Opens the file picker with fixed settings for tar packs. Only an OK result replaces the
        /// path box text, so cancelling keeps the earlier path.
        /// </summary>
        private void ProcessPackSelection()
        {
            try
            {
                this.SelectPackFile.DefaultExt = "tar";
                this.SelectPackFile.Filter = "Tar files (*.tar)|*.tar";
                this.SelectPackFile.Title = "選擇隨身包檔案";
                this.SelectPackFile.ValidateNames = true;
                // The dialog always starts at the root of drive C, with the default name already
                // filled in.
                this.SelectPackFile.InitialDirectory = @"C:\";
                this.SelectPackFile.FileName = "going_tbl.tar";
                this.SelectPackFile.RestoreDirectory = true;
                if (this.SelectPackFile.ShowDialog() == DialogResult.OK)
                {
                    this.txt_PackPath.Text = this.SelectPackFile.FileName;
                }
                // Focus moves to the first import checkbox whether or not a file was chosen.
                this.chkuser.Focus();
            }
            catch (Exception ex)
            {
                //出現問題原因大多數都是選的檔名不符合需求而已，一出現Exception的時候直接顯示問題
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After the error box the path box keeps its previous text, so the user must
                // browse again or type a path.
                return;
            }

        }
        /// <summary>
        /// 傳回Going9所存放轉換別的位置 Ex. C:\Documents and Settings\Administrator\Application Data\Going32
        /// </summary>
        /// <returns></returns>
        private string GetGoing8to9LogPath()
        {
            // Returns the log file path inside the per-user folder. Creating that folder is
            // attempted here and any error is ignored, so WriteLog later fails silently if the
            // folder still does not exist.
            string GoingFolderInAppDataPath = CSharpShareCode.Go9.GetAppDataGoing32Dir();
            try
            {
                if (!Directory.Exists(GoingFolderInAppDataPath))
                {
                    Directory.CreateDirectory(GoingFolderInAppDataPath);
                }
            }
            catch
            {

            }
            return Path.Combine(GoingFolderInAppDataPath, "going8to9.log");
        }
        #endregion system.Windows.Forms.Form1 的方法
    }
}
