namespace ChaosDesktopCommonCode
{
    partial class FormEditMetadata
    {
        /// <summary>
        /// Påkrævet designervariabel.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Ryd alle brugte ressourcer.
        /// </summary>
        /// <param name="disposing">sand, hvis administrerede ressourcer skal bortskaffes; ellers falsk.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Krævet metode til designerunderstøttelse - ændr ikke
        /// indholdet i denne metode med kodeeditoren.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditMetadata));
            this.enableDateCheckBox = new System.Windows.Forms.CheckBox();
            this.editMetadataButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // enableDateCheckBox
            // 
            this.enableDateCheckBox.AutoSize = true;
            this.enableDateCheckBox.Location = new System.Drawing.Point(12, 12);
            this.enableDateCheckBox.Name = "enableDateCheckBox";
            this.enableDateCheckBox.Size = new System.Drawing.Size(15, 14);
            this.enableDateCheckBox.TabIndex = 1;
            this.enableDateCheckBox.UseVisualStyleBackColor = true;
            // 
            // editMetadataButton
            // 
            this.editMetadataButton.Location = new System.Drawing.Point(485, 12);
            this.editMetadataButton.Name = "editMetadataButton";
            this.editMetadataButton.Size = new System.Drawing.Size(75, 23);
            this.editMetadataButton.TabIndex = 0;
            this.editMetadataButton.Text = "OK";
            this.editMetadataButton.UseVisualStyleBackColor = true;
            // 
            // FormEditMetadata
            // 
            this.AcceptButton = this.editMetadataButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 46);
            this.Controls.Add(this.enableDateCheckBox);
            this.Controls.Add(this.editMetadataButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditMetadata";
            this.Text = "Edit metadata";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox enableDateCheckBox;
        private System.Windows.Forms.Button editMetadataButton;
    }
}
