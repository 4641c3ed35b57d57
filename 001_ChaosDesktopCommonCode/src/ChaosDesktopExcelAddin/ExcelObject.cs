/*
 * Links an Excel add-in host to document metadata. It reads and writes the cells behind workbook
 * defined names, reads built-in and custom document properties (through Excel interop or by
 * opening the file with the Open XML SDK), and switches protection on the active sheet. Update
 * lists every metadata item as a defined name over a hidden last-column cell holding its value,
 * and Insert makes the selected cells show one of those names by formula. Each value comes from a
 * naming-convention name part when the version-2 scheme is on, otherwise from the stored value
 * shaped by its view mask. Most methods report failures in message boxes instead of throwing.
 */
using Bratenix.ChaosProjectKernal;
using Bratenix.ChaosKernel.Api;
using ChaosDesktopCommonCode;
using DevExpress.XtraEditors;
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using System.IO;
using DocumentFormat.OpenXml.CustomProperties;
using System.Text;
using System.Xml;
using Bratenix.NamingConvention.Api;

namespace ChaosDesktopExcelAddin
{
    /// <summary>
    ///  Performs all operations related with Microsoft Excel 
    /// </summary>
    public partial class ExcelObject : BaseObject
    {
        //constants
        private const string DOCPATH_LABEL = "docpath:";
        private const string CRLF = "\r\n";
        public const string DL_PREFIX = "ChaosMDList_";

        #region dps constants
        /// <summary>
        /// Custom document property names; CDProjectPath is the one GetChaosProject reads to locate
        /// the project.
        /// </summary>
        public const string CDProjectName = "CD_Project_Name";
        public const string CDProjectPath = "CD_Project_Path";
        public const string CDProjectWiseDB = "CD_ProjectWise_DB";

        /// <summary>
        /// Keys looked up in the project configuration's ProjectVariables by
        /// LoadNamingConventionsXmlString and IsNamingConvention_ver2.
        /// </summary>
        private const string ATTR_PROJCONFIG_NAMINGCONVENTION_XML_STRING = "NamingConventionsXmlString";
        private const string ATTR_PROJCONFIG_USE_NAMINGCONVENTIONS_VER2 = "UseNamingConventionsVer2";
        /// <summary>
        /// Only the off value is ever compared, so any other non-empty setting turns the version-2
        /// scheme on.
        /// </summary>
        private const string NAMINGCONVENTION_VER2_ON = "On";
        private const string NAMINGCONVENTION_VER2_OFF = "Off";
        #endregion dps

        /// <summary>
        /// Opens no Excel application of its own: the object works on the one hosting the add-in.
        /// </summary>
        public ExcelObject()
        {
        }

