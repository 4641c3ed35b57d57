/*
 * Declares the COM-visible root of a configuration that holds the lists, name parts and naming
 * conventions, and saves or loads it as XML through a file or a string. Results come back as bool,
 * and text is handed back through ref string parameters that the caller must supply.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface that describes the configuration class.
    /// </summary>
    [Guid("A5D4E67B-03D4-479F-A89B-FFA401DE7040")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcConfig : INcEntityBase
    {
        [DispId(256)]
        INcConfigLists ConfigLists { get; }

        [DispId(257)]
        INcConfigNameParts ConfigNameParts { get; }

        [DispId(258)]
        INcConfigNamingConventions ConfigNamingConventions { get; }

        /// <summary>
        /// AXmlString and AMessage are passed by reference, so callers must pass initialized
        /// variables and can read any text placed in them after the call.
        /// </summary>
        [DispId(259)]
        bool SaveToFile(String AXmlConfigFile, ref String AXmlString, ref String AMessage);

        [DispId(260)]
        bool LoadFromFile(String AXmlConfigFile, bool ACheckForChanges, bool AOpenSameAgain, ref String AXmlString, ref String AMessage);

        [DispId(261)]
        bool Refresh(NcRefreshType ARefreshTyp, ref String AMessage);

        [DispId(262)]
        bool HasChanges();

        [DispId(263)]
        void Clear();

        [DispId(264)]
        bool ListInUse(INcList AList);

        [DispId(265)]
        bool NamePartInUse(INcNamePart ANamePart);

        /// <summary>
        /// The DispIds jump from 265 to 272, and late-bound COM callers bind by these numbers, so
        /// they must stay as declared.
        /// </summary>
        [DispId(272)]
        bool ListItemInUse(INcListItem AListItem);

        [DispId(273)]
        bool SaveToString(ref String AXmlString, ref string AMessage);

        [DispId(274)]
        bool LoadFromString(String AXmlString, bool ACheckForChanges, bool AOpenSameAgain, ref string AMessage);

        [DispId(275)]
        String GetXmlString(ref String AXmlString, ref string AMessage);

        [DispId(276)]
        bool IsEmpty();
    }
}
