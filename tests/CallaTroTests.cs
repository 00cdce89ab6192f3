/*
 * xUnit tests that drive the settings program's window, its pages and the setup page. They reach
 * private members through Driver and check what ends up in config.xml in the per-user folder. Most
 * tests delete config.xml first so they start from defaults. Tests in the "registry" collection
 * never run in parallel with each other, because they share registry and file state.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CallaTro;
using CSharpShareCode;
using Xunit;
using SettingsWindow = CallaTro.CallaTro;

namespace Going9.Tests
{
    [Collection("registry")]
    public class CallaTroTests
    {
        /// <summary>
        /// Resolved on every access through Driver.UserFile; tests delete this file to start from
        /// defaults.
        /// </summary>
        private static string ConfigPath { get { return Driver.UserFile("config.xml"); } }

        /// <summary>
        /// Derives from InitConfigUltimate only to expose its protected radio buttons by name
        /// through Driver.Get.
        /// </summary>
        private class SetupPage : InitConfigUltimate
        {
            public RadioButton Button(string name) { return Driver.Get<RadioButton>(this, name); }
        }

        private static SettingsWindow Open()
        {
            SettingsWindow form = new SettingsWindow();
            form.Show();
            return form;
        }

        private static VersionPolicy Pages(SettingsWindow form)
        {
            // m_Policy is the form's private page holder; every page these tests touch is reached
            // through it.
            return Driver.Get<VersionPolicy>(form, "m_Policy");
        }

        [Fact]
        public void SettingsReadBackThroughConfigHandlerAlsoInAModuleTheConstructorDidNotCreate()
        {
            File.Delete(ConfigPath);
            ConfigHandler written = new ConfigHandler();
            // With no file present, the constructor's default line length is 24.
            Assert.Equal("24", written.maxBufferLength);
            written.toleranceSubstituteKeystroke_PinYin = true;
            written.maxBufferLength = "30";
            written.Save();

            // A second handler reads the saved file, so these checks prove the values came from
            // disk and not from the first instance.
            ConfigHandler read = new ConfigHandler();
            Assert.True(read.configFileExist);
            Assert.True(read.toleranceSubstituteKeystroke_PinYin);
            // The TongYong tolerance was never set, so it must read back false even though its
            // PinYin counterpart is true.
            Assert.False(read.toleranceSubstituteKeystroke_TongYong);
            Assert.Equal("30", read.maxBufferLength);
        }

        [Fact]
        public void SetupPageSavesTheChosenDefaultInputMethodAndShowsItAgain()
        {
            File.Delete(ConfigPath);
            SetupPage first = new SetupPage();
            first.CreateComponent();
            first.LoadConfig();
            // With no file present, the BPMF button is checked by default.
            Assert.True(first.Button("rbInputBPMF").Checked);
            first.Button("rbInputCJ").Checked = true;
            first.SaveSetting();
            // A fresh handler reads the file, so this checks what reached disk rather than the
            // page's own handler.
            Assert.Equal("OVIMTobacco-cj", new ConfigHandler().defaultInputMethod);

            SetupPage second = new SetupPage();
            second.CreateComponent();
            second.LoadConfig();
            Assert.True(second.Button("rbInputCJ").Checked);
        }

        [Fact]
        public void SilentSetupSavesTheDefaultInputMethodByItself()
        {
            File.Delete(ConfigPath);
            using (RegistryScope scope = new RegistryScope())
            {
                // Sets the old-version folder value to null, so the silent setup runs without an
                // old install being detected.
                scope.Set(Microsoft.Win32.Registry.LocalMachine, @"Software\SytaTro\IME\Going32", "Directory32", null);
                // Runs the program with /init /silent and expects exit code 0. The saved default
                // must then be BPMF, with no user input at all.
                Assert.Equal(0, Driver.Run("CallaTro", "/init /silent"));
            }
            Assert.Equal("OVIMTobacco-bpmf_punctuation", new ConfigHandler().defaultInputMethod);
        }

        [Fact]
        public void SetupDialogSizesItsClientAreaToThePageAndTheOkRow()
        {
            using (InitDefaultConfigForm setup = new InitDefaultConfigForm(false))
            {
                Panel page = Driver.Get<Panel>(setup, "palInitConfig");
                // The dialog's client area must be the page plus 5 pixels of width and 35 pixels
                // of height.
                Assert.Equal(new System.Drawing.Size(page.Width + 5, page.Height + 35), setup.ClientSize);
            }
        }

        [Fact]
        public void OkWithNoSkinChosenStillSavesTheToolbarItems()
        {
            File.Delete(ConfigPath);
            using (SettingsWindow form = Open())
            {
                IMEOFExteriorSettingBase appearance = Pages(form).ImeofExteriorSetting;
                // Confirms the case under test: no skin is selected.
                Assert.Null(appearance.ap_ddlSkinStyle.SelectedItem);
                // Index 4 is the 符號表 item. Checking it on a fresh config must give "0,4,8", so
                // items 0 and 8 start checked.
                appearance.ap_clbStatusItem.SetItemChecked(4, true);
                Driver.Get<Button>(form, "m_btOk").PerformClick();
            }
            Assert.Equal("0,4,8", new ConfigHandler().GetAttribute("AppearanceSetting", "statusItemOnOff", ""));
        }

        [Fact]
        public void OkSavesEveryTabAndTheNextStartShowsIt()
        {
            File.Delete(ConfigPath);
            using (SettingsWindow form = Open())
            {
                VersionPolicy pages = Pages(form);
                pages.ImeOfInputSetting.m_rdBnSwitchWithCapslock.Checked = true;
                pages.ImeOfInputSetting.m_cbClearOnError.Checked = true;
                pages.ImeOfWindowsSetting.rbCadiV.Checked = true;
                pages.ImeOfWindowsSetting.nudCompCustomFontSize.Value = 30;
                pages.ImeOfOutputSetting.m_rbCangJei.Checked = true;
                pages.ImeOfTTSSetting.au_tkbVolume.Value = 3;
                pages.ImeOfTTSSetting.au_ckbTypeAndSpeak.Checked = true;
                pages.ImeOfQuickKeySetting.cbInputHsu.Checked = false;
                pages.ImeofExteriorSetting.ap_ddlSkinStyle.SelectedItem = "GoingBlackStyle";
                // OK saves every page and closes the window, which leaves the form disposed.
                Driver.Get<Button>(form, "m_btOk").PerformClick();
                Assert.True(form.IsDisposed);
            }
            // A new window reads the file, so each assertion below checks what was saved.
            using (SettingsWindow form = Open())
            {
                VersionPolicy pages = Pages(form);
                Assert.True(pages.ImeOfInputSetting.m_rdBnSwitchWithCapslock.Checked);
                Assert.True(pages.ImeOfInputSetting.m_cbClearOnError.Checked);
                Assert.True(pages.ImeOfWindowsSetting.rbCadiV.Checked);
                Assert.Equal(30, pages.ImeOfWindowsSetting.nudCompCustomFontSize.Value);
                Assert.True(pages.ImeOfOutputSetting.m_rbCangJei.Checked);
                Assert.Equal(3, pages.ImeOfTTSSetting.au_tkbVolume.Value);
                Assert.True(pages.ImeOfTTSSetting.au_ckbTypeAndSpeak.Checked);
                Assert.False(pages.ImeOfQuickKeySetting.cbInputHsu.Checked);
                Assert.Equal("GoingBlackStyle", pages.ImeofExteriorSetting.ap_ddlSkinStyle.SelectedItem);

                // Cancel leaves the file as it was.
                byte[] saved = File.ReadAllBytes(ConfigPath);
                // The bytes are compared after Cancel, so any write at all would fail the test,
                // even one that rewrites unchanged values.
                pages.ImeOfQuickKeySetting.cbInputHsu.Checked = true;
                Driver.Get<Button>(form, "m_btCancel").PerformClick();
                Assert.True(form.IsDisposed);
                Assert.Equal(saved, File.ReadAllBytes(ConfigPath));
            }
        }

        [Fact]
        public void LineLengthIsTheMostOutsideCaretModeAndFollowsTheFontSizeElsewhere()
        {
            using (SettingsWindow form = Open())
            {
                IMEOFWindowsSettingBase window = Pages(form).ImeOfWindowsSetting;
                // Phonetic mode is outside caret-follow mode, so the line length must be the
                // maximum, 24, whatever the font size.
                window.rbPhoneticMode.Checked = true;
                window.SaveSetting();
                Assert.Equal("24", new ConfigHandler().maxBufferLength);

                window.rbFollowCaretMode.Checked = true;
                window.nudCompCustomFontSize.Value = 50;
                window.SaveSetting();
                // In caret-follow mode, font size 50 must shrink the length below 24; the test
                // accepts any value from 1 to 23.
                Assert.InRange(int.Parse(new ConfigHandler().maxBufferLength), 1, 23);
            }
        }

        [Fact]
        public void OpensOnTheNamedTabAndTheHeightFollowsTheTab()
        {
            // m_initTabName is a static field on Program that picks the starting tab. The finally
            // block resets it so later tests open on the default tab.
            Driver.Set(typeof(SettingsWindow).Assembly.GetType("CallaTro.Program"), "m_initTabName", "tabTTSSetting");
            try
            {
                using (SettingsWindow form = Open())
                {
                    TabControl tabs = Driver.Get<TabControl>(form, "tabControl1");
                    Assert.Equal("tabTTSSetting", tabs.SelectedTab.Name);
                    // Each tab sets its own window height: 450 for speech, 470 for the IM tab, 590
                    // for input. The output tab takes the policy's OutputSetPageHeight.
                    Assert.Equal(450, form.Height);
                    tabs.SelectTab("tabImOfSetting");
                    Assert.Equal(470, form.Height);
                    tabs.SelectTab("tabOutputSettingPage");
                    Assert.Equal(Pages(form).OutputSetPageHeight, form.Height);
                    tabs.SelectTab("tabInputSettingPage");
                    Assert.Equal(590, form.Height);
                }
            }
            finally
            {
                Driver.Set(typeof(SettingsWindow).Assembly.GetType("CallaTro.Program"), "m_initTabName", "");
            }
        }

        [Fact]
        public void CtrlAltWTogglesTheUpKeyChoice()
        {
            using (SettingsWindow form = Open())
            {
                IMEOFInputSettingBase input = Pages(form).ImeOfInputSetting;
                bool before = input.m_rbBuShou.Checked;
                // Calls the private key handler directly with Ctrl+Alt+W, as a real key press
                // would.
                Driver.Call(form, "tabControl1_KeyDown", form, new KeyEventArgs(Keys.W | Keys.Control | Keys.Alt));
                Assert.NotEqual(before, input.m_rbBuShou.Checked);
                // The two up-key options must stay mutually exclusive after the toggle.
                Assert.NotEqual(input.m_rbBuShou.Checked, input.m_rbJinYin.Checked);
            }
        }

        [Fact]
        public void SpeechTestSpeaksWithTheCurrentValuesAndResetRestoresTheControls()
        {
            string log = Path.Combine(Go9.GetGoing9InstallDir(), "govoc.log");
            File.Delete(log);
            using (SettingsWindow form = Open())
            {
                Driver.Get<TabControl>(form, "tabControl1").SelectTab("tabTTSSetting");
                IMEOFTTSSettingBase speech = Pages(form).ImeOfTTSSetting;
                speech.au_radMaleVoice.Checked = true;
                speech.au_tkbVolume.Value = 7;
                speech.au_tkbFreq.Value = 80;
                speech.au_btnTest.PerformClick();
                // The last line of govoc.log must carry the volume 7 and frequency 80 that are on
                // the controls now, not saved values.
                Assert.Equal("voice=109 volume=7 freq=80 text=範例科技語音測試", File.ReadAllLines(log).Last());

                speech.au_radFemaleVoice.Checked = true;
                speech.au_btnReset.PerformClick();
                // Reset must bring the frequency back to 50 and the male voice back on, even after
                // female was picked.
                Assert.Equal(50, speech.au_tkbFreq.Value);
                Assert.True(speech.au_radMaleVoice.Checked);
            }
        }

        [Fact]
        public void QuickKeyGroupsKeepOneMethodTicked()
        {
            using (SettingsWindow form = Open())
            {
                IMEOFQuickKeySettingBase quickKeys = Pages(form).ImeOfQuickKeySetting;
                quickKeys.cbInputCJ.Checked = false;
                quickKeys.cbInputSimple.Checked = false;
                // CJ and Simple form one group; unticking both must still leave one of them
                // ticked.
                Assert.True(quickKeys.cbInputCJ.Checked || quickKeys.cbInputSimple.Checked);
            }
        }

        [Fact]
        public void SkinButtonOpensTheInstallsSkinFolder()
        {
            // The test learns which path explorer received by reading explorer.log from the folder
            // named by GO9_STATE.
            string log = Path.Combine(Environment.GetEnvironmentVariable("GO9_STATE"), "explorer.log");
            File.Delete(log);
            using (SettingsWindow form = Open())
            {
                Driver.Get<TabControl>(form, "tabControl1").SelectTab("tabDisplaySettingPage");
                Button skinButton = Pages(form).ImeofExteriorSetting.btnOpenSkinFolder;
                Assert.True(skinButton.Visible);
                skinButton.PerformClick();
                // Explorer is started without waiting, so the test polls up to 100 times at 100
                // ms, about 10 seconds in all, for the log to appear.
                for (int wait = 0; wait < 100 && !File.Exists(log); wait++) Thread.Sleep(100);
                // Path.Combine drops the install folder's trailing separator, so the expected path
                // ends in Skin.
                Assert.Equal(Path.Combine(Go9.GetGoing9InstallDir(), "Skin"), File.ReadAllText(log).Trim());
            }
        }
    }
}
