/*
 * A TextBox that stores a metadata field's edit type, data type, edit and view masks and caption,
 * and starts out showing the caption as its text.
 */
using Bratenix.ChaosKernel.Api;
using System.Windows.Forms;

namespace ChaosDesktopWordAddin
{
    public class EditMetadataTextbox : TextBox
    {
        #region vars

        private MdEditType m_editType;
        private MdDataType m_dataType;
        private string m_editMask;
        private string m_viewMask;
        private string m_dataCaption;

        #endregion vars

        #region construct
        /// <summary>
        /// The five values are stored in private properties, so code outside the class cannot read
        /// them back.
        /// </summary>
        public EditMetadataTextbox(MdEditType editType, MdDataType dataType, string editMask, string viewMask, string dataCaption)
        {
            this.EditType = editType;
            this.DataType = dataType;
            this.EditMask = editMask;
            this.ViewMask = viewMask;
            this.DataCaption = dataCaption;

            // Every instance gets the same fixed size and the same Name, so Name alone does not
            // tell one such box from another.
            this.Size = new System.Drawing.Size(200, 20);
            this.Name = "tb_";
            // The caption becomes the initial editable text, not a placeholder, so it stays in
            // Text until the user or code changes it.
            this.Text = this.DataCaption;
        }

        #endregion construct

        #region properties

        private MdEditType EditType
        {
            get { return this.m_editType; }
            set { this.m_editType = value; }
        }

        private MdDataType DataType
        {
            get { return this.m_dataType; }
            set { this.m_dataType = value; }
        }

        private string EditMask
        {
            get { return this.m_editMask; }
            set { this.m_editMask = value; }
        }

        private string ViewMask
        {
            get { return this.m_viewMask; }
            set { this.m_viewMask = value; }
        }

        private string DataCaption
        {
            get { return this.m_dataCaption; }
            set { this.m_dataCaption = value; }
        }
        #endregion properties
    }
}
