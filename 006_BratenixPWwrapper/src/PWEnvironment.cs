/*
 * Wraps dmscli.dll calls for environments and their attribute and GUI definitions, following a
 * select-then-read pattern. A select call fills a native list and returns its count, and the
 * Get...Property calls read a row of that list by zero-based index. Native string getters return
 * pointers that the public wrappers copy into managed strings. The helper methods at the end
 * combine these steps, so each getter there depends on the select call made just before it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Bratenix.PWwrapper;

namespace Bratenix.PWwrapper
{    
    /// <summary>
    /// Class for working with the current PW environment and its properties and attributes.
    /// </summary>
    public class PWEnvironment
    {
        #region DLL Calls
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_GetEnvAttrGuiDefNumericProperty", CallingConvention = CallingConvention.StdCall)] 
        public static extern int aaApi_GetEnvAttrGuiDefNumericProperty(PWConstants.EnvAttrGuiProps lPropertyId, int lIndex);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvAttrGuiDefStringProperty")] 
        unsafe public static extern IntPtr unsafe_aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps lPropertyId, int lIndex);

        /// <summary>
        /// Takes the property as a plain int; the overload below binds to the same entry point but
        /// takes the AttributeDefinitionProperty enum, and C# picks between them by argument type.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_GetEnvAttrDefNumericProperty", CallingConvention = CallingConvention.StdCall)] 
        public static extern int  aaApi_GetEnvAttrDefNumericProperty(int lPropertyId, int lIndex);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvAttrDefStringProperty")] 
        unsafe private static extern IntPtr unsafe_aaApi_GetEnvAttrDefStringProperty(PWConstants.AttributeDefinitionProperty property, int index); 

        [DllImport("dmscli.dll", CharSet = CharSet.Auto, EntryPoint = "aaApi_SelectEnvAttrGuiDefs", CallingConvention = CallingConvention.StdCall)]
        public static extern int  aaApi_SelectEnvAttrGuiDefs(int lEnvironmentId, int lTableId, int lColumnId, int lGuiId, int lPageNo);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvAttrDefNumericProperty")]
		public static extern int aaApi_GetEnvAttrDefNumericProperty(PWConstants.AttributeDefinitionProperty property, int index);

		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectAllEnvAttrDefs")]
		public static extern int aaApi_SelectAllEnvAttrDefs();

		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_CountEnvAttrDefs")]
		public static extern int aaApi_CountEnvAttrDefs(int environmentID, int tableID, int columnID);

		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectEnvAttrDefs")]
		public static extern int aaApi_SelectEnvAttrDefs(int environmentID, int tableID, int columnID);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectEnv")]
		public static extern int aaApi_SelectEnv(int lEnvironmentId);

        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvId")]
		public static extern int aaApi_GetEnvId(int lIndex);

		/// <summary>
		/// Returns the number of environments selected, which GetEnvironmentsByName uses as its
		/// loop bound; showSystem is passed straight to the native call.
		/// </summary>
		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectAllEnvs")]
		public static extern int aaApi_SelectAllEnvs(bool showSystem);

		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectEnvByProjectId")]
		public static extern int aaApi_SelectEnvByProjectId(int lProjectId);

		[DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvNumericProperty")]
		public static extern int aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty lPropertyId, int lIndex);

        /// <summary>
        /// Yields a raw pointer; code in this class reads it through aaApi_GetEnvStringProperty,
        /// which copies the text into a managed string.
        /// </summary>
        [DllImport("dmscli.dll", CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvStringProperty")]
        unsafe private static extern IntPtr unsafe_aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty lPropertyId, int lIndex);
        #endregion

        public static string aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps propertyID, int index)        
        {           
            // Copies the native string into a managed one; a zero pointer yields null.
            return Marshal.PtrToStringUni(unsafe_aaApi_GetEnvAttrGuiDefStringProperty(propertyID, index));
        }

        public static string aaApi_GetEnvAttrDefStringProperty(PWConstants.AttributeDefinitionProperty propertyID, int index)        
        {      
            return Marshal.PtrToStringUni(unsafe_aaApi_GetEnvAttrDefStringProperty(propertyID, index));
        }

        public static string aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty lPropertyId, int lIndex)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetEnvStringProperty(lPropertyId, lIndex));
        }
    
        /// <summary>
        /// Returns a sortedlist containing environment names ordered by the current culture, ignoring case.
        /// </summary>
        /// <returns>Environment names ordered ascending alphabetically.</returns>
		public static SortedList<string, int> GetEnvironmentsByName()
        {
            // The comparer treats keys that differ only in case as the same name and orders them
            // by the current culture.
            SortedList<string, int> EnvNames = new SortedList<string , int>(StringComparer.CurrentCultureIgnoreCase);
            // The returned count bounds the loop, so a zero or negative result leaves the list
            // empty.
            int envCount = PWEnvironment.aaApi_SelectAllEnvs(true);
            for (int envNo = 0; envNo < envCount; envNo++)
            {
                // add only if it doesn't exist
                if (!EnvNames.ContainsKey(PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Name, envNo)))
                {
                    // The name is read twice per row, once for the duplicate check and once for
                    // the key. With rows "Docs" (id 3) and "docs" (id 7), only the first is added,
                    // so the result maps Docs to 3.
                    EnvNames.Add(PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Name, envNo), PWEnvironment.aaApi_GetEnvId(envNo));
                }
            }

            return EnvNames;
        }

        /// <summary>
        /// Selects the environment with the given id, then reads its name from row 0 of that
        /// selection.
        /// </summary>
        public static string GetEnvironmentName(int iEnvId)
        {
            int environmntsFound = PWEnvironment.aaApi_SelectEnv(iEnvId);
            return PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Name, 0);
        }

		/// <summary>
		/// Selects the environment that the given project belongs to, then returns the ID property
		/// of row 0.
		/// </summary>
		public static int GetEnvironmentIdByProjectId(int iProjId)
		{
			int environmntsFound = PWEnvironment.aaApi_SelectEnvByProjectId(iProjId);
			return PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.ID, 0);
		}
	}
}
