/*
 * Holds Open XML style objects for the job tables, plus a list item that pairs a stored ID with
 * its display text.
 */
using DocumentFormat.OpenXml.Wordprocessing;

namespace ChaosDesktopWordAddin
{
    public class UsedStyles
    {
        public Style JobHeaderStyle;

        public Style ColumnHeaderStyle;

        public Style JobDocumentRowStyle;
        public Style JobDocumentExpiredRowStyle;
        public Style HistoryRowStyle;
    }

    public class TableCheckListBoxItem
    {
        public string Tag;
        public string Text;

        /// <summary>
        /// CheckedListBox displays items through ToString, so Text is what the user sees.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
