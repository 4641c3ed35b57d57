/*
 * Dispatch-only COM interface with one method per change event, reached by dispatch id through
 * IDispatch. Every method is void and parameterless, so an implementer learns what kind of change
 * was signalled but not the object or the new value. Ids are not contiguous, so a new member needs
 * an id checked as unused here, and existing ids must not move.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("ADA86B4C-2115-4BDD-A446-FD82C47CD06D")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface _IMetaTypeEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnMetaTypeAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnMetaTypeDeleting();

        [System.Runtime.InteropServices.DispId(259)]
        void OnMetaTypeChanged();

        [System.Runtime.InteropServices.DispId(260)]
        void OnTagChanged();

        [System.Runtime.InteropServices.DispId(261)]
        void OnDescriptionChanged();

        [System.Runtime.InteropServices.DispId(262)]
        void OnDefaultValueChanged();

        [System.Runtime.InteropServices.DispId(263)]
        void OnEditMaskChanged();

        [System.Runtime.InteropServices.DispId(264)]
        void OnDataTypeChanged();

        [System.Runtime.InteropServices.DispId(265)]
        void OnEditTypeChanged();

        /// <summary>
        /// The ids jump from 265 to 272, in hex from 0x109 to 0x110, and continue consecutively
        /// from there.
        /// </summary>
        [System.Runtime.InteropServices.DispId(272)]
        void OnMetaGroupChanged();

        [System.Runtime.InteropServices.DispId(273)]
        void OnLengthChanged();

        [System.Runtime.InteropServices.DispId(274)]
        void OnXmlTagChanged();

        [System.Runtime.InteropServices.DispId(275)]
        void OnRequiredChanged();

        [System.Runtime.InteropServices.DispId(276)]
        void OnVisibleChanged();

        [System.Runtime.InteropServices.DispId(277)]
        void OnExportChanged();

        [System.Runtime.InteropServices.DispId(278)]
        void OnViewMaskChanged();

        [System.Runtime.InteropServices.DispId(279)]
        void OnDummyChanged();

        [System.Runtime.InteropServices.DispId(280)]
        void OnIsHistoryChanged();

        [System.Runtime.InteropServices.DispId(281)]
        void OnExpiredChanged();

        /// <summary>
        /// A second jump, from 281 to 288, in hex 0x119 to 0x120, follows the same pattern as the
        /// earlier gap.
        /// </summary>
        [System.Runtime.InteropServices.DispId(288)]
        void OnExtDocNamePartChanged();
    }
}
