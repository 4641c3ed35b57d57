/*
 * Lets the user pick one environment name from a list. SelectedEnvironment is null while nothing
 * is selected.
 */
using System.Collections.Generic;

namespace PWwrapper.FunctionCalls.Forms
{
    public class EnvironmentAddForm : ListSelectForm
    {
        public EnvironmentAddForm(List<string> environments) : base(Bratenix.LanguageResources.Properties.Resources.BRATENIX_RES_SETTINGS_ADD, environments) { }

        public string SelectedEnvironment => list.SelectedItem as string;
    }
}
