/*
 * Builds a fixed-size dialog holding one check box and one button, which is also the form's accept
 * button. The two read-only properties let calling code read the check box and attach its own
 * handling to the button.
 */
using System.Windows.Forms;

namespace ChaosDesktopWordAddin
{
    public class FormEditMetadata : Form
    {
        private System.ComponentModel.IContainer components = null;
        private CheckBox edit_metadata_EnableDateCheckBox;
        private Button edit_metadata_button;

        public FormEditMetadata()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Both properties hand out the control instances created in InitializeComponent, so they
        /// are null only if read before the constructor finishes.
        /// </summary>
        public CheckBox EnableDateCheckBox { get { return this.edit_metadata_EnableDateCheckBox; } }
        public Button EditMetadataButton { get { return this.edit_metadata_button; } }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditMetadata));
            this.edit_metadata_EnableDateCheckBox = new CheckBox();
            this.edit_metadata_button = new Button();
            this.SuspendLayout();
            // 
            // edit_metadata_EnableDateCheckBox
            // 
            this.edit_metadata_EnableDateCheckBox.AutoSize = true;
            this.edit_metadata_EnableDateCheckBox.Location = new System.Drawing.Point(12, 12);
            this.edit_metadata_EnableDateCheckBox.Name = "edit_metadata_EnableDateCheckBox";
            this.edit_metadata_EnableDateCheckBox.Size = new System.Drawing.Size(15, 14);
            this.edit_metadata_EnableDateCheckBox.TabIndex = 1;
            this.edit_metadata_EnableDateCheckBox.UseVisualStyleBackColor = true;
            // 
            // edit_metadata_button
            // 
            this.edit_metadata_button.Location = new System.Drawing.Point(485, 12);
            this.edit_metadata_button.Name = "edit_metadata_button";
            this.edit_metadata_button.Size = new System.Drawing.Size(75, 23);
            this.edit_metadata_button.TabIndex = 0;
            this.edit_metadata_button.Text = "name";
            this.edit_metadata_button.UseVisualStyleBackColor = true;
            // 
            // FormEditMetadata
            // 
            this.AcceptButton = this.edit_metadata_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 46);
            this.Controls.Add(this.edit_metadata_EnableDateCheckBox);
            this.Controls.Add(this.edit_metadata_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditMetadata";
            this.Text = "Metadata";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
