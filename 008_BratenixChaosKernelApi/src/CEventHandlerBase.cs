/*
 * A process-wide switch for event delivery. A static flag records the current state, and each
 * toggle sets it and then forwards the same call to the seven event classes. IsEventsEnabled reads
 * only this flag, so it shows the last toggle made here and not any per-class DisableAll or
 * EnableAll called directly.
 */
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>Class CEventHandlerBase</summary>
    [ComVisible(false)]
    public class CEventHandlerBase
    {
        #region static

        /// <summary>
        /// Starts true, so events are on until DisableAllEvents runs.
        /// </summary>
        private static bool sm_bIsEnabled = true;

        /// <summary>Disable all events.</summary>
        public static void DisableAllEvents()
        {
            // The flag is set before the forwarding calls, so it already reads false if one of
            // them throws.
            CEventHandlerBase.sm_bIsEnabled = false;

            CConnectionEvents.DisableAll();
            CDocLinkEvents.DisableAll();
            CDocumentEvents.DisableAll();
            CFolderEvents.DisableAll();
            CJobEvents.DisableAll();
            CMetadataEvents.DisableAll();
            CMetaTypeEvents.DisableAll();
        }

        /// <summary>Enables all events.</summary>
        public static void EnableAllEvents()
        {
            CEventHandlerBase.sm_bIsEnabled = true;

            CConnectionEvents.EnableAll();
            CDocLinkEvents.EnableAll();
            CDocumentEvents.EnableAll();
            CFolderEvents.EnableAll();
            CJobEvents.EnableAll();
            CMetadataEvents.EnableAll();
            CMetaTypeEvents.EnableAll();
        }

        /// <summary>Determines whether [is events enabled].</summary>
        /// <returns><c>true</c> if [is events enabled]; otherwise, <c>false</c>.</returns>
        public static bool IsEventsEnabled()
        {
            return CEventHandlerBase.sm_bIsEnabled;
        }

        #endregion static
    }
}
