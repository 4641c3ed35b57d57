/*
 * Defines the base for document objects: every virtual operation either shows a localized "not
 * implemented" message box or throws NotImplementedException, so subclasses override the members
 * they support. Nothing checks beforehand whether a subclass overrides a member, so calling a
 * non-overridden one on a subclass instance gives this same base behaviour.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace ChaosDesktopWordAddin
{
    public class BaseObject
    {
        public BaseObject()
        {
        }

        /// <summary>
        /// Default for this and most other void members: it only shows the localized message, so a
        /// call that is not overridden has no effect on the document.
        /// </summary>
        public virtual void Update()
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        public virtual void CreateUpdateDocList()
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        public virtual void UpdateJobDocumentsTable(bool updateHistory, bool includeSubJobs, bool includeEmptyParentDS, bool createHyperlinks)
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        public virtual void UpdateJobDocumentsHyperLinks(bool includeSubJobs)
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        public virtual void UpdateJobDocumentsTable(string jobName, bool updateHistory, bool includeSubJobs, bool includeEmptyParentDS, bool createHyperlinks)
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        /// <summary>
        /// Shows the message and then returns an empty string, so callers get a result even when
        /// the member is not overridden.
        /// </summary>
        public virtual string CreateJobDocumentsTable(Bratenix.ChaosKernel.Api.IJob selectedJob, List<Bratenix.ChaosKernel.Api.IMetaType> selectedMetatypes)
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
            return String.Empty;
        }

        /// <summary>
        /// Unlike the message-box members, this one throws, so a caller that needs the list of
        /// names gets an exception rather than a silent empty result.
        /// </summary>
        public virtual List<string> GetJobDocumentTableNames()
        {
            throw new NotImplementedException(LanguageStrings.Function_must_be_overridden_in_child_classes);
        }

        /// <summary>
        /// Also throws when not overridden, because a default true or false could be mistaken for a
        /// real answer.
        /// </summary>
        public virtual bool JobDocumentTableExists()
        {
            throw new NotImplementedException(LanguageStrings.Function_must_be_overridden_in_child_classes);
        }

        public virtual void Insert(string tag, string value, string desc)
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        public virtual void InsertColumnHeader(string tag, string desc)
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

        public virtual void UpdateDocumentFields()
        {
            System.Windows.Forms.MessageBox.Show(LanguageStrings.NotImplemented_in_Base_Class);
        }

    }
}
