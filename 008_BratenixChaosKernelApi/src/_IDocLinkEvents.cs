/*
 * Dispatch-only COM interface with four link event methods, ids 257 to 260. None carries arguments
 * or a return value, so an implementer is told only which of the four was invoked.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("F84805E5-1390-44C4-B843-6E2162DF361A")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDocLinkEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnLinkAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnLinkChanged();

        [System.Runtime.InteropServices.DispId(259)]
        void OnLinkDeleting();

        [System.Runtime.InteropServices.DispId(260)]
        void OnLinkDeleted();
    }
}
