using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// System variables such as $VAULT.NAME$, $ENV.NAME$, $DOCUMENT$ or $EDIT#FIELD$ inside value-list
    /// and default-value sources.
    /// </summary>
    public static class PWSystemVariable
    {
        private static readonly Regex Variable = new Regex(@"\$(VAULT|VUALT|ENV|DOCUMENT|EDIT#)[^$\s']*\$");

        public static List<string> GetSystemVariablesFromString(string sText)
        {
            return Variable.Matches(sText ?? "").Cast<Match>().Select(m => m.Value).Distinct().ToList();
        }

        public static bool aaApi_IsValidSystemVariableName(string sName)
        {
            return sName != null && Variable.Match(sName).Value == sName;
        }

        /// <summary>
        /// Resolves one variable for the folder, document and environment given; $EDIT#FIELD$ takes
        /// FIELD's value from slValues. False, with sValue empty, when it cannot be resolved.
        /// </summary>
        public static bool SystemVariableGet(int iProjId, int iDocId, int iEnvId, string sName, ref string sValue, SortedList<string, string> slValues, bool readFormall = false)
        {
            sValue = "";
            if (!aaApi_IsValidSystemVariableName(sName))
                return false;
            if (sName.StartsWith("$EDIT#"))
                return slValues != null && slValues.TryGetValue(sName.Substring(6, sName.Length - 7), out sValue) && !string.IsNullOrEmpty(sValue);
            if (sName.StartsWith("$ENV"))
                return BratenixEnvironment.GetEnvironmentInfos(iEnvId, sName, out sValue);
            if (sName.StartsWith("$DOCUMENT"))
                return BratenixDocument.GetDocumentInfos(iProjId, iDocId, sName, out sValue);
            return BratenixVault.GetVaultInfos(iProjId, sName, out sValue);
        }
    }
}
