/*
 * COM-visible enum numbered 0 to 4; COM sees only the raw numbers, so reordering or renumbering
 * members changes what existing callers send.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("E0492FE8-2C68-48B6-BFED-579B23FF456E")]
    [System.Runtime.InteropServices.ComVisible(true)] 
    public enum MdDataType
    {
        mdtString = 0,

        mdtInteger = 1,

        mdtFloat = 2,

        mdtDate = 3,

        mdtDateTime = 4,
    }
}
