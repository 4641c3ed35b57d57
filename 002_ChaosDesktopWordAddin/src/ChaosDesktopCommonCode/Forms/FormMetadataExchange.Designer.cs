namespace ChaosDesktopCommonCode.Forms
{
    partial class FormMetadataExchange
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SimpleContextButton simpleContextButton1 = new DevExpress.Utils.SimpleContextButton();
            DevExpress.Utils.SimpleContextButton simpleContextButton2 = new DevExpress.Utils.SimpleContextButton();
            DevExpress.Utils.SimpleContextButton simpleContextButton3 = new DevExpress.Utils.SimpleContextButton();
            DevExpress.Utils.SimpleContextButton simpleContextButton4 = new DevExpress.Utils.SimpleContextButton();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMetadataExchange));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem3b = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem13a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem15a = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem21a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem22a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem23a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem24a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem25a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem26a = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem28a = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1a = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7a = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.checkEdit6);
            this.layoutControl1.Controls.Add(this.checkEdit2);
            this.layoutControl1.Controls.Add(this.simpleButton1);
            this.layoutControl1.Controls.Add(this.simpleButton4);
            this.layoutControl1.Controls.Add(this.checkEdit1);
            this.layoutControl1.Controls.Add(this.comboBoxEdit1);
            this.layoutControl1.Controls.Add(this.checkEdit5);
            this.layoutControl1.Controls.Add(this.checkEdit4);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.simpleButton3);
            this.layoutControl1.Controls.Add(this.simpleButton2);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1107, 133, 757, 540);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1012, 624);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            this.layoutControl1.GroupExpandChanged += new DevExpress.XtraLayout.Utils.LayoutGroupEventHandler(this.layoutControl1_GroupExpandChanged);
            // 
            // checkEdit6
            // 
            this.checkEdit6.Location = new System.Drawing.Point(24, 436);
            this.checkEdit6.Name = "checkEdit6";
            this.checkEdit6.Properties.Caption = "checkEdit3";
            this.checkEdit6.Size = new System.Drawing.Size(202, 20);
            this.checkEdit6.StyleController = this.layoutControl1;
            this.checkEdit6.TabIndex = 15;
            this.checkEdit6.CheckedChanged += new System.EventHandler(this.checkEdit6_CheckedChanged);
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(230, 412);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "checkEdit7";
            this.checkEdit2.Size = new System.Drawing.Size(220, 20);
            this.checkEdit2.StyleController = this.layoutControl1;
            this.checkEdit2.TabIndex = 14;
            this.checkEdit2.CheckedChanged += new System.EventHandler(this.checkEdit2_CheckedChanged);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(367, 484);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(83, 22);
            this.simpleButton1.StyleController = this.layoutControl1;
            this.simpleButton1.TabIndex = 13;
            this.simpleButton1.Text = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButton4
            // 
            this.simpleButton4.Location = new System.Drawing.Point(24, 510);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(426, 22);
            this.simpleButton4.StyleController = this.layoutControl1;
            this.simpleButton4.TabIndex = 12;
            this.simpleButton4.Text = "simpleButton2";
            this.simpleButton4.Click += new System.EventHandler(this.simpleButton4_Click);
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(24, 460);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "checkEdit8";
            this.checkEdit1.Size = new System.Drawing.Size(426, 20);
            this.checkEdit1.StyleController = this.layoutControl1;
            this.checkEdit1.TabIndex = 11;
            this.checkEdit1.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Location = new System.Drawing.Point(213, 484);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "Bitte Auswählen",
            "In Dokument",
            "In ZalsaVel",
            "Nur Dokument"});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit1.Size = new System.Drawing.Size(150, 20);
            this.comboBoxEdit1.StyleController = this.layoutControl1;
            this.comboBoxEdit1.TabIndex = 9;
            this.comboBoxEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.textEdit2_ButtonClick);
            // 
            // checkEdit5
            // 
            this.checkEdit5.Location = new System.Drawing.Point(24, 412);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Caption = "checkEdit5";
            this.checkEdit5.Size = new System.Drawing.Size(202, 20);
            this.checkEdit5.StyleController = this.layoutControl1;
            this.checkEdit5.TabIndex = 8;
            this.checkEdit5.CheckedChanged += new System.EventHandler(this.checkEdit5_CheckedChanged);
            // 
            // checkEdit4
            // 
            this.checkEdit4.Location = new System.Drawing.Point(230, 436);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = "checkEdit4";
            this.checkEdit4.Size = new System.Drawing.Size(220, 20);
            this.checkEdit4.StyleController = this.layoutControl1;
            this.checkEdit4.TabIndex = 7;
            this.checkEdit4.CheckedChanged += new System.EventHandler(this.checkEdit4_CheckedChanged);
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(12, 28);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gridControl1.Size = new System.Drawing.Size(988, 347);
            this.gridControl1.TabIndex = 4;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.HeaderPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.gridView1.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowBandMoving = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            simpleContextButton1.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
            simpleContextButton1.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Left;
            simpleContextButton1.Caption = "spellcheck";
            simpleContextButton1.Id = new System.Guid("0b8b6996-12cf-40d9-8e4c-bd9445f93060");
            simpleContextButton1.ImageOptionsCollection.ItemNormal.Image = ((System.Drawing.Image)(resources.GetObject("simpleContextButton1.ImageOptionsCollection.ItemNormal.Image")));
            simpleContextButton1.Name = "spellcheck";
            simpleContextButton2.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
            simpleContextButton2.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Left;
            simpleContextButton2.Caption = "ok";
            simpleContextButton2.Id = new System.Guid("d3847c73-8849-47a3-907a-e587e4facb3e");
            simpleContextButton2.ImageOptionsCollection.ItemNormal.Image = ((System.Drawing.Image)(resources.GetObject("simpleContextButton2.ImageOptionsCollection.ItemNormal.Image")));
            simpleContextButton2.Name = "ok";
            simpleContextButton3.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
            simpleContextButton3.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Left;
            simpleContextButton3.Caption = "toDoc";
            simpleContextButton3.Id = new System.Guid("363e3d2a-bc66-4fd1-b46a-a6d0d0b4eca4");
            simpleContextButton3.ImageOptionsCollection.ItemNormal.Image = ((System.Drawing.Image)(resources.GetObject("simpleContextButton3.ImageOptionsCollection.ItemNormal.Image")));
            simpleContextButton3.Name = "toDoc";
            simpleContextButton4.AlignmentOptions.Panel = DevExpress.Utils.ContextItemPanel.Center;
            simpleContextButton4.AlignmentOptions.Position = DevExpress.Utils.ContextItemPosition.Left;
            simpleContextButton4.Caption = "toPW";
            simpleContextButton4.Id = new System.Guid("bb7d016f-7583-44f8-9d91-cf70c247f461");
            simpleContextButton4.ImageOptionsCollection.ItemNormal.Image = ((System.Drawing.Image)(resources.GetObject("simpleContextButton4.ImageOptionsCollection.ItemNormal.Image")));
            simpleContextButton4.Name = "toPW";
            this.repositoryItemImageComboBox1.ContextButtons.Add(simpleContextButton1);
            this.repositoryItemImageComboBox1.ContextButtons.Add(simpleContextButton2);
            this.repositoryItemImageComboBox1.ContextButtons.Add(simpleContextButton3);
            this.repositoryItemImageComboBox1.ContextButtons.Add(simpleContextButton4);
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // simpleButton3
            // 
            this.simpleButton3.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.simpleButton3.Appearance.Options.UseFont = true;
            this.simpleButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButton3.Location = new System.Drawing.Point(642, 590);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(224, 22);
            this.simpleButton3.StyleController = this.layoutControl1;
            this.simpleButton3.TabIndex = 5;
            this.simpleButton3.Text = "OK";
            this.simpleButton3.Click += new System.EventHandler(this.simpleButton3_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton2.Location = new System.Drawing.Point(890, 590);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(110, 22);
            this.simpleButton2.StyleController = this.layoutControl1;
            this.simpleButton2.TabIndex = 6;
            this.simpleButton2.Text = "simpleButton2";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.layoutControlGroup3,
            this.layoutControlGroup2,
            this.layoutControlItem28a,
            this.layoutControlItem1a,
            this.layoutControlItem7a,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1012, 624);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem13.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem13.Control = this.gridControl1;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(992, 367);
            this.layoutControlItem13.Text = "Metadaten für Dokument mit dem ZalsaVel-Client";
            this.layoutControlItem13.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem13.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.ExpandButtonVisible = true;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.layoutControlItem21,
            this.layoutControlItem23,
            this.layoutControlItem15,
            this.layoutControlItem19,
            this.layoutControlItem8,
            this.layoutControlItem20,
            this.layoutControlItem7,
            this.layoutControlItem22});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 367);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(454, 191);
            this.layoutControlGroup3.Text = "Einstellungen";
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.checkEdit4;
            this.layoutControlItem14.Location = new System.Drawing.Point(206, 24);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(224, 24);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.checkEdit1;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(430, 24);
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.simpleButton4;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 98);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(430, 26);
            this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem23.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.AllowHotTrack = false;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 124);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(430, 22);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.checkEdit6;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(206, 24);
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.checkEdit5;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(206, 24);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.checkEdit2;
            this.layoutControlItem20.Location = new System.Drawing.Point(206, 0);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(224, 24);
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.comboBoxEdit1;
            this.layoutControlItem7.CustomizationFormText = "layoutControlItem7";
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(343, 26);
            this.layoutControlItem7.Text = "layoutControlItem7";
            this.layoutControlItem7.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(184, 13);
            this.layoutControlItem7.TextToControlDistance = 5;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.simpleButton1;
            this.layoutControlItem22.Location = new System.Drawing.Point(343, 72);
            this.layoutControlItem22.MaxSize = new System.Drawing.Size(87, 26);
            this.layoutControlItem22.MinSize = new System.Drawing.Size(87, 26);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(87, 26);
            this.layoutControlItem22.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem22.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.ExpandButtonVisible = true;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem6,
            this.layoutControlItem3b,
            this.layoutControlItem17,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem13a,
            this.layoutControlItem16,
            this.layoutControlItem15a,
            this.layoutControlItem21a,
            this.layoutControlItem22a,
            this.layoutControlItem23a,
            this.layoutControlItem24a,
            this.layoutControlItem25a,
            this.layoutControlItem26a});
            this.layoutControlGroup2.Location = new System.Drawing.Point(454, 367);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(538, 191);
            this.layoutControlGroup2.Text = "Änderungen";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AllowHotTrack = false;
            this.layoutControlItem1.Location = new System.Drawing.Point(83, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem1.Text = "Eigenschaft soll Werte austauschen";
            this.layoutControlItem1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(135, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AllowHotTrack = false;
            this.layoutControlItem2.Location = new System.Drawing.Point(83, 17);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem2.Text = "        Wert aus DMS für Dokument nutzen";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(267, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AllowHotTrack = false;
            this.layoutControlItem3.Location = new System.Drawing.Point(83, 34);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem3.Text = "        Wert aus Dokument für DMS nutzen";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.AllowHotTrack = false;
            this.layoutControlItem6.AppearanceItemCaption.BackColor = System.Drawing.Color.Gray;
            this.layoutControlItem6.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem6.AppearanceItemCaption.ForeColor = System.Drawing.Color.Yellow;
            this.layoutControlItem6.AppearanceItemCaption.Options.UseBackColor = true;
            this.layoutControlItem6.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem6.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem6.Text = "Sollwert";
            this.layoutControlItem6.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(18, 13);
            // 
            // layoutControlItem3b
            // 
            this.layoutControlItem3b.AllowHotTrack = false;
            this.layoutControlItem3b.AppearanceItemCaption.BackColor = System.Drawing.Color.Gray;
            this.layoutControlItem3b.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem3b.AppearanceItemCaption.ForeColor = System.Drawing.Color.Yellow;
            this.layoutControlItem3b.AppearanceItemCaption.Options.UseBackColor = true;
            this.layoutControlItem3b.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem3b.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlItem3b.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3b.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem3b.Location = new System.Drawing.Point(0, 34);
            this.layoutControlItem3b.Name = "layoutControlItem3b";
            this.layoutControlItem3b.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem3b.Text = "ZalsaVel";
            this.layoutControlItem3b.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem3b.TextSize = new System.Drawing.Size(18, 13);
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.AllowHotTrack = false;
            this.layoutControlItem17.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem17.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem17.Text = "ABC";
            this.layoutControlItem17.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(55, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AllowHotTrack = false;
            this.layoutControlItem11.AppearanceItemCaption.BackColor = System.Drawing.Color.Gray;
            this.layoutControlItem11.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.layoutControlItem11.AppearanceItemCaption.ForeColor = System.Drawing.Color.Yellow;
            this.layoutControlItem11.AppearanceItemCaption.Options.UseBackColor = true;
            this.layoutControlItem11.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem11.AppearanceItemCaption.Options.UseForeColor = true;
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem11.Text = "Wort";
            this.layoutControlItem11.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(16, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AllowHotTrack = false;
            this.layoutControlItem12.Location = new System.Drawing.Point(83, 51);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem12.Text = "        Eigenschaft nur in Dokument vorhanden";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlItem13a
            // 
            this.layoutControlItem13a.AllowHotTrack = false;
            this.layoutControlItem13a.AppearanceItemCaption.BackColor = System.Drawing.Color.LightGreen;
            this.layoutControlItem13a.AppearanceItemCaption.Options.UseBackColor = true;
            this.layoutControlItem13a.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem13a.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem13a.Location = new System.Drawing.Point(0, 68);
            this.layoutControlItem13a.Name = "layoutControlItem13a";
            this.layoutControlItem13a.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem13a.Text = "Übereinst.";
            this.layoutControlItem13a.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem13a.TextSize = new System.Drawing.Size(23, 13);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.AllowHotTrack = false;
            this.layoutControlItem16.Location = new System.Drawing.Point(83, 68);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem16.Text = "        Werte übereinstimmend";
            this.layoutControlItem16.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlItem15a
            // 
            this.layoutControlItem15a.AllowHotTrack = false;
            this.layoutControlItem15a.Location = new System.Drawing.Point(0, 136);
            this.layoutControlItem15a.MaxSize = new System.Drawing.Size(0, 10);
            this.layoutControlItem15a.MinSize = new System.Drawing.Size(10, 10);
            this.layoutControlItem15a.Name = "layoutControlItem15a";
            this.layoutControlItem15a.Size = new System.Drawing.Size(514, 10);
            this.layoutControlItem15a.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem15a.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem21a
            // 
            this.layoutControlItem21a.AllowHotTrack = false;
            this.layoutControlItem21a.AppearanceItemCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.layoutControlItem21a.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem21a.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem21a.ImageOptions.Image = global::ChaosDesktopCommonCode.Forms.MyResources.lock16;
            this.layoutControlItem21a.Location = new System.Drawing.Point(0, 102);
            this.layoutControlItem21a.Name = "layoutControlItem21a";
            this.layoutControlItem21a.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem21a.Text = "ABC";
            this.layoutControlItem21a.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem21a.TextSize = new System.Drawing.Size(3, 13);
            // 
            // layoutControlItem22a
            // 
            this.layoutControlItem22a.AllowHotTrack = false;
            this.layoutControlItem22a.Location = new System.Drawing.Point(83, 102);
            this.layoutControlItem22a.Name = "layoutControlItem22a";
            this.layoutControlItem22a.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem22a.Text = "        Eigenschaft gesperrt";
            this.layoutControlItem22a.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlItem23a
            // 
            this.layoutControlItem23a.AllowHotTrack = false;
            this.layoutControlItem23a.AppearanceItemCaption.BackColor = System.Drawing.Color.LightCoral;
            this.layoutControlItem23a.AppearanceItemCaption.Options.UseBackColor = true;
            this.layoutControlItem23a.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem23a.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem23a.Location = new System.Drawing.Point(0, 85);
            this.layoutControlItem23a.Name = "layoutControlItem23a";
            this.layoutControlItem23a.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem23a.Text = "fehlt";
            this.layoutControlItem23a.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem23a.TextSize = new System.Drawing.Size(19, 13);
            // 
            // layoutControlItem24a
            // 
            this.layoutControlItem24a.AllowHotTrack = false;
            this.layoutControlItem24a.Location = new System.Drawing.Point(83, 85);
            this.layoutControlItem24a.Name = "layoutControlItem24a";
            this.layoutControlItem24a.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem24a.Text = "        Eigenschaft im Dokument nicht vorhanden";
            this.layoutControlItem24a.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlItem25a
            // 
            this.layoutControlItem25a.AllowHotTrack = false;
            this.layoutControlItem25a.Location = new System.Drawing.Point(83, 119);
            this.layoutControlItem25a.Name = "layoutControlItem25a";
            this.layoutControlItem25a.Size = new System.Drawing.Size(431, 17);
            this.layoutControlItem25a.Text = "        Falsche Formatierung der Eigenschaft";
            this.layoutControlItem25a.TextSize = new System.Drawing.Size(333, 13);
            // 
            // layoutControlItem26a
            // 
            this.layoutControlItem26a.AllowHotTrack = false;
            this.layoutControlItem26a.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem26a.ImageOptions.Image = global::ChaosDesktopCommonCode.Forms.MyResources.eigenschaft2_15;
            this.layoutControlItem26a.Location = new System.Drawing.Point(0, 119);
            this.layoutControlItem26a.Name = "layoutControlItem26a";
            this.layoutControlItem26a.Size = new System.Drawing.Size(83, 17);
            this.layoutControlItem26a.Text = "ABC";
            this.layoutControlItem26a.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem26a.TextSize = new System.Drawing.Size(3, 13);
            // 
            // layoutControlItem28a
            // 
            this.layoutControlItem28a.AllowHotTrack = false;
            this.layoutControlItem28a.Location = new System.Drawing.Point(0, 578);
            this.layoutControlItem28a.MaxSize = new System.Drawing.Size(0, 18);
            this.layoutControlItem28a.MinSize = new System.Drawing.Size(10, 18);
            this.layoutControlItem28a.Name = "layoutControlItem28a";
            this.layoutControlItem28a.Size = new System.Drawing.Size(630, 26);
            this.layoutControlItem28a.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem28a.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1a
            // 
            this.layoutControlItem1a.AllowHotTrack = false;
            this.layoutControlItem1a.Location = new System.Drawing.Point(858, 578);
            this.layoutControlItem1a.MaxSize = new System.Drawing.Size(20, 0);
            this.layoutControlItem1a.MinSize = new System.Drawing.Size(20, 10);
            this.layoutControlItem1a.Name = "layoutControlItem1a";
            this.layoutControlItem1a.Size = new System.Drawing.Size(20, 26);
            this.layoutControlItem1a.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1a.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7a
            // 
            this.layoutControlItem7a.Control = this.simpleButton3;
            this.layoutControlItem7a.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem7a.CustomizationFormText = "layoutControlItem7a";
            this.layoutControlItem7a.Location = new System.Drawing.Point(630, 578);
            this.layoutControlItem7a.MaxSize = new System.Drawing.Size(228, 26);
            this.layoutControlItem7a.MinSize = new System.Drawing.Size(228, 26);
            this.layoutControlItem7a.Name = "layoutControlItem7a";
            this.layoutControlItem7a.Size = new System.Drawing.Size(228, 26);
            this.layoutControlItem7a.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7a.Text = "layoutControlItem7a";
            this.layoutControlItem7a.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem7a.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7a.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.simpleButton2;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(878, 578);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(114, 26);
            this.layoutControlItem4.Text = "layoutControlItem7a";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.AllowHotTrack = false;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 558);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(0, 20);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(10, 20);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(992, 20);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // FormMetadataExchange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1012, 624);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormMetadataExchange.IconOptions.Icon")));
            this.Name = "FormMetadataExchange";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Abweichungen suchen und korrigieren (PW-Metadaten)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMetadataExchange_FormClosing);
            this.Load += new System.EventHandler(this.FormMetadataExchange_Load);
            this.Shown += new System.EventHandler(this.FormMetadataExchange_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7a;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.CheckEdit checkEdit5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem1;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem6;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem3b;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem17;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem11;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem12;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem13a;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem16;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem15;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem15a;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem21a;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem22a;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem23a;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem24a;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem1a;
        private DevExpress.XtraEditors.CheckEdit checkEdit6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem28a;
        private DevExpress.XtraLayout.EmptySpaceItem layoutControlItem5;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem25a;
        private DevExpress.XtraLayout.SimpleLabelItem layoutControlItem26a;
    }
}
