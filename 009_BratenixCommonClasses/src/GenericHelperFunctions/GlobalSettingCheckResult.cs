/*
 * Holds the outcome of comparing local settings with the global settings document: whether that
 * document was found, when and by whom it was last saved, and whether the local copy matches that
 * date.
 */
namespace Bratenix.Common.Classes.GenericHelperFunctions
{
    public class GlobalSettingCheckResult
    {
        private bool _IsLocalSettingUpToDate;
        private string _DateLastSaved;
        private string _UserLastSaved;
        private bool _IsGlobalStorageSet;

        public bool IsLocalSettingUpToDate { get => _IsLocalSettingUpToDate; set => _IsLocalSettingUpToDate = value; }
        public string DateLastSaved { get => _DateLastSaved; set => _DateLastSaved = value; }
        public string UserLastSaved { get => _UserLastSaved; set => _UserLastSaved = value; }
        public bool IsGlobalStorageSet { get => _IsGlobalStorageSet; set => _IsGlobalStorageSet = value; }
    }
}
