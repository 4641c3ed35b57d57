/*
 * Lists environments or document types by their Name property. Only the property matching the list
 * the constructor received returns an item; the other gives null through the as cast.
 */
using System.Collections.Generic;
using Bratenix.ChaosProjectKernal;

namespace PWwrapper.FunctionCalls.Forms
{
    public class ImportMetaTypesForm : ListSelectForm
    {
        public ImportMetaTypesForm(List<XMLEnvironment> environments) : base("Import", environments, "Name") { }

        public ImportMetaTypesForm(List<XMLDocumentType> documentTypes) : base("Import", documentTypes, "Name") { }

        public XMLEnvironment SelectedEnvironment => list.SelectedItem as XMLEnvironment;

        public XMLDocumentType SelectedDocumentType => list.SelectedItem as XMLDocumentType;
    }
}
