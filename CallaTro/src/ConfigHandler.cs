/*
 * Reads and writes the input method's preferences in one XML file at
 * PreferenceShareLibrary<RadioButton>.ConfigPath, held in memory as an XmlDocument with an
 * OVConfigDom helper built over it. The constructor loads the file, or when the file is absent or
 * fails to load, builds a root document with an AppearanceSetting and a GlobalSetting module and
 * writes it out. Each typed property turns one attribute of a module into a string, bool or uint,
 * and all of them go through the same GetAttribute and SetAttribute pair. Setters only change the
 * in-memory document, so callers must call Save to write their changes to disk.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using CSharpShareCode;
using Microsoft.Win32;
using Go9Resources;

namespace CallaTro
{
    /// <summary>
    /// 設定檔讀寫處理器，封裝主要的操作
    /// </summary>
    public class ConfigHandler
    {
        /// <summary>
        /// 設定檔XML內容處理器
        /// </summary>
        private XmlDocument m_ovConfDom;

        /// <summary>
        /// 供設定檔XML內容快速操作處理器
        /// </summary>
        private OVConfigDom m_ovConfDomHandler;

        #region Tag name of root-configure

        /// <summary>
        /// 設定檔是否存在
        /// </summary>
        private bool m_configFileExist;
        /// <summary>
        /// Reports whether the constructor found a loadable file, not whether a file exists now; a
        /// new file written during construction still leaves this false.
        /// </summary>
        public bool configFileExist
        {
            get { return m_configFileExist; }
        }

        /// <summary>
        /// 外觀設定
        /// </summary>
        private string m_dictTagAppearanceSetting = "AppearanceSetting";

        /// <summary>
        /// 輸入法全域設定
        /// </summary>
        private string m_dictTagGlobalSetting = "GlobalSetting";
        #endregion

        /// <summary>
        /// Loads the configuration and falls back to a fresh default document when loading is
        /// impossible.
        /// </summary>
        public ConfigHandler()
        {
            m_ovConfDom = new XmlDocument();
            m_ovConfDomHandler = new OVConfigDom(m_ovConfDom);

            try
            {
                if (!File.Exists(PreferenceShareLibrary<RadioButton>.ConfigPath))
                {
                    m_configFileExist = false;
                }
                else
                {
                    // Any exception from Load, such as malformed XML, is handled by the catch
                    // below in the same way as a missing file.
                    m_ovConfDom.Load(PreferenceShareLibrary<RadioButton>.ConfigPath);
                    m_configFileExist = true;
                }
            }
            catch (Exception)
            {
                m_configFileExist = false;
            }

            if (!m_configFileExist)
            {
                // The root document is created first, and then the two default modules are added
                // to it; each CreateDefaultDictTag call may save the file, so a missing or
                // unreadable file is replaced on disk.
                CreateMainTagDocument();
                this.CreateDefaultDictTag(m_dictTagAppearanceSetting);
                this.CreateDefaultDictTag(m_dictTagGlobalSetting);
            }
        }

        /// <summary>
        /// 建立新的設定檔
        /// </summary>
        private void CreateMainTagDocument()
        {
            m_ovConfDomHandler.CreateMainTagDocument();
        }
        /// <summary>
        /// 依指定的字典名稱建立該字典的設定
        /// </summary>
        /// <param name="newDictTagName"></param>
        private void CreateDefaultDictTag(string newDictTagName)
        {
            bool modified = true;
            if (!m_ovConfDomHandler.ModuleExists(newDictTagName))
            {
                m_ovConfDomHandler.NewModule(newDictTagName);
                modified = false;
            }

            if (!modified) m_ovConfDom.Save(PreferenceShareLibrary<RadioButton>.ConfigPath);
        }

        #region The functions to read or write attribute's value(using XmlDocument)
        public string GetAttribute(string moduleName, string attName)
        {
            // Uses "" as the fallback value, so string properties without their own default hand
            // this fallback to GetAttribute.
            return GetAttribute(moduleName, attName, "");
        }
        public string GetAttribute(string moduleName, string attName, string defValue)
        {
            return m_ovConfDomHandler.GetAttribute(moduleName, attName, defValue);
        }

        /// <summary>
        /// Changes only the in-memory document; nothing reaches the file until Save runs.
        /// </summary>
        public void SetAttribute(string moduleName, string attName, string value)
        {
            m_ovConfDomHandler.SetAttribute(moduleName, attName, value);
        }
        #endregion

        /// <summary>
        /// 取得目前輸入法預設為全形還是半形
        /// </summary>
        public string defaultInputMethod
        {
            get { return GetAttribute(m_dictTagGlobalSetting, "defaultInputMethod"); }
            set { SetAttribute(m_dictTagGlobalSetting, "defaultInputMethod", value); }
        }

        /// <summary>
        /// 取得上次使用的輸入法
        /// </summary>
        public string prevBPMFInputMethod
        {
            get { return GetAttribute(m_dictTagGlobalSetting, "prevBPMFInputMethod"); }
            set { SetAttribute(m_dictTagGlobalSetting, "prevBPMFInputMethod", value); }
        }
        public string prevPinyinInputMethod
        {
            get { return GetAttribute(m_dictTagGlobalSetting, "prevPinyinInputMethod"); }
            set { SetAttribute(m_dictTagGlobalSetting, "prevPinyinInputMethod", value); }
        }

        /// <summary>
        /// 取得目前使用者是否使用CapsLock切換全/半形
        /// </summary>
        public bool capslockSwitch
        {
            get
            {
                // Passes "0" as the fallback; any returned string other than "0" reads as true, so
                // "1" or "yes" both give true. The setter stores Convert.ToInt32(bool), which is
                // "1" or "0".
                if (GetAttribute(m_dictTagGlobalSetting, "capslockSwitch", "0") != "0") return true;
                return false;
            }
            set
            {
                SetAttribute(m_dictTagGlobalSetting, "capslockSwitch", Convert.ToInt32(value).ToString());
            }
        }

        /// <summary>
        /// 取得輸入位置是否上伴隨游標
        /// </summary>
        public bool followCaretMode
        {
            // The remaining bool properties follow the same pattern as capslockSwitch: "0" as the
            // fallback, anything else true, and "1" or "0" written back.
            get { if (GetAttribute(m_dictTagGlobalSetting, "followCaretMode", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "followCaretMode", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得是否啟用自動發音
        /// </summary>
        public bool caretPhoneticMode
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "caretPhoneticMode", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "caretPhoneticMode", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得是否啟用選字走勢圖
        /// </summary>
        public bool caretGoingMode
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "caretGoingMode", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "caretGoingMode", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得是否啟用選字窗垂直模式
        /// </summary>
        public bool candidateUseVerticalMode
        {
            // The attribute name starts with an uppercase letter here, unlike the property; the
            // stored name must keep this exact spelling.
            get { if (GetAttribute(m_dictTagGlobalSetting, "CandidateUseVerticalMode", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "CandidateUseVerticalMode", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得選字窗色彩
        /// </summary>
        public String candidateColor
        {
            get { return GetAttribute(m_dictTagGlobalSetting, "CandidateColor", "White"); }
            set { SetAttribute(m_dictTagGlobalSetting, "CandidateColor", value); }
        }

        /// <summary>
        /// 取得最大緩衝長度
        /// </summary>
        public String maxBufferLength
        {
            // Kept as a string, so the default "24" and any stored text are passed on without a
            // numeric check.
            get { return GetAttribute(m_dictTagGlobalSetting, "MaxBufferLength", "24"); }
            set { SetAttribute(m_dictTagGlobalSetting, "MaxBufferLength", value); }
        }
        /// <summary>
        /// 取得自定義Composing字型大小
        /// </summary>
        public uint customCompDisplayFontSize
        {
            // Convert.ToUInt32 throws FormatException for non-numeric text and OverflowException
            // for negative numbers, so a hand-edited value like "-1" makes this getter throw.
            get { return Convert.ToUInt32(GetAttribute(m_dictTagGlobalSetting, "customCompDisplayFontSize", "24")); }
            set { SetAttribute(m_dictTagGlobalSetting, "customCompDisplayFontSize", value.ToString()); }
        }
        /// <summary>
        /// 取得自定義CandiTab字型大小
        /// </summary>
        public uint customCandiDisplayFontSize
        {
            get { return Convert.ToUInt32(GetAttribute(m_dictTagGlobalSetting, "customCandiDisplayFontSize", "12")); }
            set { SetAttribute(m_dictTagGlobalSetting, "customCandiDisplayFontSize", value.ToString()); }
        }


        /// <summary>
        /// 取得是否啟用同音容錯輸入模式(通拼)
        /// </summary>
        public bool toleranceSubstituteKeystroke_TongYong
        {
            // These two properties read modules named by m_ModuleNameTongyongInput and
            // m_ModuleNamePinyinInput instead of GlobalSetting; the constructor does not create
            // those modules.
            get { if (GetAttribute(m_ModuleNameTongyongInput, "enableToleranceSubstituteKeystroke", "0") != "0") return true; return false; }
            set { SetAttribute(m_ModuleNameTongyongInput, "enableToleranceSubstituteKeystroke", Convert.ToInt32(value).ToString()); }
        }
        /// <summary>
        /// 取得是否啟用同音容錯輸入模式(拼音)
        /// </summary>
        public bool toleranceSubstituteKeystroke_PinYin
        {
            get { if (GetAttribute(m_ModuleNamePinyinInput, "enableToleranceSubstituteKeystroke", "0") != "0") return true; return false; }
            set { SetAttribute(m_ModuleNamePinyinInput, "enableToleranceSubstituteKeystroke", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得Ctrl+Shift+0或Shift+F1 ~ +F4
        /// </summary>
        /// <param name="quickKeyType">String代表如下
        /// Ctrl+Shift+0:quickKey_C_S_0
        /// Shift+F1:quickKey_S_F1
        /// Shift+F2:quickKey_S_F2
        /// Shift+F3:quickKey_S_F3
        /// Shift+F4:quickKey_S_F4
        /// </param>
        /// <returns>快速鍵對應模組的值(讓客戶端去解析)</returns>
        public String getQuickKeyIMInfo(string quickKeyType)
        {
            // The key name is chosen by the caller, so each quick key is its own attribute of
            // GlobalSetting, for example quickKey_S_F1.
            return GetAttribute(m_dictTagGlobalSetting, quickKeyType, "");
        }

        /// <summary>
        /// 設定Ctrl+Shift+0或Shift+F1 ~ +F4
        /// </summary>
        /// <param name="quickKeyType">String代表如下：
        /// Ctrl+Shift+0:quickKey_C_S_0
        /// Shift+F1:quickKey_S_F1
        /// Shift+F2:quickKey_S_F2
        /// Shift+F3:quickKey_S_F3
        /// Shift+F4:quickKey_S_F4
        /// </param>
        /// <param name="value">指定的值(讓客戶端去解析)</param>
        public void setQuickKeyIMInfo(String quickKeyType, string value)
        {
            // value.ToString() throws NullReferenceException when value is null.
            SetAttribute(m_dictTagGlobalSetting, quickKeyType, value.ToString());
        }

        /// <summary>
        /// 取得對應表類型(0最新、1標準印刷字體、2倚天中文系統支援字體、3日新字媒庫輸入)
        /// </summary>
        public uint mappingCodeType
        {
            // Stored under "mapCodeType", not under the property's name; the parsing rules match
            // customCompDisplayFontSize.
            get { return Convert.ToUInt32(GetAttribute(m_dictTagGlobalSetting, "mapCodeType", "0")); }
            set { SetAttribute(m_dictTagGlobalSetting, "mapCodeType", value.ToString()); }
        }

        /// <summary>
        /// 取得是否啟用輸入時發音
        /// </summary>
        public bool enableTypingTTS
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "enableTypingTTS", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "enableTypingTTS", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得是否啟用工具列發音
        /// </summary>
        public bool enableToolbarTTS
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "enableToolbarTTS", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "enableToolbarTTS", Convert.ToInt32(value).ToString()); }
        }
        #region 外觀設定
        /// <summary>
        /// 取得或設定發音速度
        /// </summary>
        public uint ttsFreq
        {
            get { return Convert.ToUInt32(GetAttribute(m_dictTagAppearanceSetting, "ttsFreq", "30")); }
            // The uint is converted through Convert.ToInt32, which throws OverflowException for
            // values above int.MaxValue.
            set { SetAttribute(m_dictTagAppearanceSetting, "ttsFreq", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得IME Exterior狀態列圖示設定
        /// </summary>
        public string statusItemOnOff
        {
            // The default is a comma-separated list of numbers, kept as one string for the caller
            // to parse.
            get { return GetAttribute(m_dictTagAppearanceSetting, "statusItemOnOff", "0,1,2,3,4,6,7,8,9"); }
            set { SetAttribute(m_dictTagAppearanceSetting, "statusItemOnOff", value); }
        }

        public bool clearSequenceOnError
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "clearSequenceOnError", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "clearSequenceOnError", Convert.ToInt32(value).ToString()); }
        }

        public bool warningBeep
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "warningBeep", "0") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "warningBeep", Convert.ToInt32(value).ToString()); }
        }
        #endregion 外觀設定

        #region 進階參數
        /// <summary>
        /// 取得是否啟用電話鍵盤輸入法
        /// </summary>
        public bool enableChineseSearchTypingII
        {
            // 判斷是否為不啟用 (-1) 或啟用 (！-1)
            get { if (Convert.ToInt32(GetAttribute(m_dictTagGlobalSetting, "enableChineseSearchTypingII", "-1")) >= 0) return true; return false; }
            // Stores 300 for true and -1 for false; the getter treats any parsed value of 0 or
            // more as enabled, so 300 reads back as true and -1 as false.
            set
            {
                SetAttribute(m_dictTagGlobalSetting, "enableChineseSearchTypingII",
                    ((value == true) ? Convert.ToString(300) : Convert.ToString(-1))
                    );
            }
        }
        /// <summary>
        /// 取得是否啟用簡拼輸入模式
        /// </summary>
        public bool enableAcronymMode
        {
            // Unlike the other flags, the fallback is "1", so this mode and enableSubSeqMode read
            // as enabled until "0" is stored.
            get { if (GetAttribute(m_dictTagGlobalSetting, "enableAcronymMode", "1") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "enableAcronymMode", Convert.ToInt32(value).ToString()); }
        }

        /// <summary>
        /// 取得是否啟用子母劃分模式
        /// </summary>
        public bool enableSubSeqMode
        {
            get { if (GetAttribute(m_dictTagGlobalSetting, "enableSubSeqMode", "1") != "0") return true; return false; }
            set { SetAttribute(m_dictTagGlobalSetting, "enableSubSeqMode", Convert.ToInt32(value).ToString()); }
        }
        #endregion 進階參數

        #region IM模組名稱
        /// <summary>
        /// Module names for the two tolerance properties; being protected, they can be changed by
        /// subclasses.
        /// </summary>
        protected string m_ModuleNameTongyongInput = "OVIMTobacco-tongyong_gcin";
        protected string m_ModuleNamePinyinInput = "OVIMTobacco-pinyin_gcin";
        #endregion
        /// <summary>
        /// 儲存設定檔
        /// </summary>
        public void Save()
        {
            // Writes the whole in-memory document to ConfigPath, including changes made by every
            // setter since the last save.
            m_ovConfDom.Save(PreferenceShareLibrary<RadioButton>.ConfigPath);
        }
    }
}
