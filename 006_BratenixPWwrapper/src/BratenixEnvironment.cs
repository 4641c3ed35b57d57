/*
 * Holds an environment's id and name and resolves environment system variables.
 * GetEnvironmentInfos first selects the environment by id. Depending on the variable name, it then
 * reads a property from row 0 of that selection or, for the table name, selects the environment's
 * table and reads its name. Every failure path returns false, and an unknown variable name returns
 * false with an empty value.
 */
using System;
using PWConstantsNet;
using PWEnvironmentNet;
using PWDMSNet;
using PWMessageNet;
using PWTableNet;
using PWUserNet;
using PWProjectNet;
using PWUserGroupNet;
using PWSqlNet;
using PWAttributesNet;
using PWDocumentNet;
using PWIconFunctionsNet;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Bratenix implementation of an environment
    /// </summary>
    /// <remarks>
    /// This class holds the id and name of an environment
    /// and adds some calls to common functionality
    /// </remarks>
    public class BratenixEnvironment
    {
        #region Constructor
        public BratenixEnvironment(int id, string name)
        {
            // The ID default of -1 is always overwritten here, since this is the only constructor.
            this.ID = id;
            this.Name = name;
        }
        #endregion

        #region Properties
        public int ID { get; set; } = -1;
        public string Name { get; set; }
        #endregion

        /// <summary>
        /// Returns true only when the environment can be selected, the variable name is one of the
        /// six handled cases and the resulting text is not empty.
        /// </summary>
        public static bool GetEnvironmentInfos(int iEnvId, string sysVariableName, out string sysVariableValue)
        {
            sysVariableValue = "";
            // A result of zero or less (no environment selected) counts as failure, and
            // sysVariableValue is left empty.
            if(PWEnvironment.aaApi_SelectEnv(iEnvId) <= 0)
            {
                return false;
            }

            // Variable names are matched exactly and case-sensitively, so "$env.name$" falls
            // through to default. For "$ENV$" no property is read: with iEnvId 12 and a successful
            // selection, the value is "12".
            switch (sysVariableName)
            {
                case "$ENV$":
                    sysVariableValue = iEnvId.ToString();
                    if (sysVariableValue == "")
                    {
                        return false;
                    }
                    break;
                case "$ENV.NAME$":
                    sysVariableValue = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Name, 0);
                    if (sysVariableValue == "")
                    {
                        return false;
                    }
                    break;
                case "$ENV.DESCR$":
                    sysVariableValue = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Desc, 0);
                    if (sysVariableValue == "")
                    {
                        return false;
                    }
                    break;
                case "$ENV.TABLENAME$":
                    // The table is looked up by the table id of the environment selected above.
                    if(PWTable.aaApi_SelectTable(PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.TableID, 0)) <= 0)
                    {
                        return false;
                    }
                    sysVariableValue = PWTable.aaApi_GetTableStringProperty(PWConstants.TableProperty.Name, 0);
                    if (sysVariableValue == "")
                    {
                        return false;
                    }
                    break;
                case "$ENV.ATTR$":
                    // The attribute number and the flags are returned as the decimal text of the
                    // numeric properties read from the selected environment.
                    sysVariableValue = PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.AttrNo, 0).ToString();
                    if (sysVariableValue == "")
                    {
                        return false;
                    }
                    break;
                case "$ENV.PARAM$":
                    sysVariableValue = PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.Flags, 0).ToString();
                    if (sysVariableValue == "")
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }
    }
}
