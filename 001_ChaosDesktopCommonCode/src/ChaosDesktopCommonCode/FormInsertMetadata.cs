using System.Windows.Forms;

namespace ChaosDesktopCommonCode
{
    /// <summary>
    /// The insert list's window. Closing only hides it, so the engine shows the same instance again.
    /// </summary>
    public class FormInsertMetadata : Form
    {
        public FormInsertMetadata()
        {
            ClientSize = new System.Drawing.Size(283, 380);
            Name = "FormInsertMetadata";
            Text = "Metadata";
            FormClosing += FormOnClose;
        }

        private void FormOnClose(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
