/*
 * Declares entry points of dmscli.dll for reading class attributes and instance attribute values
 * of rich projects. An instance is loaded by class and instance id into an IntPtr that the
 * instance calls take as hInstance and that aaOApi_FreeInstance releases. Attribute ids from the
 * instance or class enumerations become attribute handles through aaOApi_FindAttributePtr, and the
 * property calls read from those handles. Text comes back in caller-supplied StringBuilder
 * buffers, marshalled as UTF-16 because of CharSet.Unicode.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Class and instance attributes of rich projects.
    /// </summary>
    public static class PWClassAttribute
    {
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr aaOApi_LoadInstanceByIds(int lClassId, int lInstanceId, int lFlags);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaOApi_GetInstanceNumAttrs(IntPtr hInstance, int lFlags, bool bAll, ref int lplCount);

        /// <summary>
        /// All five ref ints are written back by the native side, so each must be a variable the
        /// caller reads after the call.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaOApi_GetInstanceAttrId(IntPtr hInstance, int lIndex, int lFlags, bool bAll, ref int lplAttrId, ref int lplFlags, ref int lplNArray, ref int lplIndex, ref int lplNReserved);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr aaOApi_FindAttributePtr(int lAttrId);

        /// <summary>
        /// Fills lptstrBuffer with the property's text; lBufferSize tells the native side how many
        /// characters it may write, so pass no more than the builder's capacity.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaOApi_GetAttributeStringProperty(IntPtr hAttr, PWConstants.ODSAttributeProperty lPropertyId, StringBuilder lptstrBuffer, int lBufferSize);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaOApi_GetAttributeNumericProperty(IntPtr hAttr, PWConstants.ODSAttributeProperty lPropertyId);

        /// <summary>
        /// Reads one attribute value of the loaded instance as text into lptstrBuffer, limited to
        /// lBufferSize characters.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaOApi_GetInstanceAttrStrValue(IntPtr hInstance, int lAttrId, int lIndex, StringBuilder lptstrBuffer, int lBufferSize);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern void aaOApi_FreeInstance(IntPtr hInstance);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr aaOApi_FindClassPtr(int lClassId);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern int aaOApi_GetClassAttrCount(IntPtr hClass, bool bAll);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaOApi_GetClassAttributes(IntPtr hClass, int lFlags, int lIndex, ref int lplAttrId, ref int lplFlags, ref int lplIndex);

        /// <summary>
        /// No size goes with the two StringBuilders, so each needs enough capacity before the call;
        /// the three trailing ref ints receive data type, length and options.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode)]
        public static extern bool aaOApi_GetAttributeCmnProps(IntPtr hAttr, ref int lplAttrId, StringBuilder lptstrPrgId, StringBuilder lptstrName, ref int lplDataType, ref int lplLength, ref int lplOptions);
    }
}
