using PWAttributesNet;
using PWConstantsNet;
using PWSqlNet;
using PWValueListNet;
using System;
using System.Collections.Generic;

namespace Bratenix.PWwrapper
{
    public class BratenixValueList
    {
        /// <summary>
        /// Gets the value base on the value list type
        /// </summary>
        /// <param name="valueListType"> The value list type</param>
        /// <param name="lEnvironmentId"> The environment id</param>
        /// <param name="lTableId"> The table id</param>
        /// <param name="lColumnId"> The column id</param>
        /// <param name="attrId"> The value id</param>
        /// <param name="sSQL"> The sql string(for sqlselect value list type)</param>         
        /// <returns>Returns list of strings</returns>
        public static SortedList<string, string> GetValueList(PWAttributes.PWValueListType valueListType, int lEnvironmentId,
                                                        int lTableId, int lColumnId, int attrId, string sSQL = "")
        {
            SortedList<string, string> PvList = new SortedList<string, string>();

            // A null SQL string returns an empty list for every list type except fixed lists,
            // which take their items from the definition and need no SQL.
            if (sSQL == null && valueListType != PWAttributes.PWValueListType.FixedList)
            {
                return PvList;
            }
            // A list type not covered here also gives an empty list.
            switch (valueListType)
            {
                case PWAttributes.PWValueListType.FixedList:
                    PvList = GetValueListFixed(lEnvironmentId, lTableId, lColumnId, attrId);
                    break;
                //Gets value list of type sqlselect
                case PWAttributes.PWValueListType.SQLSelect:
                    PvList = GetValueListSQL(sSQL, lEnvironmentId, lTableId, lColumnId, attrId);
                    break;
                case PWAttributes.PWValueListType.None:
                    break;
            }
            return PvList;
        }

        /// <summary>
        /// Gets value list of type fixed
        /// </summary>
        /// <param name="lEnvironmentId"> The environment id</param>
        /// <param name="lTableId"> The table id</param>
        /// <param name="lColumnId"> The column id</param>
        /// <param name="lValueId"> The value id</param>
        /// <returns>Returns list of strings</returns>
        private static SortedList<string, string> GetValueListFixed(int lEnvironmentId, int lTableId, int lColumnId, int lValueId)
        {
            SortedList<string, string> PvList = new SortedList<string, string>();

            int lItems = PWValueList.aaApi_SelectEnvValListItems(lEnvironmentId, lTableId, lColumnId, lValueId);
            for (int i = 0; i < lItems; i++)
            {
                // Property 5 is read as the key and 6 as the value; when a key repeats, only its
                // first value is kept.
                string sName = PWValueList.GetEnvValListStringProperty(5, i);
                string sValue = PWValueList.GetEnvValListStringProperty(6, i);

                if (!PvList.ContainsKey(sName))
                {
                    PvList.Add(sName, sValue);
                }
            }
            return PvList;
        }

        /// <summary>
        /// Gets value list of type SQLSelect
        /// </summary>
        /// <param name="sSQL"> The sql string</param>
        /// <param name="lEnvironmentId"> The environment id</param>
        /// <param name="lTableId"> The table id</param>
        /// <param name="lColumnId"> The column id</param>
        /// <param name="lValueId"> The value id</param>
        /// <returns>Returns list of strings</returns>
        private static SortedList<string, string> GetValueListSQL(string sSQL, int lEnvironmentId, int lTableId, int lColumnId, int lValueId)
        {
            SortedList<string, string> PvList = new SortedList<string, string>();

            int errorcode = 0;
            // The row and column counts come from this select, and the data buffer below runs the
            // same SQL a second time.
            int iResRows = PWSql.aaApi_SqlSelect(sSQL, IntPtr.Zero, ref errorcode);

            int columns = PWSql.aaApi_SqlSelectGetColumnCount();
            IntPtr structDB = PWSql.aaApi_SqlSelectDataBuffer(sSQL, IntPtr.Zero);

            if (iResRows > 0 && columns > 0)
            {
                for (int index = 0; index < iResRows; index++)
                {
                    string column0 = string.Empty;
                    string column1 = string.Empty;
                    // Only the first two columns are used: column 0 is the key and column 1 the
                    // value; any further columns are ignored.
                    for (int j = 0; j < columns; j++)
                    {
                        PWSql.aaApi_SqlSelectDataBufGetStringProperty(structDB, PWConstants.SqlSelectProperties.SQLSELECT_COLUMN_NAME, j);
                        string colValue = PWSql.aaApi_SqlSelectDataBufGetValue(structDB, index, j);                        
                        if (j == 0)
                        {
                            column0 = colValue;
                        }
                        else if (j == 1)
                        {
                            column1 = colValue;
                        }
                    }
                    // When a key repeats, the first row wins; one-column results get an empty
                    // value.
                    if (!PvList.ContainsKey(column0))
                    {
                        PvList.Add(column0, column1);

                    }
                }
                PWDmsDataBuffer.aaApi_DmsDataBufferFree(structDB);
                return PvList;
            }
            else
            {
                PWDmsDataBuffer.aaApi_DmsDataBufferFree(structDB);
                return PvList;
            }
        }
    }
}
