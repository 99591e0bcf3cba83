/*
 * Builds a lookup table from each RowStyleType member to a ColorSchema and applies those schemas
 * to ListView items. The static constructor fills the table once by reflecting over the enum's
 * fields. A member's StyleConfigAttribute supplies its colors; without the attribute, system
 * window colors are used. Style reads from the table, and the SwitchListViewItemStyle overloads
 * copy a schema's colors and font onto a ListViewItem. Each overload can optionally swap the
 * foreground and background colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FSLib.Windows.Drawing;

namespace FSLib.Windows.Controls
{
    public static class ListViewResource
    {
        /// <summary>
        /// 存储单元格样式
        /// </summary>
        public static readonly Dictionary<RowStyleType, ColorSchema> RowStyleCollection;

        static ListViewResource()
        {
            RowStyleCollection = new Dictionary<RowStyleType, ColorSchema>();
            InitStyle();
        }

        /// <summary>
        /// 初始化行样式
        /// </summary>
        private static void InitStyle()
        {
            // The guard skips a refill so the table is built only once; otherwise Dictionary.Add
            // would throw on the keys already present.
            if (RowStyleCollection.Count > 0) return;
            var fields = typeof(RowStyleType).GetFields();
            foreach (var field in fields)
            {
                // An enum's public fields include its underlying value__ instance field, which is
                // marked as a special name, so only the declared members reach the table.
                if (field.IsSpecialName)
                    continue;
                // The raw constant is the member's underlying number, cast back to the enum key;
                // two members sharing one value would make Add throw for the second.
                var key = (RowStyleType)field.GetRawConstantValue();
                ColorSchema value;
                object[] attrs = field.GetCustomAttributes(typeof(StyleConfigAttribute), false);
                if (attrs != null && attrs.Length > 0)
                {
                    StyleConfigAttribute config = attrs[0] as StyleConfigAttribute;
                    // Only the attribute's two colors are used, passed alternately as ForColor,
                    // BackColor, ForColor, BackColor, ForColor into the schema's five color slots.
                    value = new ColorSchema(config.ForColor, config.BackColor, config.ForColor, config.BackColor, config.ForColor);
                }
                else
                {
                    value = new ColorSchema(SystemColors.WindowText, SystemColors.Window, SystemColors.WindowFrame, SystemColors.ActiveCaptionText, SystemColors.WindowFrame);
                }
                RowStyleCollection.Add(key, value);
            }
        }



        /// <summary>
        /// 行样式
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ColorSchema Style(RowStyleType type)
        {
            // The indexer throws KeyNotFoundException for any value that is not a declared member,
            // such as an integer cast to RowStyleType.
            return RowStyleCollection[type];
        }

        /// <summary>
        /// 切换行样式
        /// </summary>
        /// <param name="lvt">ListView的Item对象</param>
        /// <param name="type">样式类型</param>
        public static void SwitchListViewItemStyle(ListViewItem lvt, RowStyleType type)
        {
            // This overload never inverts the colors.
            SwitchListViewItemStyle(lvt, type, false);
        }

        /// <summary>
        /// 切换行样式
        /// </summary>
        /// <param name="lvt">ListView的Item对象</param>
        /// <param name="type">样式类型</param>
        /// <param name="inverseStyle">是否反转样式</param>
        public static void SwitchListViewItemStyle(ListViewItem lvt, RowStyleType type, Boolean inverseStyle)
        {
            ColorSchema rowStyle = Style(type);
            // For example, with inverseStyle true the item's text takes the schema's BackColor and
            // its background takes the schema's ForColor. With inverseStyle false, each color
            // stays in its own role.
            lvt.ForeColor = (!inverseStyle ? rowStyle.ForColor : rowStyle.BackColor);
            lvt.BackColor = (inverseStyle ? rowStyle.ForColor : rowStyle.BackColor);
            // When the schema has no font, the item keeps whatever font it already has.
            if (rowStyle.Font != null)
                lvt.Font = rowStyle.Font;
        }

        /// <summary>
        /// 切换行样式
        /// </summary>
        /// <param name="lvt">ListView的Item对象</param>
        /// <param name="style">样式</param>
        public static void SwitchListViewItemStyle(ListViewItem lvt, ColorSchema style)
        {
            SwitchListViewItemStyle(lvt, style, false);
        }

        /// <summary>
        /// 切换行样式
        /// </summary>
        /// <param name="lvt">ListView的Item对象</param>
        /// <param name="style">样式</param>
        /// <param name="inverseStyle">是否反转样式</param>
        public static void SwitchListViewItemStyle(ListViewItem lvt, ColorSchema style, Boolean inverseStyle)
        {
            // This overload works like the RowStyleType overload, but it uses a schema the caller
            // supplies instead of one looked up in the table.
            lvt.ForeColor = (!inverseStyle ? style.ForColor : style.BackColor);
            lvt.BackColor = (inverseStyle ? style.ForColor : style.BackColor);
            if (style.Font != null)
                lvt.Font = style.Font;
        }
    }
}