        /// <summary>
        ///  Protects the active sheet if requested and not yet protected
        /// </summary>
        /// <param name="doc">excel document</param>
        /// <param name="isProtected">is excel doc protected</param>
        public static void ProtectSheet(Excel.Workbook doc, bool isProtected)
        {
            //  if the doc is not protected, no need to protect it
            if (isProtected==false) { return; }


            //  if the sheet is not protected yet,
            //  protect it
            try
            {
                // Checking ProtectContents first leaves an already protected sheet as it is; every
                // optional argument is Type.Missing, so Excel's defaults apply, including no
                // password.
                if (doc.ActiveSheet.ProtectContents == false)
                {
                    ((Excel.Worksheet)doc.ActiveSheet).Protect
                        (Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing);
                }
            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the caller carries on with the sheet
                // possibly unprotected.
                XtraMessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        ///   Allow users to edit all the unlocked cells 
        /// </summary>
        /// <param name="doc">excel document to unprotect</param>
        /// <returns>if previously unlocked: true, otherwise false</returns>
        public static bool UnprotectSheet(Excel.Workbook doc)
        {
            // Stays false if reading the state throws, so a failure reports the sheet as not
            // protected.
            bool retVal = false;

            //  if protected mode is present,
            //  remove the protection
            try
            {
                // The state before unprotecting is what gets returned; passing it to ProtectSheet
                // afterwards restores protection only if it was on.
                retVal = doc.ActiveSheet.ProtectContents;

                ((Excel.Worksheet)doc.ActiveSheet).Unprotect(Type.Missing);

                //  allow users to edit all the unlocked cells
                Excel.AllowEditRanges oAllowEditRange = ((Excel.Worksheet)doc.ActiveSheet).Protection.AllowEditRanges;
                // Deletes from the highest index down to 1 because the collection is 1-based and
                // shrinks with each delete; with three ranges it removes 3, then 2, then 1, so no
                // index ever points past the end.
                for (int i = oAllowEditRange.Count; i >= 1; i--)
                {
                    oAllowEditRange[i].Delete();
                }
            }
            catch (Exception ex)
            {
                // retVal keeps whatever state was read before the failure.
                XtraMessageBox.Show(ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return retVal;
        }

        /// <summary>
        ///  Finds the cell value based on the given name
        /// </summary>
        /// <param name="nameCell">a unique name of the cell</param>
        /// <returns>value in the named cell</returns>
        public static string GetValueFromNameCell(Excel.Workbook doc, string nameCell)
        {
            Excel.Range cell = null;
            string cellValue = "";
            // Names are matched regardless of case. A match whose range is empty or fails is
            // skipped and the search goes on; the first match holding a value ends it.
            foreach (Name objName in doc.Names)
            {
                //  compare the given name and the iterated names
                if (objName.Name.ToUpper() == nameCell.ToUpper())
                {
                    try
                    {
                        //  get the ref cell as range
                        cell = objName.RefersToRange;

                        if (cell != null) //  if range exists
                        {
                            if (cell.Value != null) //  if range has a valid object value
                            {
                                // The text is chosen by the runtime type of Value. Doubles use
                                // Value2, so 3.5 gives "3.5". Dates also use Value2, which yields
                                // the serial number rather than a formatted date. Strings use
                                // Text, the displayed text. Any other type, such as a boolean or a
                                // multi-cell array, returns "".
                                Type t = cell.Value.GetType(); //  get cell value type
                                switch (t.ToString().ToLower())
                                {
                                    //  a number value
                                    case "system.double":
                                        cellValue = cell.Value2.ToString();
                                        break;

                                    //  a datetime value
                                    case "system.datetime":
                                        cellValue = cell.Value2.ToString();
                                        break;

                                    // a string value
                                    case "system.string":
                                        cellValue = cell.Text.ToString();
                                        break;
                                }

                                //  return the cell value;
                                return cellValue;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After the message the loop keeps scanning the remaining names.
                        XtraMessageBox.Show("Name/Cell: [" + objName.Name + "]\n" +
                                       "NOTE: RefersToRange failed.\n" +
                                       "Check the Name Manager for lost references\n\n" + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            //  return an empty cell value
            return "";
        }



        /// <summary>
        ///   Sets the value to the ref cell based 
        ///   on the name assigned to it
        /// </summary>
        /// <param name="nameCell">a name of the cell</param>
        /// <param name="value">the value to be assigned</param>
        public static void SetValueToNameCell(Excel.Workbook doc, string nameCell, object value)
        {
            Name objName = null;
            Excel.Range cell = null;
            foreach (Name n in doc.Names)
            {
                //  compare the given name with the iterated text
                if (n.Name.ToUpper() == nameCell.ToUpper())
                {
                    // Only the first case-insensitive match is used; with no match the method
                    // returns without changing anything.
                    objName = n;
                    break;
                }
            }

            //  if the given name already exists
            if (objName != null)
            {
                try
                {
                    cell = objName.RefersToRange;
                    if (cell != null) //  if range exists
                    {
                        //  assign the new value only if the new value
                        //  is not equal to the old value and the new value
                        //  is not empty nor null  
                        if (value != null &&
                            (cell.Value != value && value.ToString() != ""))
                        {
                            // A null value, or one whose ToString is empty, leaves the cell
                            // untouched, so this method cannot clear a cell.
                            cell.Value = value;
                        }
                    }
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show("Name/Cell: [" + objName.Name + "]\n" +
                                    "NOTE: RefersToRange failed.\n" +
                                    "Check the Name Manager for lost references\n\n" + ex.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// gets the template name from the custom document properties
        /// </summary>
        /// <returns>template</returns>
        public static string GetTemplateName()
        {
            // Reads the active workbook's built-in properties, not a passed workbook, and returns
            // "" when no property is named "Template".
            foreach (Microsoft.Office.Core.DocumentProperty doc in Globals.ThisAddIn.Application.ActiveWorkbook.BuiltinDocumentProperties)
            {
                if (doc.Name == "Template")
                {
                    // The as cast gives null when the property's value is not a string.
                    return doc.Value as string;
                }
            }

            return "";
        }

        /// <summary>
        /// Builds a Project from the CD_Project_Path custom property of the active workbook;
        /// returns null when that property is missing or empty.
        /// </summary>
        public static Project GetChaosProject()
        {
            Project chaosProject = null;
            string projectPath = ExcelObject.GetCustomDocumentPropertyValue(CDProjectPath);
            if (!string.IsNullOrEmpty(projectPath))
            {
                chaosProject = new Project(projectPath);
            }
            return chaosProject;

        }

        /// <summary>
        ///  Validates if Name(8) cell exist in Excel spreadsheet
        /// </summary>
        /// <param name="nameCell">name assigned to cell</param>
        /// <returns>TRUE if name cell exists, otherwise FALSE</returns>
        public static bool FindNameField(Excel.Workbook doc, string nameCell)
        {
            foreach (Excel.Name n in doc.Names)
            {
                // Returns on the first name equal to nameCell regardless of case, without reading
                // its range.
                if (n.Name.Equals(nameCell, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        ///  Gets the custom document property value based on the given key
        /// </summary>
        /// <param name="customProperty">Document property to search</param>
        /// <returns></returns>
        public static string GetCustomDocumentPropertyValue(string customProperty)
        {
            //  Cast the CustomDocumentProperties property to an IEnumerable
            //  type so you can iterate through it using the foreach statement.
            foreach (var property in Globals.ThisAddIn.Application.ActiveWorkbook.CustomDocumentProperties)
            {
                // The first custom property of the active workbook whose name matches regardless
                // of case wins. A non-string value such as a number or date comes back as null,
                // and a missing property as "".
                if (property.Name.Equals(customProperty, StringComparison.InvariantCultureIgnoreCase))
                {
                    return property.Value as string;
                }
            }
            return "";
        }
        /// <summary>
        /// Reads the file on disk with the Open XML SDK instead of through Excel, so it works only
        /// on Open XML packages. Exceptions propagate, including when another process holds the
        /// file open for writing, since FileShare.Read refuses that.
        /// </summary>
        public static List<string> GetCustomProperties(string fileName)
        {
            var properties = new List<string>();
            // Open the document.
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var package = SpreadsheetDocument.Open(stream, false))
            {
                // Handle to the xls.
                CustomFilePropertiesPart custProps = package.CustomFilePropertiesPart;


                // A workbook without custom properties has no CustomFilePropertiesPart, which
                // yields an empty list.
                if (custProps != null && custProps.Properties != null)
                {
                    // Only property names are collected, in file order; their values are not read.
                    foreach (var prop in (OpenXmlElement)custProps.Properties)
                    {
                        var processedProp = (CustomDocumentProperty)prop;
                        if (processedProp.Name != null)
                        {
                            properties.Add(processedProp.Name);
                        }
                    }   //end foreach
                }   //end if
            }   //end using
            return properties;
        }
        /// <summary>
        /// Returns the link source of a matching property only when it is linked to content;
        /// unlinked or missing properties give "".
        /// </summary>
        public static string GetCustomDocumentPropertyLinkSource(Excel.Workbook doc, string customProperty)
        {
            var pColl = doc.CustomDocumentProperties;
            foreach (var property in pColl)
            {
                if (property.Name.Equals(customProperty, StringComparison.InvariantCultureIgnoreCase))
                {
                    var prop = property as Microsoft.Office.Core.DocumentProperty;
                    if (prop.LinkToContent)
                    {
                        return prop.LinkSource;
                    }
                }
            }
            return "";
        }


        /// <summary>
        /// Creates the tag for current item catalog.
        /// </summary>
        /// <param name="tag">name of metadata</param>
        /// <param name="value">value of metadata</param>
        /// <param name="desc">description</param>
        public override void Insert(string tag, string value, string desc)
        {
            try
            {
                // Only tag is used; value and desc are not read here.
                CreateRefCell(tag);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in ExcelObject.Insert. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a new reference cell in the active excel sheet.
        /// </summary>
        /// <param name="tag">name of the reference</param>
        private void CreateRefCell(string tag)
        {
            // tag is expected to be a defined name built by CreateSetCells, i.e. "ChaosMetadata_"
            // followed by an encoded metadata tag.
            if (tag != null && tag != "")
            {
                Excel.Range oColRange = null;
                try
                {
                    IFolderItem iFolderItem = AddInEngine.GetInstance().GetRefreshedFolderItem();
                    // Strips the prefix and decodes, so "ChaosMetadata_Doc_x0020_No" becomes "Doc
                    // No", the tag as the metadata collection knows it.
                    string decodedTag = DecodeExcelName(tag.Replace("ChaosMetadata_", ""));
                    // The lookup result is discarded; if it throws, the catch below reports it and
                    // the selection keeps its content.
                    _ = iFolderItem.Metadata[decodedTag];
                    // If the selection is not a range, such as a shape, the cast yields null and
                    // the next line throws into the catch.
                    oColRange = Globals.ThisAddIn.Application.Selection as Excel.Range;

                    // The formula makes the selected cells show the value held in the named hidden
                    // cell, so they follow later Update calls; FormulaHidden takes effect only
                    // while the sheet is protected.
                    oColRange.Formula = "=" + tag;
                    oColRange.FormulaHidden = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Exception in ExcelObject.CreateRefCell. Message: " + ex.Message);
                }
                finally
                {
                    // Releases the COM wrapper now rather than waiting for garbage collection to
                    // free the Excel reference.
                    if (oColRange != null && System.Runtime.InteropServices.Marshal.IsComObject(oColRange))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oColRange);
                    }
                }
            }
            else
            {
                // Reached for a null or empty tag; nothing is written.
                MessageBox.Show("ExcelObject.CreateRefCell: Empty tag");
            }
        }

        /// <summary>
        /// Updates the value of the reference cell depending on the
        /// metadata value from ProjectWise.
        /// </summary>
        public override void Update()
        {
            try
            {
                // Each layer catches on its own, so an error surfaces as a message box and Update
                // never throws.
                UpdateSetCells();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in WordObject.Update. Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Updates the cells depending on the metadata value.
        /// </summary>
        private void UpdateSetCells()
        {
            try
            {
                CreateSetCells();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in ExcelObject.UpdateSetCells. Message: " + ex.Message);
            }
        }


        public static string EncodeExcelName(string tag)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(tag))
                return tag;

            StringBuilder sb = new StringBuilder(tag.Length);

            // Anything except ASCII letters, digits and dots becomes _xHHHH_ with four hex digits,
            // so "Doc No-1" becomes "Doc_x0020_No_x002D_1". An underscore is escaped to _x005F_ as
            // well, which lets DecodeExcelName restore the tag exactly.
            foreach (char c in tag)
            {
                // Allow only ASCII letters, digits, and dot
                if ((c >= 'A' && c <= 'Z') ||
                    (c >= 'a' && c <= 'z') ||
                    (c >= '0' && c <= '9') ||
                    (c == '.'))
                {
                    sb.Append(c);
                }
                else
                {
                    // Convert to Hex label recognized by Excel
                    sb.AppendFormat("_x{0:X4}_", (int)c);
                }
            }

            return sb.ToString();
        }

        public static string DecodeExcelName(string encoded)
        {
            // XmlConvert.DecodeName turns each _xHHHH_ sequence back into its character, reversing
            // EncodeExcelName.
            return string.IsNullOrEmpty(encoded)
                ? encoded
                : System.Xml.XmlConvert.DecodeName(encoded);
        }



        /// <summary>
        /// Creates cells for each metadata in the active excel sheet.
        /// </summary>
        private void CreateSetCells()
        {
            // Without a current folder item nothing is created.
            IFolderItem iFolderItem = AddInEngine.GetInstance().GetRefreshedFolderItem();
            if (iFolderItem != null)
            {

                // Null unless the version-2 naming scheme applies, in which case GetMetadataValue
                // tries name parts first.
                INcNamePartsWithValues AProjectNamePart = GetNamePartsWithValuesNk2(iFolderItem);

                Excel.Name objName = null;
                Excel.Range oColRange = null;
                Excel.Worksheet objsheet = null;
                int i = 1;
                try
                {
                    objsheet = Globals.ThisAddIn.Application.ActiveSheet;
                    Excel.Worksheet mySheet = Globals.ThisAddIn.Application.ActiveSheet;
                    // Columns.Count is the number of columns in the sheet grid, so the values go
                    // into its last column, which is hidden to keep them out of view.
                    int colIndex = objsheet.Columns.Count;
                    mySheet.Columns[colIndex, Type.Missing].hidden = true;
                    foreach (IMetadataItem md in iFolderItem.Metadata)
                    {
                        // One row per metadata item, in enumeration order, starting at row 1; the
                        // third item lands in row 3 of that last column.
                        oColRange = Globals.ThisAddIn.Application.ActiveSheet.Cells[i, colIndex] as Excel.Range;
                        // The defined name is the prefix plus the encoded tag, the form
                        // CreateRefCell later decodes.
                        objName = Globals.ThisAddIn.Application.Names.Add(("ChaosMetadata_" + EncodeExcelName(md.MetaType.Tag)), oColRange);

                        string metadataValue = GetMetadataValue(md, AProjectNamePart);

                        // The value is written through the name just added. An exception stops the
                        // loop, but items already written keep their values.
                        Globals.ThisAddIn.Application.ActiveWorkbook.Names.Item(objName).RefersToRange.Value = metadataValue;
                        i++;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Exception in ExcelObject.CreateSetCells. Message: " + ex.Message);
                }
                finally
                {
                    // Releases the COM wrappers still held in these variables when the method
                    // ends.
                    if (objName != null && System.Runtime.InteropServices.Marshal.IsComObject(objName))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objName);
                    }
                    if (oColRange != null && System.Runtime.InteropServices.Marshal.IsComObject(oColRange))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oColRange);
                    }
                    if (objsheet != null && System.Runtime.InteropServices.Marshal.IsComObject(objsheet))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objsheet);
                    }
                }
            }
        }

        public static bool IsNamingConvention_ver2(IMetadataConfig AProjectConfig)
        {
            bool bOn = false;
            if (AProjectConfig != null)
            {
                // The setting counts only when ProjectVariables, the entry and its value are all
                // present and non-empty; otherwise the result stays false.
                if (AProjectConfig.ProjectVariables != null &&
                    AProjectConfig.ProjectVariables[ATTR_PROJCONFIG_USE_NAMINGCONVENTIONS_VER2] != null &&
                    !string.IsNullOrEmpty(AProjectConfig.ProjectVariables[ATTR_PROJCONFIG_USE_NAMINGCONVENTIONS_VER2].Value))
                {
                    bOn = true;
                    // The comparison ignores case, so "Off" or "OFF" gives false, while "On" or
                    // any other non-empty text gives true.
                    if (string.Compare(AProjectConfig.ProjectVariables[ATTR_PROJCONFIG_USE_NAMINGCONVENTIONS_VER2].Value, NAMINGCONVENTION_VER2_OFF, StringComparison.OrdinalIgnoreCase) == 0)
                        bOn = false;
                }
            }
            return bOn;
        }


        public static string LoadNamingConventionsXmlString(IMetadataConfig AProjectConfig)
        {
            // Returns "" when the config, its variables or the entry is missing.
            if (AProjectConfig != null &&
                AProjectConfig.ProjectVariables != null &&
                AProjectConfig.ProjectVariables[ATTR_PROJCONFIG_NAMINGCONVENTION_XML_STRING] != null)
            {
                return AProjectConfig.ProjectVariables[ATTR_PROJCONFIG_NAMINGCONVENTION_XML_STRING].Value;
            }

            return "";
        }


        public static INcNamePartsWithValues GetNamePartsWithValuesNk2(IFolderItem fi)
        {
            // Name parts are produced only when the version-2 scheme is on, the stored XML loads
            // and the item is a document; every other path returns null.
            if (fi != null && IsNamingConvention_ver2(fi.Config))
            {
                CNcConfig AConfig;
                string sNamingConventionsXmlString = string.Empty;
                sNamingConventionsXmlString = LoadNamingConventionsXmlString(fi.Config);
                AConfig = new CNcConfig();
                string sMyReport = string.Empty;
                // The load report written to sMyReport is not used; a failed load just leads to
                // null.
                if (AConfig.LoadFromString(sNamingConventionsXmlString, false, false, ref sMyReport))
                {
                    if (fi.ItemType == FolderItemType.fldritemDocument && AConfig != null)
                    {
                        string sFileFullName = ((IDocument)fi).Name;
                        string sDocTypeName = ((IDocument)fi).DocumentType.Name;
                        // Splits the document's file name according to the naming convention of
                        // its document type.
                        return AConfig.ConfigNamingConventions.GetDocumentNameParts(sFileFullName, sDocTypeName);
                    }
                }
            }
            return null;
        }

        public static string GetMetadataValue(IMetadataItem mdi, INcNamePartsWithValues nk2NamepartsWithValues)
        {
            bool bHasMdValue = false;
            // Overload for callers that do not need to know whether the stored value was used.
            return GetMetadataValue(mdi, nk2NamepartsWithValues, ref bHasMdValue);
        }

        public static string GetMaskedString(string source, string mask)
        {
            StringBuilder sbOutput = new StringBuilder();
            // An empty or null mask returns source unchanged.
            if (string.IsNullOrEmpty(mask))
                return source;

            int nIndex = 0;
            // Each '#' takes the next source character and any other mask character is copied as
            // is; output stops once the source runs out. "12345" with "##-###" gives "12-345", and
            // "123" with "##-##-##" gives "12-3". Source characters beyond the mask's '#' count
            // are dropped.
            foreach (var c in mask)
            {
                if (nIndex > source.Length - 1)
                    break;

                if (c == '#')
                {
                    sbOutput.Append(source[nIndex]);
                    nIndex++;
                }
                else
                    sbOutput.Append(c);
            }

            return sbOutput.ToString();
        }

        /// <summary>
        /// Order of precedence: the name part's value label, then the name part's value, then the
        /// item's stored value passed through its view mask.
        /// </summary>
        public static string GetMetadataValue(IMetadataItem mdi, INcNamePartsWithValues nk2NamepartsWithValues, ref bool bHasMdValue)
        {
            if (mdi == null)
                return string.Empty;

            string val = string.Empty;
            if (nk2NamepartsWithValues != null)
            {
                // MetaType must be a CMetaType, or the cast throws; an empty ExtDocNamePart skips
                // the name-part lookup.
                if (!string.IsNullOrEmpty(((CMetaType)mdi.MetaType).ExtDocNamePart))
                {
                    string namepart_valuelabel = string.Empty;
                    string namepart_value = string.Empty;
                    nk2NamepartsWithValues.GetNamePartValue(((CMetaType)mdi.MetaType).ExtDocNamePart, ref namepart_value, ref namepart_valuelabel);
                    // The label wins over the raw value, so a part with both returns its label.
                    if (!string.IsNullOrEmpty(namepart_valuelabel))
                        return namepart_valuelabel;
                    if (!string.IsNullOrEmpty(namepart_value))
                        return namepart_value;
                }
            }

            if (!string.IsNullOrEmpty(mdi.Value))
            {
                // bHasMdValue is only ever set to true here, never reset, and stays untouched when
                // a name part answered first.
                bHasMdValue = true;
                try
                {
                    val = mdi.Value;
                }
                catch (Exception)
                {
                    val = string.Empty;
                }
            }

            if (string.IsNullOrEmpty(val))
                return string.Empty;

            // Applies the view mask, so a stored "12345" with mask "##-###" comes back as
            // "12-345".
            return GetMaskedString(val, mdi.MetaType.ViewMask);
        }
    }
}
