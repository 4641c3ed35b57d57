using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraBars.Docking;

namespace ChaosDesktopCommonCode.Forms
{
    public partial class FormMetadataExchangeSettings : XtraForm
    {
        #region Designer

        /// <summary>
        /// Builds and wires all controls; BeginInit and SuspendLayout hold off layout until the
        /// matching EndInit and ResumeLayout calls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMetadataExchangeSettings));
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            SuperToolTip superToolTip2 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions3 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject9 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject10 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject11 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject12 = new SerializableAppearanceObject();
            layoutControl1 = new LayoutControl();
            buttonLoadPWAttributes = new SimpleButton();
            buttonReadProperties = new SimpleButton();
            gcTemplates = new DevExpress.XtraGrid.GridControl();
            gvTemplates = new GridView();
            repositoryItemButtonEditSelectTemplateFile = new RepositoryItemButtonEdit();
            comboBoxMainSyncDirection = new ComboBoxEdit();
            lookUpMappingName = new LookUpEdit();
            gcMetadataExchangeSettings = new DevExpress.XtraGrid.GridControl();
            gvMetadataExchangeSettings = new GridView();
            buttonLoadFromProjectWise = new SimpleButton();
            buttonSaveToProjectWise = new SimpleButton();
            comboBoxEditDateFormat = new ComboBoxEdit();
            buttonLookups = new SimpleButton();
            buttonAddPropertyRow = new SimpleButton();
            buttonRemovePropertyRow = new SimpleButton();
            buttonUp = new SimpleButton();
            buttonDown = new SimpleButton();
            buttonAddTemplateFile = new SimpleButton();
            buttonRemoveTemplateRow = new SimpleButton();
            buttonReadFromXmlFile = new SimpleButton();
            buttonApply = new SimpleButton();
            buttonClose = new SimpleButton();
            Root = new LayoutControlGroup();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutMetadataExchangeSettings = new LayoutControlItem();
            emptySpaceItem3 = new EmptySpaceItem();
            layoutMappingName = new LayoutControlItem();
            layoutMainSyncDirection = new LayoutControlItem();
            layoutTemplates = new LayoutControlItem();
            splitterItem1 = new SplitterItem();
            emptySpaceItem4 = new EmptySpaceItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem6 = new EmptySpaceItem();
            emptySpaceItem7 = new EmptySpaceItem();
            emptySpaceItem8 = new EmptySpaceItem();
            emptySpaceItem9 = new EmptySpaceItem();
            layoutProjectWiseGlobalStorage = new LayoutControlGroup();
            layoutControlLoadFromProjectWise1 = new LayoutControlItem();
            layoutControlSaveToProjectWise1 = new LayoutControlItem();
            layoutReadProperties = new LayoutControlItem();
            layoutReadPWAttributes = new LayoutControlItem();
            layoutSetDateformat = new LayoutControlItem();
            layoutLookups = new LayoutControlItem();
            simpleSeparator1 = new SimpleSeparator();
            layoutAddPropertyRow = new LayoutControlItem();
            emptySpaceItem10 = new EmptySpaceItem();
            emptySpaceItem11 = new EmptySpaceItem();
            layoutRemovePropertyRow = new LayoutControlItem();
            layoutUp = new LayoutControlItem();
            layoutDown = new LayoutControlItem();
            layoutAddTemplateFile = new LayoutControlItem();
            layoutRemoveTemplateRow = new LayoutControlItem();
            layoutControlItem9 = new LayoutControlItem();
            emptySpaceItem12 = new EmptySpaceItem();
            layoutOK = new LayoutControlItem();
            layoutClose = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            dockManager1 = new DockManager(components);
            hideContainerLeft = new AutoHideContainer();
            dockPanelProjectWiseAttributes = new DockPanel();
            dockPanel1_Container = new ControlContainer();
            gcPwAttributes = new DevExpress.XtraGrid.GridControl();
            gvPwAttributes = new GridView();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)gcTemplates).BeginInit();
            ((ISupportInitialize)gvTemplates).BeginInit();
            ((ISupportInitialize)repositoryItemButtonEditSelectTemplateFile).BeginInit();
            ((ISupportInitialize)comboBoxMainSyncDirection.Properties).BeginInit();
            ((ISupportInitialize)lookUpMappingName.Properties).BeginInit();
            ((ISupportInitialize)gcMetadataExchangeSettings).BeginInit();
            ((ISupportInitialize)gvMetadataExchangeSettings).BeginInit();
            ((ISupportInitialize)comboBoxEditDateFormat.Properties).BeginInit();
            ((ISupportInitialize)Root).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutMetadataExchangeSettings).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)layoutMappingName).BeginInit();
            ((ISupportInitialize)layoutMainSyncDirection).BeginInit();
            ((ISupportInitialize)layoutTemplates).BeginInit();
            ((ISupportInitialize)splitterItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem4).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem6).BeginInit();
            ((ISupportInitialize)emptySpaceItem7).BeginInit();
            ((ISupportInitialize)emptySpaceItem8).BeginInit();
            ((ISupportInitialize)emptySpaceItem9).BeginInit();
            ((ISupportInitialize)layoutProjectWiseGlobalStorage).BeginInit();
            ((ISupportInitialize)layoutControlLoadFromProjectWise1).BeginInit();
            ((ISupportInitialize)layoutControlSaveToProjectWise1).BeginInit();
            ((ISupportInitialize)layoutReadProperties).BeginInit();
            ((ISupportInitialize)layoutReadPWAttributes).BeginInit();
            ((ISupportInitialize)layoutSetDateformat).BeginInit();
            ((ISupportInitialize)layoutLookups).BeginInit();
            ((ISupportInitialize)simpleSeparator1).BeginInit();
            ((ISupportInitialize)layoutAddPropertyRow).BeginInit();
            ((ISupportInitialize)emptySpaceItem10).BeginInit();
            ((ISupportInitialize)emptySpaceItem11).BeginInit();
            ((ISupportInitialize)layoutRemovePropertyRow).BeginInit();
            ((ISupportInitialize)layoutUp).BeginInit();
            ((ISupportInitialize)layoutDown).BeginInit();
            ((ISupportInitialize)layoutAddTemplateFile).BeginInit();
            ((ISupportInitialize)layoutRemoveTemplateRow).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)emptySpaceItem12).BeginInit();
            ((ISupportInitialize)layoutOK).BeginInit();
            ((ISupportInitialize)layoutClose).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)dockManager1).BeginInit();
            hideContainerLeft.SuspendLayout();
            dockPanelProjectWiseAttributes.SuspendLayout();
            dockPanel1_Container.SuspendLayout();
            ((ISupportInitialize)gcPwAttributes).BeginInit();
            ((ISupportInitialize)gvPwAttributes).BeginInit();
            SuspendLayout();

            // layoutControl1
            layoutControl1.Controls.Add(buttonLoadPWAttributes);
            layoutControl1.Controls.Add(buttonReadProperties);
            layoutControl1.Controls.Add(gcTemplates);
            layoutControl1.Controls.Add(comboBoxMainSyncDirection);
            layoutControl1.Controls.Add(lookUpMappingName);
            layoutControl1.Controls.Add(gcMetadataExchangeSettings);
            layoutControl1.Controls.Add(buttonLoadFromProjectWise);
            layoutControl1.Controls.Add(buttonSaveToProjectWise);
            layoutControl1.Controls.Add(comboBoxEditDateFormat);
            layoutControl1.Controls.Add(buttonLookups);
            layoutControl1.Controls.Add(buttonAddPropertyRow);
            layoutControl1.Controls.Add(buttonRemovePropertyRow);
            layoutControl1.Controls.Add(buttonUp);
            layoutControl1.Controls.Add(buttonDown);
            layoutControl1.Controls.Add(buttonAddTemplateFile);
            layoutControl1.Controls.Add(buttonRemoveTemplateRow);
            layoutControl1.Controls.Add(buttonReadFromXmlFile);
            layoutControl1.Controls.Add(buttonApply);
            layoutControl1.Controls.Add(buttonClose);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(21, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1237, 132, 650, 539);
            layoutControl1.Root = Root;
            layoutControl1.Size = new Size(1051, 665);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";

            // buttonLoadPWAttributes
            buttonLoadPWAttributes.ImageOptions.Image = ChaosDesktopExcelAddin.Properties.Resources.ProjectWise_16x16;
            buttonLoadPWAttributes.Location = new Point(847, 87);
            buttonLoadPWAttributes.Name = "buttonLoadPWAttributes";
            buttonLoadPWAttributes.Size = new Size(192, 22);
            buttonLoadPWAttributes.StyleController = layoutControl1;
            toolTipTitleItem1.Text = "Load Attributes";
            toolTipItem1.Text = "Loads attributes from selected folder and interface in ProjectWise";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            buttonLoadPWAttributes.SuperTip = superToolTip1;
            buttonLoadPWAttributes.TabIndex = 5;
            buttonLoadPWAttributes.Text = "Load Attributes";
            buttonLoadPWAttributes.Click += new EventHandler(buttonReadPWAttributes_Click);

            // buttonReadProperties
            buttonReadProperties.ImageOptions.Image = (Image)resources.GetObject("buttonReadProperties.ImageOptions.Image");
            buttonReadProperties.Location = new Point(847, 61);
            buttonReadProperties.Name = "buttonReadProperties";
            buttonReadProperties.Size = new Size(192, 22);
            buttonReadProperties.StyleController = layoutControl1;
            toolTipTitleItem2.Text = "Read Properties";
            toolTipItem2.Text = "Reads all Custom Properties from selected template file";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            buttonReadProperties.SuperTip = superToolTip2;
            buttonReadProperties.TabIndex = 4;
            buttonReadProperties.Text = "Add Metadata";
            buttonReadProperties.Click += new EventHandler(buttonReadProperties_Click);

            // gcTemplates
            gcTemplates.Location = new Point(12, 419);
            gcTemplates.MainView = gvTemplates;
            gcTemplates.Name = "gcTemplates";
            gcTemplates.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemButtonEditSelectTemplateFile });
            gcTemplates.Size = new Size(828, 167);
            gcTemplates.TabIndex = 12;
            gcTemplates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvTemplates });

            // gvTemplates
            gvTemplates.GridControl = gcTemplates;
            gvTemplates.Name = "gvTemplates";
            gvTemplates.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            gvTemplates.OptionsView.ShowGroupPanel = false;

            // repositoryItemButtonEditSelectTemplateFile
            repositoryItemButtonEditSelectTemplateFile.AutoHeight = false;
            repositoryItemButtonEditSelectTemplateFile.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            repositoryItemButtonEditSelectTemplateFile.Name = "repositoryItemButtonEditSelectTemplateFile";
            repositoryItemButtonEditSelectTemplateFile.ButtonClick += new ButtonPressedEventHandler(repositoryItemButtonEditSelectTemplateFile_ButtonClick);

            // comboBoxMainSyncDirection
            comboBoxMainSyncDirection.Location = new Point(614, 12);
            comboBoxMainSyncDirection.Name = "comboBoxMainSyncDirection";
            comboBoxMainSyncDirection.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            comboBoxMainSyncDirection.Properties.Items.AddRange(new object[]
            {
                "None",
                "Update Excel Document  (<=)",
                "Update ProjectWise Attribute  (=>)",
                "Update Excel Document Only  (<|)"
            });
            comboBoxMainSyncDirection.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxMainSyncDirection.Size = new Size(229, 20);
            comboBoxMainSyncDirection.StyleController = layoutControl1;
            comboBoxMainSyncDirection.TabIndex = 2;
            comboBoxMainSyncDirection.SelectedIndexChanged += new EventHandler(comboBoxMainSyncDirection_SelectedIndexChanged);

            // lookUpMappingName
            lookUpMappingName.Location = new Point(87, 12);
            lookUpMappingName.Name = "lookUpMappingName";
            lookUpMappingName.Properties.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lookUpMappingName.Properties.Appearance.Options.UseFont = true;
            editorButtonImageOptions2.Image = (Image)resources.GetObject("editorButtonImageOptions2.Image");
            lookUpMappingName.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo),
                new EditorButton(ButtonPredefines.Plus, "New", -1, true, true, false, editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "New mapping configuration", "NEW", null, ToolTipAnchor.Default),
                new EditorButton(ButtonPredefines.Glyph, "Edit", -1, true, true, false, editorButtonImageOptions2, new KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Edit name", "EDIT", null, ToolTipAnchor.Default),
                new EditorButton(ButtonPredefines.Delete, "Delete", -1, true, true, false, editorButtonImageOptions3, new KeyShortcut(Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "Remove configuration", "DELETE", null, ToolTipAnchor.Default)
            });
            lookUpMappingName.Properties.NullText = "[Välj konfiguration]";
            lookUpMappingName.Properties.Click += new EventHandler(lookUpMappingName_Properties_Click);
            lookUpMappingName.Size = new Size(371, 24);
            lookUpMappingName.StyleController = layoutControl1;
            lookUpMappingName.TabIndex = 0;
            lookUpMappingName.ButtonClick += new ButtonPressedEventHandler(lookUpMappingName_ButtonClick);
            lookUpMappingName.EditValueChanged += new EventHandler(lookUpMappingName_EditValueChanged);

            // gcMetadataExchangeSettings
            gcMetadataExchangeSettings.Location = new Point(12, 66);
            gcMetadataExchangeSettings.MainView = gvMetadataExchangeSettings;
            gcMetadataExchangeSettings.Name = "gcMetadataExchangeSettings";
            gcMetadataExchangeSettings.Size = new Size(830, 323);
            gcMetadataExchangeSettings.TabIndex = 3;
            gcMetadataExchangeSettings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvMetadataExchangeSettings });

            // gvMetadataExchangeSettings
            gvMetadataExchangeSettings.GridControl = gcMetadataExchangeSettings;
            gvMetadataExchangeSettings.Name = "gvMetadataExchangeSettings";
            gvMetadataExchangeSettings.OptionsSelection.MultiSelect = true;
            gvMetadataExchangeSettings.OptionsView.ColumnAutoWidth = false;
            gvMetadataExchangeSettings.OptionsView.ShowGroupPanel = false;
            gvMetadataExchangeSettings.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gvMetadataExchangeSettings_CustomDrawCell);
            gvMetadataExchangeSettings.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gvMetadataExchangeSettings_SelectionChanged);
            gvMetadataExchangeSettings.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvMetadataExchangeSettings_FocusedRowChanged);
            gvMetadataExchangeSettings.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gvMetadataExchangeSettings_CellValueChanged);
            gvMetadataExchangeSettings.MouseDown += new MouseEventHandler(gvMetadataExchangeSettings_MouseDown);

            // buttonLoadFromProjectWise
            buttonLoadFromProjectWise.ImageOptions.Image = (Image)resources.GetObject("buttonLoadFromProjectWise.ImageOptions.Image");
            buttonLoadFromProjectWise.Location = new Point(15, 628);
            buttonLoadFromProjectWise.Name = "buttonLoadFromProjectWise";
            buttonLoadFromProjectWise.Size = new Size(142, 22);
            buttonLoadFromProjectWise.StyleController = layoutControl1;
            buttonLoadFromProjectWise.TabIndex = 16;
            buttonLoadFromProjectWise.Text = "Load...";
            buttonLoadFromProjectWise.Click += new EventHandler(buttonLoadFromProjectWise_Click);

            // buttonSaveToProjectWise
            buttonSaveToProjectWise.ImageOptions.Image = (Image)resources.GetObject("buttonSaveToProjectWise.ImageOptions.Image");
            buttonSaveToProjectWise.Location = new Point(157, 628);
            buttonSaveToProjectWise.Name = "buttonSaveToProjectWise";
            buttonSaveToProjectWise.Size = new Size(161, 22);
            buttonSaveToProjectWise.StyleController = layoutControl1;
            buttonSaveToProjectWise.TabIndex = 17;
            buttonSaveToProjectWise.Text = "Save...";
            buttonSaveToProjectWise.Click += new EventHandler(buttonSaveToProjectWise_Click);

            // comboBoxEditDateFormat
            comboBoxEditDateFormat.Location = new Point(847, 287);
            comboBoxEditDateFormat.Name = "comboBoxEditDateFormat";
            comboBoxEditDateFormat.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            comboBoxEditDateFormat.Size = new Size(192, 20);
            comboBoxEditDateFormat.StyleController = layoutControl1;
            comboBoxEditDateFormat.TabIndex = 10;
            comboBoxEditDateFormat.SelectedValueChanged += new EventHandler(comboBoxEditDateFormat_SelectedValueChanged);

            // buttonLookups
            buttonLookups.ImageOptions.Image = (Image)resources.GetObject("buttonLookups.ImageOptions.Image");
            buttonLookups.Location = new Point(847, 327);
            buttonLookups.Name = "buttonLookups";
            buttonLookups.Size = new Size(192, 22);
            buttonLookups.StyleController = layoutControl1;
            buttonLookups.TabIndex = 11;
            buttonLookups.Text = "Text replacement";
            buttonLookups.Click += new EventHandler(simpleButtonLookups_Click);

            // buttonAddPropertyRow
            buttonAddPropertyRow.ImageOptions.Image = (Image)resources.GetObject("buttonAddPropertyRow.ImageOptions.Image");
            buttonAddPropertyRow.ImageOptions.Location = ImageLocation.MiddleCenter;
            buttonAddPropertyRow.Location = new Point(847, 153);
            buttonAddPropertyRow.Name = "buttonAddPropertyRow";
            buttonAddPropertyRow.Size = new Size(94, 22);
            buttonAddPropertyRow.StyleController = layoutControl1;
            buttonAddPropertyRow.TabIndex = 6;
            buttonAddPropertyRow.ToolTip = "Add Row";
            buttonAddPropertyRow.Click += new EventHandler(buttonAddPropertyRow_Click);

            // buttonRemovePropertyRow
            buttonRemovePropertyRow.ImageOptions.Image = (Image)resources.GetObject("buttonRemovePropertyRow.ImageOptions.Image");
            buttonRemovePropertyRow.ImageOptions.Location = ImageLocation.MiddleCenter;
            buttonRemovePropertyRow.Location = new Point(847, 179);
            buttonRemovePropertyRow.Name = "buttonRemovePropertyRow";
            buttonRemovePropertyRow.Size = new Size(94, 22);
            buttonRemovePropertyRow.StyleController = layoutControl1;
            buttonRemovePropertyRow.TabIndex = 8;
            buttonRemovePropertyRow.ToolTip = "Remove Row";
            buttonRemovePropertyRow.Click += new EventHandler(buttonRemovePropertyRow_Click);

            // buttonUp
            buttonUp.ImageOptions.Image = (Image)resources.GetObject("buttonUp.ImageOptions.Image");
            buttonUp.ImageOptions.Location = ImageLocation.MiddleCenter;
            buttonUp.Location = new Point(945, 153);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new Size(94, 22);
            buttonUp.StyleController = layoutControl1;
            buttonUp.TabIndex = 7;
            buttonUp.ToolTip = "Move row up";
            buttonUp.Click += new EventHandler(buttonUp_Click);

            // buttonDown
            buttonDown.ImageOptions.Image = (Image)resources.GetObject("buttonDown.ImageOptions.Image");
            buttonDown.ImageOptions.Location = ImageLocation.MiddleCenter;
            buttonDown.Location = new Point(945, 179);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new Size(94, 22);
            buttonDown.StyleController = layoutControl1;
            buttonDown.TabIndex = 9;
            buttonDown.ToolTip = "Move row down";
            buttonDown.Click += new EventHandler(buttonDown_Click);

            // buttonAddTemplateFile
            buttonAddTemplateFile.ImageOptions.Image = (Image)resources.GetObject("buttonAddTemplateFile.ImageOptions.Image");
            buttonAddTemplateFile.Location = new Point(844, 403);
            buttonAddTemplateFile.Name = "buttonAddTemplateFile";
            buttonAddTemplateFile.Size = new Size(195, 22);
            buttonAddTemplateFile.StyleController = layoutControl1;
            buttonAddTemplateFile.TabIndex = 13;
            buttonAddTemplateFile.Text = "Add Template...";
            buttonAddTemplateFile.Click += new EventHandler(buttonAddTemplateFile_Click);

            // buttonRemoveTemplateRow
            buttonRemoveTemplateRow.ImageOptions.Image = (Image)resources.GetObject("buttonRemoveTemplateRow.ImageOptions.Image");
            buttonRemoveTemplateRow.Location = new Point(844, 429);
            buttonRemoveTemplateRow.Name = "buttonRemoveTemplateRow";
            buttonRemoveTemplateRow.Size = new Size(195, 22);
            buttonRemoveTemplateRow.StyleController = layoutControl1;
            buttonRemoveTemplateRow.TabIndex = 14;
            buttonRemoveTemplateRow.Text = "Remove Template";
            buttonRemoveTemplateRow.Click += new EventHandler(buttonRemoveTemplateRow_Click);

            // buttonReadFromXmlFile
            buttonReadFromXmlFile.ImageOptions.Image = (Image)resources.GetObject("buttonReadFromXmlFile.ImageOptions.Image");
            buttonReadFromXmlFile.Location = new Point(844, 564);
            buttonReadFromXmlFile.Name = "buttonReadFromXmlFile";
            buttonReadFromXmlFile.Size = new Size(195, 22);
            buttonReadFromXmlFile.StyleController = layoutControl1;
            buttonReadFromXmlFile.TabIndex = 15;
            buttonReadFromXmlFile.Text = "Load from XML file";
            buttonReadFromXmlFile.Click += new EventHandler(buttonReadFromXmlFile_Click);

            // buttonApply
            buttonApply.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            buttonApply.Appearance.Options.UseFont = true;
            buttonApply.ImageOptions.Image = (Image)resources.GetObject("buttonApply.ImageOptions.Image");
            buttonApply.Location = new Point(621, 630);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(208, 22);
            buttonApply.StyleController = layoutControl1;
            buttonApply.TabIndex = 18;
            buttonApply.Text = "Verkställ";
            buttonApply.Click += new EventHandler(simpleButtonOK_Click);

            // buttonClose
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.ImageOptions.Image = (Image)resources.GetObject("buttonClose.ImageOptions.Image");
            buttonClose.Location = new Point(847, 630);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(192, 22);
            buttonClose.StyleController = layoutControl1;
            buttonClose.TabIndex = 19;
            buttonClose.Text = "Cancel";
            buttonClose.Click += new EventHandler(simpleButtonCancel_Click);

            // Root
            Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[]
            {
                emptySpaceItem1,
                layoutMetadataExchangeSettings,
                emptySpaceItem3,
                layoutMappingName,
                layoutMainSyncDirection,
                layoutTemplates,
                splitterItem1,
                emptySpaceItem4,
                emptySpaceItem5,
                emptySpaceItem6,
                emptySpaceItem7,
                emptySpaceItem8,
                emptySpaceItem9,
                layoutProjectWiseGlobalStorage,
                layoutReadProperties,
                layoutReadPWAttributes,
                layoutSetDateformat,
                layoutLookups,
                simpleSeparator1,
                layoutAddPropertyRow,
                emptySpaceItem10,
                emptySpaceItem11,
                layoutRemovePropertyRow,
                layoutUp,
                layoutDown,
                layoutAddTemplateFile,
                layoutRemoveTemplateRow,
                layoutControlItem9,
                emptySpaceItem12,
                layoutOK,
                layoutClose,
                emptySpaceItem2
            });
            Root.Name = "Root";
            Root.Size = new Size(1051, 665);
            Root.TextVisible = false;

            // emptySpaceItem1
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 578);
            emptySpaceItem1.MaxSize = new Size(0, 14);
            emptySpaceItem1.MinSize = new Size(10, 14);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(1031, 14);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new Size(0, 0);

            // layoutMetadataExchangeSettings
            layoutMetadataExchangeSettings.AppearanceItemCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            layoutMetadataExchangeSettings.AppearanceItemCaption.Options.UseFont = true;
            layoutMetadataExchangeSettings.Control = gcMetadataExchangeSettings;
            layoutMetadataExchangeSettings.Location = new Point(0, 38);
            layoutMetadataExchangeSettings.Name = "layoutMetadataExchangeSettings";
            layoutMetadataExchangeSettings.Size = new Size(834, 343);
            layoutMetadataExchangeSettings.TextLocation = Locations.Top;
            layoutMetadataExchangeSettings.TextSize = new Size(192, 13);

            // emptySpaceItem3
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.CustomizationFormText = "emptySpaceItem2";
            emptySpaceItem3.Location = new Point(313, 592);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(296, 53);
            emptySpaceItem3.Text = "emptySpaceItem2";
            emptySpaceItem3.TextSize = new Size(0, 0);

            // layoutMappingName
            layoutMappingName.Control = lookUpMappingName;
            layoutMappingName.Location = new Point(0, 0);
            layoutMappingName.Name = "layoutMappingName";
            layoutMappingName.Size = new Size(450, 28);
            layoutMappingName.Text = "Mapping Name";
            layoutMappingName.TextAlignMode = TextAlignModeItem.AutoSize;
            layoutMappingName.TextSize = new Size(70, 13);
            layoutMappingName.TextToControlDistance = 5;

            // layoutMainSyncDirection
            layoutMainSyncDirection.Control = comboBoxMainSyncDirection;
            layoutMainSyncDirection.Location = new Point(479, 0);
            layoutMainSyncDirection.MaxSize = new Size(356, 24);
            layoutMainSyncDirection.MinSize = new Size(356, 24);
            layoutMainSyncDirection.Name = "layoutMainSyncDirection";
            layoutMainSyncDirection.Size = new Size(356, 28);
            layoutMainSyncDirection.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutMainSyncDirection.Text = "Default Update Direction";
            layoutMainSyncDirection.TextAlignMode = TextAlignModeItem.AutoSize;
            layoutMainSyncDirection.TextSize = new Size(118, 13);
            layoutMainSyncDirection.TextToControlDistance = 5;

            // layoutTemplates
            layoutTemplates.AppearanceItemCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            layoutTemplates.AppearanceItemCaption.Options.UseFont = true;
            layoutTemplates.Control = gcTemplates;
            layoutTemplates.Location = new Point(0, 391);
            layoutTemplates.Name = "layoutTemplates";
            layoutTemplates.Size = new Size(832, 187);
            layoutTemplates.TextLocation = Locations.Top;
            layoutTemplates.TextSize = new Size(192, 13);

            // splitterItem1
            splitterItem1.AllowHotTrack = true;
            splitterItem1.Location = new Point(0, 381);
            splitterItem1.Name = "splitterItem1";
            splitterItem1.Size = new Size(1031, 10);

            // emptySpaceItem4
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(450, 0);
            emptySpaceItem4.MaxSize = new Size(29, 0);
            emptySpaceItem4.MinSize = new Size(29, 10);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(29, 28);
            emptySpaceItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new Size(0, 0);

            // emptySpaceItem5
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new Point(832, 443);
            emptySpaceItem5.MaxSize = new Size(199, 0);
            emptySpaceItem5.MinSize = new Size(199, 10);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new Size(199, 109);
            emptySpaceItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new Size(0, 0);

            // emptySpaceItem6
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(835, 341);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(196, 40);
            emptySpaceItem6.TextSize = new Size(0, 0);

            // emptySpaceItem7
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new Point(0, 28);
            emptySpaceItem7.MaxSize = new Size(0, 10);
            emptySpaceItem7.MinSize = new Size(10, 10);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new Size(1031, 10);
            emptySpaceItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem7.TextSize = new Size(0, 0);

            // emptySpaceItem8
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new Point(835, 0);
            emptySpaceItem8.MaxSize = new Size(196, 0);
            emptySpaceItem8.MinSize = new Size(196, 10);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new Size(196, 28);
            emptySpaceItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem8.TextSize = new Size(0, 0);

            // emptySpaceItem9
            emptySpaceItem9.AllowHotTrack = false;
            emptySpaceItem9.Location = new Point(835, 38);
            emptySpaceItem9.MaxSize = new Size(0, 11);
            emptySpaceItem9.MinSize = new Size(10, 11);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new Size(196, 11);
            emptySpaceItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem9.TextSize = new Size(0, 0);

            // layoutProjectWiseGlobalStorage
            layoutProjectWiseGlobalStorage.CaptionImageOptions.Image = ChaosDesktopExcelAddin.Properties.Resources.ProjectWise_16x16;
            layoutProjectWiseGlobalStorage.CustomizationFormText = "layoutProjectWiseGlobalStorage";
            layoutProjectWiseGlobalStorage.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlLoadFromProjectWise1,
                layoutControlSaveToProjectWise1
            });
            layoutProjectWiseGlobalStorage.Location = new Point(0, 592);
            layoutProjectWiseGlobalStorage.Name = "layoutProjectWiseGlobalStorage";
            layoutProjectWiseGlobalStorage.OptionsItemText.TextToControlDistance = 3;
            layoutProjectWiseGlobalStorage.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutProjectWiseGlobalStorage.Size = new Size(313, 53);

            // layoutControlLoadFromProjectWise1
            layoutControlLoadFromProjectWise1.Control = buttonLoadFromProjectWise;
            layoutControlLoadFromProjectWise1.ControlAlignment = ContentAlignment.TopLeft;
            layoutControlLoadFromProjectWise1.CustomizationFormText = "layoutControlLoadFromProjectWise";
            layoutControlLoadFromProjectWise1.Location = new Point(0, 0);
            layoutControlLoadFromProjectWise1.MaxSize = new Size(142, 22);
            layoutControlLoadFromProjectWise1.MinSize = new Size(142, 22);
            layoutControlLoadFromProjectWise1.Name = "layoutControlLoadFromProjectWise1";
            layoutControlLoadFromProjectWise1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlLoadFromProjectWise1.Size = new Size(142, 22);
            layoutControlLoadFromProjectWise1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlLoadFromProjectWise1.Text = "ProjectWise Global Storage";
            layoutControlLoadFromProjectWise1.TextAlignMode = TextAlignModeItem.AutoSize;
            layoutControlLoadFromProjectWise1.TextLocation = Locations.Top;
            layoutControlLoadFromProjectWise1.TextSize = new Size(0, 0);
            layoutControlLoadFromProjectWise1.TextToControlDistance = 0;
            layoutControlLoadFromProjectWise1.TextVisible = false;

            // layoutControlSaveToProjectWise1
            layoutControlSaveToProjectWise1.Control = buttonSaveToProjectWise;
            layoutControlSaveToProjectWise1.ControlAlignment = ContentAlignment.TopLeft;
            layoutControlSaveToProjectWise1.CustomizationFormText = "layoutControlSaveToProjectWise";
            layoutControlSaveToProjectWise1.Location = new Point(142, 0);
            layoutControlSaveToProjectWise1.MaxSize = new Size(161, 22);
            layoutControlSaveToProjectWise1.MinSize = new Size(161, 22);
            layoutControlSaveToProjectWise1.Name = "layoutControlSaveToProjectWise1";
            layoutControlSaveToProjectWise1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlSaveToProjectWise1.Size = new Size(161, 22);
            layoutControlSaveToProjectWise1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlSaveToProjectWise1.Text = "layoutControlSaveToProjectWise";
            layoutControlSaveToProjectWise1.TextSize = new Size(0, 0);
            layoutControlSaveToProjectWise1.TextVisible = false;

            // layoutReadProperties
            layoutReadProperties.Control = buttonReadProperties;
            layoutReadProperties.Location = new Point(835, 49);
            layoutReadProperties.Name = "layoutReadProperties";
            layoutReadProperties.Size = new Size(196, 26);
            layoutReadProperties.TextSize = new Size(0, 0);
            layoutReadProperties.TextVisible = false;

            // layoutReadPWAttributes
            layoutReadPWAttributes.Control = buttonLoadPWAttributes;
            layoutReadPWAttributes.Location = new Point(835, 75);
            layoutReadPWAttributes.Name = "layoutReadPWAttributes";
            layoutReadPWAttributes.Size = new Size(196, 26);
            layoutReadPWAttributes.TextSize = new Size(0, 0);
            layoutReadPWAttributes.TextVisible = false;

            // layoutSetDateformat
            layoutSetDateformat.Control = comboBoxEditDateFormat;
            layoutSetDateformat.ControlAlignment = ContentAlignment.TopLeft;
            layoutSetDateformat.CustomizationFormText = "Set Date Format";
            layoutSetDateformat.ImageOptions.Image = (Image)resources.GetObject("layoutSetDateformat.ImageOptions.Image");
            layoutSetDateformat.Location = new Point(835, 256);
            layoutSetDateformat.Name = "layoutSetDateformat";
            layoutSetDateformat.Size = new Size(196, 43);
            layoutSetDateformat.Text = "Set Date Format";
            layoutSetDateformat.TextLocation = Locations.Top;
            layoutSetDateformat.TextSize = new Size(192, 16);

            // layoutLookups
            layoutLookups.Control = buttonLookups;
            layoutLookups.ControlAlignment = ContentAlignment.TopLeft;
            layoutLookups.CustomizationFormText = "Lookups";
            layoutLookups.Location = new Point(835, 299);
            layoutLookups.Name = "layoutLookups";
            layoutLookups.Size = new Size(196, 42);
            layoutLookups.Text = "Lookups";
            layoutLookups.TextLocation = Locations.Top;
            layoutLookups.TextSize = new Size(192, 13);

            // simpleSeparator1
            simpleSeparator1.AllowHotTrack = false;
            simpleSeparator1.Location = new Point(834, 38);
            simpleSeparator1.Name = "simpleSeparator1";
            simpleSeparator1.Size = new Size(1, 343);

            // layoutAddPropertyRow
            layoutAddPropertyRow.Control = buttonAddPropertyRow;
            layoutAddPropertyRow.ControlAlignment = ContentAlignment.TopLeft;
            layoutAddPropertyRow.CustomizationFormText = "layoutAddPropertyRow";
            layoutAddPropertyRow.Location = new Point(835, 141);
            layoutAddPropertyRow.Name = "layoutAddPropertyRow";
            layoutAddPropertyRow.Size = new Size(98, 26);
            layoutAddPropertyRow.TextSize = new Size(0, 0);
            layoutAddPropertyRow.TextVisible = false;

            // emptySpaceItem10
            emptySpaceItem10.AllowHotTrack = false;
            emptySpaceItem10.Location = new Point(835, 193);
            emptySpaceItem10.MaxSize = new Size(196, 0);
            emptySpaceItem10.MinSize = new Size(196, 10);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new Size(196, 63);
            emptySpaceItem10.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem10.TextSize = new Size(0, 0);

            // emptySpaceItem11
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new Point(835, 101);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new Size(196, 40);
            emptySpaceItem11.TextSize = new Size(0, 0);

            // layoutRemovePropertyRow
            layoutRemovePropertyRow.Control = buttonRemovePropertyRow;
            layoutRemovePropertyRow.ControlAlignment = ContentAlignment.TopLeft;
            layoutRemovePropertyRow.CustomizationFormText = "layoutRemovePropertyRow";
            layoutRemovePropertyRow.Location = new Point(835, 167);
            layoutRemovePropertyRow.Name = "layoutRemovePropertyRow";
            layoutRemovePropertyRow.Size = new Size(98, 26);
            layoutRemovePropertyRow.TextSize = new Size(0, 0);
            layoutRemovePropertyRow.TextVisible = false;

            // layoutUp
            layoutUp.Control = buttonUp;
            layoutUp.ControlAlignment = ContentAlignment.TopLeft;
            layoutUp.CustomizationFormText = "layoutUp";
            layoutUp.Location = new Point(933, 141);
            layoutUp.Name = "layoutUp";
            layoutUp.Size = new Size(98, 26);
            layoutUp.TextSize = new Size(0, 0);
            layoutUp.TextVisible = false;

            // layoutDown
            layoutDown.Control = buttonDown;
            layoutDown.ControlAlignment = ContentAlignment.TopLeft;
            layoutDown.CustomizationFormText = "layoutDown";
            layoutDown.Location = new Point(933, 167);
            layoutDown.Name = "layoutDown";
            layoutDown.Size = new Size(98, 26);
            layoutDown.TextSize = new Size(0, 0);
            layoutDown.TextVisible = false;

            // layoutAddTemplateFile
            layoutAddTemplateFile.Control = buttonAddTemplateFile;
            layoutAddTemplateFile.ControlAlignment = ContentAlignment.TopLeft;
            layoutAddTemplateFile.CustomizationFormText = "layoutAddTemplateFile";
            layoutAddTemplateFile.Location = new Point(832, 391);
            layoutAddTemplateFile.Name = "layoutAddTemplateFile";
            layoutAddTemplateFile.Size = new Size(199, 26);
            layoutAddTemplateFile.TextSize = new Size(0, 0);
            layoutAddTemplateFile.TextVisible = false;

            // layoutRemoveTemplateRow
            layoutRemoveTemplateRow.Control = buttonRemoveTemplateRow;
            layoutRemoveTemplateRow.ControlAlignment = ContentAlignment.TopLeft;
            layoutRemoveTemplateRow.CustomizationFormText = "layoutRemoveTemplateRow";
            layoutRemoveTemplateRow.Location = new Point(832, 417);
            layoutRemoveTemplateRow.Name = "layoutRemoveTemplateRow";
            layoutRemoveTemplateRow.Size = new Size(199, 26);
            layoutRemoveTemplateRow.TextSize = new Size(0, 0);
            layoutRemoveTemplateRow.TextVisible = false;

            // layoutControlItem9
            layoutControlItem9.Control = buttonReadFromXmlFile;
            layoutControlItem9.ControlAlignment = ContentAlignment.TopLeft;
            layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            layoutControlItem9.Location = new Point(832, 552);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(199, 26);
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;

            // emptySpaceItem12
            emptySpaceItem12.AllowHotTrack = false;
            emptySpaceItem12.Location = new Point(609, 592);
            emptySpaceItem12.Name = "emptySpaceItem12";
            emptySpaceItem12.Size = new Size(422, 26);
            emptySpaceItem12.TextSize = new Size(0, 0);

            // layoutOK
            layoutOK.Control = buttonApply;
            layoutOK.ControlAlignment = ContentAlignment.TopLeft;
            layoutOK.CustomizationFormText = "layoutOK";
            layoutOK.Location = new Point(609, 618);
            layoutOK.MaxSize = new Size(212, 26);
            layoutOK.MinSize = new Size(212, 26);
            layoutOK.Name = "layoutOK";
            layoutOK.Size = new Size(212, 27);
            layoutOK.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutOK.Text = "layoutControlItem1";
            layoutOK.TextLocation = Locations.Left;
            layoutOK.TextSize = new Size(0, 0);
            layoutOK.TextVisible = false;

            // layoutClose
            layoutClose.Control = buttonClose;
            layoutClose.ControlAlignment = ContentAlignment.TopLeft;
            layoutClose.CustomizationFormText = "layoutClose";
            layoutClose.Location = new Point(835, 618);
            layoutClose.MaxSize = new Size(196, 26);
            layoutClose.MinSize = new Size(196, 26);
            layoutClose.Name = "layoutClose";
            layoutClose.Size = new Size(196, 27);
            layoutClose.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutClose.Text = "layoutControlItem2";
            layoutClose.TextLocation = Locations.Left;
            layoutClose.TextSize = new Size(0, 0);
            layoutClose.TextVisible = false;

            // emptySpaceItem2
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.CustomizationFormText = "emptySpaceItem1";
            emptySpaceItem2.Location = new Point(821, 618);
            emptySpaceItem2.MaxSize = new Size(14, 27);
            emptySpaceItem2.MinSize = new Size(14, 27);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(14, 27);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.Text = "emptySpaceItem1";
            emptySpaceItem2.TextSize = new Size(0, 0);

            // dockManager1
            dockManager1.AutoHideContainers.AddRange(new AutoHideContainer[] { hideContainerLeft });
            dockManager1.Form = this;
            dockManager1.TopZIndexControls.AddRange(new string[]
            {
                "DevExpress.XtraBars.BarDockControl",
                "DevExpress.XtraBars.StandaloneBarDockControl",
                "System.Windows.Forms.MenuStrip",
                "System.Windows.Forms.StatusStrip",
                "System.Windows.Forms.StatusBar",
                "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
                "DevExpress.XtraBars.Ribbon.RibbonControl",
                "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
                "DevExpress.XtraBars.Navigation.TileNavPane",
                "DevExpress.XtraBars.TabFormControl",
                "DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormControl",
                "DevExpress.XtraBars.ToolbarForm.ToolbarFormControl"
            });

            // hideContainerLeft
            hideContainerLeft.BackColor = Color.FromArgb(240, 240, 240);
            hideContainerLeft.Controls.Add(dockPanelProjectWiseAttributes);
            hideContainerLeft.Dock = DockStyle.Left;
            hideContainerLeft.Location = new Point(0, 0);
            hideContainerLeft.Name = "hideContainerLeft";
            hideContainerLeft.Size = new Size(21, 665);

            // dockPanelProjectWiseAttributes
            dockPanelProjectWiseAttributes.Controls.Add(dockPanel1_Container);
            dockPanelProjectWiseAttributes.Dock = DockingStyle.Left;
            dockPanelProjectWiseAttributes.ID = new Guid("43df519c-c984-46f0-995a-f646a1ed099b");
            dockPanelProjectWiseAttributes.Location = new Point(0, 0);
            dockPanelProjectWiseAttributes.Name = "dockPanelProjectWiseAttributes";
            dockPanelProjectWiseAttributes.OriginalSize = new Size(200, 200);
            dockPanelProjectWiseAttributes.SavedDock = DockingStyle.Left;
            dockPanelProjectWiseAttributes.SavedIndex = 0;
            dockPanelProjectWiseAttributes.Size = new Size(200, 665);
            dockPanelProjectWiseAttributes.Text = "ProjectWise Attributes";
            dockPanelProjectWiseAttributes.Visibility = DockVisibility.AutoHide;
            dockPanelProjectWiseAttributes.Expanding += new DockPanelCancelEventHandler(dockPanelProjectWiseAttributes_Expanding);

            // dockPanel1_Container
            dockPanel1_Container.Controls.Add(gcPwAttributes);
            dockPanel1_Container.Location = new Point(3, 26);
            dockPanel1_Container.Name = "dockPanel1_Container";
            dockPanel1_Container.Size = new Size(193, 636);
            dockPanel1_Container.TabIndex = 0;

            // gcPwAttributes
            gcPwAttributes.Dock = DockStyle.Fill;
            gcPwAttributes.Location = new Point(0, 0);
            gcPwAttributes.MainView = gvPwAttributes;
            gcPwAttributes.Name = "gcPwAttributes";
            gcPwAttributes.Size = new Size(193, 636);
            gcPwAttributes.TabIndex = 2;
            gcPwAttributes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvPwAttributes });

            // gvPwAttributes
            gvPwAttributes.GridControl = gcPwAttributes;
            gvPwAttributes.Name = "gvPwAttributes";
            gvPwAttributes.OptionsBehavior.Editable = false;
            gvPwAttributes.OptionsFind.AlwaysVisible = true;
            gvPwAttributes.OptionsFind.Behavior = FindPanelBehavior.Search;
            gvPwAttributes.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            gvPwAttributes.OptionsView.ShowFooter = true;
            gvPwAttributes.OptionsView.ShowGroupPanel = false;
            gvPwAttributes.ViewCaption = "Environment: - Interface: -";
            gvPwAttributes.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gvPwAttributes_CustomDrawCell);
            gvPwAttributes.CustomDrawRowFooter += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(gvPwAttributes_CustomDrawRowFooter);
            gvPwAttributes.CustomDrawFooter += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(gvPwAttributes_CustomDrawFooter);

            // FormMetadataExchangeSettings
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1072, 665);
            Controls.Add(layoutControl1);
            Controls.Add(hideContainerLeft);
            IconOptions.Icon = (Icon)resources.GetObject("FormMetadataExchangeSettings.IconOptions.Icon");
            Name = "FormMetadataExchangeSettings";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Metadata Exchange ProjectWise Settings";
            Load += new EventHandler(FormMetadataExchangeSettings_Load);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)gcTemplates).EndInit();
            ((ISupportInitialize)gvTemplates).EndInit();
            ((ISupportInitialize)repositoryItemButtonEditSelectTemplateFile).EndInit();
            ((ISupportInitialize)comboBoxMainSyncDirection.Properties).EndInit();
            ((ISupportInitialize)lookUpMappingName.Properties).EndInit();
            ((ISupportInitialize)gcMetadataExchangeSettings).EndInit();
            ((ISupportInitialize)gvMetadataExchangeSettings).EndInit();
            ((ISupportInitialize)comboBoxEditDateFormat.Properties).EndInit();
            ((ISupportInitialize)Root).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutMetadataExchangeSettings).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)layoutMappingName).EndInit();
            ((ISupportInitialize)layoutMainSyncDirection).EndInit();
            ((ISupportInitialize)layoutTemplates).EndInit();
            ((ISupportInitialize)splitterItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem6).EndInit();
            ((ISupportInitialize)emptySpaceItem7).EndInit();
            ((ISupportInitialize)emptySpaceItem8).EndInit();
            ((ISupportInitialize)emptySpaceItem9).EndInit();
            ((ISupportInitialize)layoutProjectWiseGlobalStorage).EndInit();
            ((ISupportInitialize)layoutControlLoadFromProjectWise1).EndInit();
            ((ISupportInitialize)layoutControlSaveToProjectWise1).EndInit();
            ((ISupportInitialize)layoutReadProperties).EndInit();
            ((ISupportInitialize)layoutReadPWAttributes).EndInit();
            ((ISupportInitialize)layoutSetDateformat).EndInit();
            ((ISupportInitialize)layoutLookups).EndInit();
            ((ISupportInitialize)simpleSeparator1).EndInit();
            ((ISupportInitialize)layoutAddPropertyRow).EndInit();
            ((ISupportInitialize)emptySpaceItem10).EndInit();
            ((ISupportInitialize)emptySpaceItem11).EndInit();
            ((ISupportInitialize)layoutRemovePropertyRow).EndInit();
            ((ISupportInitialize)layoutUp).EndInit();
            ((ISupportInitialize)layoutDown).EndInit();
            ((ISupportInitialize)layoutAddTemplateFile).EndInit();
            ((ISupportInitialize)layoutRemoveTemplateRow).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)emptySpaceItem12).EndInit();
            ((ISupportInitialize)layoutOK).EndInit();
            ((ISupportInitialize)layoutClose).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)dockManager1).EndInit();
            hideContainerLeft.ResumeLayout(false);
            dockPanelProjectWiseAttributes.ResumeLayout(false);
            dockPanel1_Container.ResumeLayout(false);
            ((ISupportInitialize)gcPwAttributes).EndInit();
            ((ISupportInitialize)gvPwAttributes).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
