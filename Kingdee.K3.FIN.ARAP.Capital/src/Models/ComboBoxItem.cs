/*
 * Pairs a display text with a value for WinForms ComboBox items. ToString returns Text, so the box
 * shows it. The static finders return the first item whose Value or Text equals the given string,
 * or null when none does.
 */
using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.Models
{
    public class ComboBoxItem
    {
        public string Text = string.Empty;
        public string Value = string.Empty;

        public ComboBoxItem(string _Text, string _Value)
        {
            Text = _Text;
            Value = _Value;
        }

        public override string ToString()
        {
            return Text;
        }

        public static ComboBoxItem FindByValue(ComboBox cmb,string strValue)
        {
            // foreach casts every item to ComboBoxItem, so a box holding items of another type
            // throws InvalidCastException. String == compares the values ordinally.
            foreach (ComboBoxItem item in cmb.Items)
            {
                if (item.Value == strValue)
                {
                    return item;
                }
            }
            return null;
        }

        public static ComboBoxItem FindByText(ComboBox cmb, string strText)
        {
            foreach (ComboBoxItem item in cmb.Items)
            {
                if (item.Text == strText)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
