/*
 * Declares a COM-visible list entry that holds a value, a description and a settable position, and
 * can delete itself while handing a message back by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the listitem class
    /// </summary>
    [Guid("D1DAB131-D5F0-43B9-9233-AA41CF260E86")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcListItem : INcEntityBase
    {
        [DispId(256)]
        String Value { get; set; }

        [DispId(257)]
        String Description { get; set; }

        [DispId(258)]
        bool Delete(ref string AMessage);

        /// <summary>
        /// ChangeType and Parent redeclare the INcEntityBase members under DispIds 259 and 260 on
        /// this interface.
        /// </summary>
        [DispId(259)]
        NcChangeType ChangeType { get; }

        [DispId(260)]
        INcEntityBase Parent { get; }

        [DispId(261)]
        int Position { get; set; }
    }
}
