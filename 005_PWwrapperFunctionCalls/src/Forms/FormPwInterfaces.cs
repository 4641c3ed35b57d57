/*
 * Lists interface names and selects the active one once the form is shown. listInterfaces exposes
 * the inherited list to callers.
 */
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls.Forms
{
    public class FormPwInterfaces : ListSelectForm
    {
        public System.Windows.Forms.ListBox listInterfaces;

        public FormPwInterfaces(List<string> interfaceNames, string activeInterface) : base("ProjectWise Interface", interfaceNames)
        {
            listInterfaces = list;
            Shown += (s, e) => listInterfaces.SelectedItem = activeInterface;
        }
    }
}
