/*
 * Lets the user choose the active interface from a dialog that lists every name returned by
 * PWInterface.GetAllInterfaces, with the currently active one preselected. Cancelling changes
 * nothing; otherwise the key whose name equals the selected one is activated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Bratenix.PWwrapper;

using PWwrapper.FunctionCalls.Forms;

namespace PWwrapper.FunctionCalls
{
    public class InterfaceFunctions
    {
        /// <summary>
        /// Set ProjectWise interface
        /// </summary>
        public static void SetProjectWiseInterface()
        {
            var interfaces = PWInterface.GetAllInterfaces();

            List<String> strNames = new List<string>();
            foreach (var iF in interfaces)
            {
                strNames.Add(iF.Value);
            }

            string defectiveValue = PWInterface.GetInterfaceNameById(PWInterface.aaApi_GetActiveInterface());
            FormPwInterfaces dialog = new FormPwInterfaces(strNames, defectiveValue);

            if (dialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // The as cast yields null when the selected value is not a string, and null then
            // matches only an entry whose Value is null.
            String selectedInterface = dialog.listInterfaces.SelectedValue as string;

            var ar = from x in interfaces where x.Value == selectedInterface select x;
            var t = ar.FirstOrDefault();
            // Matching is by name, so with duplicate names the first pair in enumeration order is
            // activated, and a pair whose Value is null is never activated.
            if (t.Value != null)
            {
                PWInterface.aaApi_SetActiveInterface(t.Key);
            }
        }
    }
}
