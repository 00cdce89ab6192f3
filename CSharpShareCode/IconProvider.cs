using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Go9Resources
{
    /// <summary>
    /// The toolbar items and the preview of a skin's toolbar. A skin keeps one image per item in
    /// Skin\&lt;skin name&gt;\, named by the item's number ("0.png" … "9.png").
    /// </summary>
    public static class IconProvider
    {
        private const int IconHeight = 27;
        private const int IconWidth = 27;
        private const int AssistBoxWidth = 21;

        /// <summary>
        /// The appearance page's ten items in its list's order; the Pro page's names follow.
        /// </summary>
        public enum StatusItem : uint
        {
            自然輸入, 中英切換, 半全形切換, 輸出字碼, 符號表, 整篇發音, 快打功能, 輸入法, 工具, 輔助方塊,
            SHOW_PHONETIC_STATUS, SHOW_ENGLISH_PUNCTUATION_LABEL_STATUS, SHOW_ALL_DOCUMENT, SHOW_INTERNET_MODE,
            SHOW_DISPLAY_SIMPLIFIED_STATUS, SHOW_GOING_DOWN_PERCENTAGE_STATUS, SHOW_FUZZY_MODE_STATUS, SHOW_SKIN_STATUS,
            SHOW_HI_DUPLICATE_WORD_STATUS, SHOW_REMINDED_PHONETIC, SHOW_DUPLICATE_STATUS, SHOW_TTS_SETTDING
        }

        private const uint ListItemCount = (uint)StatusItem.輔助方塊 + 1;
        public const StatusItem NoItem = (StatusItem)99;

        /// <summary>
        /// "0,1,8" gives those items in that order; an entry that isn't a number is skipped.
        /// </summary>
        public static List<StatusItem> GetStatusItemList(string itemNumbers)
        {
            List<StatusItem> items = new List<StatusItem>();
            foreach (string entry in itemNumbers.Split(','))
            {
                uint number;
                if (uint.TryParse(entry.Trim(), out number))
                {
                    items.Add((StatusItem)number);
                }
            }
            return items;
        }

        /// <summary>
        /// The item at that position of the appearance page's list; (StatusItem)99 when the
        /// position names no item.
        /// </summary>
        public static StatusItem GetStatusItemByIndex(uint index)
        {
            return index < ListItemCount ? (StatusItem)index : NoItem;
        }

        public static StatusItem GetStatusItemByIndex(string index)
        {
            uint number;
            return uint.TryParse(index, out number) ? GetStatusItemByIndex(number) : NoItem;
        }

        /// <summary>
        /// The items' icons from installDir\Skin\skinName\ side by side, in the order given; an
        /// item whose image the skin lacks leaves a blank cell.
        /// </summary>
        public static Bitmap GetIMEStatusBarImage(List<StatusItem> items, string skinName, string installDir)
        {
            int width = 0;
            foreach (StatusItem item in items)
            {
                width += item == StatusItem.輔助方塊 ? AssistBoxWidth : IconWidth;
            }
            Bitmap toolbar = new Bitmap(Math.Max(width, 1), IconHeight);
            using (Graphics graphics = Graphics.FromImage(toolbar))
            {
                int left = 0;
                foreach (StatusItem item in items)
                {
                    int cellWidth = item == StatusItem.輔助方塊 ? AssistBoxWidth : IconWidth;
                    string iconPath = Path.Combine(Path.Combine(Path.Combine(installDir, "Skin"), skinName), (uint)item + ".png");
                    if (File.Exists(iconPath))
                    {
                        using (Image icon = Image.FromFile(iconPath))
                        {
                            graphics.DrawImage(icon, left, 0, cellWidth, IconHeight);
                        }
                    }
                    left += cellWidth;
                }
            }
            return toolbar;
        }
    }
}
