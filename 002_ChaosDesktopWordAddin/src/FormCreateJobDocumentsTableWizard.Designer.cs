namespace ChaosDesktopWordAddin
{
    partial class FormCreateJobDocumentsTableWizard
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCreateJobDocumentsTableWizard));
            this.wizardControl1 = new AeroWizard.WizardControl();
            this.wizardPage1 = new AeroWizard.WizardPage();
            this.lblErrMsg = new System.Windows.Forms.Label();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.wizardPage2 = new AeroWizard.WizardPage();
            this.btnUnselectAll = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lbSelectedMetatypes = new System.Windows.Forms.ListBox();
            this.lbAvailableMetatypes = new System.Windows.Forms.ListBox();
            this.wizardPage3 = new AeroWizard.WizardPage();
            this.cbIncludeSubJobs = new System.Windows.Forms.CheckBox();
            this.lblSummary = new System.Windows.Forms.Label();
            this.cbTable = new System.Windows.Forms.CheckBox();
            this.cbIncludeEmptyParent = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardPage1.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            this.wizardPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.BackColor = System.Drawing.Color.White;
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizardControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.Add(this.wizardPage1);
            this.wizardControl1.Pages.Add(this.wizardPage2);
            this.wizardControl1.Pages.Add(this.wizardPage3);
            this.wizardControl1.Size = new System.Drawing.Size(564, 383);
            this.wizardControl1.TabIndex = 0;
            this.wizardControl1.Title = "Job Documents Table";
            // 
            // wizardPage1
            // 
            this.wizardPage1.Controls.Add(this.lblErrMsg);
            this.wizardPage1.Controls.Add(this.lblWelcome);
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(517, 229);
            this.wizardPage1.TabIndex = 0;
            this.wizardPage1.Text = "Welcome";
            // 
            // lblErrMsg
            // 
            this.lblErrMsg.AutoSize = true;
            this.lblErrMsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrMsg.Location = new System.Drawing.Point(3, 141);
            this.lblErrMsg.MaximumSize = new System.Drawing.Size(400, 0);
            this.lblErrMsg.Name = "lblErrMsg";
            this.lblErrMsg.Size = new System.Drawing.Size(108, 15);
            this.lblErrMsg.TabIndex = 2;
            this.lblErrMsg.Text = "lblErrMsg";
            this.lblErrMsg.Visible = false;
            // 
            // lblWelcome
            // 
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.Location = new System.Drawing.Point(3, 0);
            this.lblWelcome.MaximumSize = new System.Drawing.Size(400, 0);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(83, 15);
            this.lblWelcome.TabIndex = 1;
            this.lblWelcome.Text = "lblWelcome";
            // 
            // wizardPage2
            // 
            this.wizardPage2.Controls.Add(this.btnUnselectAll);
            this.wizardPage2.Controls.Add(this.btnSelectAll);
            this.wizardPage2.Controls.Add(this.btnRemove);
            this.wizardPage2.Controls.Add(this.btnAdd);
            this.wizardPage2.Controls.Add(this.lbSelectedMetatypes);
            this.wizardPage2.Controls.Add(this.lbAvailableMetatypes);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.NextPage = this.wizardPage3;
            this.wizardPage2.Size = new System.Drawing.Size(517, 229);
            this.wizardPage2.TabIndex = 2;
            this.wizardPage2.Text = "Choose metatypes";
            this.wizardPage2.Enter += new System.EventHandler(this.wizardPage2_Enter);
            // 
            // btnUnselectAll
            // 
            this.btnUnselectAll.Location = new System.Drawing.Point(397, 160);
            this.btnUnselectAll.Name = "btnUnselectAll";
            this.btnUnselectAll.Size = new System.Drawing.Size(75, 23);
            this.btnUnselectAll.TabIndex = 6;
            this.btnUnselectAll.Text = "Down";
            this.btnUnselectAll.UseVisualStyleBackColor = true;
            this.btnUnselectAll.Click += new System.EventHandler(this.btnMoveMtDown_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(316, 160);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 5;
            this.btnSelectAll.Text = "Up";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnMoveMtUp_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(211, 83);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(211, 54);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lbSelectedMetatypes
            // 
            this.lbSelectedMetatypes.FormattingEnabled = true;
            this.lbSelectedMetatypes.ItemHeight = 15;
            this.lbSelectedMetatypes.Location = new System.Drawing.Point(292, 0);
            this.lbSelectedMetatypes.Name = "lbSelectedMetatypes";
            this.lbSelectedMetatypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSelectedMetatypes.Size = new System.Drawing.Size(202, 139);
            this.lbSelectedMetatypes.TabIndex = 2;
            // 
            // lbAvailableMetatypes
            // 
            this.lbAvailableMetatypes.FormattingEnabled = true;
            this.lbAvailableMetatypes.ItemHeight = 15;
            this.lbAvailableMetatypes.Location = new System.Drawing.Point(3, 3);
            this.lbAvailableMetatypes.Name = "lbAvailableMetatypes";
            this.lbAvailableMetatypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAvailableMetatypes.Size = new System.Drawing.Size(202, 139);
            this.lbAvailableMetatypes.TabIndex = 1;
            // 
            // wizardPage3
            // 
            this.wizardPage3.Controls.Add(this.cbIncludeEmptyParent);
            this.wizardPage3.Controls.Add(this.cbIncludeSubJobs);
            this.wizardPage3.Controls.Add(this.lblSummary);
            this.wizardPage3.Controls.Add(this.cbTable);
            this.wizardPage3.IsFinishPage = true;
            this.wizardPage3.Name = "wizardPage3";
            this.wizardPage3.Size = new System.Drawing.Size(517, 229);
            this.wizardPage3.TabIndex = 3;
            this.wizardPage3.Text = "Summary";
            this.wizardPage3.Commit += new System.EventHandler<AeroWizard.WizardPageConfirmEventArgs>(this.wizardControl1_Finished);
            // 
            // cbIncludeSubJobs
            // 
            this.cbIncludeSubJobs.AutoSize = true;
            this.cbIncludeSubJobs.Location = new System.Drawing.Point(29, 94);
            this.cbIncludeSubJobs.Name = "cbIncludeSubJobs";
            this.cbIncludeSubJobs.Size = new System.Drawing.Size(112, 19);
            this.cbIncludeSubJobs.TabIndex = 3;
            this.cbIncludeSubJobs.Text = "Include sub jobs";
            this.cbIncludeSubJobs.UseVisualStyleBackColor = true;
            this.cbIncludeSubJobs.Click += new System.EventHandler(this.cbIncludeSubJobs_Clicked);
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Location = new System.Drawing.Point(3, 0);
            this.lblSummary.MaximumSize = new System.Drawing.Size(400, 0);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(64, 15);
            this.lblSummary.TabIndex = 2;
            this.lblSummary.Text = "lblSummary";
            // 
            // cbTable
            // 
            this.cbTable.AutoSize = true;
            this.cbTable.Location = new System.Drawing.Point(6, 68);
            this.cbTable.Name = "cbTable";
            this.cbTable.Size = new System.Drawing.Size(119, 19);
            this.cbTable.TabIndex = 1;
            this.cbTable.Text = "Update table";
            this.cbTable.UseVisualStyleBackColor = true;
            this.cbTable.CheckStateChanged += new System.EventHandler(this.cbTable_CheckStateChanged);
            // 
            // cbIncludeEmptyParent
            // 
            this.cbIncludeEmptyParent.AutoSize = true;
            this.cbIncludeEmptyParent.Location = new System.Drawing.Point(29, 119);
            this.cbIncludeEmptyParent.Name = "cbIncludeEmptyParent";
            this.cbIncludeEmptyParent.Size = new System.Drawing.Size(139, 19);
            this.cbIncludeEmptyParent.TabIndex = 4;
            this.cbIncludeEmptyParent.Text = "Include empty parent";
            this.cbIncludeEmptyParent.UseVisualStyleBackColor = true;
            // 
            // FormCreateJobDocumentsTableWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 383);
            this.Controls.Add(this.wizardControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormCreateJobDocumentsTableWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Job Documents Table";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardPage1.ResumeLayout(false);
            this.wizardPage1.PerformLayout();
            this.wizardPage2.ResumeLayout(false);
            this.wizardPage3.ResumeLayout(false);
            this.wizardPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private AeroWizard.WizardControl wizardControl1;
        private AeroWizard.WizardPage wizardPage1;
        private AeroWizard.WizardPage wizardPage2;
        private AeroWizard.WizardPage wizardPage3;
        private System.Windows.Forms.CheckBox cbTable;
        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.CheckBox cbIncludeSubJobs;
        private System.Windows.Forms.ListBox lbSelectedMetatypes;
        private System.Windows.Forms.ListBox lbAvailableMetatypes;
        private System.Windows.Forms.Button btnUnselectAll;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblErrMsg;
        private System.Windows.Forms.CheckBox cbIncludeEmptyParent;
    }
}
