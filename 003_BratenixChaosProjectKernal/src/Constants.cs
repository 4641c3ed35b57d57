/*
 * Two registry paths: one relative to a hive and ending in a backslash, one a full
 * HKEY_CURRENT_USER path.
 */
using Microsoft.Win32;

namespace Bratenix.ChaosProjectKernal
{
    public class Constants
    {
        public const string _REGISTRY_LOCALMACHINE_x64 = @"SOFTWARE\Bratenix\Chaos Desktop\Settings\ActiveJobs\";
        public const string _REGISTRY_CURRENTUSER = @"HKEY_CURRENT_USER\SOFTWARE\Bratenix\ProjectWise\Settings\";
    }
}
