/*
 * Builds a list of naming-convention check results, one for each file whose extension is selected,
 * in each folder that can be attached to an environment. For each file, the document code
 * definitions of the environment become check parts, and each part gets a list of possible values
 * from its attribute's value list and default value settings. CheckNK1 keeps the attribute
 * definitions in static fields shared across calls and takes the doc type rule from the project
 * configuration. CheckNK2 loads the attribute definitions fresh for each folder and file, and also
 * feeds values parsed from the file name into both the extra metadata and the lookups.
 */
using Bratenix.ChaosProjectKernal;
using Bratenix.LanguageResources;
using Bratenix.NamingConvention.Api;
using Bratenix.PWwrapper;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PWwrapper.FunctionCalls
{
    public class DocumentCodeVsNamingConvention
    {
        /// <summary>
        /// Folders whose environment cannot be found are skipped, and so are files whose extension
        /// is not among selectedFileExtensions. The result list holds one entry per file that
        /// passes, in folder and file order.
        /// </summary>
        public static List<PWDocCodeCheckCDNamingConvention> CheckNK1(Project project, XMLDatasource xmldatasource, BindingList<FolderInfo> folderAndFilesToProcess, string[] selectedFileExtensions)
        {

            List<PWDocCodeCheckCDNamingConvention> items = new List<PWDocCodeCheckCDNamingConvention>();
            foreach (FolderInfo folder in folderAndFilesToProcess)
            {
                // A folder with no vault (-1) takes the data source's RichProjectID when that is 0
                // or more. The assignment is made on the folder object in the caller's list, so
                // the caller sees the new ID afterwards.
                if (folder.DmsVaultID == -1)
                {
                    if (xmldatasource.RichProjectID > -1)
                        folder.DmsVaultID = xmldatasource.RichProjectID;
                }
                // When the direct match gives -1, the environment is taken from the folder's most
                // common document type. If that also gives -1, the whole folder is skipped.
                int lEnvId = Methods.AttachToEnvironment(xmldatasource, folder);
                if (lEnvId == -1)
                    lEnvId = Methods.AttachToEnvironmentGetMostCommonDocumentType(xmldatasource, folder);
                if (lEnvId != -1)
                {
                    // Looks up the environment record and the project doc type that share the same
                    // ChaosDocType name; the first match of each is used.
                    XMLEnvironment xmlenvironment = xmldatasource.Environments.Where(x => x.ID == lEnvId).FirstOrDefault();
                    DocType doctype = project.Configuration.docTypes.Where(x => x.name == xmlenvironment.ChaosDocType).FirstOrDefault();
                    // A doc type without a naming rule or whose rule has no parts leaves this
                    // folder out of the check; the folders after it are still checked.
                    if (doctype != null && (doctype.docNameRule?.docNameRuleParts?.Length ?? 0) == 0)
                        continue;
                    // The attribute definitions are cached in static fields across calls and
                    // folders, and are reloaded only when the vault or environment changes or the cache is empty.
                    // Because the cache is shared static state, two overlapping runs would
                    // overwrite each other's definitions.
                    if (folder.DmsVaultID != _ProjID || lEnvId != _EnvID || PW_AttributeDefinitions.Count == 0)
                    {
                        // Both keys are stored before reloading, so the next folder with the same
                        // vault and environment reuses this list. The -1 document ID loads
                        // definitions for the environment rather than for a single document.
                        _ProjID = folder.DmsVaultID; _EnvID = lEnvId;
                        PW_AttributeDefinitions = PWAttributes.GetAttributeColumnNamesFromEnvironment(_ProjID, -1, lEnvId);
                    }
                    // Only code definitions with an OrderNumber above zero take part in the check.
                    List<BratenixDocCode> PWcodedefs = BratenixDocCode.GetDocumentCodeDefsForEnvironment(lEnvId).Where(x => x.OrderNumber > 0).ToList();
                    if (PW_AttributeDefinitions != null)
                        foreach (BratenixDocCode PWcode in PWcodedefs)
                        {
                            // Each code definition takes its FieldName from the attribute whose
                            // column and table IDs both match. Definitions with no match keep the
                            // FieldName they already had.
                            BratenixAttribute val = PW_AttributeDefinitions.Where(x => x.PWColumnID == PWcode.ColumnID && x.PWTableID == PWcode.TableID).FirstOrDefault();
                            if (val != null)
                                PWcode.FieldName = val.FieldName;
                        }
                    foreach (MainFile file in folder.Files)
                    {
                        if (ValidationCheck.CheckIfProperFileExtension(file, selectedFileExtensions))
                        {
                            // The result is added to items before its parts get candidate values;
                            // the loops below change the parts in place.
                            PWDocCodeCheckCDNamingConvention populatedResult = ValidationCheck.SetupDocCodeCheckItems(file, PWcodedefs);
                            populatedResult.ChaosDocType = xmlenvironment.ChaosDocType;
                            ValidationCheck.AttachChaosDesktopItem_NK1(populatedResult, file, project, xmlenvironment);
                            items.Add(populatedResult);

                          
                            // Maps field names to metadata values for the SQL and system value
                            // lookups below. A metadata field mapped in the environment is stored
                            // under the mapped attribute's FieldName, otherwise under its own
                            // ChaosFieldName. When two entries share a key, the first one wins.
                            SortedList<string, string> preFilledList = new SortedList<string, string>();

                            foreach (Metadata meta in file.Metadatas)
                            {
                                PWAttribute m2 = xmlenvironment.Mappings.Where(x => x.Value == meta.ChaosFieldName).FirstOrDefault();
                                if (m2 != null)
                                {
                                    if (!preFilledList.ContainsKey(m2.FieldName))
                                        preFilledList.Add(m2.FieldName, meta.Value);
                                }
                                else
                                {
                                    if (!preFilledList.ContainsKey(meta.ChaosFieldName))
                                        preFilledList.Add(meta.ChaosFieldName, meta.Value);
                                }
                            }

                            // The condition groups as (vault changed and document ID above zero)
                            // or cache empty. When it holds, the shared cache is replaced by
                            // definitions loaded for this document, and those stay in place for
                            // the files and folders that follow.
                            if (folder.DmsVaultID != _ProjID && file.PWdocumentID > 0 || PW_AttributeDefinitions.Count == 0)
                            {
                                _ProjID = folder.DmsVaultID;
                                PW_AttributeDefinitions = PWAttributes.GetAttributeColumnNamesFromEnvironment(folder.DmsVaultID, file.PWdocumentID, lEnvId);
                            }
                            foreach (CodeCheckPart part in populatedResult.codeCheckParts)
                            {
                                // Parts are matched to attributes by FieldName. A part with no
                                // matching attribute keeps whatever candidates
                                // SetupDocCodeCheckItems gave it.
                                BratenixAttribute pwAttrib = PW_AttributeDefinitions.Where(X => X.FieldName == part.PWAttributePart).FirstOrDefault();
                                if (pwAttrib != null)
                                {
                                    // The value list type gives the first set of candidates. An
                                    // SQL select is run with the pre-filled values, a fixed list
                                    // is read from the table and column, and None or DLLFunction
                                    // add nothing.
                                    switch (pwAttrib.ValueListType)
                                    {
                                        case PWAttributes.PWValueListType.SQLSelect:
                                            SortedList<string, string> candidates = ValidationCheck.GetValueFromSQLStatement(lEnvId, pwAttrib, folder.DmsVaultID, file.PWdocumentID, PW_AttributeDefinitions, preFilledList);
                                            // The keys of a SortedList are already sorted and
                                            // unique, so the candidates come out in key order
                                            // without repeats.
                                            part.PWCodePossibleValues = candidates.Select(x => x.Key).ToList();
                                            break;
                                        case PWAttributes.PWValueListType.FixedList:
                                            SortedList<string, string> candidates2 = BratenixValueList.GetValueList(PWAttributes.PWValueListType.FixedList, lEnvId, pwAttrib.PWTableID, pwAttrib.PWColumnID, attrId: -1);
                                            part.PWCodePossibleValues = candidates2.Select(x => x.Key).ToList();
                                            break;
                                        case PWAttributes.PWValueListType.None:
                                            break;
                                        case PWAttributes.PWValueListType.DLLFunction:
                                            break;
                                    }
                                    // Unlike CheckNK2, the default value types here append to the
                                    // candidates from the value list type. For example, a
                                    // FixedList giving [A, B] plus a ListValue default giving [A,
                                    // B] leaves [A, B, A, B].
                                    switch (pwAttrib.DefaultValueType)
                                    {
                                        case PWConstants.AttributeDefaultValueTypes.LocalValue:
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.Undefined:
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.TextValue:
                                            SortedList<string, string> sortedList = ValidationCheck.GetValueFromSQLStatement(lEnvId, pwAttrib, folder.DmsVaultID, file.PWdocumentID, PW_AttributeDefinitions, preFilledList);
                                            if (part.PWCodePossibleValues.Count == 0)
                                                part.PWCodePossibleValues = sortedList.Select(x => x.Key).ToList();
                                            else
                                                part.PWCodePossibleValues.AddRange(sortedList.Select(x => x.Key).ToList());
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.ListValue:
                                            SortedList<string, string> candidates2 = BratenixValueList.GetValueList(PWAttributes.PWValueListType.FixedList, lEnvId, pwAttrib.PWTableID, pwAttrib.PWColumnID, attrId: -1);
                                            if (part.PWCodePossibleValues.Count == 0)
                                                part.PWCodePossibleValues = candidates2.Select(x => x.Key).ToList();
                                            else
                                                part.PWCodePossibleValues.AddRange(candidates2.Select(x => x.Key).ToList());
                                            // When the fixed list is empty but a default source is
                                            // set, that source string itself is offered as the
                                            // only added candidate.
                                            if (candidates2.Count == 0 && !string.IsNullOrEmpty(pwAttrib.PWValueList.DefaultValueSource))
                                                part.PWCodePossibleValues.Add(pwAttrib.PWValueList.DefaultValueSource);
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.SystemValue:
                                            string result = "";

                                            // A folder without its own vault uses the parent vault
                                            // of its first folder part. If there are no parts, the
                                            // system variable is read with -1.
                                            int galaxyProjektID = folder.DmsVaultID;
                                            if (galaxyProjektID == -1 && folder.FoldersParts != null && folder.FoldersParts.Count > 0)
                                                galaxyProjektID = folder.FoldersParts.First().DmsParentVaultID;
                                            
                                            List<string> systemValues = new List<string>();
                                            // result is passed by ref and starts out empty, so the
                                            // value added is whatever the call leaves in it.
                                            PWSystemVariable.SystemVariableGet(galaxyProjektID, file.PWdocumentID, lEnvId, pwAttrib.PWValueList.DefaultValueSource, ref result, preFilledList);
                                            systemValues.Add(result);
                                         
                                            if (part.PWCodePossibleValues.Count == 0)
                                                part.PWCodePossibleValues = systemValues;
                                            else
                                                part.PWCodePossibleValues.AddRange(systemValues);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return items;
        }
        /// <summary>
        /// These fields start at -1, and the attribute list starts empty, so the first folder
        /// CheckNK1 handles always loads definitions. The values stay in place between calls.
        /// </summary>
        static private int _ProjID = -1, _EnvID = -1;
        static List<BratenixAttribute> PW_AttributeDefinitions = new List<BratenixAttribute>();


        /// <summary>
        /// Works like CheckNK1 but uses no static cache and skips no doc types. It also takes
        /// values from the file name through the Chaos Desktop naming conventions: those values
        /// become extra metadata and override metadata in the lookup values.
        /// </summary>
        public static List<PWDocCodeCheckCDNamingConvention> CheckNK2(Project project, XMLDatasource xmldatasource, CNcConfig ChaosDesktopConfig, BindingList<FolderInfo> folderAndFilesToProcess, string[] selectedFileExtensions)
        {
            List<PWDocCodeCheckCDNamingConvention> items = new List<PWDocCodeCheckCDNamingConvention>();
            foreach (FolderInfo folder in folderAndFilesToProcess)
            {
                int lEnvId = Methods.AttachToEnvironment(xmldatasource, folder);
                if (lEnvId == -1)
                    lEnvId = Methods.AttachToEnvironmentGetMostCommonDocumentType(xmldatasource, folder);
                if (lEnvId != -1)
                {
                    // Attributes are loaded for the folder's vault and environment on every folder
                    // here. The -1 document ID gives environment-level definitions.
                    List<BratenixAttribute> pwAttributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(folder.DmsVaultID, -1, lEnvId);
                    List<BratenixDocCode> PWcodedefs = BratenixDocCode.GetDocumentCodeDefsForEnvironment(lEnvId).Where(x => x.OrderNumber > 0).ToList();
                    foreach (BratenixDocCode PWcode in PWcodedefs)
                    {
                        BratenixAttribute val = pwAttributes.Where(x => x.PWColumnID == PWcode.ColumnID && x.PWTableID == PWcode.TableID).FirstOrDefault();
                        if (val != null)
                            PWcode.FieldName = val.FieldName;
                    }
                    XMLEnvironment xmlenvironment = xmldatasource.Environments.Where(x => x.ID == lEnvId).FirstOrDefault();

                    foreach (MainFile file in folder.Files)
                    {
                        if (ValidationCheck.CheckIfProperFileExtension(file, selectedFileExtensions))
                        {
                            PWDocCodeCheckCDNamingConvention populatedResult = ValidationCheck.SetupDocCodeCheckItems(file, PWcodedefs);
                            populatedResult.ChaosDocType = xmlenvironment.ChaosDocType;

                            // The first naming convention whose DocumentTypeTag equals the
                            // environment's doc type gives the result its convention name. With no
                            // match the name is left unset.
                            INcNamingConvention docNameConvention = ChaosDesktopConfig.ConfigNamingConventions.Items.Where(x => x.DocumentTypeTag == xmlenvironment.ChaosDocType).FirstOrDefault();
                            if (docNameConvention != null)
                                populatedResult.ChaosNamingConvention = docNameConvention.Name;

                            //wir holen uns die Dokumentennamensteile, die in metadaten gespecht werden müssen
                            INcNamePartsWithValues fileNameParts = ChaosDesktopConfig.ConfigNamingConventions.GetDocumentNameParts(file.Name, xmlenvironment.ChaosDocType);
                            // When the file name can be split into parts, each part with an active
                            // value list becomes an extra metadata entry holding its active value.
                            // Entries that already exist under that name are kept as they are, not
                            // overwritten.
                            if (fileNameParts != null)
                            {
                                foreach (INcNamePartWithValue CDnamePart in fileNameParts)
                                {
                                    if (CDnamePart.ActiveList != null)
                                    {
                                        Metadata existingMD = file.ExtraMetadatas.Where(x => x.ChaosFieldName == CDnamePart.NamePart.NamePart.Name).FirstOrDefault();
                                        if (existingMD == null)
                                            file.ExtraMetadatas.Add(new Metadata(CDnamePart.NamePart.NamePart.Name, "", CDnamePart.ActiveValue));                                        
                                    }
                                }
                            }

                            foreach (CodeCheckPart part in populatedResult.codeCheckParts)
                            {
                                // Links each check part to its Chaos Desktop item. This fills the
                                // values that the next condition and the later lookup loop read,
                                // such as FileNamePartValue.
                                ValidationCheck.AttachChaosDesktopItem_NK2(part, file, project, xmlenvironment, ChaosDesktopConfig);

                                //Folgendes ist wichtig für den Extended Document Name, wenn ein Teil von CD nicht von PW kommt und somit gesetzt werden muss..
                                if (!string.IsNullOrEmpty(part.ChaosGuidExtDocNamePart) && project.Configuration.metaTypes.metaType.Where(x => x.extDocNamePart == part.ChaosGuidExtDocNamePart).FirstOrDefault() != null)
                                {
                                    // Only an extra metadata entry that already exists is updated
                                    // with the file name part value; a missing one is not created
                                    // here.
                                    Metadata existingMD = file.ExtraMetadatas.Where(x => x.ChaosFieldName == part.ChaosNamingConventionMetadataName).FirstOrDefault();
                                    if (existingMD != null)
                                        existingMD.Value = part.FileNamePartValue;
                                }
                            }

                            items.Add(populatedResult);


                            // Built the same way as in CheckNK1: mapped fields go under the
                            // attribute FieldName, others under ChaosFieldName, and on duplicate
                            // keys the first value is kept.
                            SortedList<string, string> preFilledList = new SortedList<string, string>();

                            foreach (Metadata meta in file.Metadatas)
                            {
                                PWAttribute m2 = xmlenvironment.Mappings.Where(x => x.Value == meta.ChaosFieldName).FirstOrDefault();
                                if (m2 != null)
                                {
                                    if (!preFilledList.ContainsKey(m2.FieldName))
                                        preFilledList.Add(m2.FieldName, meta.Value);
                                }
                                else
                                {
                                    if (!preFilledList.ContainsKey(meta.ChaosFieldName))
                                        preFilledList.Add(meta.ChaosFieldName, meta.Value);
                                }
                            }

                            // Parts tied to a naming convention metadata name put their file name
                            // value under their attribute name and replace any metadata value
                            // there. For example, metadata giving "E" and a file name part giving
                            // "M" for the same attribute leaves "M" for the lookups.
                            foreach (CodeCheckPart part in populatedResult.codeCheckParts)
                            {
                                if (part.ChaosNamingConventionMetadataName != "")
                                {
                                    if (!preFilledList.ContainsKey(part.PWAttributePart))
                                        preFilledList.Add(part.PWAttributePart, part.FileNamePartValue);
                                    else
                                        preFilledList[part.PWAttributePart] = part.FileNamePartValue;
                                }
                            }

                            // Attributes are reloaded for each file with its document ID, and this
                            // list replaces the folder-level one for the rest of the folder.
                            pwAttributes = PWAttributes.GetAttributeColumnNamesFromEnvironment(folder.DmsVaultID, file.PWdocumentID, lEnvId);
                            foreach (CodeCheckPart part in populatedResult.codeCheckParts)
                            {
                                BratenixAttribute pwAttrib = pwAttributes.Where(X => X.FieldName == part.PWAttributePart).FirstOrDefault();
                                if (pwAttrib != null)
                                {
                                    switch (pwAttrib.ValueListType)
                                    {
                                        case PWAttributes.PWValueListType.SQLSelect:
                                            SortedList<string, string> candidates = ValidationCheck.GetValueFromSQLStatement(lEnvId, pwAttrib, folder.DmsVaultID, file.PWdocumentID, pwAttributes, preFilledList);
                                            part.PWCodePossibleValues = candidates.Select(x => x.Key).ToList();
                                            break;
                                        case PWAttributes.PWValueListType.FixedList:
                                            SortedList<string, string> candidates2 = BratenixValueList.GetValueList(PWAttributes.PWValueListType.FixedList, lEnvId, pwAttrib.PWTableID, pwAttrib.PWColumnID, attrId: -1);
                                            part.PWCodePossibleValues = candidates2.Select(x => x.Key).ToList();
                                            break;
                                        case PWAttributes.PWValueListType.None:
                                            break;
                                        case PWAttributes.PWValueListType.DLLFunction:
                                            break;
                                    }
                                    // Each default value type below replaces the candidates set by
                                    // the value list type, so when both apply, only the default
                                    // value list remains.
                                    switch (pwAttrib.DefaultValueType)
                                    {
                                        case PWConstants.AttributeDefaultValueTypes.LocalValue:
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.Undefined:
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.TextValue:
                                            SortedList<string, string> sortedList = ValidationCheck.GetValueFromSQLStatement(lEnvId, pwAttrib, folder.DmsVaultID, file.PWdocumentID, pwAttributes, preFilledList);
                                            part.PWCodePossibleValues = sortedList.Select(x => x.Key).ToList();
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.ListValue:
                                            SortedList<string, string> candidates2 = BratenixValueList.GetValueList(PWAttributes.PWValueListType.FixedList, lEnvId, pwAttrib.PWTableID, pwAttrib.PWColumnID, attrId: -1);
                                            part.PWCodePossibleValues = candidates2.Select(x => x.Key).ToList();
                                            break;
                                        case PWConstants.AttributeDefaultValueTypes.SystemValue:
                                            string result = "";

                                            // Falls back to the parent vault of the first folder
                                            // part when the folder has no vault, as in CheckNK1.
                                            int galaxyProjektID = folder.DmsVaultID;
                                            if (galaxyProjektID == -1 && folder.FoldersParts != null && folder.FoldersParts.Count > 0)
                                                galaxyProjektID = folder.FoldersParts.First().DmsParentVaultID;

                                            List<string> systemValues = new List<string>();
                                            PWSystemVariable.SystemVariableGet(galaxyProjektID, file.PWdocumentID, lEnvId, pwAttrib.PWValueList.DefaultValueSource, ref result, preFilledList);
                                            systemValues.Add(result);

                                            // The single value the system variable call left in
                                            // result becomes the only candidate.
                                            part.PWCodePossibleValues = systemValues;
                                            break;
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
            return items;
        }
    }
}
