/*
 * Defines an XML-serializable settings model and the code that moves it between objects, XML text
 * and files. The root holds global storage details and a list of data sources, and each data
 * source holds environments and document types that carry attribute, meta-type, lookup and export
 * mappings. One lazily built XmlSerializer is shared by every instance: Serialize and Deserialize
 * use it, Clone chains the two into a deep copy, and Save and LoadFromFile add file I/O around
 * them. Most operations come as a throwing form plus bool-returning forms that hand back the
 * caught exception, and the BindingList collections let the same objects back data-bound editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Linq.Expressions;

namespace Bratenix.ChaosProjectKernal
{
    /// <summary>
    /// Root of the settings document; XmlRoot with an empty namespace gives the root element no
    /// xmlns. The inherited Path is also a public read/write property, so XmlSerializer writes it
    /// as an element next to the settings and reads it back on load.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ProjectWiseSettingsXML : XmlPath
    {

        /// <summary>
        /// Shared by all instances and created on first use by the Serializer property; it stays
        /// null while construction keeps failing, so every access retries.
        /// </summary>
        private static XmlSerializer serializer;

        /// <summary>
        /// Null until assigned or loaded; while null, XmlSerializer writes no Datasources element.
        /// </summary>
        private BindingList<XMLDatasource> datasourcesField;

        /// <summary>
        /// Backing for StorageGlobalSettings, written as a StorageGlobalSettings element; null
        /// until set, and left out of the XML while null.
        /// </summary>
        private PWSettingsStorage globalSettingsStorageField;

        public PWSettingsStorage StorageGlobalSettings
        {
            get
            {
                return this.globalSettingsStorageField;
            }
            set
            {
                this.globalSettingsStorageField = value;
            }
        }

        /// <summary>
        /// Written as a Datasources element whose child elements are named Datasource.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Datasource", IsNullable = false)]
        public BindingList<XMLDatasource> Datasources
        {
            get
            {
                return this.datasourcesField;
            }
            set
            {
                this.datasourcesField = value;
            }
        }


        /// <summary>
        /// Deep-copies by round-tripping through XML, so the copy shares no objects with this one
        /// and carries only state that the serializer writes through public properties. When no
        /// serializer can be built, Serialize returns an empty string and a fresh empty instance is
        /// returned instead of a copy.
        /// </summary>
        public ProjectWiseSettingsXML Clone()
        {

            var xml = this.Serialize();

            if (string.IsNullOrEmpty(xml))
            {
                return new ProjectWiseSettingsXML();
            }
            return ProjectWiseSettingsXML.Deserialize(xml);
        }

        /// <summary>
        /// Builds the XmlSerializer on first access and keeps it for reuse, because constructing
        /// one for this type is costly. If construction throws, the exception is swallowed and null
        /// is returned; Serialize and Deserialize treat null as "no serializer" and return an empty
        /// string or null.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                    try
                    {
                        serializer = new XmlSerializer(typeof(ProjectWiseSettingsXML));
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                return serializer;
            }
        }

        /// <summary>
        /// Returns the XML text for this object, or an empty string when no serializer exists. The
        /// serializer writes bytes into a memory stream, which is rewound and read back as text by
        /// a StreamReader that decodes them using any byte-order mark it finds. Exceptions from
        /// XmlSerializer.Serialize reach the caller; the finally block still releases both streams.
        /// </summary>
        public virtual string Serialize()
        {
            StreamReader reader = null;
            MemoryStream memStream = null;
            try
            {
                memStream = new MemoryStream();
                if (ProjectWiseSettingsXML.Serializer == null)
                {
                    return string.Empty;
                }
                ProjectWiseSettingsXML.Serializer.Serialize(memStream, this);
                // After Serialize the position is at the end; reading without rewinding would
                // return an empty string.
                memStream.Seek(0L, SeekOrigin.Begin);
                reader = new StreamReader(memStream);
                return reader.ReadToEnd();
            }
            finally
            {
                // Disposing the reader also closes the memory stream, so the second Dispose on
                // memStream does nothing more.
                if (reader != null)
                {
                    reader.Dispose();
                }
                if (memStream != null)
                {
                    memStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Non-throwing form: returns true with the parsed object, or false with the exception and
        /// obj left null. A true result can still come with a null obj when the serializer could
        /// not be created.
        /// </summary>
        public static bool Deserialize(string xml, out ProjectWiseSettingsXML obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = ProjectWiseSettingsXML.Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Same as the three-argument form, but the caught exception is dropped and only the bool
        /// result remains.
        /// </summary>
        public static bool Deserialize(string xml, out ProjectWiseSettingsXML obj)
        {
            Exception exception = null;
            return ProjectWiseSettingsXML.Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Parses XML text into a new object graph. Returns null when no serializer is available.
        /// Malformed XML, or a root element that is not ProjectWiseSettingsXML, makes the
        /// serializer throw, and that exception is rethrown to the caller. A null xml makes the
        /// StringReader constructor throw.
        /// </summary>
        public static ProjectWiseSettingsXML Deserialize(string xml)
        {
            StringReader xmlreader = null;
            try
            {
                // Because the reader is created before the serializer check, the finally block
                // disposes it even on the early null return.
                xmlreader = new StringReader(xml);

                if (ProjectWiseSettingsXML.Serializer == null)
                {
                    return null;
                }

                return (ProjectWiseSettingsXML)ProjectWiseSettingsXML.Serializer.Deserialize(System.Xml.XmlReader.Create(xmlreader));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (xmlreader != null)
                {
                    xmlreader.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves to Path when Path is set. When Path is null or empty, it attempts a save to an
        /// empty file name, which fails, and throws the exception from that attempt. Callers
        /// therefore get an exception rather than a silent no-op.
        /// </summary>
        public virtual void Save()
        {
            if (!string.IsNullOrEmpty(Path))
            {
                Save(Path);
                return;
            }
            Exception exception = null;
            Save("", out exception);
            throw exception;

        }

        /// <summary>
        /// Non-throwing wrapper over Save(fileName): true on success, false with the caught
        /// exception. A folder-creation error is still shown in a message box by Save(fileName)
        /// before this method returns.
        /// </summary>
        public virtual bool Save(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                Save(fileName);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Writes the serialized XML to fileName and creates the containing folder first when it is
        /// missing. If the folder cannot be created, the error appears in a modal message box and
        /// the method goes on to the write. That write then throws if the folder is still missing.
        /// CreateText creates the file or overwrites an existing one.
        /// </summary>
        public virtual void Save(string fileName)
        {
            if (!Directory.Exists(System.IO.Path.GetDirectoryName(fileName)))
            {
                try
                {
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fileName));
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            StreamWriter writer = null;
            try
            {
                // Serialization runs before the file is opened, so an exception from it leaves an
                // existing file untouched. An empty result (no serializer) still truncates the
                // file and leaves only a line break.
                string xml = this.Serialize();
                FileInfo info = new FileInfo(fileName);
                writer = info.CreateText();
                // WriteLine adds a line break after the XML document.
                writer.WriteLine(xml);
                writer.Close();
            }
            finally
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }
        }

        /// <summary>
        /// Non-throwing form: returns true with the loaded object, or false with the exception and
        /// obj null. As with Deserialize, true can come with a null obj when no serializer exists.
        /// </summary>
        public static bool LoadFromFile(string fileName, out ProjectWiseSettingsXML obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = ProjectWiseSettingsXML.LoadFromFile(fileName);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Same as the three-argument form, but the caught exception is dropped.
        /// </summary>
        public static bool LoadFromFile(string fileName, out ProjectWiseSettingsXML obj)
        {
            Exception exception = null;
            return ProjectWiseSettingsXML.LoadFromFile(fileName, out obj, out exception);
        }

        /// <summary>
        /// Reads the whole file as text and passes it to Deserialize. It returns null when no
        /// serializer exists and throws for a missing file, denied access or invalid XML. fileName
        /// is not stored on the result; its Path is whatever the XML held.
        /// </summary>
        public static ProjectWiseSettingsXML LoadFromFile(string fileName)
        {
            FileStream stream = null;
            StreamReader reader = null;
            try
            {
                // FileMode.Open with read access: a missing file throws FileNotFoundException
                // instead of being created.
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                reader = new StreamReader(stream);
                String xml = reader.ReadToEnd();
                // The file is released before parsing starts; the Dispose calls in finally then
                // find both objects already closed.
                reader.Close();
                stream.Close();

                return ProjectWiseSettingsXML.Deserialize(xml);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }


    }

    /// <summary>
    /// One data source, written as a Datasource element. Its two lists become child elements and
    /// each scalar property becomes an XML attribute. Null strings are left out of the XML, while
    /// the int RichProjectID is always written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class XMLDatasource
    {

        /// <summary>
        /// Environments and DocumentTypes both start null, and no element is written for a list
        /// that is still null.
        /// </summary>
        private BindingList<XMLEnvironment> environmentsField;

        private BindingList<XMLDocumentType> documentTypesField;

        private string nameField;

        private string datasourceNameField;

        /// <summary>
        /// Private auto-properties used as backing stores. XmlSerializer ignores private members,
        /// so only the public wrappers below reach the XML.
        /// </summary>
        string datasourceHandleField { get; set; }

        /// <summary>
        /// These initial values apply to new objects and also to loaded ones whose XML lacks the
        /// attribute, because XmlSerializer calls the parameterless constructor before it fills in
        /// properties.
        /// </summary>
        string richProjectNameField { get; set; } = "";

        /// <summary>
        /// Starts at -1 until it is set or read from the RichProjectID attribute.
        /// </summary>
        int richProjectIDField { get; set; } = -1;

        string priorityDataSourceField { get; set; } = "";

        /// <summary>
        /// Items are written as PWEnvironment elements inside an Environments element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("PWEnvironment", IsNullable = false)]
        public BindingList<XMLEnvironment> Environments
        {
            get
            {
                return this.environmentsField;
            }
            set
            {
                this.environmentsField = value;
            }
        }

        /// <summary>
        /// Items are written as DocumentType elements inside a DocumentTypes element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("DocumentType", IsNullable = false)]
        public BindingList<XMLDocumentType> DocumentTypes
        {
            get
            {
                return this.documentTypesField;
            }
            set
            {
                this.documentTypesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DatasourceName
        {
            get
            {
                return this.datasourceNameField;
            }
            set
            {
                this.datasourceNameField = value;
            }
        }

        /// <summary>
        /// The attribute is spelled DataSourceHandle, unlike DatasourceName above; XML attribute
        /// names are case-sensitive, so the spelling must match on load.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataSourceHandle
        {
            get
            {
                return this.datasourceHandleField;
            }
            set
            {
                this.datasourceHandleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RichProjectName
        {
            get
            {
                return this.richProjectNameField;
            }
            set
            {
                this.richProjectNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RichProjectID
        {
            get
            {
                return this.richProjectIDField;
            }
            set
            {
                this.richProjectIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PriorityDataSource
        {
            get
            {
                return this.priorityDataSourceField;
            }
            set
            {
                this.priorityDataSourceField = value;
            }
        }


        /// <summary>
        /// Controls that show items through ToString display the Name; the result is null when Name
        /// was never set.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// One environment, written as a PWEnvironment element: Mappings, Folders and Additional are
    /// child lists, and ID, Name and ChaosDocType are attributes. The DisplayName texts label the
    /// properties in a property grid.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class XMLEnvironment
    {

        private BindingList<string> foldersField;

        private int idField;

        private string nameField;

        private string chaosDocTypeField;

        /// <summary>
        /// The backing field is declared further down, but its initializer still runs before any
        /// constructor, so a new object has an empty Mappings list to add to. Folders, by contrast,
        /// starts null.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("PWAttribute", IsNullable = false)]
        public BindingList<PWAttribute> Mappings
        {
            get
            {
                return this.mappingsField;
            }
            set
            {
                this.mappingsField = value;
            }
        }

        /// <summary>
        /// Each folder string is written as a Path child element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Path", IsNullable = false)]
        public BindingList<string> Folders
        {
            get
            {
                return this.foldersField;
            }
            set
            {
                this.foldersField = value;
            }
        }


        /// <summary>
        /// Items use the element name PWAdditionalSettings (plural), not the class name
        /// PWAdditionalSetting.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("PWAdditionalSettings", IsNullable = false)]
        public BindingList<PWAdditionalSetting> Additional
        {
            get
            {
                return this.additionalSettingsField;
            }
            set
            {
                this.additionalSettingsField = value;
            }
        }

        /// <summary>
        /// An int attribute, so it is always written and reads back 0 when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]

        [DisplayName("PW Environment Name ")]
        public string Name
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

        [System.Xml.Serialization.XmlAttributeAttribute()]

        [DisplayName("Chaos Desktop Document Type")]
        public string ChaosDocType
        {
            get
            {
                return this.chaosDocTypeField;
            }
            set
            {
                this.chaosDocTypeField = value;
            }
        }

        private BindingList<PWAttribute> mappingsField = new BindingList<PWAttribute>();


        private BindingList<PWAdditionalSetting> additionalSettingsField = new BindingList<PWAdditionalSetting>();

        /// <summary>
        /// Display text is the environment Name, or null when it is unset.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// Pairs a Chaos Desktop document type (Name) with a ProjectWise environment (PWEnvironment)
    /// and carries that pair's meta-type mappings, lookups and export settings.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class XMLDocumentType
    {

        /// <summary>
        /// Mappings starts as an empty list; Lookups and Export start null and are left out of the
        /// XML until assigned.
        /// </summary>
        private BindingList<MetaTypeMapping> mappingsField = new BindingList<MetaTypeMapping>();


        private BindingList<Lookup> lookupsField;

        private BindingList<ExportHeadersSettings> exportField;

        private string nameField;

        private string pwenvironmentField;

        [System.Xml.Serialization.XmlArrayItemAttribute("MetaTypeMapping", IsNullable = false)]
        public BindingList<MetaTypeMapping> Mappings
        {
            get
            {
                return this.mappingsField;
            }
            set
            {
                this.mappingsField = value;
            }
        }

        /// <summary>
        /// Browsable(false) hides this list from property grids; it is still serialized, with each
        /// item as a Lookup element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Lookup")]
        [Browsable(false)]
        public BindingList<Lookup> Lookups
        {
            get
            {
                return this.lookupsField;
            }
            set
            {
                this.lookupsField = value;
            }
        }

        /// <summary>
        /// No XmlArray attributes here, so the list becomes an Export element whose items are named
        /// ExportHeadersSettings after their type.
        /// </summary>
        public BindingList<ExportHeadersSettings> Export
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DisplayName("Chaos Desktop - Document Type")]
        public string Name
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DisplayName("ProjectWise Environment")]
        public string PWEnvironment
        {
            get
            {
                return this.pwenvironmentField;
            }
            set
            {
                this.pwenvironmentField = value;
            }
        }


        /// <summary>
        /// Joins the two names with " - ": Name "Drawing" and PWEnvironment "Main" give "Drawing -
        /// Main". A null part becomes empty text, so with both unset the result is " - ".
        /// </summary>
        public override string ToString()
        {
            return this.Name + " - " + this.PWEnvironment;
        }


    }

    /// <summary>
    /// Maps Tag to a ProjectWise attribute name held in Value. Tag, Description and FromDocSet are
    /// attributes, and Value is the element text, as in &lt;MetaTypeMapping Tag="T1"
    /// FromDocSet="false"&gt;Title&lt;/MetaTypeMapping&gt;.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MetaTypeMapping
    {

        private string fieldnameField;

        private string descriptionField;

        private string valueField;

        private bool fromDocSetField;


        /// <summary>
        /// The value is kept in fieldnameField; only the property name Tag reaches the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tag
        {
            get
            {
                return this.fieldnameField;
            }
            set
            {
                this.fieldnameField = value;
            }
        }

        /// <summary>
        /// ReadOnly(true) affects property-grid editing only; XmlSerializer still reads and writes
        /// Description.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("Description")]
        public string Description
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

        /// <summary>
        /// Written as the element's text content instead of as an attribute.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        [DisplayName("ProjectWise Attribute")]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }



        /// <summary>
        /// A bool attribute, so it is always written and reads back false when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DisplayName("From Document Set")]
        public bool FromDocSet
        {
            get
            {
                return this.fromDocSetField;
            }
            set
            {
                this.fromDocSetField = value;
            }
        }

        /// <summary>
        /// Display text is the Tag.
        /// </summary>
        public override string ToString()
        {
            return this.Tag;
        }
    }

    /// <summary>
    /// Holds a lookup rule as four attributes of a Lookup element: the property to look at, the
    /// value to find, its replacement, and the ValueContains flag, which defaults to false.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Lookup
    {

        private string lookupPropertyField;

        private string lookupValueField;

        private string replacementValueField;

        private bool valueContainsField;


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LookupProperty
        {
            get
            {
                return this.lookupPropertyField;
            }
            set
            {
                this.lookupPropertyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LookupValue
        {
            get
            {
                return this.lookupValueField;
            }
            set
            {
                this.lookupValueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReplacementValue
        {
            get
            {
                return this.replacementValueField;
            }
            set
            {
                this.replacementValueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ValueContains
        {
            get
            {
                return this.valueContainsField;
            }
            set
            {
                this.valueContainsField = value;
            }
        }

       
    }

    /// <summary>
    /// Pairs a Chaos Desktop document type with a settings file name; both are attributes and
    /// neither is checked here.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class ExportHeadersSettings
    {

        private string chaosDesktopDocumentTypeField;

        private string settingsFileField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ChaosDesktopDocumentType
        {
            get
            {
                return this.chaosDesktopDocumentTypeField;
            }
            set
            {
                this.chaosDesktopDocumentTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SettingsFile
        {
            get
            {
                return this.settingsFileField;
            }
            set
            {
                this.settingsFileField = value;
            }
        }
    }

    /// <summary>
    /// One ProjectWise attribute, written as a PWAttribute element. Every property except Value
    /// carries ReadOnly(true), so a property grid lets users change only Value, the mapped Chaos
    /// Desktop meta type. All of them are still written to and read from XML, the others as
    /// attributes and Value as element text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PWAttribute
    {

        private string fieldNameField;

        private string labelField;

        private bool requiredField;

        private bool readonlyField;

        private bool documentCodeField;

        private string defaultValueTypeField;

        private string valueListTypeField;

        private bool guiField;

        private string valueField;


        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Attribute Name")]
        public string FieldName
        {
            get
            {
                return this.fieldNameField;
            }
            set
            {
                this.fieldNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Label (GUI)")]
        public string Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Required")]
        public bool Required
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Read-Only")]
        public bool ReadOnly
        {
            get
            {
                return this.readonlyField;
            }
            set
            {
                this.readonlyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Doc Code")]
        public bool DocumentCode
        {
            get
            {
                return this.documentCodeField;
            }
            set
            {
                this.documentCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Def Value Type")]
        public string DefaultValueType
        {
            get
            {
                return this.defaultValueTypeField;
            }
            set
            {
                this.defaultValueTypeField = value;
            }
        }

        /// <summary>
        /// Stored as free text, not as the ValueListType enum, so nothing here limits it to that
        /// enum's names.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]
        [DisplayName("PW Value List Type")]
        public string ValueListType
        {
            get
            {
                return this.valueListTypeField;
            }
            set
            {
                this.valueListTypeField = value;
            }
        }

        /// <summary>
        /// Kept in guiField but written under the attribute name PWGui.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [ReadOnly(true)]

        [DisplayName("PW Gui")]
        public bool PWGui
        {
            get
            {
                return this.guiField;
            }
            set
            {
                this.guiField = value;
            }
        }



        [System.Xml.Serialization.XmlTextAttribute()]
        [DisplayName("Chaos Desktop Meta Type")]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

       
        /// <summary>
        /// Display text is the ProjectWise attribute's FieldName.
        /// </summary>
        public override string ToString()
        {
            return this.FieldName;
        }
    }

    /// <summary>
    /// Unlike the other classes it has no Serializable or XmlType attribute, but XmlSerializer does
    /// not need them: its three public properties still become attributes of each
    /// PWAdditionalSettings element.
    /// </summary>
    public class PWAdditionalSetting
    {
        private string systemField;

        private string valueField;

        private string inutTypeField;

        /// <summary>
        /// The value is kept in systemField; only the name AttributeData reaches the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AttributeData
        {
            get
            {
                return this.systemField;
            }
            set
            {
                this.systemField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InputType
        {
            get
            {
                return this.inutTypeField;
            }
            set
            {
                this.inutTypeField = value;
            }
        }


    }
    
    /// <summary>
    /// Base class that supplies ProjectWiseSettingsXML.Path. Save() writes to it, and because it is
    /// public and read/write it is also serialized, so after LoadFromFile it holds the value stored
    /// in the XML.
    /// </summary>
    public class XmlPath
    {
        public string Path { get; set; }
    }


    /// <summary>
    /// Global save details held as attributes of the StorageGlobalSettings element. DateLastSaved
    /// and UserLastSaved are plain strings whose format is not checked here. The IDs default to 0
    /// and AutoloadToClient to false, and these value-type attributes are always written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PWSettingsStorage
    {

        private int projectIDField;

        private int documentIDField;

        private string dateLastSavedField;

        private string userLastSavedField;

        private bool autoloadToClientField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ProjectID
        {
            get
            {
                return this.projectIDField;
            }
            set
            {
                this.projectIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DocumentID
        {
            get
            {
                return this.documentIDField;
            }
            set
            {
                this.documentIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DateLastSaved
        {
            get
            {
                return this.dateLastSavedField;
            }
            set
            {
                this.dateLastSavedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserLastSaved
        {
            get
            {
                return this.userLastSavedField;
            }
            set
            {
                this.userLastSavedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AutoloadToClient
        {
            get
            {
                return this.autoloadToClientField;
            }
            set
            {
                this.autoloadToClientField = value;
            }
        }
    }


}
