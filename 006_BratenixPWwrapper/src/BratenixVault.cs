/*
 * Resolves a named vault variable, written as a token such as $VAULT.NAME$, to a string for the
 * project with the given ID. GetVaultInfos first selects the project, then reads one string or
 * numeric project property through PWProperty. For name tokens it turns the ID it read into a name
 * through PWStorage, PWWorkflow, PWState or PWUser. The value goes out through sysVariableValue,
 * and the bool tells whether that value is non-empty.
 */
namespace Bratenix.PWwrapper
{
    public static class BratenixVault
    {
        /// <summary>
        /// Returns true when the chosen token produced a non-empty string. Numeric properties are
        /// formatted with ToString, so once the project is selected they always give true, even for
        /// a value of 0.
        /// </summary>
        public static bool GetVaultInfos(int iProjId, string sysVariableName, out string sysVariableValue)
        {
            int iValue = 0;
            // Assigned up front because an out parameter must be set before every return,
            // including the early false when selection fails.
            sysVariableValue = "";
            // Every property read below works on the project this call selects, so it must run
            // first; a result of zero or less ends the lookup before any property is read.
            if (PWProject.aaApi_SelectProject(iProjId) <= 0)
            {
                return false;
            }
            // Token matching is an exact, case-sensitive string comparison, so "$vault.name$" or a
            // token with extra spaces matches nothing and falls through to the final return false.
            switch (sysVariableName)
            {
                case "$VAULT$":
                    // Vault ID
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.ID);
                    // When the ID property comes back null, the passed-in project ID is used
                    // instead: iProjId 42 gives "42" and true. An empty string from the property
                    // is kept as it is and gives false.
                    if (sysVariableValue == null)
                    {
                        sysVariableValue = iProjId.ToString();
                    }
                    return (sysVariableValue != "");
                case "$VAULT.NAME$":
                    // Name of the Vault
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.Name);
                    // There is no null fallback here: a null from the property read leaves
                    // sysVariableValue null and still returns true, since only an empty string
                    // counts as failure.
                    return (sysVariableValue != "");
                case "$VAULT.DESCR$":
                    // Vault short description
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.Desc);
                    return (sysVariableValue != "");
                case "$VAULT.FULLNAME$":
                    // Vault long full name
                    return (sysVariableValue != "");
                case "$VAULT.FULLDESCR$":
                    // Vault long full description
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.Desc);
                    return (sysVariableValue != "");
                case "$VAULT.CODE$":
                    // Vault code
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.Code);
                    return (sysVariableValue != "");
                case "$VAULT.TYPE$":
                    // Vault type
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.Type);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VUALT.STORAGE$":
                    // Local storage ID
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.StorageID);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VAULT.STORAGE.NAME$":
                    // Local storage name
                    int iStorage = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.StorageID);
                    sysVariableValue = PWStorage.GetStorageName(iStorage);
                    return (sysVariableValue != "");
                case "$VAULT.WORKFLOW$":
                    // Workflow ID
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.WorkflowID);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VAULT.WORKFLOW.NAME$":
                    // Workflow name
                    int iWorkflowID = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.WorkflowID);
                    sysVariableValue = PWWorkflow.GetWorkflowName(iWorkflowID);
                    return (sysVariableValue != "");
                case "$VAULT.STATE$":
                    // Actual state ID
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.StateID);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VAULT.STATE.NAME$":
                    // Actual state name
                    int iActualState = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.StateID);
                    sysVariableValue = PWState.GetStateName(iActualState);
                    return (sysVariableValue != "");
                case "$VAULT.MANAGER$":
                    // Vault manager ID
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.ManagerID);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VAULT.MANAGER.NAME$":
                    // Vault manager name
                    int iManagerID = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.ManagerID);
                    sysVariableValue = PWUser.GetUserName(iManagerID);
                    return (sysVariableValue != "");
                case "$VAULT.CREATOR$":
                    // Vault create user ID
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.CreatorID);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VAULT.CREATOR.NAME$":
                    // Vault create user name
                    int iCreatorID = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.CreatorID);
                    sysVariableValue = PWUser.GetUserName(iCreatorID);
                    return (sysVariableValue != "");
                case "$VAULT.CREATETIME$":
                    // Vault create date/time
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.CreateTime);
                    return (sysVariableValue != "");
                case "$VAULT.UPDATER$":
                    // Vault update user ID
                    iValue = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.UpdaterID);
                    sysVariableValue = iValue.ToString();
                    return (sysVariableValue != "");
                case "$VAULT.UPDATER.NAME$":
                    // Vault update user name
                    int iUpdaterID = PWProperty.aaApi_GetProjectNumericProperty(PWConstants.ProjectProperty.UpdaterID);
                    sysVariableValue = PWUser.GetUserName(iUpdaterID);
                    return (sysVariableValue != "");
                case "$VAULT.UPDATETIME$":
                    // Vault update date/time
                    sysVariableValue = PWProperty.aaApi_GetProjectStringProperty(PWConstants.ProjectProperty.UpdateTime);
                    return (sysVariableValue != "");
                case "$VAULT.SUBPROJ$":
                    // Vault sub projects
                    sysVariableValue = PWProject.HasChildProjects(iProjId);
                    return (sysVariableValue != "");
            }
            // Reached only for tokens that match no case, leaving sysVariableValue as the empty
            // string set at the start.
            return false;
        }
    }
}
