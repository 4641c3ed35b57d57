/*
 * Creates an empty "Metadata" window whose closing is intercepted. FormOnClose cancels the close,
 * hides the window and clears its parent, so the same instance stays alive and can be shown again.
 */
using System.Windows.Forms;

namespace ChaosDesktopWordAddin
{
    public class FormInsertMetadata : Form
    {
        private System.ComponentModel.IContainer components = null;

        public FormInsertMetadata()
        {
            this.InitializeComponent();
        }

        private void FormOnClose(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the form and its controls alive, and Hide only makes it invisible.
            e.Cancel = true;
            this.Hide();
            this.Parent = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInsertMetadata));
            this.SuspendLayout();
            // 
            // FormInsertMetadata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(283, 380);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormInsertMetadata";
            this.Text = "Metadata";
            this.FormClosing += FormOnClose;
            this.ResumeLayout(false);
        }
    }
}
