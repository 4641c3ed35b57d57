namespace PWwrapper.FunctionCalls.Forms
{
    partial class ExportPackagesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportPackagesForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            buttonSave = new DevExpress.XtraEditors.SimpleButton();
            buttonValidate = new DevExpress.XtraEditors.SimpleButton();
            gridSelectedDocumentSets = new DevExpress.XtraGrid.GridControl();
            viewSelectedDocumentSets = new DevExpress.XtraGrid.Views.Grid.GridView();
            listSettingsHeaders = new DevExpress.XtraEditors.ListBoxControl();
            checkCreateZip = new DevExpress.XtraEditors.CheckEdit();
            checkCreateExcelFile = new DevExpress.XtraEditors.CheckEdit();
            textTargetDirZIP = new DevExpress.XtraEditors.ButtonEdit();
            buttonOK = new DevExpress.XtraEditors.SimpleButton();
            buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            gridSettingsFiles = new DevExpress.XtraGrid.GridControl();
            viewSettingsFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            repoComboSettingsFile = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlTargetDirZIP = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlHeaders = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlCreateZip = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlSelectedDocumentSets = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlValidate = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlSettingsFiles = new DevExpress.XtraLayout.LayoutControlItem();
            lableMessage = new DevExpress.XtraLayout.SimpleLabelItem();
            layoutControlSaveSettings = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridSelectedDocumentSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(viewSelectedDocumentSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(listSettingsHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkCreateZip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkCreateExcelFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textTargetDirZIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gridSettingsFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(viewSettingsFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repoComboSettingsFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlTargetDirZIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlCreateZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlSelectedDocumentSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlValidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlSettingsFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lableMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlSaveSettings)).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(buttonSave);
            layoutControl1.Controls.Add(buttonValidate);
            layoutControl1.Controls.Add(gridSelectedDocumentSets);
            layoutControl1.Controls.Add(listSettingsHeaders);
            layoutControl1.Controls.Add(checkCreateZip);
            layoutControl1.Controls.Add(checkCreateExcelFile);
            layoutControl1.Controls.Add(textTargetDirZIP);
            layoutControl1.Controls.Add(buttonOK);
            layoutControl1.Controls.Add(buttonCancel);
            layoutControl1.Controls.Add(gridSettingsFiles);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(814, 130, 650, 400);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(791, 572);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // buttonSave
            // 
            buttonSave.Location = new System.Drawing.Point(389, 537);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new System.Drawing.Size(105, 22);
            buttonSave.StyleController = layoutControl1;
            buttonSave.TabIndex = 15;
            buttonSave.Text = "Save settings";
            buttonSave.Click += buttonSave_Click;
            // 
            // buttonValidate
            // 
            buttonValidate.Location = new System.Drawing.Point(12, 537);
            buttonValidate.Name = "buttonValidate";
            buttonValidate.Size = new System.Drawing.Size(142, 22);
            buttonValidate.StyleController = layoutControl1;
            buttonValidate.TabIndex = 14;
            buttonValidate.Text = "Validate";
            buttonValidate.Click += buttonValidate_Click;
            // 
            // gridSelectedDocumentSets
            // 
            gridSelectedDocumentSets.Location = new System.Drawing.Point(12, 279);
            gridSelectedDocumentSets.MainView = viewSelectedDocumentSets;
            gridSelectedDocumentSets.Name = "gridSelectedDocumentSets";
            gridSelectedDocumentSets.Size = new System.Drawing.Size(492, 254);
            gridSelectedDocumentSets.TabIndex = 13;
            gridSelectedDocumentSets.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { viewSelectedDocumentSets });
            // 
            // viewSelectedDocumentSets
            // 
            viewSelectedDocumentSets.Appearance.Empty.BackColor = System.Drawing.SystemColors.ButtonFace;
            viewSelectedDocumentSets.Appearance.Empty.Options.UseBackColor = true;
            viewSelectedDocumentSets.Appearance.EvenRow.BackColor = System.Drawing.SystemColors.ButtonFace;
            viewSelectedDocumentSets.Appearance.EvenRow.Options.UseBackColor = true;
            viewSelectedDocumentSets.Appearance.GroupButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            viewSelectedDocumentSets.Appearance.GroupButton.Options.UseBackColor = true;
            viewSelectedDocumentSets.Appearance.Row.BackColor = System.Drawing.SystemColors.ButtonFace;
            viewSelectedDocumentSets.Appearance.Row.Options.UseBackColor = true;
            viewSelectedDocumentSets.GridControl = gridSelectedDocumentSets;
            viewSelectedDocumentSets.Name = "viewSelectedDocumentSets";
            viewSelectedDocumentSets.OptionsBehavior.Editable = false;
            viewSelectedDocumentSets.OptionsSelection.EnableAppearanceFocusedCell = false;
            viewSelectedDocumentSets.OptionsSelection.EnableAppearanceFocusedRow = false;
            viewSelectedDocumentSets.OptionsSelection.UseIndicatorForSelection = false;
            viewSelectedDocumentSets.OptionsView.ShowGroupPanel = false;
            viewSelectedDocumentSets.CustomUnboundColumnData += viewSelectedDocumentSets_CustomUnboundColumnData;
            // 
            // listSettingsHeaders
            // 
            listSettingsHeaders.Appearance.BackColor = System.Drawing.SystemColors.ButtonFace;
            listSettingsHeaders.Appearance.BackColor2 = System.Drawing.SystemColors.ButtonFace;
            listSettingsHeaders.Appearance.Options.UseBackColor = true;
            listSettingsHeaders.Location = new System.Drawing.Point(508, 279);
            listSettingsHeaders.Name = "listSettingsHeaders";
            listSettingsHeaders.Size = new System.Drawing.Size(271, 254);
            listSettingsHeaders.StyleController = layoutControl1;
            listSettingsHeaders.TabIndex = 12;
            // 
            // checkCreateZip
            // 
            checkCreateZip.EditValue = true;
            checkCreateZip.Location = new System.Drawing.Point(12, 12);
            checkCreateZip.Name = "checkCreateZip";
            checkCreateZip.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            checkCreateZip.Properties.Appearance.Options.UseFont = true;
            checkCreateZip.Properties.Caption = "Create Zip files with same naming as Document Sets";
            checkCreateZip.Size = new System.Drawing.Size(767, 20);
            checkCreateZip.StyleController = layoutControl1;
            checkCreateZip.TabIndex = 11;
            checkCreateZip.CheckedChanged += checkCreateZip_CheckedChanged;
            // 
            // checkCreateExcelFile
            // 
            checkCreateExcelFile.EditValue = true;
            checkCreateExcelFile.Location = new System.Drawing.Point(12, 36);
            checkCreateExcelFile.Name = "checkCreateExcelFile";
            checkCreateExcelFile.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            checkCreateExcelFile.Properties.Appearance.Options.UseFont = true;
            checkCreateExcelFile.Properties.Caption = "Create Excel File";
            checkCreateExcelFile.Size = new System.Drawing.Size(767, 20);
            checkCreateExcelFile.StyleController = layoutControl1;
            checkCreateExcelFile.TabIndex = 9;
            checkCreateExcelFile.CheckedChanged += checkCreateExcelFile_CheckedChanged;
            // 
            // textTargetDirZIP
            // 
            textTargetDirZIP.Location = new System.Drawing.Point(191, 68);
            textTargetDirZIP.Name = "textTargetDirZIP";
            editorButtonImageOptions1.Image = (System.Drawing.Image)resources.GetObject("editorButtonImageOptions1.Image");
            textTargetDirZIP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            textTargetDirZIP.Size = new System.Drawing.Size(588, 24);
            textTargetDirZIP.StyleController = layoutControl1;
            textTargetDirZIP.TabIndex = 8;
            textTargetDirZIP.ButtonClick += textTargetDir_ButtonClick;
            textTargetDirZIP.EditValueChanged += textTargetDirZIP_EditValueChanged;
            // 
            // buttonOK
            // 
            buttonOK.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            buttonOK.Appearance.Options.UseFont = true;
            buttonOK.Location = new System.Drawing.Point(508, 537);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(201, 22);
            buttonOK.StyleController = layoutControl1;
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(713, 537);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(66, 23);
            buttonCancel.StyleController = layoutControl1;
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Cancel";
            // 
            // gridSettingsFiles
            // 
            gridSettingsFiles.Location = new System.Drawing.Point(12, 120);
            gridSettingsFiles.MainView = viewSettingsFiles;
            gridSettingsFiles.Name = "gridSettingsFiles";
            gridSettingsFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repoComboSettingsFile });
            gridSettingsFiles.Size = new System.Drawing.Size(767, 131);
            gridSettingsFiles.TabIndex = 13;
            gridSettingsFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { viewSettingsFiles });
            // 
            // viewSettingsFiles
            // 
            viewSettingsFiles.GridControl = gridSettingsFiles;
            viewSettingsFiles.Name = "viewSettingsFiles";
            viewSettingsFiles.OptionsEditForm.BindingMode = DevExpress.XtraGrid.Views.Grid.EditFormBindingMode.Direct;
            viewSettingsFiles.OptionsView.ShowGroupPanel = false;
            viewSettingsFiles.FocusedRowChanged += viewSettingsFiles_FocusedRowChanged;
            viewSettingsFiles.CellValueChanged += viewSettingsFiles_CellValueChanged;
            // 
            // repoComboSettingsFile
            // 
            repoComboSettingsFile.AutoHeight = false;
            editorButtonImageOptions2.Image = (System.Drawing.Image)resources.GetObject("editorButtonImageOptions2.Image");
            repoComboSettingsFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) });
            repoComboSettingsFile.Name = "repoComboSettingsFile";
            repoComboSettingsFile.SelectedValueChanged += repoComboSettingsFile_SelectedValueChanged;
            repoComboSettingsFile.ButtonClick += repoComboSettingsFile_ButtonClick;
            repoComboSettingsFile.EditValueChanged += repoComboSettingsFile_EditValueChanged;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem2, layoutControlTargetDirZIP, layoutControlItem3, layoutControlHeaders, layoutControlCreateZip, layoutControlSelectedDocumentSets, layoutControlValidate, layoutControlSettingsFiles, lableMessage, layoutControlSaveSettings });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(791, 572);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = buttonOK;
            layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            layoutControlItem1.Location = new System.Drawing.Point(496, 525);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(205, 27);
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Default;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = buttonCancel;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            layoutControlItem2.Location = new System.Drawing.Point(701, 525);
            layoutControlItem2.MaxSize = new System.Drawing.Size(70, 27);
            layoutControlItem2.MinSize = new System.Drawing.Size(70, 27);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(70, 27);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Default;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            emptySpaceItem2.Location = new System.Drawing.Point(337, 525);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(40, 27);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlTargetDirZIP
            // 
            layoutControlTargetDirZIP.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            layoutControlTargetDirZIP.AppearanceItemCaption.Options.UseFont = true;
            layoutControlTargetDirZIP.Control = textTargetDirZIP;
            layoutControlTargetDirZIP.Location = new System.Drawing.Point(0, 48);
            layoutControlTargetDirZIP.Name = "layoutControlTargetDirZIP";
            layoutControlTargetDirZIP.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 10, 2);
            layoutControlTargetDirZIP.Size = new System.Drawing.Size(771, 36);
            layoutControlTargetDirZIP.Text = "Target Folder ZIP files";
            layoutControlTargetDirZIP.TextSize = new System.Drawing.Size(167, 13);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = checkCreateExcelFile;
            layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(771, 24);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlHeaders
            // 
            layoutControlHeaders.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            layoutControlHeaders.AppearanceItemCaption.Options.UseFont = true;
            layoutControlHeaders.Control = listSettingsHeaders;
            layoutControlHeaders.Location = new System.Drawing.Point(496, 243);
            layoutControlHeaders.Name = "layoutControlHeaders";
            layoutControlHeaders.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 10, 2);
            layoutControlHeaders.Size = new System.Drawing.Size(275, 282);
            layoutControlHeaders.Text = "Headers (exchange mapping)";
            layoutControlHeaders.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlHeaders.TextSize = new System.Drawing.Size(167, 13);
            // 
            // layoutControlCreateZip
            // 
            layoutControlCreateZip.Control = checkCreateZip;
            layoutControlCreateZip.Location = new System.Drawing.Point(0, 0);
            layoutControlCreateZip.Name = "layoutControlCreateZip";
            layoutControlCreateZip.Size = new System.Drawing.Size(771, 24);
            layoutControlCreateZip.TextSize = new System.Drawing.Size(0, 0);
            layoutControlCreateZip.TextVisible = false;
            // 
            // layoutControlSelectedDocumentSets
            // 
            layoutControlSelectedDocumentSets.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            layoutControlSelectedDocumentSets.AppearanceItemCaption.Options.UseFont = true;
            layoutControlSelectedDocumentSets.Control = gridSelectedDocumentSets;
            layoutControlSelectedDocumentSets.Location = new System.Drawing.Point(0, 243);
            layoutControlSelectedDocumentSets.Name = "layoutControlSelectedDocumentSets";
            layoutControlSelectedDocumentSets.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 10, 2);
            layoutControlSelectedDocumentSets.Size = new System.Drawing.Size(496, 282);
            layoutControlSelectedDocumentSets.Text = "Selected document sets";
            layoutControlSelectedDocumentSets.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlSelectedDocumentSets.TextSize = new System.Drawing.Size(167, 13);
            // 
            // layoutControlValidate
            // 
            layoutControlValidate.Control = buttonValidate;
            layoutControlValidate.Location = new System.Drawing.Point(0, 525);
            layoutControlValidate.Name = "layoutControlValidate";
            layoutControlValidate.Size = new System.Drawing.Size(146, 27);
            layoutControlValidate.TextSize = new System.Drawing.Size(0, 0);
            layoutControlValidate.TextVisible = false;
            // 
            // layoutControlSettingsFiles
            // 
            layoutControlSettingsFiles.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            layoutControlSettingsFiles.AppearanceItemCaption.Options.UseFont = true;
            layoutControlSettingsFiles.Control = gridSettingsFiles;
            layoutControlSettingsFiles.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlSettingsFiles.CustomizationFormText = "Selected document sets";
            layoutControlSettingsFiles.Location = new System.Drawing.Point(0, 84);
            layoutControlSettingsFiles.Name = "layoutControlSettingsFiles";
            layoutControlSettingsFiles.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 10, 2);
            layoutControlSettingsFiles.Size = new System.Drawing.Size(771, 159);
            layoutControlSettingsFiles.Text = "Settings files (Excel headers)";
            layoutControlSettingsFiles.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlSettingsFiles.TextSize = new System.Drawing.Size(167, 13);
            // 
            // lableMessage
            // 
            lableMessage.AllowHotTrack = false;
            lableMessage.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("lableMessage.ImageOptions.Image");
            lableMessage.Location = new System.Drawing.Point(146, 525);
            lableMessage.Name = "lableMessage";
            lableMessage.Size = new System.Drawing.Size(191, 27);
            lableMessage.Text = "Validerar filer och metadata...";
            lableMessage.TextSize = new System.Drawing.Size(167, 16);
            lableMessage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlSaveSettings
            // 
            layoutControlSaveSettings.Control = buttonSave;
            layoutControlSaveSettings.Enabled = false;
            layoutControlSaveSettings.Location = new System.Drawing.Point(377, 525);
            layoutControlSaveSettings.MaxSize = new System.Drawing.Size(119, 26);
            layoutControlSaveSettings.MinSize = new System.Drawing.Size(119, 26);
            layoutControlSaveSettings.Name = "layoutControlSaveSettings";
            layoutControlSaveSettings.Size = new System.Drawing.Size(119, 27);
            layoutControlSaveSettings.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlSaveSettings.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 10, 0, 0);
            layoutControlSaveSettings.TextSize = new System.Drawing.Size(0, 0);
            layoutControlSaveSettings.TextVisible = false;
            // 
            // ExportPackagesForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(791, 572);
            Controls.Add(layoutControl1);
            IconOptions.Image = (System.Drawing.Image)resources.GetObject("ExportPackagesForm.IconOptions.Image");
            Name = "ExportPackagesForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Export Packages";
            Load += ExportPackagesForm_Load;
            Shown += ExportPackagesForm_Shown;
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gridSelectedDocumentSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(viewSelectedDocumentSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(listSettingsHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkCreateZip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkCreateExcelFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textTargetDirZIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gridSettingsFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(viewSettingsFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repoComboSettingsFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlTargetDirZIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlCreateZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlSelectedDocumentSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlSettingsFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lableMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlSaveSettings)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlTargetDirZIP;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlCreateZip;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlHeaders;
        public DevExpress.XtraEditors.ButtonEdit textTargetDirZIP;
        public DevExpress.XtraEditors.CheckEdit checkCreateExcelFile;
        public DevExpress.XtraEditors.CheckEdit checkCreateZip;
        private DevExpress.XtraGrid.GridControl gridSelectedDocumentSets;
        private DevExpress.XtraGrid.Views.Grid.GridView viewSelectedDocumentSets;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlSelectedDocumentSets;
        private DevExpress.XtraLayout.SimpleLabelItem lableMessage;
        private DevExpress.XtraEditors.SimpleButton buttonValidate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlValidate;
        private DevExpress.XtraGrid.Views.Grid.GridView viewSettingsFiles;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlSettingsFiles;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repoComboSettingsFile;
        private DevExpress.XtraEditors.ListBoxControl listSettingsHeaders;
        public DevExpress.XtraGrid.GridControl gridSettingsFiles;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlSaveSettings;
    }
}
