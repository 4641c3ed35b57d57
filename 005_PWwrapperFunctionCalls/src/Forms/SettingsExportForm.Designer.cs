namespace PWwrapper.FunctionCalls.Forms
{
    partial class SettingsExportForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsExportForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions0 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.checkAutoLoadToClient = new DevExpress.XtraEditors.CheckEdit();
            this.buttonSaveToProjectWise = new DevExpress.XtraEditors.SimpleButton();
            this.buttonLoadFromProjectWise = new DevExpress.XtraEditors.SimpleButton();
            this.buttonImport = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPreview = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAutoMapping = new DevExpress.XtraEditors.SimpleButton();
            this.textInterfaceName = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonShowPWValueList = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonApply = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDeleteEnvironment = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDeleteFolder = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonFolders = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonUpdateAttributes = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpEditDatasource = new DevExpress.XtraEditors.LookUpEdit();
            this.buttonEditSettingsFile = new DevExpress.XtraEditors.ButtonEdit();
            this.simpleButtonAddEvironment = new DevExpress.XtraEditors.SimpleButton();
            this.gridProjectWiseSettingsXML = new DevExpress.XtraGrid.GridControl();
            this.viewProjectWiseSettingsXML = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemLookUpEditChaosMetadata = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditChaosDocType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemButtonEditFolderPath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repoSystemInfoDescription = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repoSystemInfoAuditTrail = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemComboBoxInputType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditRichProject = new DevExpress.XtraEditors.ButtonEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDatasourceInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDatasource = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupFolders = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemFolders = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDeleteFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupMappings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupAttributes = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemUpdateAttributes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAutoMapping = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupEnvironment = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDeleteEnvironment = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAddEvironment = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupTestMetdata = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTestMetadata = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemApply = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemClose = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupDocCodeMsg = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItemMsg = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItemMsgError = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlPrintPreview = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutGroupSettingsFile = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemSettingsFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupProjectWise = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlLoadFromProjectWise = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlSaveToProjectWise = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlAutoLoadToClient = new DevExpress.XtraLayout.LayoutControlItem();
            this.labelUpToDate = new DevExpress.XtraLayout.SimpleLabelItem();
            this.textDateLastSaved = new DevExpress.XtraLayout.SimpleLabelItem();
            this.textUserLastSaved = new DevExpress.XtraLayout.SimpleLabelItem();
            this.labelDateLastSaved = new DevExpress.XtraLayout.SimpleLabelItem();
            this.labelUserLastSaved = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItemRichProject = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutlGroupInterface = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutInterfaceName = new DevExpress.XtraLayout.LayoutControlItem();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkAutoLoadToClient.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textInterfaceName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDatasource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSettingsFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectWiseSettingsXML)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewProjectWiseSettingsXML)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditChaosMetadata)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditChaosDocType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFolderPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoSystemInfoDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoSystemInfoAuditTrail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxInputType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditRichProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDatasourceInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDatasource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUpdateAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAutoMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAddEvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTestMetdata)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTestMetadata)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDocCodeMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemMsgError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPrintPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupSettingsFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSettingsFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProjectWise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlLoadFromProjectWise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlSaveToProjectWise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlAutoLoadToClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUpToDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDateLastSaved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textUserLastSaved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDateLastSaved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUserLastSaved)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRichProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutlGroupInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInterfaceName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.checkAutoLoadToClient);
            this.layoutControl1.Controls.Add(this.buttonSaveToProjectWise);
            this.layoutControl1.Controls.Add(this.buttonLoadFromProjectWise);
            this.layoutControl1.Controls.Add(this.buttonImport);
            this.layoutControl1.Controls.Add(this.buttonPreview);
            this.layoutControl1.Controls.Add(this.simpleButtonAutoMapping);
            this.layoutControl1.Controls.Add(this.textInterfaceName);
            this.layoutControl1.Controls.Add(this.simpleButtonShowPWValueList);
            this.layoutControl1.Controls.Add(this.simpleButtonApply);
            this.layoutControl1.Controls.Add(this.simpleButtonDeleteEnvironment);
            this.layoutControl1.Controls.Add(this.simpleButtonDeleteFolder);
            this.layoutControl1.Controls.Add(this.simpleButtonFolders);
            this.layoutControl1.Controls.Add(this.simpleButtonUpdateAttributes);
            this.layoutControl1.Controls.Add(this.lookUpEditDatasource);
            this.layoutControl1.Controls.Add(this.buttonEditSettingsFile);
            this.layoutControl1.Controls.Add(this.simpleButtonAddEvironment);
            this.layoutControl1.Controls.Add(this.gridProjectWiseSettingsXML);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.buttonEditRichProject);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1027, 139, 794, 711);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1073, 698);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // checkAutoLoadToClient
            // 
            this.checkAutoLoadToClient.Location = new System.Drawing.Point(344, 528);
            this.checkAutoLoadToClient.Name = "checkAutoLoadToClient";
            this.checkAutoLoadToClient.Properties.Caption = "Auto update to client";
            this.checkAutoLoadToClient.Size = new System.Drawing.Size(518, 20);
            this.checkAutoLoadToClient.StyleController = this.layoutControl1;
            this.checkAutoLoadToClient.TabIndex = 23;
            this.checkAutoLoadToClient.CheckedChanged += new System.EventHandler(this.checkAutoLoadToClient_CheckedChanged);
            // 
            // buttonSaveToProjectWise
            // 
            this.buttonSaveToProjectWise.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonSaveToProjectWise.ImageOptions.Image")));
            this.buttonSaveToProjectWise.Location = new System.Drawing.Point(36, 554);
            this.buttonSaveToProjectWise.Name = "buttonSaveToProjectWise";
            this.buttonSaveToProjectWise.Size = new System.Drawing.Size(274, 22);
            this.buttonSaveToProjectWise.StyleController = this.layoutControl1;
            this.buttonSaveToProjectWise.TabIndex = 22;
            this.buttonSaveToProjectWise.Text = "Upload...";
            this.buttonSaveToProjectWise.Click += new System.EventHandler(this.buttonSaveToProjectWise_Click);
            // 
            // buttonLoadFromProjectWise
            // 
            this.buttonLoadFromProjectWise.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonLoadFromProjectWise.ImageOptions.Image")));
            this.buttonLoadFromProjectWise.Location = new System.Drawing.Point(36, 528);
            this.buttonLoadFromProjectWise.Name = "buttonLoadFromProjectWise";
            this.buttonLoadFromProjectWise.Size = new System.Drawing.Size(274, 22);
            this.buttonLoadFromProjectWise.StyleController = this.layoutControl1;
            this.buttonLoadFromProjectWise.TabIndex = 21;
            this.buttonLoadFromProjectWise.Text = "Load...";
            this.buttonLoadFromProjectWise.Click += new System.EventHandler(this.buttonLoadFromProjectWise_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonImport.ImageOptions.Image")));
            this.buttonImport.Location = new System.Drawing.Point(909, 214);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(133, 22);
            this.buttonImport.StyleController = this.layoutControl1;
            this.buttonImport.TabIndex = 20;
            this.buttonImport.Text = "Import...";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonPreview
            // 
            this.buttonPreview.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonPreview.ImageOptions.Image")));
            this.buttonPreview.Location = new System.Drawing.Point(12, 654);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(24, 22);
            this.buttonPreview.StyleController = this.layoutControl1;
            this.buttonPreview.TabIndex = 19;
            this.buttonPreview.ToolTip = "Preview";
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // simpleButtonAutoMapping
            // 
            this.simpleButtonAutoMapping.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAutoMapping.ImageOptions.Image")));
            this.simpleButtonAutoMapping.Location = new System.Drawing.Point(909, 240);
            this.simpleButtonAutoMapping.Name = "simpleButtonAutoMapping";
            this.simpleButtonAutoMapping.Size = new System.Drawing.Size(133, 22);
            this.simpleButtonAutoMapping.StyleController = this.layoutControl1;
            this.simpleButtonAutoMapping.TabIndex = 18;
            this.simpleButtonAutoMapping.Text = "Auto Mapp";
            this.simpleButtonAutoMapping.Click += new System.EventHandler(this.simpleButtonAutoMapping_Click);
            // 
            // textInterfaceName
            // 
            this.textInterfaceName.Location = new System.Drawing.Point(897, 400);
            this.textInterfaceName.Name = "textInterfaceName";
            this.textInterfaceName.Properties.ReadOnly = true;
            this.textInterfaceName.Size = new System.Drawing.Size(157, 20);
            this.textInterfaceName.StyleController = this.layoutControl1;
            this.textInterfaceName.TabIndex = 17;
            // 
            // simpleButtonShowPWValueList
            // 
            this.simpleButtonShowPWValueList.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonShowPWValueList.ImageOptions.Image")));
            this.simpleButtonShowPWValueList.Location = new System.Drawing.Point(897, 459);
            this.simpleButtonShowPWValueList.Name = "simpleButtonShowPWValueList";
            this.simpleButtonShowPWValueList.Size = new System.Drawing.Size(157, 22);
            this.simpleButtonShowPWValueList.StyleController = this.layoutControl1;
            this.simpleButtonShowPWValueList.TabIndex = 16;
            this.simpleButtonShowPWValueList.Text = "Show";
            this.simpleButtonShowPWValueList.ToolTip = "Test against datasource";
            this.simpleButtonShowPWValueList.Click += new System.EventHandler(this.simpleButtonShowPWValueList_Click);
            // 
            // simpleButtonApply
            // 
            this.simpleButtonApply.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.simpleButtonApply.Appearance.Options.UseFont = true;
            this.simpleButtonApply.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonApply.ImageOptions.Image")));
            this.simpleButtonApply.Location = new System.Drawing.Point(733, 654);
            this.simpleButtonApply.Name = "simpleButtonApply";
            this.simpleButtonApply.Size = new System.Drawing.Size(177, 22);
            this.simpleButtonApply.StyleController = this.layoutControl1;
            this.simpleButtonApply.TabIndex = 15;
            this.simpleButtonApply.Text = "Apply";
            this.simpleButtonApply.Click += new System.EventHandler(this.simpleButtonApply_Click);
            // 
            // simpleButtonDeleteEnvironment
            // 
            this.simpleButtonDeleteEnvironment.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonDeleteEnvironment.ImageOptions.Image")));
            this.simpleButtonDeleteEnvironment.Location = new System.Drawing.Point(909, 127);
            this.simpleButtonDeleteEnvironment.Name = "simpleButtonDeleteEnvironment";
            this.simpleButtonDeleteEnvironment.Size = new System.Drawing.Size(133, 22);
            this.simpleButtonDeleteEnvironment.StyleController = this.layoutControl1;
            this.simpleButtonDeleteEnvironment.TabIndex = 14;
            this.simpleButtonDeleteEnvironment.Text = "Delete";
            this.simpleButtonDeleteEnvironment.Click += new System.EventHandler(this.simpleButtonDeleteEnvironment_Click);
            // 
            // simpleButtonDeleteFolder
            // 
            this.simpleButtonDeleteFolder.ImageOptions.Image = global::PWwrapper.FunctionCalls.Properties.Resources.folder_delete;
            this.simpleButtonDeleteFolder.Location = new System.Drawing.Point(897, 339);
            this.simpleButtonDeleteFolder.Name = "simpleButtonDeleteFolder";
            this.simpleButtonDeleteFolder.Size = new System.Drawing.Size(157, 22);
            this.simpleButtonDeleteFolder.StyleController = this.layoutControl1;
            this.simpleButtonDeleteFolder.TabIndex = 13;
            this.simpleButtonDeleteFolder.Text = "Delete";
            this.simpleButtonDeleteFolder.Click += new System.EventHandler(this.simpleButtonDeleteFolder_Click);
            // 
            // simpleButtonFolders
            // 
            this.simpleButtonFolders.ImageOptions.Image = global::PWwrapper.FunctionCalls.Properties.Resources.folder_add;
            this.simpleButtonFolders.Location = new System.Drawing.Point(897, 313);
            this.simpleButtonFolders.Name = "simpleButtonFolders";
            this.simpleButtonFolders.Size = new System.Drawing.Size(157, 22);
            this.simpleButtonFolders.StyleController = this.layoutControl1;
            this.simpleButtonFolders.TabIndex = 12;
            this.simpleButtonFolders.Text = "Add...";
            this.simpleButtonFolders.Click += new System.EventHandler(this.simpleButtonFolders_Click);
            // 
            // simpleButtonUpdateAttributes
            // 
            this.simpleButtonUpdateAttributes.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonUpdateAttributes.ImageOptions.Image")));
            this.simpleButtonUpdateAttributes.Location = new System.Drawing.Point(909, 188);
            this.simpleButtonUpdateAttributes.Name = "simpleButtonUpdateAttributes";
            this.simpleButtonUpdateAttributes.Size = new System.Drawing.Size(133, 22);
            this.simpleButtonUpdateAttributes.StyleController = this.layoutControl1;
            this.simpleButtonUpdateAttributes.TabIndex = 11;
            this.simpleButtonUpdateAttributes.Text = "Update";
            this.simpleButtonUpdateAttributes.Click += new System.EventHandler(this.simpleButtonUpdateAttributes_Click);
            // 
            // lookUpEditDatasource
            // 
            this.lookUpEditDatasource.Location = new System.Drawing.Point(12, 43);
            this.lookUpEditDatasource.Name = "lookUpEditDatasource";
            this.lookUpEditDatasource.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lookUpEditDatasource.Properties.Appearance.Options.UseFont = true;
            this.lookUpEditDatasource.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lookUpEditDatasource.Properties.AppearanceDropDown.Options.UseFont = true;
            editorButtonImageOptions0.Image = global::PWwrapper.FunctionCalls.Properties.Resources.login_16;
            editorButtonImageOptions0.Location = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            serializableAppearanceObject5.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            serializableAppearanceObject5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            serializableAppearanceObject5.Options.UseBorderColor = true;
            serializableAppearanceObject5.Options.UseFont = true;
            serializableAppearanceObject5.Options.UseTextOptions = true;
            this.lookUpEditDatasource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Log In", -1, true, false, false, editorButtonImageOptions0, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, "Log In", "LOGIN", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.lookUpEditDatasource.Properties.NullText = "[Select datasource]";
            this.lookUpEditDatasource.Properties.ReadOnly = true;
            this.lookUpEditDatasource.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lookUpEditDatasource_Properties_ButtonClick);
            this.lookUpEditDatasource.Size = new System.Drawing.Size(441, 22);
            this.lookUpEditDatasource.StyleController = this.layoutControl1;
            this.lookUpEditDatasource.TabIndex = 9;
            this.lookUpEditDatasource.EditValueChanged += new System.EventHandler(this.lookUpEditDatasource_EditValueChanged);
            // 
            // buttonEditSettingsFile
            // 
            this.buttonEditSettingsFile.Location = new System.Drawing.Point(87, 467);
            this.buttonEditSettingsFile.Name = "buttonEditSettingsFile";
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            editorButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions3.Image")));
            this.buttonEditSettingsFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, serializableAppearanceObject9, "", "OPEN", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, serializableAppearanceObject13, "", "SAVE", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.buttonEditSettingsFile.Properties.ReadOnly = true;
            this.buttonEditSettingsFile.Size = new System.Drawing.Size(787, 24);
            this.buttonEditSettingsFile.StyleController = this.layoutControl1;
            this.buttonEditSettingsFile.TabIndex = 8;
            this.buttonEditSettingsFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditSettingsFile_ButtonClick);
            this.buttonEditSettingsFile.EditValueChanged += new System.EventHandler(this.buttonEditSettingsFile_EditValueChanged);
            // 
            // simpleButtonAddEvironment
            // 
            this.simpleButtonAddEvironment.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAddEvironment.ImageOptions.Image")));
            this.simpleButtonAddEvironment.Location = new System.Drawing.Point(909, 101);
            this.simpleButtonAddEvironment.Name = "simpleButtonAddEvironment";
            this.simpleButtonAddEvironment.Size = new System.Drawing.Size(133, 22);
            this.simpleButtonAddEvironment.StyleController = this.layoutControl1;
            this.simpleButtonAddEvironment.TabIndex = 0;
            this.simpleButtonAddEvironment.Text = "Add...";
            this.simpleButtonAddEvironment.Click += new System.EventHandler(this.simpleButtonAddEvironment_Click);
            // 
            // gridProjectWiseSettingsXML
            // 
            this.gridProjectWiseSettingsXML.Location = new System.Drawing.Point(12, 87);
            this.gridProjectWiseSettingsXML.MainView = this.viewProjectWiseSettingsXML;
            this.gridProjectWiseSettingsXML.Name = "gridProjectWiseSettingsXML";
            this.gridProjectWiseSettingsXML.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditChaosMetadata,
            this.repositoryItemLookUpEditChaosDocType,
            this.repositoryItemButtonEditFolderPath,
            this.repoSystemInfoDescription,
            this.repoSystemInfoAuditTrail,
            this.repositoryItemComboBoxInputType});
            this.gridProjectWiseSettingsXML.Size = new System.Drawing.Size(874, 260);
            this.gridProjectWiseSettingsXML.TabIndex = 4;
            this.gridProjectWiseSettingsXML.ToolTipController = this.toolTipController1;
            this.gridProjectWiseSettingsXML.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewProjectWiseSettingsXML});
            this.gridProjectWiseSettingsXML.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridProjectWiseSettingsXML_ViewRegistered);
            this.gridProjectWiseSettingsXML.ViewRemoved += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridProjectWiseSettingsXML_ViewRemoved);
            this.gridProjectWiseSettingsXML.DragOver += new System.Windows.Forms.DragEventHandler(this.gridProjectWiseSettingsXML_DragOver);
            // 
            // viewProjectWiseSettingsXML
            // 
            this.viewProjectWiseSettingsXML.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewProjectWiseSettingsXML.Appearance.Row.Options.UseFont = true;
            this.viewProjectWiseSettingsXML.GridControl = this.gridProjectWiseSettingsXML;
            this.viewProjectWiseSettingsXML.Name = "viewProjectWiseSettingsXML";
            this.viewProjectWiseSettingsXML.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.viewProjectWiseSettingsXML.OptionsDetail.SmartDetailHeight = true;
            this.viewProjectWiseSettingsXML.OptionsScrollAnnotations.ShowFocusedRow = DevExpress.Utils.DefaultBoolean.True;
            this.viewProjectWiseSettingsXML.OptionsSelection.MultiSelect = true;
            this.viewProjectWiseSettingsXML.OptionsView.ColumnAutoWidth = false;
            this.viewProjectWiseSettingsXML.OptionsView.ShowGroupPanel = false;
            this.viewProjectWiseSettingsXML.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.viewProjectWiseSettingsXML_RowClick);
            this.viewProjectWiseSettingsXML.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.viewProjectWiseSettingsXML_RowCellStyle);
            this.viewProjectWiseSettingsXML.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.viewProjectWiseSettingsXML_MasterRowExpanding);
            this.viewProjectWiseSettingsXML.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.viewProjectWiseSettingsXML_MasterRowExpanded);
            this.viewProjectWiseSettingsXML.MasterRowCollapsed += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.viewProjectWiseSettingsXML_MasterRowCollapsed);
            this.viewProjectWiseSettingsXML.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.viewProjectWiseSettingsXML_ShowingEditor);
            this.viewProjectWiseSettingsXML.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.viewProjectWiseSettingsXML_FocusedRowChanged);
            this.viewProjectWiseSettingsXML.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.viewProjectWiseSettingsXML_CellValueChanged);
            this.viewProjectWiseSettingsXML.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.viewProjectWiseSettingsXML_CustomColumnDisplayText);
            this.viewProjectWiseSettingsXML.MouseMove += new System.Windows.Forms.MouseEventHandler(this.viewProjectWiseSettingsXML_MouseMove);
            // 
            // repositoryItemLookUpEditChaosMetadata
            // 
            this.repositoryItemLookUpEditChaosMetadata.AutoHeight = false;
            this.repositoryItemLookUpEditChaosMetadata.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditChaosMetadata.Name = "repositoryItemLookUpEditChaosMetadata";
            this.repositoryItemLookUpEditChaosMetadata.NullText = "";
            this.repositoryItemLookUpEditChaosMetadata.Popup += new System.EventHandler(this.repositoryItemLookUpEditChaosMetadata_Popup);
            this.repositoryItemLookUpEditChaosMetadata.BeforePopup += new System.EventHandler(this.repositoryItemLookUpEditChaosMetadata_BeforePopup);
            this.repositoryItemLookUpEditChaosMetadata.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemLookUpEditChaosMetadata_ButtonClick);
            this.repositoryItemLookUpEditChaosMetadata.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEditChaosMetadata_EditValueChanged);
            // 
            // repositoryItemLookUpEditChaosDocType
            // 
            this.repositoryItemLookUpEditChaosDocType.AutoHeight = false;
            this.repositoryItemLookUpEditChaosDocType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repositoryItemLookUpEditChaosDocType.Name = "repositoryItemLookUpEditChaosDocType";
            this.repositoryItemLookUpEditChaosDocType.NullText = "";
            this.repositoryItemLookUpEditChaosDocType.Popup += new System.EventHandler(this.repositoryItemLookUpEditChaosDocType_Popup);
            this.repositoryItemLookUpEditChaosDocType.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEditChaosDocType_EditValueChanged);
            // 
            // repositoryItemButtonEditFolderPath
            // 
            this.repositoryItemButtonEditFolderPath.AutoHeight = false;
            this.repositoryItemButtonEditFolderPath.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditFolderPath.Name = "repositoryItemButtonEditFolderPath";
            this.repositoryItemButtonEditFolderPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditFolderPath_ButtonClick);
            // 
            // repoSystemInfoDescription
            // 
            this.repoSystemInfoDescription.AutoHeight = false;
            this.repoSystemInfoDescription.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repoSystemInfoDescription.Name = "repoSystemInfoDescription";
            this.repoSystemInfoDescription.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.ContentWidth;
            this.repoSystemInfoDescription.Popup += new System.EventHandler(this.repoSystemInfoDescription_Popup);
            // 
            // repoSystemInfoAuditTrail
            // 
            this.repoSystemInfoAuditTrail.AutoHeight = false;
            this.repoSystemInfoAuditTrail.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repoSystemInfoAuditTrail.Name = "repoSystemInfoAuditTrail";
            this.repoSystemInfoAuditTrail.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.ContentWidth;
            this.repoSystemInfoAuditTrail.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoSuggest;
            this.repoSystemInfoAuditTrail.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.repoSystemInfoAuditTrail.Popup += new System.EventHandler(this.repoSystemInfoAuditTrail_Popup);
            // 
            // repositoryItemComboBoxInputType
            // 
            this.repositoryItemComboBoxInputType.AutoHeight = false;
            this.repositoryItemComboBoxInputType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repositoryItemComboBoxInputType.Name = "repositoryItemComboBoxInputType";
            this.repositoryItemComboBoxInputType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemComboBoxInputType.EditValueChanged += new System.EventHandler(this.repositoryItemComboBoxInputType_EditValueChanged);
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonCancel.ImageOptions.Image")));
            this.simpleButtonCancel.Location = new System.Drawing.Point(927, 654);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(134, 22);
            this.simpleButtonCancel.StyleController = this.layoutControl1;
            this.simpleButtonCancel.TabIndex = 6;
            this.simpleButtonCancel.Text = "Close";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // buttonEditRichProject
            // 
            this.buttonEditRichProject.Location = new System.Drawing.Point(457, 43);
            this.buttonEditRichProject.Name = "buttonEditRichProject";
            editorButtonImageOptions4.Image = global::PWwrapper.FunctionCalls.Properties.Resources.projecttype_ProjectWise_16;
            toolTipItem1.Text = "Tooltip";
            superToolTip1.Items.Add(toolTipItem1);
            this.buttonEditRichProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, serializableAppearanceObject17, "", null, superToolTip1, DevExpress.Utils.ToolTipAnchor.Default)});
            this.buttonEditRichProject.Properties.ReadOnly = true;
            this.buttonEditRichProject.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditRichProject.Size = new System.Drawing.Size(429, 24);
            this.buttonEditRichProject.StyleController = this.layoutControl1;
            this.buttonEditRichProject.TabIndex = 24;
            this.buttonEditRichProject.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditRichProject_ButtonClick);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDatasourceInfo,
            this.layoutControlItemDatasource,
            this.layoutControlGroupFolders,
            this.layoutControlGroupMappings,
            this.layoutControlGroupTestMetdata,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItemApply,
            this.layoutControlItemClose,
            this.emptySpaceItem4,
            this.emptySpaceItem3,
            this.layoutControlGroupDocCodeMsg,
            this.layoutControlPrintPreview,
            this.emptySpaceItem5,
            this.layoutGroupSettingsFile,
            this.layoutControlItemRichProject,
            this.layoutlGroupInterface});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 20, 20);
            this.Root.Size = new System.Drawing.Size(1073, 698);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemDatasourceInfo
            // 
            this.layoutControlItemDatasourceInfo.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItemDatasourceInfo.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemDatasourceInfo.Control = this.gridProjectWiseSettingsXML;
            this.layoutControlItemDatasourceInfo.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItemDatasourceInfo.Name = "layoutControlItemDatasourceInfo";
            this.layoutControlItemDatasourceInfo.Size = new System.Drawing.Size(878, 280);
            this.layoutControlItemDatasourceInfo.Text = "Datasource info";
            this.layoutControlItemDatasourceInfo.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemDatasourceInfo.TextSize = new System.Drawing.Size(361, 13);
            // 
            // layoutControlItemDatasource
            // 
            this.layoutControlItemDatasource.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutControlItemDatasource.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemDatasource.Control = this.lookUpEditDatasource;
            this.layoutControlItemDatasource.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItemDatasource.ImageOptions.Image")));
            this.layoutControlItemDatasource.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDatasource.Name = "layoutControlItemDatasource";
            this.layoutControlItemDatasource.Size = new System.Drawing.Size(445, 49);
            this.layoutControlItemDatasource.Text = "Datasource";
            this.layoutControlItemDatasource.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemDatasource.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemDatasource.TextSize = new System.Drawing.Size(96, 16);
            this.layoutControlItemDatasource.TextToControlDistance = 5;
            // 
            // layoutControlGroupFolders
            // 
            this.layoutControlGroupFolders.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Horizontal;
            this.layoutControlGroupFolders.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemFolders,
            this.layoutControlItemDeleteFolder});
            this.layoutControlGroupFolders.Location = new System.Drawing.Point(878, 263);
            this.layoutControlGroupFolders.Name = "layoutControlGroupFolders";
            this.layoutControlGroupFolders.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupFolders.Size = new System.Drawing.Size(175, 87);
            this.layoutControlGroupFolders.Text = "Chaos Desktop Folders  ";
            // 
            // layoutControlItemFolders
            // 
            this.layoutControlItemFolders.Control = this.simpleButtonFolders;
            this.layoutControlItemFolders.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemFolders.Name = "layoutControlItemFolders";
            this.layoutControlItemFolders.Size = new System.Drawing.Size(161, 26);
            this.layoutControlItemFolders.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemFolders.TextVisible = false;
            // 
            // layoutControlItemDeleteFolder
            // 
            this.layoutControlItemDeleteFolder.Control = this.simpleButtonDeleteFolder;
            this.layoutControlItemDeleteFolder.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItemDeleteFolder.Name = "layoutControlItemDeleteFolder";
            this.layoutControlItemDeleteFolder.Size = new System.Drawing.Size(161, 26);
            this.layoutControlItemDeleteFolder.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDeleteFolder.TextVisible = false;
            // 
            // layoutControlGroupMappings
            // 
            this.layoutControlGroupMappings.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlGroupMappings.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupMappings.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutControlGroupMappings.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlGroupMappings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupAttributes,
            this.layoutControlGroupEnvironment});
            this.layoutControlGroupMappings.Location = new System.Drawing.Point(878, 18);
            this.layoutControlGroupMappings.Name = "layoutControlGroupMappings";
            this.layoutControlGroupMappings.Size = new System.Drawing.Size(175, 245);
            this.layoutControlGroupMappings.Text = "ProjectWise";
            // 
            // layoutControlGroupAttributes
            // 
            this.layoutControlGroupAttributes.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemUpdateAttributes,
            this.layoutControlItemAutoMapping,
            this.layoutControlItem1});
            this.layoutControlGroupAttributes.Location = new System.Drawing.Point(0, 87);
            this.layoutControlGroupAttributes.Name = "layoutControlGroupAttributes";
            this.layoutControlGroupAttributes.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupAttributes.Size = new System.Drawing.Size(151, 113);
            this.layoutControlGroupAttributes.Text = "Attributes";
            // 
            // layoutControlItemUpdateAttributes
            // 
            this.layoutControlItemUpdateAttributes.Control = this.simpleButtonUpdateAttributes;
            this.layoutControlItemUpdateAttributes.Enabled = false;
            this.layoutControlItemUpdateAttributes.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemUpdateAttributes.Name = "layoutControlItemUpdateAttributes";
            this.layoutControlItemUpdateAttributes.Size = new System.Drawing.Size(137, 26);
            this.layoutControlItemUpdateAttributes.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemUpdateAttributes.TextVisible = false;
            // 
            // layoutControlItemAutoMapping
            // 
            this.layoutControlItemAutoMapping.Control = this.simpleButtonAutoMapping;
            this.layoutControlItemAutoMapping.Location = new System.Drawing.Point(0, 52);
            this.layoutControlItemAutoMapping.Name = "layoutControlItemAutoMapping";
            this.layoutControlItemAutoMapping.Size = new System.Drawing.Size(137, 26);
            this.layoutControlItemAutoMapping.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAutoMapping.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.buttonImport;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(137, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroupEnvironment
            // 
            this.layoutControlGroupEnvironment.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDeleteEnvironment,
            this.layoutControlItemAddEvironment});
            this.layoutControlGroupEnvironment.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupEnvironment.Name = "layoutControlGroupEnvironment";
            this.layoutControlGroupEnvironment.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupEnvironment.Size = new System.Drawing.Size(151, 87);
            this.layoutControlGroupEnvironment.Text = "Environment";
            // 
            // layoutControlItemDeleteEnvironment
            // 
            this.layoutControlItemDeleteEnvironment.Control = this.simpleButtonDeleteEnvironment;
            this.layoutControlItemDeleteEnvironment.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItemDeleteEnvironment.Name = "layoutControlItemDeleteEnvironment";
            this.layoutControlItemDeleteEnvironment.Size = new System.Drawing.Size(137, 26);
            this.layoutControlItemDeleteEnvironment.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDeleteEnvironment.TextVisible = false;
            // 
            // layoutControlItemAddEvironment
            // 
            this.layoutControlItemAddEvironment.Control = this.simpleButtonAddEvironment;
            this.layoutControlItemAddEvironment.Enabled = false;
            this.layoutControlItemAddEvironment.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAddEvironment.Name = "layoutControlItemAddEvironment";
            this.layoutControlItemAddEvironment.Size = new System.Drawing.Size(137, 26);
            this.layoutControlItemAddEvironment.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAddEvironment.TextVisible = false;
            // 
            // layoutControlGroupTestMetdata
            // 
            this.layoutControlGroupTestMetdata.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTestMetadata});
            this.layoutControlGroupTestMetdata.Location = new System.Drawing.Point(878, 409);
            this.layoutControlGroupTestMetdata.Name = "layoutControlGroupTestMetdata";
            this.layoutControlGroupTestMetdata.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupTestMetdata.Size = new System.Drawing.Size(175, 61);
            this.layoutControlGroupTestMetdata.Text = "ProjectWise Value List";
            // 
            // layoutControlItemTestMetadata
            // 
            this.layoutControlItemTestMetadata.Control = this.simpleButtonShowPWValueList;
            this.layoutControlItemTestMetadata.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTestMetadata.Name = "layoutControlItemTestMetadata";
            this.layoutControlItemTestMetadata.Size = new System.Drawing.Size(161, 26);
            this.layoutControlItemTestMetadata.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTestMetadata.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(878, 470);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(175, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(175, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(175, 138);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(28, 632);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(693, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemApply
            // 
            this.layoutControlItemApply.Control = this.simpleButtonApply;
            this.layoutControlItemApply.Enabled = false;
            this.layoutControlItemApply.Location = new System.Drawing.Point(721, 632);
            this.layoutControlItemApply.MaxSize = new System.Drawing.Size(181, 26);
            this.layoutControlItemApply.MinSize = new System.Drawing.Size(181, 26);
            this.layoutControlItemApply.Name = "layoutControlItemApply";
            this.layoutControlItemApply.Size = new System.Drawing.Size(181, 26);
            this.layoutControlItemApply.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemApply.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemApply.TextVisible = false;
            // 
            // layoutControlItemClose
            // 
            this.layoutControlItemClose.Control = this.simpleButtonCancel;
            this.layoutControlItemClose.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemClose.CustomizationFormText = "layoutControlItemClose";
            this.layoutControlItemClose.Location = new System.Drawing.Point(915, 632);
            this.layoutControlItemClose.MaxSize = new System.Drawing.Size(138, 26);
            this.layoutControlItemClose.MinSize = new System.Drawing.Size(138, 26);
            this.layoutControlItemClose.Name = "layoutControlItemClose";
            this.layoutControlItemClose.Size = new System.Drawing.Size(138, 26);
            this.layoutControlItemClose.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemClose.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemClose.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemClose.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(902, 632);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(13, 0);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(13, 10);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(13, 26);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 608);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 24);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(1053, 24);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupDocCodeMsg
            // 
            this.layoutControlGroupDocCodeMsg.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.simpleLabelItemMsg,
            this.simpleLabelItemMsgError});
            this.layoutControlGroupDocCodeMsg.Location = new System.Drawing.Point(0, 329);
            this.layoutControlGroupDocCodeMsg.Name = "layoutControlGroupDocCodeMsg";
            this.layoutControlGroupDocCodeMsg.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupDocCodeMsg.Size = new System.Drawing.Size(878, 83);
            this.layoutControlGroupDocCodeMsg.Text = "Info";
            this.layoutControlGroupDocCodeMsg.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // simpleLabelItemMsg
            // 
            this.simpleLabelItemMsg.AllowHotTrack = false;
            this.simpleLabelItemMsg.ImageOptions.Image = global::PWwrapper.FunctionCalls.Properties.Resources.doccode;
            this.simpleLabelItemMsg.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItemMsg.Name = "simpleLabelItemMsg";
            this.simpleLabelItemMsg.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.simpleLabelItemMsg.Size = new System.Drawing.Size(872, 32);
            this.simpleLabelItemMsg.Text = "Attributes are a Document Code and will be mapped to a Name Part";
            this.simpleLabelItemMsg.TextSize = new System.Drawing.Size(361, 32);
            // 
            // simpleLabelItemMsgError
            // 
            this.simpleLabelItemMsgError.AllowHotTrack = false;
            this.simpleLabelItemMsgError.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleLabelItemMsgError.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
            this.simpleLabelItemMsgError.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItemMsgError.AppearanceItemCaption.Options.UseForeColor = true;
            this.simpleLabelItemMsgError.Location = new System.Drawing.Point(0, 32);
            this.simpleLabelItemMsgError.Name = "simpleLabelItemMsgError";
            this.simpleLabelItemMsgError.Padding = new DevExpress.XtraLayout.Utils.Padding(35, 2, 2, 6);
            this.simpleLabelItemMsgError.Size = new System.Drawing.Size(872, 24);
            this.simpleLabelItemMsgError.TextSize = new System.Drawing.Size(361, 16);
            this.simpleLabelItemMsgError.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlPrintPreview
            // 
            this.layoutControlPrintPreview.Control = this.buttonPreview;
            this.layoutControlPrintPreview.Location = new System.Drawing.Point(0, 632);
            this.layoutControlPrintPreview.MaxSize = new System.Drawing.Size(28, 26);
            this.layoutControlPrintPreview.MinSize = new System.Drawing.Size(28, 26);
            this.layoutControlPrintPreview.Name = "layoutControlPrintPreview";
            this.layoutControlPrintPreview.Size = new System.Drawing.Size(28, 26);
            this.layoutControlPrintPreview.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlPrintPreview.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlPrintPreview.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(878, 0);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 18);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 18);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(175, 18);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutGroupSettingsFile
            // 
            this.layoutGroupSettingsFile.ExpandButtonVisible = true;
            this.layoutGroupSettingsFile.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemSettingsFile,
            this.layoutGroupProjectWise});
            this.layoutGroupSettingsFile.Location = new System.Drawing.Point(0, 412);
            this.layoutGroupSettingsFile.Name = "layoutGroupSettingsFile";
            this.layoutGroupSettingsFile.Size = new System.Drawing.Size(878, 196);
            this.layoutGroupSettingsFile.Text = "Storage Settings";
            // 
            // layoutControlItemSettingsFile
            // 
            this.layoutControlItemSettingsFile.Control = this.buttonEditSettingsFile;
            this.layoutControlItemSettingsFile.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemSettingsFile.Name = "layoutControlItemSettingsFile";
            this.layoutControlItemSettingsFile.Size = new System.Drawing.Size(854, 28);
            this.layoutControlItemSettingsFile.Text = "Settings File";
            this.layoutControlItemSettingsFile.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemSettingsFile.TextSize = new System.Drawing.Size(58, 13);
            this.layoutControlItemSettingsFile.TextToControlDistance = 5;
            // 
            // layoutGroupProjectWise
            // 
            this.layoutGroupProjectWise.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlLoadFromProjectWise,
            this.layoutControlSaveToProjectWise,
            this.emptySpaceItem6,
            this.layoutControlAutoLoadToClient,
            this.labelUpToDate,
            this.textDateLastSaved,
            this.textUserLastSaved,
            this.labelDateLastSaved,
            this.labelUserLastSaved});
            this.layoutGroupProjectWise.Location = new System.Drawing.Point(0, 28);
            this.layoutGroupProjectWise.Name = "layoutGroupProjectWise";
            this.layoutGroupProjectWise.Size = new System.Drawing.Size(854, 123);
            this.layoutGroupProjectWise.Text = "ProjectWise";
            // 
            // layoutControlLoadFromProjectWise
            // 
            this.layoutControlLoadFromProjectWise.Control = this.buttonLoadFromProjectWise;
            this.layoutControlLoadFromProjectWise.Location = new System.Drawing.Point(0, 0);
            this.layoutControlLoadFromProjectWise.Name = "layoutControlLoadFromProjectWise";
            this.layoutControlLoadFromProjectWise.Size = new System.Drawing.Size(278, 26);
            this.layoutControlLoadFromProjectWise.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlLoadFromProjectWise.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlLoadFromProjectWise.TextToControlDistance = 0;
            this.layoutControlLoadFromProjectWise.TextVisible = false;
            // 
            // layoutControlSaveToProjectWise
            // 
            this.layoutControlSaveToProjectWise.Control = this.buttonSaveToProjectWise;
            this.layoutControlSaveToProjectWise.Location = new System.Drawing.Point(0, 26);
            this.layoutControlSaveToProjectWise.Name = "layoutControlSaveToProjectWise";
            this.layoutControlSaveToProjectWise.Size = new System.Drawing.Size(278, 32);
            this.layoutControlSaveToProjectWise.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlSaveToProjectWise.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlSaveToProjectWise.TextToControlDistance = 0;
            this.layoutControlSaveToProjectWise.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(278, 0);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(30, 0);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(30, 10);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(30, 58);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlAutoLoadToClient
            // 
            this.layoutControlAutoLoadToClient.Control = this.checkAutoLoadToClient;
            this.layoutControlAutoLoadToClient.Location = new System.Drawing.Point(308, 0);
            this.layoutControlAutoLoadToClient.Name = "layoutControlAutoLoadToClient";
            this.layoutControlAutoLoadToClient.Size = new System.Drawing.Size(522, 24);
            this.layoutControlAutoLoadToClient.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlAutoLoadToClient.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlAutoLoadToClient.TextToControlDistance = 0;
            this.layoutControlAutoLoadToClient.TextVisible = false;
            // 
            // labelUpToDate
            // 
            this.labelUpToDate.AllowHotTrack = false;
            this.labelUpToDate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("labelUpToDate.ImageOptions.Image")));
            this.labelUpToDate.Location = new System.Drawing.Point(0, 58);
            this.labelUpToDate.Name = "labelUpToDate";
            this.labelUpToDate.Size = new System.Drawing.Size(830, 20);
            this.labelUpToDate.Text = "Local settings file are up to date";
            this.labelUpToDate.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.labelUpToDate.TextSize = new System.Drawing.Size(175, 16);
            // 
            // textDateLastSaved
            // 
            this.textDateLastSaved.AllowHotTrack = false;
            this.textDateLastSaved.Location = new System.Drawing.Point(546, 24);
            this.textDateLastSaved.Name = "textDateLastSaved";
            this.textDateLastSaved.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 2, 2, 2);
            this.textDateLastSaved.Size = new System.Drawing.Size(284, 17);
            this.textDateLastSaved.Text = "textDateLastSaved";
            this.textDateLastSaved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.textDateLastSaved.TextSize = new System.Drawing.Size(93, 13);
            // 
            // textUserLastSaved
            // 
            this.textUserLastSaved.AllowHotTrack = false;
            this.textUserLastSaved.Location = new System.Drawing.Point(546, 41);
            this.textUserLastSaved.Name = "textUserLastSaved";
            this.textUserLastSaved.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 2, 2, 2);
            this.textUserLastSaved.Size = new System.Drawing.Size(284, 17);
            this.textUserLastSaved.Text = "textUserLastSaved";
            this.textUserLastSaved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.textUserLastSaved.TextSize = new System.Drawing.Size(92, 13);
            // 
            // labelDateLastSaved
            // 
            this.labelDateLastSaved.AllowHotTrack = false;
            this.labelDateLastSaved.Location = new System.Drawing.Point(308, 24);
            this.labelDateLastSaved.Name = "labelDateLastSaved";
            this.labelDateLastSaved.Size = new System.Drawing.Size(238, 17);
            this.labelDateLastSaved.Text = "Date last saved:";
            this.labelDateLastSaved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.labelDateLastSaved.TextSize = new System.Drawing.Size(79, 13);
            // 
            // labelUserLastSaved
            // 
            this.labelUserLastSaved.AllowHotTrack = false;
            this.labelUserLastSaved.Location = new System.Drawing.Point(308, 41);
            this.labelUserLastSaved.Name = "labelUserLastSaved";
            this.labelUserLastSaved.Size = new System.Drawing.Size(238, 17);
            this.labelUserLastSaved.Text = "Saved by User:";
            this.labelUserLastSaved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.labelUserLastSaved.TextSize = new System.Drawing.Size(74, 13);
            // 
            // layoutControlItemRichProject
            // 
            this.layoutControlItemRichProject.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutControlItemRichProject.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemRichProject.Control = this.buttonEditRichProject;
            this.layoutControlItemRichProject.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemRichProject.CustomizationFormText = "Work Area";
            this.layoutControlItemRichProject.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItemRichProject.ImageOptions.Image")));
            this.layoutControlItemRichProject.Location = new System.Drawing.Point(445, 0);
            this.layoutControlItemRichProject.Name = "layoutControlItemRichProject";
            this.layoutControlItemRichProject.Size = new System.Drawing.Size(433, 49);
            this.layoutControlItemRichProject.Text = "Work Area";
            this.layoutControlItemRichProject.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemRichProject.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemRichProject.TextSize = new System.Drawing.Size(91, 16);
            this.layoutControlItemRichProject.TextToControlDistance = 5;
            // 
            // layoutlGroupInterface
            // 
            this.layoutlGroupInterface.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutInterfaceName});
            this.layoutlGroupInterface.Location = new System.Drawing.Point(878, 350);
            this.layoutlGroupInterface.Name = "layoutlGroupInterface";
            this.layoutlGroupInterface.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutlGroupInterface.Size = new System.Drawing.Size(175, 59);
            this.layoutlGroupInterface.Text = "Active Interface";
            // 
            // layoutInterfaceName
            // 
            this.layoutInterfaceName.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutInterfaceName.AppearanceItemCaption.Options.UseFont = true;
            this.layoutInterfaceName.Control = this.textInterfaceName;
            this.layoutInterfaceName.Location = new System.Drawing.Point(0, 0);
            this.layoutInterfaceName.Name = "layoutInterfaceName";
            this.layoutInterfaceName.Size = new System.Drawing.Size(161, 24);
            this.layoutInterfaceName.Text = "Active Interface";
            this.layoutInterfaceName.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutInterfaceName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutInterfaceName.TextSize = new System.Drawing.Size(0, 0);
            this.layoutInterfaceName.TextToControlDistance = 0;
            this.layoutInterfaceName.TextVisible = false;
            // 
            // SettingsExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1073, 698);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("SettingsExportForm.IconOptions.Image")));
            this.Name = "SettingsExportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsExportForm_Load);
            this.Shown += new System.EventHandler(this.SettingsExportForm_Shown);
            this.ResizeEnd += new System.EventHandler(this.ProjectWiseSettingsForm_ResizeEnd);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkAutoLoadToClient.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textInterfaceName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDatasource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSettingsFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectWiseSettingsXML)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewProjectWiseSettingsXML)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditChaosMetadata)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditChaosDocType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFolderPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoSystemInfoDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoSystemInfoAuditTrail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxInputType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditRichProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDatasourceInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDatasource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUpdateAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAutoMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAddEvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupTestMetdata)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTestMetadata)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupDocCodeMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItemMsgError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlPrintPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupSettingsFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSettingsFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProjectWise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlLoadFromProjectWise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlSaveToProjectWise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlAutoLoadToClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUpToDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textDateLastSaved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textUserLastSaved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDateLastSaved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUserLastSaved)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRichProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutlGroupInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutInterfaceName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
