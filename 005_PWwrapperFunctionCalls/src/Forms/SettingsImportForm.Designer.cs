namespace PWwrapper.FunctionCalls.Forms
{
    partial class SettingsImportForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsImportForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.buttonEditRichProject = new DevExpress.XtraEditors.ButtonEdit();
            this.checkEditLoadLatestPath = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonLookups = new DevExpress.XtraEditors.SimpleButton();
            this.buttonPreview = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonImport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonApply = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDeleteDocumentType = new DevExpress.XtraEditors.SimpleButton();
            this.lookUpEditDatasource = new DevExpress.XtraEditors.LookUpEdit();
            this.buttonEditSettingsFile = new DevExpress.XtraEditors.ButtonEdit();
            this.simpleButtonAddDocumentType = new DevExpress.XtraEditors.SimpleButton();
            this.gridProjectWiseSettingsXML = new DevExpress.XtraGrid.GridControl();
            this.viewProjectWiseSettingsXML = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemLookUpEditPWAttributeData = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEditPWEnvironment = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonUpdateMetaTypes = new DevExpress.XtraEditors.SimpleButton();
            this.buttonLoadFromProjectWise = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSaveToProjectWise = new DevExpress.XtraEditors.SimpleButton();
            this.checkAutoLoadToClient = new DevExpress.XtraEditors.CheckEdit();
            this.textInterfaceName = new DevExpress.XtraEditors.TextEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemCDInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDatasource = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupMappings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupEnvironment = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDeleteDocumentType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAddDocumentType = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemApply = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemClose = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupMetaTyps = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemUpdateMetaTypes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemImport = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupLookups = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemLookups = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupLoadLatestPath = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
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
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditRichProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLoadLatestPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDatasource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSettingsFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectWiseSettingsXML)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewProjectWiseSettingsXML)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditPWAttributeData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditPWEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAutoLoadToClient.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textInterfaceName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCDInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDatasource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteDocumentType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAddDocumentType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemApply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMetaTyps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUpdateMetaTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLookups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLookups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLoadLatestPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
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
            this.layoutControl1.Controls.Add(this.buttonEditRichProject);
            this.layoutControl1.Controls.Add(this.checkEditLoadLatestPath);
            this.layoutControl1.Controls.Add(this.simpleButtonLookups);
            this.layoutControl1.Controls.Add(this.buttonPreview);
            this.layoutControl1.Controls.Add(this.simpleButtonImport);
            this.layoutControl1.Controls.Add(this.simpleButtonApply);
            this.layoutControl1.Controls.Add(this.simpleButtonDeleteDocumentType);
            this.layoutControl1.Controls.Add(this.lookUpEditDatasource);
            this.layoutControl1.Controls.Add(this.buttonEditSettingsFile);
            this.layoutControl1.Controls.Add(this.simpleButtonAddDocumentType);
            this.layoutControl1.Controls.Add(this.gridProjectWiseSettingsXML);
            this.layoutControl1.Controls.Add(this.simpleButtonCancel);
            this.layoutControl1.Controls.Add(this.simpleButtonUpdateMetaTypes);
            this.layoutControl1.Controls.Add(this.buttonLoadFromProjectWise);
            this.layoutControl1.Controls.Add(this.buttonSaveToProjectWise);
            this.layoutControl1.Controls.Add(this.checkAutoLoadToClient);
            this.layoutControl1.Controls.Add(this.textInterfaceName);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1152, 129, 710, 734);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(925, 592);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // buttonEditRichProject
            // 
            this.buttonEditRichProject.Location = new System.Drawing.Point(412, 43);
            this.buttonEditRichProject.Name = "buttonEditRichProject";
            editorButtonImageOptions1.Image = global::PWwrapper.FunctionCalls.Properties.Resources.projecttype_ProjectWise_16;
            toolTipItem1.Text = "Tooltip";
            superToolTip1.Items.Add(toolTipItem1);
            this.buttonEditRichProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, superToolTip1, DevExpress.Utils.ToolTipAnchor.Default)});
            this.buttonEditRichProject.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditRichProject.Size = new System.Drawing.Size(326, 24);
            this.buttonEditRichProject.StyleController = this.layoutControl1;
            this.buttonEditRichProject.TabIndex = 24;
            this.buttonEditRichProject.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditRichProject_ButtonClick);
            // 
            // checkEditLoadLatestPath
            // 
            this.checkEditLoadLatestPath.Location = new System.Drawing.Point(749, 346);
            this.checkEditLoadLatestPath.Name = "checkEditLoadLatestPath";
            this.checkEditLoadLatestPath.Properties.Caption = "Load latest path";
            this.checkEditLoadLatestPath.Size = new System.Drawing.Size(157, 20);
            this.checkEditLoadLatestPath.StyleController = this.layoutControl1;
            this.checkEditLoadLatestPath.TabIndex = 19;
            this.checkEditLoadLatestPath.CheckedChanged += new System.EventHandler(this.checkEditLoadLatestPath_CheckedChanged);
            // 
            // simpleButtonLookups
            // 
            this.simpleButtonLookups.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonLookups.ImageOptions.Image")));
            this.simpleButtonLookups.Location = new System.Drawing.Point(749, 285);
            this.simpleButtonLookups.Name = "simpleButtonLookups";
            this.simpleButtonLookups.Size = new System.Drawing.Size(157, 22);
            this.simpleButtonLookups.StyleController = this.layoutControl1;
            this.simpleButtonLookups.TabIndex = 18;
            this.simpleButtonLookups.Text = "Text replacement";
            this.simpleButtonLookups.Click += new System.EventHandler(this.simpleButtonLookups_Click);
            // 
            // buttonPreview
            // 
            this.buttonPreview.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonPreview.ImageOptions.Image")));
            this.buttonPreview.Location = new System.Drawing.Point(12, 548);
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.Size = new System.Drawing.Size(22, 22);
            this.buttonPreview.StyleController = this.layoutControl1;
            toolTipItem2.Text = "Print";
            superToolTip2.Items.Add(toolTipItem2);
            this.buttonPreview.SuperTip = superToolTip2;
            this.buttonPreview.TabIndex = 17;
            this.buttonPreview.Click += new System.EventHandler(this.simpleButtonPrint_Click);
            // 
            // simpleButtonImport
            // 
            this.simpleButtonImport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonImport.ImageOptions.Image")));
            this.simpleButtonImport.Location = new System.Drawing.Point(749, 224);
            this.simpleButtonImport.Name = "simpleButtonImport";
            this.simpleButtonImport.Size = new System.Drawing.Size(157, 22);
            this.simpleButtonImport.StyleController = this.layoutControl1;
            this.simpleButtonImport.TabIndex = 16;
            this.simpleButtonImport.Text = "Import...";
            this.simpleButtonImport.Click += new System.EventHandler(this.simpleButtonImport_Click);
            // 
            // simpleButtonApply
            // 
            this.simpleButtonApply.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.simpleButtonApply.Appearance.Options.UseFont = true;
            this.simpleButtonApply.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonApply.ImageOptions.Image")));
            this.simpleButtonApply.Location = new System.Drawing.Point(585, 548);
            this.simpleButtonApply.Name = "simpleButtonApply";
            this.simpleButtonApply.Size = new System.Drawing.Size(177, 22);
            this.simpleButtonApply.StyleController = this.layoutControl1;
            this.simpleButtonApply.TabIndex = 15;
            this.simpleButtonApply.Text = "Apply";
            this.simpleButtonApply.Click += new System.EventHandler(this.simpleButtonApply_Click);
            // 
            // simpleButtonDeleteDocumentType
            // 
            this.simpleButtonDeleteDocumentType.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonDeleteDocumentType.ImageOptions.Image")));
            this.simpleButtonDeleteDocumentType.Location = new System.Drawing.Point(760, 127);
            this.simpleButtonDeleteDocumentType.Name = "simpleButtonDeleteDocumentType";
            this.simpleButtonDeleteDocumentType.Size = new System.Drawing.Size(135, 22);
            this.simpleButtonDeleteDocumentType.StyleController = this.layoutControl1;
            this.simpleButtonDeleteDocumentType.TabIndex = 14;
            this.simpleButtonDeleteDocumentType.Text = "Delete";
            this.simpleButtonDeleteDocumentType.Click += new System.EventHandler(this.simpleButtonDeleteDocumentType_Click);
            // 
            // lookUpEditDatasource
            // 
            this.lookUpEditDatasource.Location = new System.Drawing.Point(12, 43);
            this.lookUpEditDatasource.Name = "lookUpEditDatasource";
            this.lookUpEditDatasource.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lookUpEditDatasource.Properties.Appearance.Options.UseFont = true;
            this.lookUpEditDatasource.Properties.AppearanceDropDown.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lookUpEditDatasource.Properties.AppearanceDropDown.Options.UseFont = true;
            editorButtonImageOptions2.Image = global::PWwrapper.FunctionCalls.Properties.Resources.login_16;
            editorButtonImageOptions2.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            serializableAppearanceObject5.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            serializableAppearanceObject5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            serializableAppearanceObject5.Options.UseBorderColor = true;
            serializableAppearanceObject5.Options.UseFont = true;
            serializableAppearanceObject5.Options.UseTextOptions = true;
            this.lookUpEditDatasource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Log In", -1, true, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Log In", "LOGIN", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.lookUpEditDatasource.Properties.NullText = "[Select datasource]";
            this.lookUpEditDatasource.Properties.ReadOnly = true;
            this.lookUpEditDatasource.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.lookUpEditDatasource_Properties_ButtonClick);
            this.lookUpEditDatasource.Size = new System.Drawing.Size(396, 22);
            this.lookUpEditDatasource.StyleController = this.layoutControl1;
            this.lookUpEditDatasource.TabIndex = 9;
            this.lookUpEditDatasource.EditValueChanged += new System.EventHandler(this.lookUpEditDatasource_EditValueChanged);
            // 
            // buttonEditSettingsFile
            // 
            this.buttonEditSettingsFile.Location = new System.Drawing.Point(86, 367);
            this.buttonEditSettingsFile.Name = "buttonEditSettingsFile";
            editorButtonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            editorButtonImageOptions4.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions6.Image")));
            this.buttonEditSettingsFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", "OPEN", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", "SAVE", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.buttonEditSettingsFile.Properties.ReadOnly = true;
            this.buttonEditSettingsFile.Size = new System.Drawing.Size(641, 24);
            this.buttonEditSettingsFile.StyleController = this.layoutControl1;
            this.buttonEditSettingsFile.TabIndex = 8;
            this.buttonEditSettingsFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditSettingsFile_ButtonClick);
            this.buttonEditSettingsFile.EditValueChanged += new System.EventHandler(this.buttonEditSettingsFile_EditValueChanged);
            // 
            // simpleButtonAddDocumentType
            // 
            this.simpleButtonAddDocumentType.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAddDocumentType.ImageOptions.Image")));
            this.simpleButtonAddDocumentType.Location = new System.Drawing.Point(760, 101);
            this.simpleButtonAddDocumentType.Name = "simpleButtonAddDocumentType";
            this.simpleButtonAddDocumentType.Size = new System.Drawing.Size(135, 22);
            this.simpleButtonAddDocumentType.StyleController = this.layoutControl1;
            this.simpleButtonAddDocumentType.TabIndex = 0;
            this.simpleButtonAddDocumentType.Text = "Add...";
            this.simpleButtonAddDocumentType.Click += new System.EventHandler(this.simpleButtonAddDocumentType_Click);
            // 
            // gridProjectWiseSettingsXML
            // 
            this.gridProjectWiseSettingsXML.Location = new System.Drawing.Point(12, 87);
            this.gridProjectWiseSettingsXML.MainView = this.viewProjectWiseSettingsXML;
            this.gridProjectWiseSettingsXML.Name = "gridProjectWiseSettingsXML";
            this.gridProjectWiseSettingsXML.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditPWAttributeData,
            this.repositoryItemLookUpEditPWEnvironment});
            this.gridProjectWiseSettingsXML.Size = new System.Drawing.Size(726, 245);
            this.gridProjectWiseSettingsXML.TabIndex = 4;
            this.gridProjectWiseSettingsXML.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewProjectWiseSettingsXML});
            this.gridProjectWiseSettingsXML.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridProjectWiseSettingsXML_ViewRegistered);
            this.gridProjectWiseSettingsXML.ViewRemoved += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridProjectWiseSettingsXML_ViewRemoved);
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
            this.viewProjectWiseSettingsXML.OptionsView.ColumnAutoWidth = false;
            this.viewProjectWiseSettingsXML.OptionsView.ShowGroupPanel = false;
            this.viewProjectWiseSettingsXML.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.viewProjectWiseSettingsXML_RowClick);
            this.viewProjectWiseSettingsXML.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.viewProjectWiseSettingsXML_RowCellStyle);
            this.viewProjectWiseSettingsXML.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.viewProjectWiseSettingsXML_MasterRowExpanding);
            this.viewProjectWiseSettingsXML.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.viewProjectWiseSettingsXML_MasterRowExpanded);
            this.viewProjectWiseSettingsXML.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.viewProjectWiseSettingsXML_ShowingEditor);
            this.viewProjectWiseSettingsXML.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.viewProjectWiseSettingsXML_FocusedRowChanged);
            this.viewProjectWiseSettingsXML.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.viewProjectWiseSettingsXML_CellValueChanged);
            this.viewProjectWiseSettingsXML.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.viewProjectWiseSettingsXML_CustomColumnDisplayText);
            this.viewProjectWiseSettingsXML.MouseMove += new System.Windows.Forms.MouseEventHandler(this.viewProjectWiseSettingsXML_MouseMove);
            this.viewProjectWiseSettingsXML.DoubleClick += new System.EventHandler(this.viewProjectWiseSettingsXML_DoubleClick);
            this.viewProjectWiseSettingsXML.DataSourceChanged += new System.EventHandler(this.viewProjectWiseSettingsXML_DataSourceChanged);
            // 
            // repositoryItemLookUpEditPWAttributeData
            // 
            this.repositoryItemLookUpEditPWAttributeData.AutoHeight = false;
            this.repositoryItemLookUpEditPWAttributeData.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.repositoryItemLookUpEditPWAttributeData.Name = "repositoryItemLookUpEditPWAttributeData";
            this.repositoryItemLookUpEditPWAttributeData.NullText = "";
            this.repositoryItemLookUpEditPWAttributeData.Popup += new System.EventHandler(this.repositoryItemLookUpEditPWAttributeData_Popup);
            this.repositoryItemLookUpEditPWAttributeData.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemLookUpEditPWAttributeData_ButtonClick);
            this.repositoryItemLookUpEditPWAttributeData.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEditPWAttributeData_EditValueChanged);
            // 
            // repositoryItemLookUpEditPWEnvironment
            // 
            this.repositoryItemLookUpEditPWEnvironment.AutoHeight = false;
            this.repositoryItemLookUpEditPWEnvironment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditPWEnvironment.Name = "repositoryItemLookUpEditPWEnvironment";
            this.repositoryItemLookUpEditPWEnvironment.NullText = "";
            this.repositoryItemLookUpEditPWEnvironment.Popup += new System.EventHandler(this.repositoryItemLookUpEditPWEnvironment_Popup);
            this.repositoryItemLookUpEditPWEnvironment.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEditPWEnvironment_EditValueChanged);
            this.repositoryItemLookUpEditPWEnvironment.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemLookUpEditPWEnvironment_EditValueChanging);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonCancel.ImageOptions.Image")));
            this.simpleButtonCancel.Location = new System.Drawing.Point(779, 548);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(134, 22);
            this.simpleButtonCancel.StyleController = this.layoutControl1;
            this.simpleButtonCancel.TabIndex = 6;
            this.simpleButtonCancel.Text = "Close";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonUpdateMetaTypes
            // 
            this.simpleButtonUpdateMetaTypes.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonUpdateMetaTypes.ImageOptions.Image")));
            this.simpleButtonUpdateMetaTypes.Location = new System.Drawing.Point(749, 198);
            this.simpleButtonUpdateMetaTypes.Name = "simpleButtonUpdateMetaTypes";
            this.simpleButtonUpdateMetaTypes.Size = new System.Drawing.Size(157, 22);
            this.simpleButtonUpdateMetaTypes.StyleController = this.layoutControl1;
            this.simpleButtonUpdateMetaTypes.TabIndex = 11;
            this.simpleButtonUpdateMetaTypes.Text = "Update";
            this.simpleButtonUpdateMetaTypes.Click += new System.EventHandler(this.simpleButtonUpdateMetaTypes_Click);
            // 
            // buttonLoadFromProjectWise
            // 
            this.buttonLoadFromProjectWise.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonLoadFromProjectWise.ImageOptions.Image")));
            this.buttonLoadFromProjectWise.Location = new System.Drawing.Point(34, 426);
            this.buttonLoadFromProjectWise.Name = "buttonLoadFromProjectWise";
            this.buttonLoadFromProjectWise.Size = new System.Drawing.Size(270, 22);
            this.buttonLoadFromProjectWise.StyleController = this.layoutControl1;
            this.buttonLoadFromProjectWise.TabIndex = 21;
            this.buttonLoadFromProjectWise.Text = "Load...";
            this.buttonLoadFromProjectWise.Click += new System.EventHandler(this.buttonLoadFromProjectWise_Click);
            // 
            // buttonSaveToProjectWise
            // 
            this.buttonSaveToProjectWise.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("buttonSaveToProjectWise.ImageOptions.Image")));
            this.buttonSaveToProjectWise.Location = new System.Drawing.Point(34, 452);
            this.buttonSaveToProjectWise.Name = "buttonSaveToProjectWise";
            this.buttonSaveToProjectWise.Size = new System.Drawing.Size(270, 22);
            this.buttonSaveToProjectWise.StyleController = this.layoutControl1;
            this.buttonSaveToProjectWise.TabIndex = 22;
            this.buttonSaveToProjectWise.Text = "Upload...";
            this.buttonSaveToProjectWise.Click += new System.EventHandler(this.buttonSaveToProjectWise_Click);
            // 
            // checkAutoLoadToClient
            // 
            this.checkAutoLoadToClient.Location = new System.Drawing.Point(338, 426);
            this.checkAutoLoadToClient.Name = "checkAutoLoadToClient";
            this.checkAutoLoadToClient.Properties.Caption = "Auto update to client";
            this.checkAutoLoadToClient.Size = new System.Drawing.Size(378, 20);
            this.checkAutoLoadToClient.StyleController = this.layoutControl1;
            this.checkAutoLoadToClient.TabIndex = 23;
            this.checkAutoLoadToClient.CheckedChanged += new System.EventHandler(this.checkAutoLoadToClient_CheckedChanged);
            // 
            // textInterfaceName
            // 
            this.textInterfaceName.Location = new System.Drawing.Point(749, 405);
            this.textInterfaceName.Name = "textInterfaceName";
            this.textInterfaceName.Properties.ReadOnly = true;
            this.textInterfaceName.Size = new System.Drawing.Size(157, 20);
            this.textInterfaceName.StyleController = this.layoutControl1;
            this.textInterfaceName.TabIndex = 17;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemCDInfo,
            this.layoutControlItemDatasource,
            this.layoutControlGroupMappings,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItemApply,
            this.layoutControlItemClose,
            this.emptySpaceItem4,
            this.emptySpaceItem3,
            this.layoutControlGroupMetaTyps,
            this.layoutControlItem2,
            this.layoutControlGroupLookups,
            this.emptySpaceItem5,
            this.layoutControlGroupLoadLatestPath,
            this.layoutGroupSettingsFile,
            this.layoutControlItemRichProject,
            this.layoutlGroupInterface});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 20, 20);
            this.Root.Size = new System.Drawing.Size(925, 592);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemCDInfo
            // 
            this.layoutControlItemCDInfo.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItemCDInfo.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemCDInfo.Control = this.gridProjectWiseSettingsXML;
            this.layoutControlItemCDInfo.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItemCDInfo.Name = "layoutControlItemCDInfo";
            this.layoutControlItemCDInfo.Size = new System.Drawing.Size(730, 265);
            this.layoutControlItemCDInfo.Text = "Chaos Desktop info";
            this.layoutControlItemCDInfo.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemCDInfo.TextSize = new System.Drawing.Size(108, 13);
            // 
            // layoutControlItemDatasource
            // 
            this.layoutControlItemDatasource.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutControlItemDatasource.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemDatasource.Control = this.lookUpEditDatasource;
            this.layoutControlItemDatasource.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItemDatasource.ImageOptions.Image")));
            this.layoutControlItemDatasource.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDatasource.Name = "layoutControlItemDatasource";
            this.layoutControlItemDatasource.Size = new System.Drawing.Size(400, 49);
            this.layoutControlItemDatasource.Text = "Datasource";
            this.layoutControlItemDatasource.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemDatasource.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemDatasource.TextSize = new System.Drawing.Size(96, 16);
            this.layoutControlItemDatasource.TextToControlDistance = 5;
            // 
            // layoutControlGroupMappings
            // 
            this.layoutControlGroupMappings.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlGroupMappings.AppearanceGroup.Options.UseFont = true;
            this.layoutControlGroupMappings.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.layoutControlGroupMappings.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlGroupMappings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupEnvironment});
            this.layoutControlGroupMappings.Location = new System.Drawing.Point(730, 20);
            this.layoutControlGroupMappings.Name = "layoutControlGroupMappings";
            this.layoutControlGroupMappings.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupMappings.Size = new System.Drawing.Size(175, 128);
            this.layoutControlGroupMappings.Text = "Chaos Desktop";
            // 
            // layoutControlGroupEnvironment
            // 
            this.layoutControlGroupEnvironment.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDeleteDocumentType,
            this.layoutControlItemAddDocumentType});
            this.layoutControlGroupEnvironment.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupEnvironment.Name = "layoutControlGroupEnvironment";
            this.layoutControlGroupEnvironment.Size = new System.Drawing.Size(161, 93);
            this.layoutControlGroupEnvironment.Text = "Document Types";
            // 
            // layoutControlItemDeleteDocumentType
            // 
            this.layoutControlItemDeleteDocumentType.Control = this.simpleButtonDeleteDocumentType;
            this.layoutControlItemDeleteDocumentType.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItemDeleteDocumentType.Name = "layoutControlItemDeleteDocumentType";
            this.layoutControlItemDeleteDocumentType.Size = new System.Drawing.Size(139, 26);
            this.layoutControlItemDeleteDocumentType.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDeleteDocumentType.TextVisible = false;
            // 
            // layoutControlItemAddDocumentType
            // 
            this.layoutControlItemAddDocumentType.Control = this.simpleButtonAddDocumentType;
            this.layoutControlItemAddDocumentType.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAddDocumentType.Name = "layoutControlItemAddDocumentType";
            this.layoutControlItemAddDocumentType.Size = new System.Drawing.Size(139, 26);
            this.layoutControlItemAddDocumentType.Enabled = false;
            this.layoutControlItemAddDocumentType.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAddDocumentType.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(730, 414);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(175, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(175, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(175, 88);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(26, 526);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(547, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemApply
            // 
            this.layoutControlItemApply.Control = this.simpleButtonApply;
            this.layoutControlItemApply.Location = new System.Drawing.Point(573, 526);
            this.layoutControlItemApply.MaxSize = new System.Drawing.Size(181, 26);
            this.layoutControlItemApply.MinSize = new System.Drawing.Size(181, 26);
            this.layoutControlItemApply.Name = "layoutControlItemApply";
            this.layoutControlItemApply.Size = new System.Drawing.Size(181, 26);
            this.layoutControlItemApply.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemApply.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemApply.TextVisible = false;
            this.layoutControlItemApply.Enabled = false;
            // 
            // layoutControlItemClose
            // 
            this.layoutControlItemClose.Control = this.simpleButtonCancel;
            this.layoutControlItemClose.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemClose.CustomizationFormText = "layoutControlItemClose";
            this.layoutControlItemClose.Location = new System.Drawing.Point(767, 526);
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
            this.emptySpaceItem4.Location = new System.Drawing.Point(754, 526);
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
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 502);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 24);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(905, 24);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupMetaTyps
            // 
            this.layoutControlGroupMetaTyps.CustomizationFormText = "Attributes";
            this.layoutControlGroupMetaTyps.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemUpdateMetaTypes,
            this.layoutControlItemImport});
            this.layoutControlGroupMetaTyps.Location = new System.Drawing.Point(730, 148);
            this.layoutControlGroupMetaTyps.Name = "layoutControlGroupMetaTyps";
            this.layoutControlGroupMetaTyps.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupMetaTyps.Size = new System.Drawing.Size(175, 87);
            this.layoutControlGroupMetaTyps.Text = "Meta Types";
            // 
            // layoutControlItemUpdateMetaTypes
            // 
            this.layoutControlItemUpdateMetaTypes.Control = this.simpleButtonUpdateMetaTypes;
            this.layoutControlItemUpdateMetaTypes.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItemUpdateMetaTypes.CustomizationFormText = "layoutControlItemUpdateAttributes";
            this.layoutControlItemUpdateMetaTypes.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemUpdateMetaTypes.Name = "layoutControlItemUpdateMetaTypes";
            this.layoutControlItemUpdateMetaTypes.Size = new System.Drawing.Size(161, 26);
            this.layoutControlItemUpdateMetaTypes.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemUpdateMetaTypes.TextVisible = false;
            this.layoutControlItemUpdateMetaTypes.Enabled = false;
            // 
            // layoutControlItemImport
            // 
            this.layoutControlItemImport.Control = this.simpleButtonImport;
            this.layoutControlItemImport.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItemImport.Name = "layoutControlItemImport";
            this.layoutControlItemImport.Size = new System.Drawing.Size(161, 26);
            this.layoutControlItemImport.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemImport.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.buttonPreview;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 526);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(26, 26);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(26, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(26, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroupLookups
            // 
            this.layoutControlGroupLookups.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemLookups});
            this.layoutControlGroupLookups.Location = new System.Drawing.Point(730, 235);
            this.layoutControlGroupLookups.Name = "layoutControlGroupLookups";
            this.layoutControlGroupLookups.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupLookups.Size = new System.Drawing.Size(175, 61);
            this.layoutControlGroupLookups.Text = "Lookups";
            // 
            // layoutControlItemLookups
            // 
            this.layoutControlItemLookups.Control = this.simpleButtonLookups;
            this.layoutControlItemLookups.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemLookups.Name = "layoutControlItemLookups";
            this.layoutControlItemLookups.Size = new System.Drawing.Size(161, 26);
            this.layoutControlItemLookups.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLookups.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(730, 0);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 20);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 20);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(175, 20);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupLoadLatestPath
            // 
            this.layoutControlGroupLoadLatestPath.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroupLoadLatestPath.Location = new System.Drawing.Point(730, 296);
            this.layoutControlGroupLoadLatestPath.Name = "layoutControlGroupLoadLatestPath";
            this.layoutControlGroupLoadLatestPath.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroupLoadLatestPath.Size = new System.Drawing.Size(175, 59);
            this.layoutControlGroupLoadLatestPath.Text = "Reload";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.checkEditLoadLatestPath;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(161, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutGroupSettingsFile
            // 
            this.layoutGroupSettingsFile.ExpandButtonVisible = true;
            this.layoutGroupSettingsFile.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemSettingsFile,
            this.layoutGroupProjectWise});
            this.layoutGroupSettingsFile.Location = new System.Drawing.Point(0, 314);
            this.layoutGroupSettingsFile.Name = "layoutGroupSettingsFile";
            this.layoutGroupSettingsFile.Size = new System.Drawing.Size(730, 188);
            this.layoutGroupSettingsFile.Text = "Storage Settings";
            // 
            // layoutControlItemSettingsFile
            // 
            this.layoutControlItemSettingsFile.Control = this.buttonEditSettingsFile;
            this.layoutControlItemSettingsFile.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemSettingsFile.Name = "layoutControlItemSettingsFile";
            this.layoutControlItemSettingsFile.Size = new System.Drawing.Size(708, 28);
            this.layoutControlItemSettingsFile.Text = "Settings File";
            this.layoutControlItemSettingsFile.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItemSettingsFile.TextSize = new System.Drawing.Size(58, 13);
            this.layoutControlItemSettingsFile.TextToControlDistance = 5;
            // 
            // layoutGroupProjectWise
            // 
            this.layoutGroupProjectWise.CustomizationFormText = "ProjectWise";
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
            this.layoutGroupProjectWise.OptionsItemText.TextToControlDistance = 3;
            this.layoutGroupProjectWise.Size = new System.Drawing.Size(708, 119);
            this.layoutGroupProjectWise.Text = "ProjectWise";
            // 
            // layoutControlLoadFromProjectWise
            // 
            this.layoutControlLoadFromProjectWise.Control = this.buttonLoadFromProjectWise;
            this.layoutControlLoadFromProjectWise.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlLoadFromProjectWise.CustomizationFormText = "layoutControlLoadFromProjectWise";
            this.layoutControlLoadFromProjectWise.Location = new System.Drawing.Point(0, 0);
            this.layoutControlLoadFromProjectWise.Name = "layoutControlLoadFromProjectWise";
            this.layoutControlLoadFromProjectWise.Size = new System.Drawing.Size(274, 26);
            this.layoutControlLoadFromProjectWise.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlLoadFromProjectWise.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlLoadFromProjectWise.TextToControlDistance = 0;
            this.layoutControlLoadFromProjectWise.TextVisible = false;
            // 
            // layoutControlSaveToProjectWise
            // 
            this.layoutControlSaveToProjectWise.Control = this.buttonSaveToProjectWise;
            this.layoutControlSaveToProjectWise.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlSaveToProjectWise.CustomizationFormText = "layoutControlSaveToProjectWise";
            this.layoutControlSaveToProjectWise.Location = new System.Drawing.Point(0, 26);
            this.layoutControlSaveToProjectWise.Name = "layoutControlSaveToProjectWise";
            this.layoutControlSaveToProjectWise.Size = new System.Drawing.Size(274, 32);
            this.layoutControlSaveToProjectWise.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlSaveToProjectWise.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlSaveToProjectWise.TextToControlDistance = 0;
            this.layoutControlSaveToProjectWise.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.CustomizationFormText = "emptySpaceItem6";
            this.emptySpaceItem6.Location = new System.Drawing.Point(274, 0);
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
            this.layoutControlAutoLoadToClient.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlAutoLoadToClient.CustomizationFormText = "layoutControlAutoLoadToClient";
            this.layoutControlAutoLoadToClient.Location = new System.Drawing.Point(304, 0);
            this.layoutControlAutoLoadToClient.Name = "layoutControlAutoLoadToClient";
            this.layoutControlAutoLoadToClient.Size = new System.Drawing.Size(382, 24);
            this.layoutControlAutoLoadToClient.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlAutoLoadToClient.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlAutoLoadToClient.TextToControlDistance = 0;
            this.layoutControlAutoLoadToClient.TextVisible = false;
            // 
            // labelUpToDate
            // 
            this.labelUpToDate.AllowHotTrack = false;
            this.labelUpToDate.CustomizationFormText = "Local settings file are up to date";
            this.labelUpToDate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("labelUpToDate.ImageOptions.Image")));
            this.labelUpToDate.Location = new System.Drawing.Point(0, 58);
            this.labelUpToDate.Name = "labelUpToDate";
            this.labelUpToDate.Size = new System.Drawing.Size(686, 20);
            this.labelUpToDate.Text = "Local settings file are up to date";
            this.labelUpToDate.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.labelUpToDate.TextSize = new System.Drawing.Size(175, 16);
            // 
            // textDateLastSaved
            // 
            this.textDateLastSaved.AllowHotTrack = false;
            this.textDateLastSaved.CustomizationFormText = "textDateLastSaved";
            this.textDateLastSaved.Location = new System.Drawing.Point(402, 24);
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
            this.textUserLastSaved.CustomizationFormText = "textUserLastSaved";
            this.textUserLastSaved.Location = new System.Drawing.Point(402, 41);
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
            this.labelDateLastSaved.CustomizationFormText = "Date last saved:";
            this.labelDateLastSaved.Location = new System.Drawing.Point(304, 24);
            this.labelDateLastSaved.Name = "labelDateLastSaved";
            this.labelDateLastSaved.Size = new System.Drawing.Size(98, 17);
            this.labelDateLastSaved.Text = "Date last saved:";
            this.labelDateLastSaved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.labelDateLastSaved.TextSize = new System.Drawing.Size(79, 13);
            // 
            // labelUserLastSaved
            // 
            this.labelUserLastSaved.AllowHotTrack = false;
            this.labelUserLastSaved.CustomizationFormText = "Saved by User:";
            this.labelUserLastSaved.Location = new System.Drawing.Point(304, 41);
            this.labelUserLastSaved.Name = "labelUserLastSaved";
            this.labelUserLastSaved.Size = new System.Drawing.Size(98, 17);
            this.labelUserLastSaved.Text = "Saved by User:";
            this.labelUserLastSaved.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.labelUserLastSaved.TextSize = new System.Drawing.Size(74, 13);
            // 
            // layoutControlItemRichProject
            // 
            this.layoutControlItemRichProject.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutControlItemRichProject.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemRichProject.Control = this.buttonEditRichProject;
            this.layoutControlItemRichProject.ImageOptions.Image = global::PWwrapper.FunctionCalls.Properties.Resources.projecttype_ProjectWise_16;
            this.layoutControlItemRichProject.Location = new System.Drawing.Point(400, 0);
            this.layoutControlItemRichProject.Name = "layoutControlItemRichProject";
            this.layoutControlItemRichProject.Size = new System.Drawing.Size(330, 49);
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
            this.layoutlGroupInterface.Location = new System.Drawing.Point(730, 355);
            this.layoutlGroupInterface.Name = "layoutlGroupInterface";
            this.layoutlGroupInterface.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutlGroupInterface.Size = new System.Drawing.Size(175, 59);
            this.layoutlGroupInterface.Text = "Active Interface";
            // 
            // layoutInterfaceName
            // 
            this.layoutInterfaceName.Control = this.textInterfaceName;
            this.layoutInterfaceName.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutInterfaceName.CustomizationFormText = "Active Interface";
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
            // SettingsImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 592);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.Image = ((System.Drawing.Image)(resources.GetObject("SettingsImportForm.IconOptions.Image")));
            this.Name = "SettingsImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsImportForm_Load);
            this.Shown += new System.EventHandler(this.SettingsImportForm_Shown);
            this.ResizeEnd += new System.EventHandler(this.ProjectWiseSettingsForm_ResizeEnd);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditRichProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLoadLatestPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditDatasource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSettingsFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridProjectWiseSettingsXML)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewProjectWiseSettingsXML)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditPWAttributeData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditPWEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkAutoLoadToClient.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textInterfaceName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCDInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDatasource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDeleteDocumentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAddDocumentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemApply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMetaTyps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUpdateMetaTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLookups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLookups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLoadLatestPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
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
