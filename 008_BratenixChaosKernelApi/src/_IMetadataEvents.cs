/*
 * Dispatch-only COM interface of four metadata event methods, ids 257 to 260. Each is void and
 * parameterless, so the handler receives no metadata item or value, only the fact that the event
 * was invoked.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("EB8EF3D8-7D67-4814-B086-871C14E67E46")]
    public interface _IMetadataEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnMetadataAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnMetadataDeleting();

        [System.Runtime.InteropServices.DispId(259)]
        void OnMetadataChanged();

        [System.Runtime.InteropServices.DispId(260)]
        void OnMetadataTypeChanged();
    }
}
