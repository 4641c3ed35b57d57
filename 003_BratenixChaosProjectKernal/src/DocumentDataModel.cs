using Bratenix.NamingConvention.Api;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Bratenix.ChaosProjectKernal
{
    /// <summary>
    /// Root of the XML configuration model that XmlSerializer reads and writes. Property names
    /// match the element names, so renaming one changes the file format.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class document
    {
        private object metaGroupsField;

        private NamePart[] docNamePartsField;

        private MetaTypes metaTypesField;

        private BindingList<DocType> docTypesField;

        private Variable[] variablesField;

        public object metaGroups
        {
            get
            {
                return this.metaGroupsField;
            }
            set
            {
                this.metaGroupsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("docNamePart", IsNullable = false)]
        public NamePart[] docNameParts
        {
            get
            {
                return this.docNamePartsField;
            }
            set
            {
                this.docNamePartsField = value;
            }
        }

        public MetaTypes metaTypes
        {
            get
            {
                return this.metaTypesField;
            }
            set
            {
                this.metaTypesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("docType", IsNullable = false)]
        public BindingList<DocType> docTypes
        {
            get
            {
                return this.docTypesField;
            }
            set
            {
                this.docTypesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("variable", IsNullable = false)]
        public Variable[] variables
        {
            get
            {
                return variablesField;
            }
            set
            {
                variablesField = value;
            }
        }



        #region Serialize/Deserialize
        /// <summary>
        /// The serializer is built once and cached. If building it fails, null is returned and not
        /// cached, so the next access tries again.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;
        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    try
                    {
                        serializer = new System.Xml.Serialization.XmlSerializer(typeof(document));
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                return serializer;
            }
        }

        /// <summary>
        /// Kontrollera att serialisering kommer att kunna göras innan anrop till Serialize()
        /// </summary>
        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                if (Serializer == null)
                {
                    return string.Empty;
                }
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if ((streamReader != null))
                {
                    streamReader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserialisera objektet och fånga eventuella fel via exception
        /// </summary>
        public static bool Deserialize(string xml, out document obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string xml, out document obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Returns null, without throwing, when no serializer is available. Malformed XML throws.
        /// </summary>
        public static document Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                if (Serializer == null)
                {
                    return null;
                }
                return ((document)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }

        /// <summary>
        /// Spara objektet och fånga eventuella fel via exception
        /// </summary>
        public virtual bool Save(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                Save(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// CreateText overwrites any existing file. If serializing failed, it writes an empty
        /// string followed by a newline.
        /// </summary>
        public virtual void Save(string fileName)
        {
            System.IO.StreamWriter streamWriter = null;
            try
            {
                string xmlString = Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally
            {
                if ((streamWriter != null))
                {
                    streamWriter.Dispose();
                }
            }
        }

        /// <summary>
        /// Ladda in objektet från en fil, fång eventuella fel via exception
        /// </summary>
        public static bool LoadFromFile(string fileName, out document obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out document obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        /// <summary>
        /// Reads the whole file as text before deserializing. A missing file throws
        /// FileNotFoundException.
        /// </summary>
        public static document LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);

            }
            finally
            {
                if ((file != null))
                {
                    file.Dispose();
                }
                if ((sr != null))
                {
                    sr.Dispose();
                }
            }
        }
        #endregion
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class NamePart
    {
        private string nameField;

        private int lengthField;

        private int sequenceField;

        private DocNamePartItem[] docNamePartItemField;

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public int length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        public int sequence
        {
            get
            {
                return this.sequenceField;
            }
            set
            {
                this.sequenceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("docNamePartItem")]
        public DocNamePartItem[] docNamePartItem
        {
            get
            {
                return this.docNamePartItemField;
            }
            set
            {
                this.docNamePartItemField = value;
            }
        }

        public override string ToString()
        {
            return "NamePart: " + name;
        }

    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MetaTypes
    {
        private MetaTypesMetaType[] metaTypeField;

        /// <summary>
        /// Written as an XML attribute. As a byte it only holds 0 to 255.
        /// </summary>
        private byte versionField;

        [System.Xml.Serialization.XmlElementAttribute("metaType")]
        public MetaTypesMetaType[] metaType
        {
            get
            {
                return this.metaTypeField;
            }
            set
            {
                this.metaTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MetaTypesMetaType
    {
        private string tagField;

        private string descriptionField;

        private byte dataTypeField;

        private byte editTypeField;

        private byte lengthField;

        private object editMaskField;

        private object viewMaskField;

        private object defaultValueField;

        private byte requiredField;

        private byte exportField;

        private byte visibleField;

        private object xmlTagField;

        private byte historyField;

        private object metaGroupField;

        private object docNamePartField;

        private byte controlledField;

        private byte expiredField;

        private string extDocNamePartField;

        private documentMetaTypesMetaTypeMetaDefault[] metaDefaultsField;

        public string tag
        {
            get
            {
                return this.tagField;
            }
            set
            {
                this.tagField = value;
            }
        }

        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public byte dataType
        {
            get
            {
                return this.dataTypeField;
            }
            set
            {
                this.dataTypeField = value;
            }
        }

        public byte editType
        {
            get
            {
                return this.editTypeField;
            }
            set
            {
                this.editTypeField = value;
            }
        }

        public byte length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        public object editMask
        {
            get
            {
                return this.editMaskField;
            }
            set
            {
                this.editMaskField = value;
            }
        }

        public object viewMask
        {
            get
            {
                return this.viewMaskField;
            }
            set
            {
                this.viewMaskField = value;
            }
        }

        public object defaultValue
        {
            get
            {
                return this.defaultValueField;
            }
            set
            {
                this.defaultValueField = value;
            }
        }

        public byte required
        {
            get
            {
                return this.requiredField;
            }
            set
            {
                this.requiredField = value;
            }
        }

        public byte export
        {
            get
            {
                return this.exportField;
            }
            set
            {
                this.exportField = value;
            }
        }

        public byte visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        public object xmlTag
        {
            get
            {
                return this.xmlTagField;
            }
            set
            {
                this.xmlTagField = value;
            }
        }

        public byte history
        {
            get
            {
                return this.historyField;
            }
            set
            {
                this.historyField = value;
            }
        }

        public object metaGroup
        {
            get
            {
                return this.metaGroupField;
            }
            set
            {
                this.metaGroupField = value;
            }
        }

        public object docNamePart
        {
            get
            {
                return this.docNamePartField;
            }
            set
            {
                this.docNamePartField = value;
            }
        }

        public byte Controlled
        {
            get
            {
                return this.controlledField;
            }
            set
            {
                this.controlledField = value;
            }
        }

        public byte expired
        {
            get
            {
                return this.expiredField;
            }
            set
            {
                this.expiredField = value;
            }
        }

        public string extDocNamePart
        {
            get
            {
                return this.extDocNamePartField;
            }
            set
            {
                this.extDocNamePartField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("metaDefault", IsNullable = false)]
        public documentMetaTypesMetaTypeMetaDefault[] metaDefaults
        {
            get
            {
                return this.metaDefaultsField;
            }
            set
            {
                this.metaDefaultsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DocType : IComparable
    {

        private string nameField;

        private string extensionsField;

        private byte hasExtLinkInfoField;

        /// <summary>
        /// Set when hasExtLinkInfo was present in the XML. XmlSerializer leaves hasExtLinkInfo out
        /// when writing if this is false.
        /// </summary>
        private bool hasExtLinkInfoFieldSpecified;

        private documentDocTypeFileAddon[] fileAddonsField;

        private documentDocTypeDocNameRule docNameRuleField;

        private BindingList<MetaType> docMetaTypesField;

        private string historyLinkField;

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string extensions
        {
            get
            {
                return this.extensionsField;
            }
            set
            {
                this.extensionsField = value;
            }
        }

        public byte hasExtLinkInfo
        {
            get
            {
                return this.hasExtLinkInfoField;
            }
            set
            {
                this.hasExtLinkInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hasExtLinkInfoSpecified
        {
            get
            {
                return this.hasExtLinkInfoFieldSpecified;
            }
            set
            {
                this.hasExtLinkInfoFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("fileAddon", IsNullable = false)]
        public documentDocTypeFileAddon[] fileAddons
        {
            get
            {
                return this.fileAddonsField;
            }
            set
            {
                this.fileAddonsField = value;
            }
        }

        public documentDocTypeDocNameRule docNameRule
        {
            get
            {
                return this.docNameRuleField;
            }
            set
            {
                this.docNameRuleField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("docMetaType", IsNullable = false)]
        public BindingList<MetaType> docMetaTypes
        {
            get
            {
                return this.docMetaTypesField;
            }
            set
            {
                this.docMetaTypesField = value;
            }
        }

        public string historyLink
        {
            get
            {
                return this.historyLinkField;
            }
            set
            {
                this.historyLinkField = value;
            }
        }

        public override string ToString()
        {
            return this.name;
        }

        /// <summary>
        /// Throws InvalidCastException for objects that are not DocType. Order follows
        /// string.Compare on name, which is culture-sensitive.
        /// </summary>
        public int CompareTo(object obj)
        {
            DocType tmp = (DocType)obj;
            return string.Compare(this.name, tmp.name);
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class documentDocTypeDocNameRuleDocNameRulePart
    {

        private byte posField;

        private string partField;

        public byte pos
        {
            get
            {
                return this.posField;
            }
            set
            {
                this.posField = value;
            }
        }

        public string part
        {
            get
            {
                return this.partField;
            }
            set
            {
                this.partField = value;
            }
        }

        public override string ToString()
        {
            return string.Format("part: {0} | pos: {1}", part, pos);
        }
    }
#if false // the MainFile used is the one in CDdataExportMainfile.cs
    public class MainFile
    {
        private FileInfo fileRef_;
        private List<ImportedGraphics> extRefFilesNames_ = new List<ImportedGraphics>();
        private List<string> extReferencesString_ = new List<string>();
        /// <summary>
        /// Namn utan filändelse
        /// </summary>
        public string Name { get { return fileRef_.Name == null ? null : fileRef_.Name.Replace(".ff2", ""); } }
        /// <summary>
        /// Filens sökväg
        /// </summary>
        public string FilePath { get { return fileRef_.FullName; } }
        public string PwNumber { get; set; }
        public string PwVersion { get; set; }

        public object Id { get { return Name; } }
        public string DocumentType { get; set; }

        public bool HasLayouts { get; set; }

        public string Safetylevel { get; set; }

        public bool IsXrefed { get; set; }

        /// <summary>
        /// Subfolder in projectfolder where the file is residing.
        /// For example if file is BH01/Dwg/skiss/test.dgn, SubFolder-property will be set to Dwg/skiss
        /// </summary>
        public string SubFolder { get; set; }

        /// <summary>
        /// Returns MainFile describing certain file.
        /// </summary>
        /// <param name="path">unused</param>
        /// <param name="file">Absolute path to file</param>
        public MainFile(string path, string file)
            : this(path, file, true)
        {
        }

        /// <summary>
        /// An empty path leaves fileRef_ null, so a later read of Name or FilePath throws
        /// NullReferenceException.
        /// </summary>
        public MainFile(string path, string file, bool loadAttributes)
        {
            if (file == "")
            {   
                Console.WriteLine("File null");
                return;
            }
            fileRef_ = new FileInfo(file);
        }
    }
#endif
}
