/*
 * Dialog that lists table IDs, all checked at the start. Clicking OK copies the full IDs of the
 * checked entries into SelectedTables, which the caller reads after ShowDialog returns
 * DialogResult.OK.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ChaosDesktopWordAddin
{
    public class SelectUpdateJobDocumentTables : Form
    {
        private IContainer components;

        /// <summary>
        /// Readonly, so SelectedTables always returns this same list instance.
        /// </summary>
        private readonly List<string> selectedTables = new List<string>();
        private CheckedListBox clbTables;
        private CheckBox cbCollapseTables;
        private CheckBox cbSuppressRecordIds;
        private Button btCancel;
        private Button btOK;

        public SelectUpdateJobDocumentTables(IEnumerable<string> tableIds)
        {
            InitializeComponent();
            foreach (var id in tableIds)
            {
                var ci = new TableCheckListBoxItem();
                ci.Tag = id;
                // Only the text before the first "-" is shown; for example, "Costs-3f2a" is
                // displayed as "Costs", while Tag keeps the full ID.
                ci.Text = id.Split(new[] { "-" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                clbTables.Items.Add(ci, true);
            }
        }

        public List<string> SelectedTables
        {
            get
            {
                return selectedTables;
            }
        }

        private void btOK_Click(object sender, System.EventArgs e)
        {
            // The list is cleared first so that repeated OK clicks do not add the same IDs twice.
            SelectedTables.Clear();
            foreach (var item in clbTables.CheckedItems)
            {
                SelectedTables.Add(((TableCheckListBoxItem)item).Tag);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.clbTables = new System.Windows.Forms.CheckedListBox();
            this.cbCollapseTables = new System.Windows.Forms.CheckBox();
            this.cbSuppressRecordIds = new System.Windows.Forms.CheckBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clbTables
            // 
            this.clbTables.FormattingEnabled = true;
            this.clbTables.Location = new System.Drawing.Point(13, 13);
            this.clbTables.Name = "clbTables";
            this.clbTables.Size = new System.Drawing.Size(431, 184);
            this.clbTables.TabIndex = 0;
            // 
            // cbCollapseTables
            // 
            this.cbCollapseTables.AutoSize = true;
            this.cbCollapseTables.Location = new System.Drawing.Point(22, 208);
            this.cbCollapseTables.Name = "cbCollapseTables";
            this.cbCollapseTables.Size = new System.Drawing.Size(103, 17);
            this.cbCollapseTables.TabIndex = 1;
            this.cbCollapseTables.Text = "Collapse tables";
            this.cbCollapseTables.UseVisualStyleBackColor = true;
            // 
            // cbSuppressRecordIds
            // 
            this.cbSuppressRecordIds.AutoSize = true;
            this.cbSuppressRecordIds.Location = new System.Drawing.Point(153, 208);
            this.cbSuppressRecordIds.Name = "cbSuppressRecordIds";
            this.cbSuppressRecordIds.Size = new System.Drawing.Size(94, 17);
            this.cbSuppressRecordIds.TabIndex = 2;
            this.cbSuppressRecordIds.Text = "Suppress IDs";
            this.cbSuppressRecordIds.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(369, 205);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(288, 205);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // SelectUpdateJobDocumentTables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 240);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.cbSuppressRecordIds);
            this.Controls.Add(this.cbCollapseTables);
            this.Controls.Add(this.clbTables);
            this.Name = "SelectUpdateJobDocumentTables";
            this.Text = "Select document tables";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
