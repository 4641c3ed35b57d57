/*
 * Dispatch-only COM interface of nine job event methods with consecutive ids 257 to 265. Every
 * method is void and parameterless, so nothing identifies the job or document involved. Callers
 * invoke by dispatch id, so reordering members is harmless but changing an id is not.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.GuidAttribute("4AD2B7AB-3322-4FB2-8088-E4EBE0233851")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IJobEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnJobAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnJobChanged();

        [System.Runtime.InteropServices.DispId(259)]
        void OnJobDeleting();

        [System.Runtime.InteropServices.DispId(260)]
        void OnJobDeleted();

        /// <summary>
        /// The job-document methods take ids 261 to 265, after the four job methods.
        /// </summary>
        [System.Runtime.InteropServices.DispId(261)]
        void OnJobDocumentAdded();

        [System.Runtime.InteropServices.DispId(262)]
        void OnJobDocumentChanged();

        [System.Runtime.InteropServices.DispId(263)]
        void OnJobDocumentDeleting();

        [System.Runtime.InteropServices.DispId(264)]
        void OnJobDocumentDeleted();

        [System.Runtime.InteropServices.DispId(265)]
        void OnJobDocumentSwapped();
    }
}
