/*
 * Provides a fixed dialog whose designer-built checkbox and OK button are exposed through getters,
 * so calling code can read the checkbox or attach handlers. The OK button also serves as the
 * accept button.
 */
using System.Windows.Forms;
using Bratenix.PWwrapper;

namespace ChaosDesktopCommonCode
{
    /// <summary>
    /// Form to edit metadata
    /// </summary>
    public partial class FormEditMetadata : Form
    {
        public FormEditMetadata()
        {
            InitializeComponent();
        }

        public CheckBox EnableDateCheckBox
        {
            get
            {
                return this.enableDateCheckBox;
            }
        }

        public Button EditMetadataButton
        {
            get
            {
                return this.editMetadataButton;
            }
        }
    }
}
