using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace SYTAREX.UI.Services
{
    /// <summary>
    /// Replaces captions that carry a localization id ("$1214 New Workspace") with the text of the
    /// loaded locale, or with the English text after the id where the locale has none. The locale
    /// file reads:
    /// &lt;Localization&gt;&lt;Locale Name="English"&gt;&lt;Text Id="1214"&gt;New Workspace&lt;/Text&gt;&lt;/Locale&gt;&lt;/Localization&gt;
    /// </summary>
    public class sytarexLocalization
    {
        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        /// <summary>Loads the texts of one locale from the XML text; an unknown locale leaves the English captions.</summary>
        public void LoadLocaleXML(string XmlText, string Locale)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlText);
            _texts.Clear();
            foreach (XmlNode locale in doc.SelectNodes("/Localization/Locale"))
            {
                if (locale.Attributes["Name"] == null || locale.Attributes["Name"].Value != Locale) continue;
                foreach (XmlNode text in locale.SelectNodes("Text"))
                {
                    if (text.Attributes["Id"] != null) _texts[text.Attributes["Id"].Value] = text.InnerText;
                }
            }
        }

        /// <summary>The locale's text for a "$id English" caption; a text without an id is returned as it is.</summary>
        public string GetLocalizedString(string Text)
        {
            if (Text == null || Text.Length < 2 || Text[0] != '$') return Text;
            int end = 1;
            while (end < Text.Length && char.IsDigit(Text[end])) end++;
            if (end == 1 || (end < Text.Length && Text[end] != ' ')) return Text;

            string id = Text.Substring(1, end - 1);
            string localized;
            if (_texts.TryGetValue(id, out localized)) return localized;
            return end < Text.Length ? Text.Substring(end + 1) : "";
        }

        /// <summary>Localizes the control, its children and their tool strip items.</summary>
        public void LocalizeControls(Control Parent)
        {
            LocalizeControls(Parent, null);
        }

        /// <summary>
        /// Localizes the control, its children and their tool strip items, and the tool tips that
        /// ToolTips (a ToolTip, or a component that localizes itself) holds for them.
        /// </summary>
        public void LocalizeControls(Control Parent, Component ToolTips)
        {
            if (ToolTips is ILocalize) ((ILocalize)ToolTips).Localize(this);
            LocalizeControl(Parent, ToolTips as ToolTip);
            LocalizeUnsitedMenus(Parent);
        }

        /// <summary>Localizes the menus of a designer's components and the components that localize themselves.</summary>
        public void LocalizeComponents(IContainer Components)
        {
            if (Components == null) return;
            foreach (IComponent component in Components.Components)
            {
                if (component is ToolStrip) LocalizeControl((ToolStrip)component, null);
                else if (component is ILocalize) ((ILocalize)component).Localize(this);
            }
        }

        private void LocalizeControl(Control Control, ToolTip ToolTips)
        {
            // Only a changed caption is set, so that controls whose Text setter does more are left alone.
            string text = GetLocalizedString(Control.Text);
            if (text != Control.Text) Control.Text = text;
            if (ToolTips != null)
            {
                string tip = ToolTips.GetToolTip(Control);
                if (!string.IsNullOrEmpty(tip)) ToolTips.SetToolTip(Control, GetLocalizedString(tip));
            }
            if (Control is ToolStrip) LocalizeItems(((ToolStrip)Control).Items);

            foreach (Control child in Control.Controls)
            {
                // A control that localizes itself keeps its own captions.
                if (child is ILocalize) ((ILocalize)child).Localize(this);
                else LocalizeControl(child, ToolTips);
            }
        }

        /// <summary>
        /// Mono's ContextMenuStrip(IContainer) does not join the container, so LocalizeComponents
        /// never meets a designer's context menus there: those left outside any container are
        /// found among the fields of the control instead.
        /// </summary>
        private void LocalizeUnsitedMenus(Control Parent)
        {
            for (Type type = Parent.GetType(); type != typeof(Control) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(ContextMenuStrip).IsAssignableFrom(field.FieldType)) continue;
                    ContextMenuStrip menu = (ContextMenuStrip)field.GetValue(Parent);
                    if (menu != null && menu.Container == null) LocalizeControl(menu, null);
                }
            }
        }

        private void LocalizeItems(ToolStripItemCollection Items)
        {
            foreach (ToolStripItem item in Items)
            {
                item.Text = GetLocalizedString(item.Text);
                item.ToolTipText = GetLocalizedString(item.ToolTipText);
                if (item is ToolStripDropDownItem && ((ToolStripDropDownItem)item).HasDropDownItems) LocalizeItems(((ToolStripDropDownItem)item).DropDownItems);
            }
        }
    }
}
