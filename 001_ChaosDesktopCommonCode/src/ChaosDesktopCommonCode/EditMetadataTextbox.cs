/*
 * Provides a text box for one metadata field. The constructor keeps the field's edit type, data
 * type, masks and caption, and shows the caption unchanged as the starting text. Unlike the date
 * picker, no format is checked, so any caption is accepted.
 */
using System.Drawing;
using System.Windows.Forms;
using Bratenix.ChaosKernel.Api;
using Bratenix.PWwrapper;

namespace ChaosDesktopCommonCode
{
    public class EditMetadataTextbox : TextBox
    {
        private MdEditType EditType { get; set; }
        private MdDataType DataType { get; set; }
        private string EditMask { get; set; }
        private string ViewMask { get; set; }
        private string DataCaption { get; set; }

        public EditMetadataTextbox(
            MdEditType editType,
            MdDataType dataType,
            string editMask,
            string viewMask,
            string dataCaption)
        {
            this.EditType = editType;
            this.DataType = dataType;
            this.EditMask = editMask;
            this.ViewMask = viewMask;
            this.DataCaption = dataCaption;

            this.Size = new System.Drawing.Size(200, 20);
            this.Name = "EditMetadataTextbox";
            this.Text = this.DataCaption;
        }
    }
}
