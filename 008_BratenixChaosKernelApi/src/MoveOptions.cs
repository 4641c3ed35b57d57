/*
 * COM-visible enum of move options, where moNone is 0 and moForceMoveReadOnly is 1.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.GuidAttribute("432379CB-4B39-43EC-B426-F089555145B9")]
    public enum MoveOptions
    {
        moNone = 0,

        moForceMoveReadOnly = 1,
    }
}
