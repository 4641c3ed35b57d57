/*
 * Binds dmscli.dll functions for the client's interfaces (GUIs) and builds lookups over them. Each
 * helper walks positions from 0 up to the count that aaApi_SelectAllGuis returns. It turns a
 * position into an ID with aaApi_GetGuiId and into a name with aaApi_GetGuiStringProperty. The
 * loop condition calls aaApi_SelectAllGuis on every pass, so the selection is queried again before
 * each position is read. String properties come back as native pointers and are copied into
 * managed strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    public class PWInterface
    {
        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool aaApi_CanChangeActiveInterface();

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int aaApi_GetGuiId(int index);

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int aaApi_SelectAllGuis();

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int aaApi_SetActiveInterface(int lIterfaceId);

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int aaApi_GetActiveInterface();

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int aaApi_GetEnvAttrGuiDefNumericProperty(PWConstants.EnvAttrGuiProps PropertyId, int Index);

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GetEnvAttrGuiDefStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps PropertyId, int Index);

        public static string aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps PropertyId, int Index)
        {
            // PtrToStringUni reads UTF-16 text up to the first null character; a zero pointer
            // yields null.
            return Marshal.PtrToStringUni(unsafe_aaApi_GetEnvAttrGuiDefStringProperty(PropertyId, Index));
        }

        [DllImport("dmscli.dll", CallingConvention = CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Unicode, EntryPoint = "aaApi_GetGuiStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetGuiStringProperty(PWConstants.GuiProperty propertyID, int index);

        public static string aaApi_GetGuiStringProperty(PWConstants.GuiProperty propertyID, int index)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetGuiStringProperty(propertyID, index));
        }

        /// <summary>
        /// Matches names ignoring case by calling ToLower on both sides, so "Default" and "DEFAULT"
        /// find the same entry. Returns the ID of the first match, or 0 when the name is null,
        /// empty or not found.
        /// </summary>
        public static int GetInterfaceId(string sInterfaceName)
        {
            if (!String.IsNullOrEmpty(sInterfaceName)) {
                for (int a = 0; a < aaApi_SelectAllGuis(); a++) {
                    if (aaApi_GetGuiStringProperty(PWConstants.GuiProperty.Name, a).ToLower() == sInterfaceName.ToLower()) {
                        return aaApi_GetGuiId(a);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the name at the first position whose ID equals iGuiId, or an empty string when
        /// no position matches.
        /// </summary>
        public static string GetInterfaceNameById(int iGuiId)
        {
            for (int a = 0; a < aaApi_SelectAllGuis(); a++) {
                if (aaApi_GetGuiId(a) == iGuiId) {
                    return aaApi_GetGuiStringProperty(PWConstants.GuiProperty.Name, a);
                }
            }
            return "";
        }

        /// <summary>
        /// Keys the result by ID, so it comes out in ascending ID order rather than selection
        /// order; for example, IDs 5 and 2 come out as 2 then 5. A repeated ID makes Add throw
        /// ArgumentException.
        /// </summary>
        public static SortedDictionary<int, string> GetAllInterfaces()
        {
            SortedDictionary<int, string> interfaces = new SortedDictionary<int, string>();
            for (int a = 0; a < aaApi_SelectAllGuis(); a++) {
                interfaces.Add(aaApi_GetGuiId(a), aaApi_GetGuiStringProperty(PWConstants.GuiProperty.Name, a));
            }
            return interfaces;
        }
    }
}
