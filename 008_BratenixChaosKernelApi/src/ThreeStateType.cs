/*
 * COM-visible enum where off is 0 and on is 1, as with a boolean, plus tsPartial as 2.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.GuidAttribute("6759CA9E-8825-4422-94DE-7E7382C1B1C2")]
    public enum ThreeStateType
    {
        tsOff = 0,

        tsOn = 1,

        tsPartial = 2,
    }
}
