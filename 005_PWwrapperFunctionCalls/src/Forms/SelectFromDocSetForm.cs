/*
 * Adds an attribute list beside the inherited environment list. Selecting an environment looks up
 * its ID by name and loads that environment's attribute columns, shown by FieldName.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Bratenix.PWwrapper;

namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Picks an environment, then one of its attributes.
    /// </summary>
    public class SelectFromDocSetForm : ListSelectForm
    {
        ListBox attributes = new ListBox { Dock = DockStyle.Right, Width = 170, IntegralHeight = false, DisplayMember = "FieldName" };

        public SelectFromDocSetForm(List<string> environments) : base(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_FROM_DOC_SET, environments)
        {
            Controls.Add(attributes);
            list.SelectedIndexChanged += (s, e) =>
            {
                // An environment name missing from the lookup leaves the attribute list showing
                // the previous environment's attributes.
                if (list.SelectedItem is string env && PWEnvironment.GetEnvironmentsByName().TryGetValue(env, out int envId))
                    attributes.DataSource = PWAttributes.GetAttributeColumnNamesFromEnvironment(-1, -1, envId);
            };
        }

        /// <summary>
        /// Null until an attribute is picked in the right-hand list.
        /// </summary>
        public BratenixAttribute SelectedAttribute => attributes.SelectedItem as BratenixAttribute;
    }
}
