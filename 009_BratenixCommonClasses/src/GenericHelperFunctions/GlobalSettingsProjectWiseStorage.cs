/*
 * Checks whether locally held settings still match a global settings document stored in
 * ProjectWise. It compares the last-saved date recorded locally with the file update time read
 * from that document's system properties. The result reports whether the document was found, its
 * last save date and updater, and whether the dates match.
 */
using Bratenix.ChaosProjectKernal;
using Bratenix.PWwrapper;

namespace Bratenix.Common.Classes.GenericHelperFunctions
{
    public class GlobalSettingsProjectWiseStorage
    {
        public static GlobalSettingCheckResult IsLocalSettingsUpToDate(in ProjectWiseSettingsXML projectWiseSettingsXML)
        {
            GlobalSettingCheckResult globalSettingCheckResult = new GlobalSettingCheckResult();

            // A null input returns a result with both flags false and both strings null.
            if (projectWiseSettingsXML == null)
            {
                return globalSettingCheckResult;
            }

            if (projectWiseSettingsXML.StorageGlobalSettings == null)
            {
                // The empty storage object is written into the caller's settings object, which
                // keeps the property reads below from hitting null.
                projectWiseSettingsXML.StorageGlobalSettings = new PWSettingsStorage();
            }

                        
             BratenixDocument globalSettings = new BratenixDocument()
            {
               ProjectID = projectWiseSettingsXML.StorageGlobalSettings.ProjectID,
               ID = projectWiseSettingsXML.StorageGlobalSettings.DocumentID
            };

            // validate to see if GlobalSettings exists before we execute sql.. 
            if (PWDocument.aaApi_SelectDocument(globalSettings.ProjectID, globalSettings.ID) > 0)
            {
                // These reads run only when the selection returned a positive count, so Name stays
                // null when the document cannot be selected and the else branch reports no global
                // storage.
                globalSettings.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DM_PROP_DESC, 0);
                globalSettings.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.DM_PROP_ACTUAL_FILENAME, 0);
                globalSettings.GetSystemProperties(false);
            }
            
            if (globalSettings.Name != null)
            {
                globalSettingCheckResult.IsGlobalStorageSet = true;
                globalSettingCheckResult.DateLastSaved = globalSettings.GetSystemProperty("DOC_PROP_FILE_UPDATE_TIME");
                globalSettingCheckResult.UserLastSaved = globalSettings.GetSystemProperty("DOC_PROP_FILE_UPDATER_NAME") + " (" + globalSettings.GetSystemProperty("DOC_PROP_FILE_UPDATER_DESCRIPTION") + ")";
                
                // This is an exact string match, so the same time written in another format counts
                // as out of date.
                if (projectWiseSettingsXML.StorageGlobalSettings.DateLastSaved == globalSettingCheckResult.DateLastSaved)
                {
                    globalSettingCheckResult.IsLocalSettingUpToDate = true;
                }                
            }
            else
            {
                globalSettingCheckResult.IsGlobalStorageSet = false;
            }
            return globalSettingCheckResult;
        }
    }
}
