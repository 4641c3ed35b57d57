/*
 * Runs a three-page wizard in which the user picks and orders metatypes for a job documents table
 * and sets three options. The constructor fills the available list and localizes the texts. The
 * add and remove buttons move items between the two list boxes. The up and down buttons reorder
 * the chosen list. The page-2 Next button is enabled only while the chosen list has items. Results
 * become visible through the public properties only after the final page's Commit runs
 * wizardControl1_Finished, so callers should read them after the wizard finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AeroWizard;

namespace ChaosDesktopWordAddin
{

    public partial class FormCreateJobDocumentsTableWizard : Form
    {
        #region fields and variables

        /// <summary>
        /// The job passed in to the constructor; the wizard only stores it and hands it back.
        /// </summary>
        private Bratenix.ChaosKernel.Api.IJob m_selectedJob;
        /// <summary>
        /// Starts empty and is filled only on Commit, in the order of the chosen list.
        /// </summary>
        private List<Bratenix.ChaosKernel.Api.IMetaType> m_selectedMetatypes;
        private bool updateTable;
        private bool m_IncludeSubJobs;

        private bool m_IncludeEmptyParent;
        #endregion  fields and variables

        #region constructor

        /// <summary>
        /// A null metadata argument leaves the available list empty and shows the error label.
        /// Nothing can then be chosen, so page 2 never allows Next.
        /// </summary>
        public FormCreateJobDocumentsTableWizard(Bratenix.ChaosKernel.Api.IJob job, IEnumerable<Bratenix.ChaosKernel.Api.IMetaType> metadata)
        {
            this.InitializeComponent();
            this.lblErrMsg.Visible = false;
            this.wizardControl1.Title = LanguageStrings.Job_Documents_Table;
            this.wizardControl1.NextButtonText = LanguageStrings.Next;
            this.wizardControl1.CancelButtonText = LanguageStrings.Cancel;
            this.wizardControl1.FinishButtonText = LanguageStrings.Finish;
            wizardPage1.Text = LanguageStrings.Welcome;
            lblWelcome.Text = LanguageStrings.The_wizard_helps_users_to_create_a_list_of_documents_table;

            wizardPage2.Text = LanguageStrings.Choose_metatypes_to_display;
            btnSelectAll.Text = LanguageStrings.Select_All;
            btnUnselectAll.Text = LanguageStrings.Unselect_All;

            wizardPage3.Text = LanguageStrings.Summary;
            lblSummary.Text = LanguageStrings.The_wizard_has_gathered_the_following_information;
            cbTable.Text = LanguageStrings.Update_table_if_already_exists;
            cbIncludeSubJobs.Text = LanguageStrings.Include_sub_Jobs;
            // Disabled at start because the update-table box starts unchecked;
            // cbTable_CheckStateChanged enables it.
            cbIncludeSubJobs.Enabled = false;

            cbIncludeEmptyParent.Text = LanguageStrings.Include_Empty_Parent_Document_Subsets;
            // Stays disabled until the sub-jobs box is clicked checked.
            cbIncludeEmptyParent.Enabled = false;

            this.SelectedJob = job;
            this.SelectedMetatypes = new List<Bratenix.ChaosKernel.Api.IMetaType>();

            // Both list boxes show each metatype through its Description property rather than its
            // ToString.
            this.lbAvailableMetatypes.DisplayMember = "Description";
            this.lbSelectedMetatypes.DisplayMember = "Description";

            if (metadata != null)
            {
                foreach (Bratenix.ChaosKernel.Api.IMetaType metatype in metadata)
                {
                    this.lbAvailableMetatypes.Items.Add(metatype);
                }
            }
            else
            {
                lblErrMsg.Text = LanguageStrings.Failed_to_get_job_metadata;
                lblErrMsg.Visible = true;
            }
        }

        #endregion constructors

        #region properties
        public Bratenix.ChaosKernel.Api.IJob SelectedJob
        {
            get { return this.m_selectedJob; }
            set { this.m_selectedJob = value; }
        }

        public List<Bratenix.ChaosKernel.Api.IMetaType> SelectedMetatypes
        {
            get { return this.m_selectedMetatypes; }
            set { this.m_selectedMetatypes = value; }
        }

        public bool UpdateTable
        {
            get { return this.updateTable; }
            set { this.updateTable = value; }
        }

        public bool IncludeSubJobs
        {
            get { return this.m_IncludeSubJobs; }
            set { this.m_IncludeSubJobs = value; }
        }

        public bool IncludeEmptyParent
        {
            get { return m_IncludeEmptyParent; }
            set { m_IncludeEmptyParent = value; }
        }



        #endregion properties

        #region private methods


        /// <summary>
        /// Runs on Commit of the final page. Each option is counted only if its box is both checked
        /// and enabled. For example, if sub-jobs was checked and then the update-table box was
        /// cleared, sub-jobs is disabled but still checked, so IncludeSubJobs is false.
        /// </summary>
        private void wizardControl1_Finished(object sender, WizardPageConfirmEventArgs e)
        {
            foreach (object metatype in this.lbSelectedMetatypes.Items)
            {
                this.SelectedMetatypes.Add((Bratenix.ChaosKernel.Api.IMetaType)metatype);
            }

            this.UpdateTable = this.cbTable.Checked;
            this.IncludeSubJobs = this.cbIncludeSubJobs.Checked && this.cbIncludeSubJobs.Enabled;
            this.IncludeEmptyParent = this.cbIncludeEmptyParent.Checked && this.cbIncludeEmptyParent.Enabled;
        }

        /// <summary>
        /// Unchecking the table box disables the sub-jobs box but leaves its check mark;
        /// wizardControl1_Finished ignores that mark through the Enabled test.
        /// </summary>
        private void cbTable_CheckStateChanged(object sender, EventArgs e)
        {
            //only enabled subjobs option if needed
            this.cbIncludeSubJobs.Enabled = this.cbTable.Checked;
        }

        /// <summary>
        /// Re-checks the Next button each time page 2 is entered, so going back and forth keeps it
        /// matched to the list.
        /// </summary>
        private void wizardPage2_Enter(object sender, EventArgs e)
        {
            this.FormCreateJobDocumentsTableWizard_Enter();
        }

        /// <summary>
        /// Shared by the page-2 Enter handler and both move buttons, so AllowNext follows the
        /// chosen list's count after every change.
        /// </summary>
        private void FormCreateJobDocumentsTableWizard_Enter()
        {
            //only allow wizard to proceed if metadata are selected
            this.wizardPage2.AllowNext = (this.lbSelectedMetatypes.Items.Count != 0);
        }

        /// <summary>
        /// Copies every selected available item to the end of the chosen list, then removes those
        /// items from the available list.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            foreach (object selectedItem in this.lbAvailableMetatypes.SelectedItems)
            {
                this.lbSelectedMetatypes.Items.Add(selectedItem);
            }

            //must iterate in reverse order
            for (int i = this.lbAvailableMetatypes.SelectedIndices.Count - 1; i >= 0; i--)
            {
                // SelectedIndices is in ascending order, and each RemoveAt shifts later items
                // down. With indices 1 and 3 selected, removing 1 first would turn the item at 3
                // into 2 and remove the wrong one; going from the end removes 3 and then 1
                // correctly.
                this.lbAvailableMetatypes.Items.RemoveAt(this.lbAvailableMetatypes.SelectedIndices[i]);
            }

            //only allow wizard to proceed if metadata are selected
            FormCreateJobDocumentsTableWizard_Enter();
        }

        /// <summary>
        /// The reverse of btnAdd_Click: selected chosen items go back to the available list and are
        /// removed from the chosen list, from the highest index down.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (object selectedItem in this.lbSelectedMetatypes.SelectedItems)
            {
                this.lbAvailableMetatypes.Items.Add(selectedItem);
            }

            //must iterate in reverse order
            for (int i = this.lbSelectedMetatypes.SelectedIndices.Count - 1; i >= 0; i--)
            {
                this.lbSelectedMetatypes.Items.RemoveAt(this.lbSelectedMetatypes.SelectedIndices[i]);
            }

            // Sorts the available list alphabetically; once Sorted is set, items added later are
            // also placed in sorted order.
            this.lbAvailableMetatypes.Sorted = true;

            //only allow wizard to proceed if metadata are selected
            FormCreateJobDocumentsTableWizard_Enter();
        }

        /// <summary>
        /// Acts only when exactly one item is selected and it is not already at the top.
        /// </summary>
        private void btnMoveMtUp_Click(object sender, EventArgs e)
        {
            if (this.lbSelectedMetatypes.SelectedItems.Count != 1 || this.lbSelectedMetatypes.SelectedItem == null || this.lbSelectedMetatypes.SelectedIndex == 0)
                return;

            // For example, with the item at index 2, it is taken out, reinserted at 1 and selected
            // there, so it keeps its selection as it moves.
            int index = this.lbSelectedMetatypes.SelectedIndex;
            object item = this.lbSelectedMetatypes.Items[index];
            this.lbSelectedMetatypes.Items.Remove(item);
            this.lbSelectedMetatypes.Items.Insert(index - 1, item);
            this.lbSelectedMetatypes.SetSelected(index - 1, true);
        }

        /// <summary>
        /// Acts only when exactly one item is selected and it is not already the last one.
        /// </summary>
        private void btnMoveMtDown_Click(object sender, EventArgs e)
        {
            if (this.lbSelectedMetatypes.SelectedItems.Count != 1 || this.lbSelectedMetatypes.SelectedItem == null || this.lbSelectedMetatypes.SelectedIndex == this.lbSelectedMetatypes.Items.Count - 1)
                return;

            int index = this.lbSelectedMetatypes.SelectedIndex;
            object item = this.lbSelectedMetatypes.Items[index];
            this.lbSelectedMetatypes.Items.Remove(item);
            // For example, with 4 items and index 1 selected, the item is taken out and reinserted
            // at 2, then selected again.
            this.lbSelectedMetatypes.Items.Insert(index + 1, item);
            this.lbSelectedMetatypes.SetSelected(index + 1, true);
        }

        /// <summary>
        /// Handles Click rather than a check-state change, so it runs on a user click. Unchecking
        /// sub-jobs also clears and disables the empty-parent box, so that box never keeps a
        /// checked state on its own.
        /// </summary>
        private void cbIncludeSubJobs_Clicked(object sender, EventArgs e)
        {
            if (cbIncludeSubJobs.Checked)
            {
                cbIncludeEmptyParent.Enabled = true;
            }
            else
            {
                cbIncludeEmptyParent.Checked = false;
                cbIncludeEmptyParent.Enabled = false;
            }
        }

        #endregion private methods
    }
}
