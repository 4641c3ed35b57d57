namespace ChaosDesktopExcelAddin
{
    partial class RibbonChaosDesktop
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.projectWiseGroup = this.Factory.CreateRibbonGroup();
            this.btnStartChaosDesktop = this.Factory.CreateRibbonButton();
            this.btnUpdate = this.Factory.CreateRibbonButton();
            this.btnInsert = this.Factory.CreateRibbonButton();
            this.editMetadataButton = this.Factory.CreateRibbonButton();
            this.ProjectWiseLoginButton = this.Factory.CreateRibbonButton();
            this.ProjectWiseLogoutButton = this.Factory.CreateRibbonButton();
            this.ProjectWiseMetadataSyncButton = this.Factory.CreateRibbonButton();
            this.buttonSettings = this.Factory.CreateRibbonButton();
            this.tab1.Label = "Chaos Desktop";
            this.tab1.Name = "tab1";
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.projectWiseGroup);
            this.group1.Label = "Chaos Desktop";
            this.group1.Name = "group1";
            this.projectWiseGroup.Label = "ProjectWise";
            this.projectWiseGroup.Name = "projectWiseGroup";
            this.btnStartChaosDesktop.Label = "Chaos Desktop";
            this.btnStartChaosDesktop.Name = "btnStartChaosDesktop";
            this.btnStartChaosDesktop.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStartChaosDesktop_Click);
            this.group1.Items.Add(this.btnStartChaosDesktop);
            this.btnUpdate.Label = "Update";
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnUpdate_Click);
            this.group1.Items.Add(this.btnUpdate);
            this.btnInsert.Label = "Insert";
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnInsert_Click);
            this.group1.Items.Add(this.btnInsert);
            this.editMetadataButton.Label = "Edit metadata";
            this.editMetadataButton.Name = "editMetadataButton";
            this.editMetadataButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.editMetadataButton_Click);
            this.group1.Items.Add(this.editMetadataButton);
            this.ProjectWiseLoginButton.Label = "Login";
            this.ProjectWiseLoginButton.Name = "ProjectWiseLoginButton";
            this.ProjectWiseLoginButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ProjectWiseLoginButton_Click);
            this.projectWiseGroup.Items.Add(this.ProjectWiseLoginButton);
            this.ProjectWiseLogoutButton.Label = "Logout";
            this.ProjectWiseLogoutButton.Name = "ProjectWiseLogoutButton";
            this.ProjectWiseLogoutButton.Enabled = false;
            this.ProjectWiseLogoutButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ProjectWiseLogoutButton_Click);
            this.projectWiseGroup.Items.Add(this.ProjectWiseLogoutButton);
            this.ProjectWiseMetadataSyncButton.Label = "Metadata sync";
            this.ProjectWiseMetadataSyncButton.Name = "ProjectWiseMetadataSyncButton";
            this.ProjectWiseMetadataSyncButton.Enabled = false;
            this.ProjectWiseMetadataSyncButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ProjectWiseMetadataSyncButton_Click);
            this.projectWiseGroup.Items.Add(this.ProjectWiseMetadataSyncButton);
            this.buttonSettings.Label = "Mappings";
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Enabled = false;
            this.buttonSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonSettings_Click);
            this.projectWiseGroup.Items.Add(this.buttonSettings);
            this.Name = "RibbonChaosDesktop";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.RibbonChaosDesktop_Load);
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup projectWiseGroup;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnStartChaosDesktop;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnUpdate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnInsert;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton editMetadataButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ProjectWiseLoginButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ProjectWiseLogoutButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ProjectWiseMetadataSyncButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonSettings;
        private ListAllChaosDesktopProjects.Controls.FormSelectChaosProject2 FORMSelectProject;
    }
}
