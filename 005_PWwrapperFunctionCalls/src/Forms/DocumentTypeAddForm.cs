/*
 * Lets the user pick one document type name from a list. SelectedDocumentType is null while
 * nothing is selected.
 */
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls.Forms
{
    public class DocumentTypeAddForm : ListSelectForm
    {
        public DocumentTypeAddForm(List<string> documentTypes) : base(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD, documentTypes) { }

        public string SelectedDocumentType => list.SelectedItem as string;
    }
}
