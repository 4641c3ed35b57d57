/*
 * Dispatch-only COM interface whose methods are named as document and version events. Late-bound
 * callers reach each one by its dispatch id. Every method is void and parameterless, so the
 * affected document or version is not passed along. Existing ids must stay fixed for callers that
 * invoke by number.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("8CA1D8E1-C439-44F9-8C3B-CD1659129F1B")]
    public interface _IDocumentEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnDocumentAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnDocumentDeleting();

        [System.Runtime.InteropServices.DispId(259)]
        void OnDocumentChanged();

        [System.Runtime.InteropServices.DispId(260)]
        void OnDocumentRenamed();

        [System.Runtime.InteropServices.DispId(261)]
        void OnDocumentTypeChanged();

        [System.Runtime.InteropServices.DispId(262)]
        void OnDocumentLockChanged();

        [System.Runtime.InteropServices.DispId(263)]
        void OnDocumentOwnerChanged();

        [System.Runtime.InteropServices.DispId(264)]
        void OnDocumentDeleted();

        [System.Runtime.InteropServices.DispId(265)]
        void OnVersionAdded();

        /// <summary>
        /// From here the ids run 272 to 274 and skip 266 to 271, the same jump from 0x109 to 0x110
        /// found in the other event interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispId(272)]
        void OnVersionDeleting();

        [System.Runtime.InteropServices.DispId(273)]
        void OnVersionDeleted();

        [System.Runtime.InteropServices.DispId(274)]
        void OnVersionChanged();
    }
}
