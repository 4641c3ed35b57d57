namespace ChaosDesktopWordAddin.Forms
{
    partial class FormAddMetadataRows
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddMetadataRows));
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
            this.radioChangeMethod = new DevExpress.XtraEditors.RadioGroup();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelbutton = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroupRootBookmarks = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItemBeforeButtons = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemOkButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancelButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItemBeforeCancel = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItemBeforeOk = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemFileName = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).BeginInit();
            this.layoutControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioChangeMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRootBookmarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemBeforeButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOkButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemBeforeCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemBeforeOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFileName)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControlMain
            // 
            this.layoutControlMain.Controls.Add(this.radioChangeMethod);
            this.layoutControlMain.Controls.Add(this.okButton);
            this.layoutControlMain.Controls.Add(this.cancelbutton);
            this.layoutControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControlMain.Location = new System.Drawing.Point(0, 0);
            this.layoutControlMain.Name = "layoutControlMain";
            this.layoutControlMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(790, 95, 650, 400);
            this.layoutControlMain.Root = this.layoutControlGroupRootBookmarks;
            this.layoutControlMain.Size = new System.Drawing.Size(448, 170);
            this.layoutControlMain.TabIndex = 0;
            this.layoutControlMain.Text = "layoutControlMain";
            // 
            // radioChangeMethod
            // 
            this.radioChangeMethod.Location = new System.Drawing.Point(12, 28);
            this.radioChangeMethod.Name = "radioChangeMethod";
            this.radioChangeMethod.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.radioChangeMethod.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Add New Metadata Only", true, "New", "Add New Metadata Only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Overwrite Existing Metadata", true, "Overwrite", "Overwrite Existing Metadata")});
            this.radioChangeMethod.Size = new System.Drawing.Size(424, 83);
            this.radioChangeMethod.StyleController = this.layoutControlMain;
            this.radioChangeMethod.TabIndex = 7;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(290, 135);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(66, 23);
            this.okButton.StyleController = this.layoutControlMain;
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButon_Click);
            // 
            // cancelbutton
            // 
            this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelbutton.Location = new System.Drawing.Point(370, 135);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(66, 23);
            this.cancelbutton.StyleController = this.layoutControlMain;
            this.cancelbutton.TabIndex = 6;
            this.cancelbutton.Text = "Cancel";
            // 
            // layoutControlGroupRootBookmarks
            // 
            this.layoutControlGroupRootBookmarks.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupRootBookmarks.GroupBordersVisible = false;
            this.layoutControlGroupRootBookmarks.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItemBeforeButtons,
            this.layoutControlItemOkButton,
            this.layoutControlItemCancelButton,
            this.emptySpaceItemBeforeCancel,
            this.emptySpaceItemBeforeOk,
            this.layoutControlItemFileName});
            this.layoutControlGroupRootBookmarks.Name = "layoutControlGroupRootBookmarks";
            this.layoutControlGroupRootBookmarks.Size = new System.Drawing.Size(448, 170);
            this.layoutControlGroupRootBookmarks.TextVisible = false;
            // 
            // emptySpaceItemBeforeButtons
            // 
            this.emptySpaceItemBeforeButtons.AllowHotTrack = false;
            this.emptySpaceItemBeforeButtons.Location = new System.Drawing.Point(0, 103);
            this.emptySpaceItemBeforeButtons.Name = "emptySpaceItemBeforeButtons";
            this.emptySpaceItemBeforeButtons.Size = new System.Drawing.Size(428, 20);
            this.emptySpaceItemBeforeButtons.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemOkButton
            // 
            this.layoutControlItemOkButton.Control = this.okButton;
            this.layoutControlItemOkButton.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemOkButton.CustomizationFormText = "layoutControlItemOkButton";
            this.layoutControlItemOkButton.Location = new System.Drawing.Point(278, 123);
            this.layoutControlItemOkButton.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOkButton.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemOkButton.Name = "layoutControlItemOkButton";
            this.layoutControlItemOkButton.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemOkButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemOkButton.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemOkButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOkButton.TextVisible = false;
            // 
            // layoutControlItemCancelButton
            // 
            this.layoutControlItemCancelButton.Control = this.cancelbutton;
            this.layoutControlItemCancelButton.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemCancelButton.CustomizationFormText = "layoutControlItemCancelButton";
            this.layoutControlItemCancelButton.Location = new System.Drawing.Point(358, 123);
            this.layoutControlItemCancelButton.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancelButton.MinSize = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancelButton.Name = "layoutControlItemCancelButton";
            this.layoutControlItemCancelButton.Size = new System.Drawing.Size(70, 27);
            this.layoutControlItemCancelButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemCancelButton.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemCancelButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancelButton.TextVisible = false;
            // 
            // emptySpaceItemBeforeCancel
            // 
            this.emptySpaceItemBeforeCancel.AllowHotTrack = false;
            this.emptySpaceItemBeforeCancel.CustomizationFormText = "emptySpaceItemBeforeButtons";
            this.emptySpaceItemBeforeCancel.Location = new System.Drawing.Point(348, 123);
            this.emptySpaceItemBeforeCancel.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItemBeforeCancel.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItemBeforeCancel.Name = "emptySpaceItemBeforeCancel";
            this.emptySpaceItemBeforeCancel.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItemBeforeCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItemBeforeCancel.Text = "emptySpaceItemBeforeButtons";
            this.emptySpaceItemBeforeCancel.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItemBeforeOk
            // 
            this.emptySpaceItemBeforeOk.AllowHotTrack = false;
            this.emptySpaceItemBeforeOk.CustomizationFormText = "emptySpaceItemBeforeCancel";
            this.emptySpaceItemBeforeOk.Location = new System.Drawing.Point(0, 123);
            this.emptySpaceItemBeforeOk.Name = "emptySpaceItemBeforeOk";
            this.emptySpaceItemBeforeOk.Size = new System.Drawing.Size(278, 27);
            this.emptySpaceItemBeforeOk.Text = "emptySpaceItemBeforeCancel";
            this.emptySpaceItemBeforeOk.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemFileName
            // 
            this.layoutControlItemFileName.Control = this.radioChangeMethod;
            this.layoutControlItemFileName.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemFileName.Name = "layoutControlItemFileName";
            this.layoutControlItemFileName.Size = new System.Drawing.Size(428, 103);
            this.layoutControlItemFileName.Text = "layoutControlItemFileName";
            this.layoutControlItemFileName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemFileName.TextSize = new System.Drawing.Size(151, 13);
            // 
            // FormAddMetadataRows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 170);
            this.Controls.Add(this.layoutControlMain);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormAddMetadataRows.IconOptions.Icon")));
            this.Name = "FormAddMetadataRows";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "A-DIGITIZE Fields in Table";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).EndInit();
            this.layoutControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioChangeMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRootBookmarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemBeforeButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOkButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemBeforeCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItemBeforeOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFileName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelbutton;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRootBookmarks;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemBeforeButtons;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOkButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancelButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemBeforeCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemBeforeOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFileName;
        public DevExpress.XtraEditors.RadioGroup radioChangeMethod;
    }
}
