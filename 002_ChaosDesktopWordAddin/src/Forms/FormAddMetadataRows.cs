/*
 * A dialog that asks whether metadata from a template file should only be added where missing or
 * should overwrite existing values. The constructor swaps the designer's texts for localized
 * resource strings, and the OK click turns the selected radio index into Method; the OK button's
 * DialogResult then closes the form.
 */
using ChaosDesktopCommonCode.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;

namespace ChaosDesktopWordAddin.Forms
{
    public partial class FormAddMetadataRows : DevExpress.XtraEditors.XtraForm
    {
        public FormAddMetadataRows(string templateFileName)
        {
            InitializeComponent();

            // The caption above the radio group shows the localized label followed by the template
            // file name.
            layoutControlItemFileName.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CUSTOM_PROPERTIES_FROM_FILE + ": " + templateFileName;
            this.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_ADD_METADATA;
            // Items[0] and Items[1] must stay in this order, because OkButon_Click maps index 0 to
            // New and index 1 to Overwrite.
            radioChangeMethod.Properties.Items[0].Description = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_ADD_NEW_METADATA_ONLY;
            radioChangeMethod.Properties.Items[1].Description = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_OVERWRITE_EXITING_METADATA;
            okButton.Text = "OK";
            cancelbutton.Text = Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_CANCEL;
        }

        /// <summary>
        /// Holds default(ChangeMetadataMethod) until OK is clicked, so cancelling leaves it at that
        /// value.
        /// </summary>
        private ChangeMetadataMethod _Method;
        public ChangeMetadataMethod Method
        {
            get { return _Method; }
            set { _Method = value; }
        }

        /// <summary>
        /// Sets the value method.
        /// </summary>
        /// <param name="sender">SimpleButton</param>
        /// <param name="e">EventArgs</param>
        private void OkButon_Click(object sender, EventArgs e)
        {

            // Any index other than 1 yields New, including -1 when no item is selected.
            switch (radioChangeMethod.SelectedIndex)
            {
                case 0:
                    this.Method = ChangeMetadataMethod.New;
                    break;
                case 1:
                    this.Method = ChangeMetadataMethod.Overwrite;
                    break;
                default:
                    this.Method = ChangeMetadataMethod.New;
                    break;
            }
        }
    }
}
