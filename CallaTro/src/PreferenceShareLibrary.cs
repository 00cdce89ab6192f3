/*
 * Helpers shared by the preference pages for binding configuration strings to WinForms controls.
 * Pages use the Add methods to build dictionaries from module names to controls. The Load and Save
 * methods then move the default input method between a ConfigHandler and a radio button. They also
 * move the quick-key skip lists between a comma-separated config value and checkboxes, where an
 * unchecked box means its module is skipped. In both directions the dictionary keys are the stored
 * names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using CSharpShareCode;

namespace CallaTro
{
    class PreferenceShareLibrary<T> where T : Control
    {
        /// <summary>
        /// This field is initialized once per closed generic type. ConfigPath reads the RadioButton
        /// instantiation's copy, so callers get one path whatever T they use.
        /// </summary>
        static string m_configPath = Path.Combine(CSharpShareCode.Go9.GetAppDataGoing32Dir()
                                                    , "config.xml");
        public static string ConfigPath{get{return PreferenceShareLibrary<RadioButton>.m_configPath;}}


        #region 字串對應RadioButton
        /// <summary>
        /// Each member's ToString result is the key under which ConfigHandler stores that skip
        /// list, so renaming a member changes the stored key.
        /// </summary>
        public enum QuickKeyType
        {
            InputMethodNextBPMFSkipList,
            InputMethodNextRadicalBasedSkipList,
            InputMethodNextPinyinSkipList,
            NextOutputFilterSkipList,
        }
        #endregion

        /// <summary>
        /// Returns the dictionary it was given, or a new one when source is null, so callers can
        /// start from a null field and reassign the result. Dictionary.Add throws on a duplicate or
        /// null mapName.
        /// </summary>
        public static Dictionary<string, T> AddCtrlStringMapping
                (Dictionary<string, T> source, string mapName, T ctrlObject)
        {
            Dictionary<string, T> returnMapping;
            if (source == null)
            {
                returnMapping = new Dictionary<string, T>();
            }
            else
            {
                returnMapping = source;
            }
            returnMapping.Add(mapName, ctrlObject);
            return returnMapping;
        }

        /// <summary>
        /// 增加快捷鍵的輸入法設定可以跳開(切換到下一輸入法)的模組名
        /// </summary>
        public static Dictionary<string, T> AddQuickKeySkipMapping
                (Dictionary<string, T> skipList, string mapName, T ctrlObject)
        {
            // Behaves the same as AddCtrlStringMapping: a null skipList yields a new dictionary,
            // and a repeated name throws.
            Dictionary<string, T> returnMapping;
            if (skipList == null)
            {
                returnMapping = new Dictionary<string, T>();
            }
            else
            {
                returnMapping = skipList;
            }
            returnMapping.Add(mapName, ctrlObject);
            return returnMapping;
        }

        /// <summary>
        /// 讀取預設輸入法並且設定到UI上
        /// </summary>
        /// <param name="configHandler">要讀取的是哪一個ConfigHandler</param>
        /// <param name="imMapping">管理RadioButton的Dic</param>
        public static void LoadDefaultIM(ConfigHandler configHandler, Dictionary<string, T> imMapping)
        {
            string moduleName = configHandler.defaultInputMethod;
            // Every control is left as it is when the default is empty or missing. The same holds
            // when no control is mapped to the name, or when the mapped control is not a
            // RadioButton.
            if (moduleName == "" || moduleName== null) return;
            //開始找尋相符應的Module
            T ctrlObj;
            if (!imMapping.TryGetValue(moduleName, out ctrlObj))
                return;
            //將ctrlObject設定為Checked
            if (ctrlObj is RadioButton)
                (ctrlObj as RadioButton).Checked = true;
        }
        public static void SaveDefaultIM(ConfigHandler configHandler, Dictionary<string, T> imMapping)
        {
            string moduleName = "";
            bool isChecked = false;
            //開始尋找有沒有被Checked的RadioButton
            foreach (var item in imMapping)
            {
                // Only RadioButton entries count. The first checked one in dictionary enumeration
                // order supplies the name.
                isChecked = false;

                if (item.Value is RadioButton)
                {
                    isChecked = (item.Value as RadioButton).Checked;
                    if (isChecked)
                    {
                        moduleName = item.Key;
                        break;
                    }
                }
            }
            // When nothing is checked, the stored default is kept rather than cleared.
            if (moduleName == "")
                return;
            else
                configHandler.defaultInputMethod = moduleName;
        }

        /// <summary>
        /// 讀取快捷鍵切換輸入法設定
        /// </summary>
        /// <param name="qkType">要設定的快捷鍵項目</param>
        public static void LoadQuickKeyIMSetting(QuickKeyType qkType, ConfigHandler configHandler, Dictionary<string, T> imMapping)
        {
            string SkipIMList = configHandler.getQuickKeyIMInfo(qkType.ToString());
            //字串就不存在就不要搞拉
            if (SkipIMList == "" || SkipIMList == null) return;

            T ctrlObj;
            //將字串轉換成CheckBox
            string[] unSelectModules = SkipIMList.Split(',');
            // Names are matched exactly as split, with no trimming, and names with no mapped
            // checkbox are ignored. Boxes not named in the list are not set to true here, so they
            // keep whatever state they had.
            foreach (string s in unSelectModules)
            {
                //切換順序會被轉為true,所以會被設為ture的ctrl項目不該存在於字典中
                if (!imMapping.TryGetValue(s, out ctrlObj))
                    continue;
                
                if (ctrlObj is CheckBox)
                    (ctrlObj as CheckBox).Checked = false;  
            }
        }
        public static void SetQuickKeyIMSetting(QuickKeyType qkType, ConfigHandler configHandler, Dictionary<string, T> imMapping)
        {
            // Writes the keys of unchecked checkboxes joined by commas, the inverse of
            // LoadQuickKeyIMSetting. For example, with A checked and B and C unchecked the value
            // is "B,C". With every box checked it is an empty string, which LoadQuickKeyIMSetting
            // treats as nothing to skip.
            StringBuilder sb = new StringBuilder();
            //開始拼字串
            foreach (var item in imMapping)
            {
                if (item.Value is CheckBox && !(item.Value as CheckBox).Checked)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(item.Key);
                }
            }
            //設定到ConfigHandler
            configHandler.setQuickKeyIMInfo(qkType.ToString(), sb.ToString());
        }
    }
}
