/*
 * Provides a WinForms settings panel that drives a native text-to-speech engine bound from a
 * library in the install directory, and that subclasses extend. The constructor that takes a
 * ConfigHandler builds the controls, calls the subclass's DisableFeature, loads saved values
 * through LoadSetting, and then binds and starts the engine in initTTSController. The Test button
 * releases the engine and starts it again so it uses the current slider and voice values, and then
 * speaks a sample. Leaving the panel releases the engine, and Reset changes only the controls.
 * SaveSetting writes back only the typing-speech flag, and subclasses write the rest.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using CSharpShareCode;

namespace CallaTro
{
    /// <summary>
    /// 輸入法語音設定
    /// </summary>
    public class IMEOFTTSSettingBase : UserControl
    {
		    #region Const Variable
			/// <summary>
			/// Reset parses these strings with int.Parse, so each must stay an integer inside its
			/// slider's range. The volume slider keeps TrackBar's default range of 0–10, so "10"
			/// puts it at full, while "50" is the middle of the frequency slider's range of 0–100.
			/// </summary>
			protected const string CONST_TTS_VOLUME_DEFAULTVALUE = "10";
            protected const string CONST_TTS_FREQ_DEFAULTVALUE = "50";
			protected const string CONST_TTS_VOICETYPE_DEFAULTVALUE = "0";
			protected const bool CONST_ENABLE_TOOLBAR_DEFAULTVALUE = false;
			#endregion
		  #region GOVOC_API
			/// <summary>
			/// Each delegate type is the signature used to bind one library export in
			/// initTTSController, and the export name passed to dll.Invoke matches the type's name.
			/// </summary>
			public delegate int GOVOC_textOut(string strTextOut);
			public delegate void GOVOC_setPath(string strSpkTabPath);
			public delegate void GOVOC_setVolume(int volume);
			public delegate void GOVOC_setVoiceType(int value);
			public delegate void GOVOC_setParam(int rest, int freq, int echo);
			public delegate void GOVOC_break();		// API unused
			public delegate void GOVOC_install();
			public delegate void GOVOC_release();
			public delegate int GOVOC_setUserDic(string strUserDic, bool reload);
			#endregion 
			
			#region Variable
            protected string m_ModuleNameAppearanceSetting = "AppearanceSetting";				
            protected uint m_setTTSVoiceType = 0;
			/// <summary>
			/// These stay null until initTTSController binds them, and only the ConfigHandler
			/// constructor and resetTTSController call it.
			/// </summary>
			protected GOVOC_textOut 	govoc_textOut;
			protected GOVOC_setPath 	govoc_setPath;
			protected GOVOC_setVolume 	govoc_setVolume;
			protected GOVOC_setVoiceType 	govoc_setVoiceType;			
			protected GOVOC_setParam 	govoc_setParam;			
			protected GOVOC_break 	govoc_break;							
			protected GOVOC_install 	govoc_install;											
			protected GOVOC_release 	govoc_release;	
			protected GOVOC_setUserDic govoc_setUserDic;														
            /// <summary>
            /// This stays null under the designer constructor, which is why LoadSetting checks it
            /// before use.
            /// </summary>
            protected ConfigHandler m_configHandler;		
			
			#region Components
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;		
			/// <summary>
			/// The library path is fixed when the field initializer runs, before either constructor
			/// body, so the designer constructor also loads it. The path is the install directory
			/// plus "\govc32sc.dll".
			/// </summary>
			protected CSharpShareCode.DllInvoke dll = new CSharpShareCode.DllInvoke(GetGoing9InstallDir() + "\\govc32sc.dll");
			public System.Windows.Forms.GroupBox gbTTSSetting;
            public System.Windows.Forms.GroupBox au_gbxAudioSetting;
      public System.Windows.Forms.Label lblTitleSelectSound;
      public System.Windows.Forms.TrackBar au_tkbFreq;
      public System.Windows.Forms.TrackBar au_tkbVolume;
      public System.Windows.Forms.RadioButton au_radFemaleVoice;
      public System.Windows.Forms.RadioButton au_radMaleVoice;
      public System.Windows.Forms.Label au_lblRest2;
      public System.Windows.Forms.Label au_lblRest1;
      public System.Windows.Forms.Label au_lblRest;
      public System.Windows.Forms.Label au_lblFreq;
      public System.Windows.Forms.Label au_lblVolume3;
      public System.Windows.Forms.Label au_lblFreq2;
      public System.Windows.Forms.Label au_lblFreq3;
      public System.Windows.Forms.Label au_lblFreq1;
      public System.Windows.Forms.Button au_btnReset;
      public System.Windows.Forms.Button au_btnTest;
      public System.Windows.Forms.CheckBox au_ckbTypeAndSpeak;
      public System.Windows.Forms.CheckBox au_ckbToolBoxSpeak;

			#endregion Components
			#endregion
            public IMEOFTTSSettingBase()
      {
        // for visual studio presentation only.
        InitializeComponent();
      }
			

			/// <summary>
			/// The order matters. Visibility is set first, then the saved values are loaded into
			/// the sliders and radio buttons, and only then is the engine started, so it picks up
			/// the loaded volume, frequency and voice.
			/// </summary>
			public IMEOFTTSSettingBase( ConfigHandler configHandler)
			{	
        // This must run first, because DisableFeature, LoadSetting and initTTSController all read
        // or set these controls.
        InitializeComponent();
		//每個語言(Chinese/Vietnam/English)都有各自功能
				m_configHandler = configHandler;
				//停用某些功能
				DisableFeature();
				//讀取目前設定
				LoadSetting();

			//註冊DLLController	
			initTTSController();
				
			}	
		  #region 共用方法		

		/// <summary>
		/// 停用某些功能
		/// 在這邊只要設定 visible 即可
		/// </summary>
		virtual protected void DisableFeature()
		{
			// A subclass must override this and ApplyAppearanceSetting. This constructor calls
			// both of them, and the designer constructor calls neither.
			throw new Exception("The method or operation is not implemented.");
		}
		
		
        /// <summary>
        /// LoadSetting calls this inside its try block, so an exception from a version that is not
        /// overridden is logged, not passed up to the caller.
        /// </summary>
        virtual protected void ApplyAppearanceSetting()
        {
            throw new Exception("The method or operation is not implemented.");
        }


		/// <summary>
		/// 讀取目前所設定的值
		/// </summary>
		virtual public void LoadSetting()
		{
			// If there is no config handler or no config file, the designer defaults stay in
			// place.
			if( (m_configHandler != null) &&  (m_configHandler.configFileExist == true))
			{
				try
				{					
                    // This runs before the checkboxes are set. If it throws, the catch below
                    // leaves both checkboxes at their previous state.
                    ApplyAppearanceSetting();
					
                    au_ckbTypeAndSpeak.Checked = m_configHandler.enableTypingTTS;
                    au_ckbToolBoxSpeak.Checked = m_configHandler.enableToolbarTTS;
				}	
				catch (Exception e)
				{
					// The errors are logged under a fixed label, and the panel keeps whatever
					// values the controls already had.
					CSharpShareCode.FileLogController.WriteToErrLog("LoadDataFromConfigXML()",e);
				}

			}
		}		

        /// <summary>
        /// Only the typing-speech flag is written here. A subclass writes the toolbar flag and the
        /// voice values. A null handler throws, and the catch logs it.
        /// </summary>
        virtual public void SaveSetting()
        {                 
            try
            {
                    m_configHandler.enableTypingTTS = au_ckbTypeAndSpeak.Checked ;

                    // Save runs after the flag is assigned, so if Save throws, the handler in
                    // memory still holds the new flag.
                    m_configHandler.Save();
            }
            catch (Exception e)
            {
                CSharpShareCode.FileLogController.WriteToErrLog("SaveDataFromConfigXML()", e);
            }	
        }      
		
		/// <summary>
		/// This binds every export again on each call, then sends the current control values to the
		/// engine. That is how resetTTSController makes the engine pick up edits that are not
		/// saved.
		/// </summary>
		protected void initTTSController()
		{
			govoc_textOut 		= (GOVOC_textOut)dll.Invoke("GOVOC_textOut",		typeof(GOVOC_textOut));
			govoc_setPath 		= (GOVOC_setPath)dll.Invoke("GOVOC_setPath",		typeof(GOVOC_setPath));
			govoc_break       	= (GOVOC_break)  dll.Invoke("GOVOC_break", 			typeof(GOVOC_break));
			govoc_setVoiceType      	= (GOVOC_setVoiceType)  dll.Invoke("GOVOC_setVoiceType", 			typeof(GOVOC_setVoiceType));
			govoc_setParam    = (GOVOC_setParam)dll.Invoke("GOVOC_setParam", 		typeof(GOVOC_setParam));			
			govoc_install		= (GOVOC_install)dll.Invoke("GOVOC_install",			typeof(GOVOC_install));
			govoc_release		= (GOVOC_release)dll.Invoke("GOVOC_release",			typeof(GOVOC_release));
            govoc_setVolume = (GOVOC_setVolume)dll.Invoke("GOVOC_setVolume", typeof(GOVOC_setVolume));
			govoc_setUserDic = (GOVOC_setUserDic)dll.Invoke("GOVOC_setUserDic",typeof(GOVOC_setUserDic));
      // Makes sure the path given to the engine ends in exactly one separator. Because the check
      // looks only at the install directory, it also decides whether a separator goes before
      // "user.dic".
      if (GetGoing9InstallDir().EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        govoc_setUserDic(GetAppDataGoing32Dir() + "user.dic", true);
        govoc_setPath(GetGoing9InstallDir());
      }
      else
      {
				govoc_setUserDic(GetAppDataGoing32Dir()+ Path.DirectorySeparatorChar +"user.dic",true);
        govoc_setPath(GetGoing9InstallDir() + Path.DirectorySeparatorChar);
      }

			// The first and last arguments are always 0. Only the frequency comes from the slider,
			// in the range 0–100.
			govoc_setParam(0, au_tkbFreq.Value, 0);

			// The slider value is passed as-is, in the range 0–10.
			govoc_setVolume(au_tkbVolume.Value);

			// If neither radio button is checked, no voice type is sent.
			if (au_radFemaleVoice.Checked)
				govoc_setVoiceType(119);
			// Both radio buttons sit in gbTTSSetting, so checking one clears the other, and at
			// most one of these two calls runs.
			if (au_radMaleVoice.Checked)
				govoc_setVoiceType(109);

			// Install runs last, after the path, dictionary, parameters, volume and voice are set.
			govoc_install();
		}
		/// <summary>
		/// This is static because the dll field initializer calls it before any constructor body
		/// runs.
		/// </summary>
		public static string GetGoing9InstallDir()
		{
			return CSharpShareCode.Go9.GetGoing9InstallDir();
		}
		public static string GetAppDataGoing32Dir()
		{
			return CSharpShareCode.Go9.GetAppDataGoing32Dir();
		}

		protected void au_tkbFreq_ValueChanged(object sender, System.EventArgs e)
		{		
			// The designer sets Value to 50 before it hooks this handler, which is why au_lblFreq3
			// starts with the literal text "50".
			au_lblFreq3.Text = au_tkbFreq.Value.ToString();
		}

		protected void au_tkbVolume_ValueChanged(object sender, System.EventArgs e)
		{		
			// The volume slider starts at 0 with its handler not yet hooked, so au_lblVolume3
			// starts with the literal text "0".
			au_lblVolume3.Text = au_tkbVolume.Value.ToString();
		}

		protected void au_btnTest_Click(object sender, System.EventArgs e)
		{ 
			try
			{
				// Re-creates the engine so the current, unsaved slider and voice values are heard.
				resetTTSController();
				// If the delegates were never bound, resetTTSController returns early and this
				// call throws, and the catch below logs it. The int result is ignored.
				govoc_textOut("範例科技語音測試");
			}
			catch(Exception exp)
			{
				CSharpShareCode.FileLogController.WriteToErrLog("au_btnTest_Click", exp);				
			}
		}

		protected void resetTTSController()
		{
		  // Release and install are bound together in initTTSController, so a null here means the
		  // engine was never bound.
		  if(govoc_release == null ||  govoc_install == null)
			{
				return;
			}
			// The old engine is released before initTTSController installs a new one with the
			// current settings.
			govoc_release();
			initTTSController();	
		}

		protected void au_btnReset_Click(object sender, System.EventArgs e)
		{
			try
			{

				// This changes the controls only. The engine keeps its old settings until Test
				// re-creates it, and nothing is saved. The ValueChanged handlers update the number
				// labels.
				au_tkbVolume.Value			= int.Parse(CONST_TTS_VOLUME_DEFAULTVALUE);
                au_tkbFreq.Value = int.Parse(CONST_TTS_FREQ_DEFAULTVALUE);
				// Checking the male button clears the female one, so Reset chooses the male voice,
				// while the designer starts with the female voice checked.
				au_radMaleVoice.Checked 		= true;

			}
			catch(Exception exp)
			{
				CSharpShareCode.FileLogController.WriteToErrLog("au_btnReset_Click",exp);				
			}
		}

    #endregion
    protected void IMEOFTTSSettingBase_Load(object sender, System.EventArgs e)
    {
      // Bug #10109 語音設定：在 win7 64 位元作業系統上，滑桿控制項的色彩與其他控制項不太一致
      if (System.Environment.OSVersion.Version.Major == 6 ||
        System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 1)
      {
        //BugID #12744
        au_tkbVolume.BackColor = Color.FromArgb(246, 245, 242);
        // Both sliders get the same fixed color so they match each other on those versions.
        au_tkbFreq.BackColor = Color.FromArgb(246, 245, 242);
      }
    }

		protected void IMEOFTTSSettingBase_Leave(object sender, System.EventArgs e)
		{
          // Frees the engine whenever focus leaves the panel. Only the Test button installs it
          // again.
          govoc_release();
		}

    /// <summary>
    /// Only the designer container is disposed here. The engine is released only by Leave and
    /// resetTTSController.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.gbTTSSetting = new System.Windows.Forms.GroupBox();
      this.lblTitleSelectSound = new System.Windows.Forms.Label();
      this.au_tkbFreq = new System.Windows.Forms.TrackBar();
      this.au_tkbVolume = new System.Windows.Forms.TrackBar();
      this.au_radFemaleVoice = new System.Windows.Forms.RadioButton();
      this.au_radMaleVoice = new System.Windows.Forms.RadioButton();
      this.au_lblRest2 = new System.Windows.Forms.Label();
      this.au_lblRest1 = new System.Windows.Forms.Label();
      this.au_lblRest = new System.Windows.Forms.Label();
      this.au_lblFreq = new System.Windows.Forms.Label();
      this.au_lblVolume3 = new System.Windows.Forms.Label();
      this.au_lblFreq2 = new System.Windows.Forms.Label();
      this.au_lblFreq3 = new System.Windows.Forms.Label();
      this.au_lblFreq1 = new System.Windows.Forms.Label();
      this.au_btnReset = new System.Windows.Forms.Button();
      this.au_btnTest = new System.Windows.Forms.Button();
      this.au_gbxAudioSetting = new System.Windows.Forms.GroupBox();
      this.au_ckbTypeAndSpeak = new System.Windows.Forms.CheckBox();
      this.au_ckbToolBoxSpeak = new System.Windows.Forms.CheckBox();
      this.gbTTSSetting.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.au_tkbFreq)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.au_tkbVolume)).BeginInit();
      this.au_gbxAudioSetting.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbTTSSetting
      // 
      this.gbTTSSetting.Controls.Add(this.lblTitleSelectSound);
      this.gbTTSSetting.Controls.Add(this.au_tkbFreq);
      this.gbTTSSetting.Controls.Add(this.au_tkbVolume);
      this.gbTTSSetting.Controls.Add(this.au_radFemaleVoice);
      this.gbTTSSetting.Controls.Add(this.au_radMaleVoice);
      this.gbTTSSetting.Controls.Add(this.au_lblRest2);
      this.gbTTSSetting.Controls.Add(this.au_lblRest1);
      this.gbTTSSetting.Controls.Add(this.au_lblRest);
      this.gbTTSSetting.Controls.Add(this.au_lblFreq);
      this.gbTTSSetting.Controls.Add(this.au_lblVolume3);
      this.gbTTSSetting.Controls.Add(this.au_lblFreq2);
      this.gbTTSSetting.Controls.Add(this.au_lblFreq3);
      this.gbTTSSetting.Controls.Add(this.au_lblFreq1);
      this.gbTTSSetting.Controls.Add(this.au_btnReset);
      this.gbTTSSetting.Controls.Add(this.au_btnTest);
      this.gbTTSSetting.Location = new System.Drawing.Point(42, 112);
      this.gbTTSSetting.Name = "gbTTSSetting";
      this.gbTTSSetting.Size = new System.Drawing.Size(351, 144);
      this.gbTTSSetting.TabIndex = 15;
      this.gbTTSSetting.TabStop = false;
      this.gbTTSSetting.Text = "發音設定";
      // 
      // lblTitleSelectSound
      // 
      this.lblTitleSelectSound.AutoSize = true;
      this.lblTitleSelectSound.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblTitleSelectSound.Location = new System.Drawing.Point(38, 28);
      this.lblTitleSelectSound.Name = "lblTitleSelectSound";
      this.lblTitleSelectSound.Size = new System.Drawing.Size(68, 12);
      this.lblTitleSelectSound.TabIndex = 15;
      this.lblTitleSelectSound.Text = "請選擇聲音:";
      // 
      // au_tkbFreq
      // 
      this.au_tkbFreq.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_tkbFreq.Location = new System.Drawing.Point(89, 86);
      this.au_tkbFreq.Maximum = 100;
      this.au_tkbFreq.Name = "au_tkbFreq";
      this.au_tkbFreq.Size = new System.Drawing.Size(124, 45);
      this.au_tkbFreq.SmallChange = 10;
      this.au_tkbFreq.TabIndex = 11;
      this.au_tkbFreq.TickFrequency = 10;
      this.au_tkbFreq.TickStyle = System.Windows.Forms.TickStyle.None;
      this.au_tkbFreq.Value = 50;
      this.au_tkbFreq.ValueChanged += new System.EventHandler(this.au_tkbFreq_ValueChanged);
      // 
      // au_tkbVolume
      // 
      this.au_tkbVolume.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_tkbVolume.Location = new System.Drawing.Point(89, 56);
      this.au_tkbVolume.Name = "au_tkbVolume";
      this.au_tkbVolume.Size = new System.Drawing.Size(124, 45);
      this.au_tkbVolume.SmallChange = 20;
      this.au_tkbVolume.TabIndex = 10;
      this.au_tkbVolume.TickFrequency = 20;
      this.au_tkbVolume.TickStyle = System.Windows.Forms.TickStyle.None;
      this.au_tkbVolume.ValueChanged += new System.EventHandler(this.au_tkbVolume_ValueChanged);
      // 
      // au_radFemaleVoice
      // 
      this.au_radFemaleVoice.AutoSize = true;
      this.au_radFemaleVoice.Checked = true;
      this.au_radFemaleVoice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_radFemaleVoice.Location = new System.Drawing.Point(114, 28);
      this.au_radFemaleVoice.Name = "au_radFemaleVoice";
      this.au_radFemaleVoice.Size = new System.Drawing.Size(47, 16);
      this.au_radFemaleVoice.TabIndex = 6;
      this.au_radFemaleVoice.TabStop = true;
      this.au_radFemaleVoice.Text = "女聲";
      this.au_radFemaleVoice.UseVisualStyleBackColor = true;
      // 
      // au_radMaleVoice
      // 
      this.au_radMaleVoice.AutoSize = true;
      this.au_radMaleVoice.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_radMaleVoice.Location = new System.Drawing.Point(167, 28);
      this.au_radMaleVoice.Name = "au_radMaleVoice";
      this.au_radMaleVoice.Size = new System.Drawing.Size(47, 16);
      this.au_radMaleVoice.TabIndex = 7;
      this.au_radMaleVoice.Text = "男聲";
      this.au_radMaleVoice.UseVisualStyleBackColor = true;
      // 
      // au_lblRest2
      // 
      this.au_lblRest2.AutoSize = true;
      this.au_lblRest2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblRest2.Location = new System.Drawing.Point(211, 61);
      this.au_lblRest2.Name = "au_lblRest2";
      this.au_lblRest2.Size = new System.Drawing.Size(17, 12);
      this.au_lblRest2.TabIndex = 2;
      this.au_lblRest2.Text = "大";
      // 
      // au_lblRest1
      // 
      this.au_lblRest1.AutoSize = true;
      this.au_lblRest1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblRest1.Location = new System.Drawing.Point(76, 62);
      this.au_lblRest1.Name = "au_lblRest1";
      this.au_lblRest1.Size = new System.Drawing.Size(17, 12);
      this.au_lblRest1.TabIndex = 2;
      this.au_lblRest1.Text = "小";
      // 
      // au_lblRest
      // 
      this.au_lblRest.AutoSize = true;
      this.au_lblRest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblRest.Location = new System.Drawing.Point(38, 62);
      this.au_lblRest.Name = "au_lblRest";
      this.au_lblRest.Size = new System.Drawing.Size(32, 12);
      this.au_lblRest.TabIndex = 2;
      this.au_lblRest.Text = "音量:";
      // 
      // au_lblFreq
      // 
      this.au_lblFreq.AutoSize = true;
      this.au_lblFreq.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblFreq.Location = new System.Drawing.Point(38, 93);
      this.au_lblFreq.Name = "au_lblFreq";
      this.au_lblFreq.Size = new System.Drawing.Size(32, 12);
      this.au_lblFreq.TabIndex = 2;
      this.au_lblFreq.Text = "頻率:";
      // 
      // au_lblVolume3
      // 
      this.au_lblVolume3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.au_lblVolume3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblVolume3.Location = new System.Drawing.Point(234, 60);
      this.au_lblVolume3.Name = "au_lblVolume3";
      this.au_lblVolume3.Size = new System.Drawing.Size(30, 14);
      this.au_lblVolume3.TabIndex = 5;
      this.au_lblVolume3.Text = "0";
      // 
      // au_lblFreq2
      // 
      this.au_lblFreq2.AutoSize = true;
      this.au_lblFreq2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblFreq2.Location = new System.Drawing.Point(211, 93);
      this.au_lblFreq2.Name = "au_lblFreq2";
      this.au_lblFreq2.Size = new System.Drawing.Size(17, 12);
      this.au_lblFreq2.TabIndex = 2;
      this.au_lblFreq2.Text = "高";
      // 
      // au_lblFreq3
      // 
      this.au_lblFreq3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.au_lblFreq3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblFreq3.Location = new System.Drawing.Point(234, 92);
      this.au_lblFreq3.Name = "au_lblFreq3";
      this.au_lblFreq3.Size = new System.Drawing.Size(30, 14);
      this.au_lblFreq3.TabIndex = 5;
      this.au_lblFreq3.Text = "50";
      // 
      // au_lblFreq1
      // 
      this.au_lblFreq1.AutoSize = true;
      this.au_lblFreq1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_lblFreq1.Location = new System.Drawing.Point(76, 93);
      this.au_lblFreq1.Name = "au_lblFreq1";
      this.au_lblFreq1.Size = new System.Drawing.Size(17, 12);
      this.au_lblFreq1.TabIndex = 2;
      this.au_lblFreq1.Text = "低";
      // 
      // au_btnReset
      // 
      this.au_btnReset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_btnReset.Location = new System.Drawing.Point(278, 88);
      this.au_btnReset.Name = "au_btnReset";
      this.au_btnReset.Size = new System.Drawing.Size(54, 23);
      this.au_btnReset.TabIndex = 14;
      this.au_btnReset.Text = "預設";
      this.au_btnReset.UseVisualStyleBackColor = true;
      this.au_btnReset.Click += new System.EventHandler(this.au_btnReset_Click);
      // 
      // au_btnTest
      // 
      this.au_btnTest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_btnTest.Location = new System.Drawing.Point(278, 57);
      this.au_btnTest.Name = "au_btnTest";
      this.au_btnTest.Size = new System.Drawing.Size(54, 23);
      this.au_btnTest.TabIndex = 13;
      this.au_btnTest.Text = "測試";
      this.au_btnTest.UseVisualStyleBackColor = true;
      this.au_btnTest.Click += new System.EventHandler(this.au_btnTest_Click);
      // 
      // au_gbxAudioSetting
      // 
      this.au_gbxAudioSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.au_gbxAudioSetting.Controls.Add(this.au_ckbTypeAndSpeak);
      this.au_gbxAudioSetting.Controls.Add(this.au_ckbToolBoxSpeak);
      this.au_gbxAudioSetting.Location = new System.Drawing.Point(41, 21);
      this.au_gbxAudioSetting.Name = "au_gbxAudioSetting";
      this.au_gbxAudioSetting.Size = new System.Drawing.Size(351, 85);
      this.au_gbxAudioSetting.TabIndex = 14;
      this.au_gbxAudioSetting.TabStop = false;
      this.au_gbxAudioSetting.Text = "語言功能";
      // 
      // au_ckbTypeAndSpeak
      // 
      this.au_ckbTypeAndSpeak.AutoSize = true;
      this.au_ckbTypeAndSpeak.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_ckbTypeAndSpeak.Location = new System.Drawing.Point(21, 24);
      this.au_ckbTypeAndSpeak.Name = "au_ckbTypeAndSpeak";
      this.au_ckbTypeAndSpeak.Size = new System.Drawing.Size(159, 16);
      this.au_ckbTypeAndSpeak.TabIndex = 8;
      this.au_ckbTypeAndSpeak.Text = "打字同步發音 (Ctrl+Alt+B)";
      this.au_ckbTypeAndSpeak.UseVisualStyleBackColor = true;
      // 
      // au_ckbToolBoxSpeak
      // 
      this.au_ckbToolBoxSpeak.AutoSize = true;
      this.au_ckbToolBoxSpeak.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.au_ckbToolBoxSpeak.Location = new System.Drawing.Point(21, 51);
      this.au_ckbToolBoxSpeak.Name = "au_ckbToolBoxSpeak";
      this.au_ckbToolBoxSpeak.Size = new System.Drawing.Size(108, 16);
      this.au_ckbToolBoxSpeak.TabIndex = 9;
      this.au_ckbToolBoxSpeak.Text = "工具列語音提示";
      this.au_ckbToolBoxSpeak.UseVisualStyleBackColor = true;
      // 
      // IMEOFTTSSettingBase
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gbTTSSetting);
      this.Controls.Add(this.au_gbxAudioSetting);
      this.Name = "IMEOFTTSSettingBase";
      this.Size = new System.Drawing.Size(435, 445);
      this.Load += new System.EventHandler(this.IMEOFTTSSettingBase_Load);
      this.Leave += new System.EventHandler(this.IMEOFTTSSettingBase_Leave);
      this.gbTTSSetting.ResumeLayout(false);
      this.gbTTSSetting.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.au_tkbFreq)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.au_tkbVolume)).EndInit();
      this.au_gbxAudioSetting.ResumeLayout(false);
      this.au_gbxAudioSetting.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
