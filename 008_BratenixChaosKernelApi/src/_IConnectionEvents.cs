/*
 * Declares a dispatch-only COM interface whose methods are named as connection events. With
 * InterfaceIsIDispatch, calls go through IDispatch by dispatch id and not through a vtable. Every
 * method takes no arguments and returns nothing, so an implementer learns only which event fired.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("C540E35C-6BE9-4998-ADC7-701B7ADEFB57")]
    public interface _IConnectionEvents
    {
        [System.Runtime.InteropServices.DispId(257)]
        void OnConnectionAdded();

        [System.Runtime.InteropServices.DispId(258)]
        void OnConnectionDeleting();

        [System.Runtime.InteropServices.DispId(259)]
        void OnConnectionChanged();

        [System.Runtime.InteropServices.DispId(260)]
        void OnConnectionRenamed();

        [System.Runtime.InteropServices.DispId(261)]
        void OnConnectionMoved();

        [System.Runtime.InteropServices.DispId(262)]
        void OnConnected();

        [System.Runtime.InteropServices.DispId(263)]
        void OnDisconnecting();

        [System.Runtime.InteropServices.DispId(264)]
        void OnLoginPrompt();

        [System.Runtime.InteropServices.DispId(265)]
        void OnConnectionNeedReconnect();

        /// <summary>
        /// Ids jump from 265 to 272, which are 0x109 and 0x110 in hex. Callers invoke by these
        /// numbers, so existing ids must stay fixed.
        /// </summary>
        [System.Runtime.InteropServices.DispId(272)]
        void OnDisconnected();
    }
}
