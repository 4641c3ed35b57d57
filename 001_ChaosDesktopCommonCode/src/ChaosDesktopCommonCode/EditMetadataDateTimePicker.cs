/*
 * Provides a date picker for one metadata field. The constructor stores the field's edit type,
 * data type, masks and caption, then sets the starting date from the caption. An empty or
 * whitespace caption starts at the current date and time; any other caption must parse exactly or
 * construction fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bratenix.ChaosKernel.Api;
using Bratenix.PWwrapper;

namespace ChaosDesktopCommonCode
{
    public class EditMetadataDateTimePicker : DateTimePicker
    {
        private MdEditType EditType { get; set; }
        private MdDataType DataType { get; set; }
        private string EditMask { get; set; }
        private string ViewMask { get; set; }
        private string DataCaption { get; set; }

        public EditMetadataDateTimePicker(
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

            if (String.IsNullOrWhiteSpace(dataCaption))
            {
                this.Value = DateTime.Now;
            }
            else
            {
                DateTime valueAsDateTime = DateTime.MinValue;
                
                // Parsing uses the invariant culture and the exact pattern yyyy-MM-dd, so the
                // user's locale has no effect. A one-digit month or day, or a trailing time part,
                // fails.
                if (DateTime.TryParseExact(dataCaption, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out valueAsDateTime))
                {
                    this.Value = valueAsDateTime.Date;
                }
                else
                {
                    // A bad caption throws from the constructor, so no control is created for it.
                    throw new ArgumentOutOfRangeException("dataCaption", dataCaption, "Invalid date");
                }

            }

            this.Size = new System.Drawing.Size(200, 8);
            this.Name = "EditMetadataDateTimePicker";
        }
    }
}
