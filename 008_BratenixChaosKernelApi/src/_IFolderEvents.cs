/*
 * Dispatch-only COM interface of five folder event methods, ids 257 to 261, all void and
 * parameterless. An implementer therefore learns which event fired but receives no folder or
 * detail with it. Ids are what late-bound callers use.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("E2D1B183-156A-4BF6-BA23-3DC7C4505F73")]
    public interface _IFolderEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnFolderAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnFolderTypeChanged();

        [System.Runtime.InteropServices.DispId(259)]
        void OnFolderDeleting();

        [System.Runtime.InteropServices.DispId(260)]
        void OnFolderRenamed();

        [System.Runtime.InteropServices.DispId(261)]
        void OnFolderDeleted();
    }
}
