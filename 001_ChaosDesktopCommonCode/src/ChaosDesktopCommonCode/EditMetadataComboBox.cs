/*
 * A WinForms ComboBox built entirely in its constructor. It adds the Value of each entry in the
 * supplied defaults collection as an item, then preselects the item equal to the caption. The edit
 * and data types and the two masks are only stored on the control.
 */
using System.Drawing;
using System.Windows.Forms;
using Bratenix.ChaosKernel.Api;

namespace ChaosDesktopCommonCode
{
    public class EditMetadataComboBox : ComboBox
    {
        private MdEditType EditType { get; set; }
        private MdDataType DataType { get; set; }
        private string EditMask { get; set; }
        private string ViewMask { get; set; }
        private string DataCaption { get; set; }

        public EditMetadataComboBox(MdEditType editType, MdDataType dataType, string editMask, string viewMask, string dataCaption, IMetaDefaults metaDefaults)
        {
            EditType = editType;
            DataType = dataType;
            EditMask = editMask;
            ViewMask = viewMask;
            DataCaption = dataCaption;

            // Items are added in the order the defaults collection enumerates them, and duplicate
            // values are added more than once.
            foreach (var value in metaDefaults)
                Items.Add(value.Value);

            // This only selects an item when DataCaption equals one of the added values, so the
            // defaults must be loaded before this line.
            SelectedItem = DataCaption;
            Size = new Size(200, 20);
            Name = "EditMetadataComboBox";
        }
    }
}
