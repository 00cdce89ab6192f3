/*
 * A setup page that binds the default-input-method radio buttons to config values through a map
 * from module name to button. CreateComponent must run before LoadConfig or SaveSetting, because
 * both use the map. CreateComponent is virtual so derived pages can add their own buttons.
 * SaveSetting puts the choice into the page's ConfigHandler and then writes it to disk.
 * IsImportGoing8 separately runs the old-version importer when that version is found.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CSharpShareCode;

namespace CallaTro
{
    /// <summary>
    /// The setup dialog's page: the default input method, saved into config.xml.
    /// </summary>
    public partial class InitConfigBase : UserControl
    {
        /// <summary>
        /// Null until CreateComponent runs. Each AddCtrlStringMapping call receives the current
        /// map, and its result is stored back here.
        /// </summary>
        protected Dictionary<string, RadioButton> m_DefaultIMStringToRButton;
        /// <summary>
        /// Created with the control, so every load and save on this page goes through this one
        /// handler.
        /// </summary>
        protected ConfigHandler m_configHandler = new ConfigHandler();

        public InitConfigBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the input methods' module names to their buttons; the editions add their own.
        /// </summary>
        public virtual void CreateComponent()
        {
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-bpmf_punctuation", rbInputBPMF);
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-hsu", rbInputHsu);
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-eten", rbInputEten);
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-eten26", rbInputEten26);
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-tongyong_gcin", rbInputTone);
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-pinyin_gcin", rbInputHan);
            m_DefaultIMStringToRButton = PreferenceShareLibrary<RadioButton>.AddCtrlStringMapping(m_DefaultIMStringToRButton, "OVIMTobacco-cj", rbInputCJ);
        }

        public void LoadConfig()
        {
            PreferenceShareLibrary<RadioButton>.LoadDefaultIM(m_configHandler, m_DefaultIMStringToRButton);
        }

        public void SaveSetting()
        {
            PreferenceShareLibrary<RadioButton>.SaveDefaultIM(m_configHandler, m_DefaultIMStringToRButton);
            // SaveDefaultIM only fills in the handler; Save is the step that writes it to disk.
            m_configHandler.Save();
        }

        /// <summary>
        /// Imports the old version's data with Going8to9 /auto when it is installed, and waits.
        /// </summary>
        public bool IsImportGoing8()
        {
            string oldVersionFolder;
            // Counts as installed only when the registered old-version folder exists on disk; the
            // folder path itself is not used here.
            if (!Go9.IsGoingSerialInstalled(out oldVersionFolder))
            {
                return false;
            }
            // Waits for the importer to exit, so the caller continues only after the import is
            // finished.
            ExternalApplication.CallGoing8to9AP("/auto", true);
            return true;
        }
    }
}
