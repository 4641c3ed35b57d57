/*
 * Defines the XML settings tree: a MetadataLookup root holds PropertySets, and each PropertySet
 * holds lists of Property mappings, Lookups and Templates. The collections are BindingLists so UI
 * controls can bind to them directly. All reading and writing goes through one XmlSerializer that
 * is built lazily and shared. Save writes the output of Serialize to a file. LoadFromFile reads a
 * file's text and passes it to Deserialize. Each throwing method has bool-returning overloads that
 * catch the exception and hand it back through an out parameter.
 */
namespace ChaosDesktopCommonCode.Classes
{
    using System;
    using System.Xml.Serialization;
    using System.IO;
    using System.ComponentModel;
    using System.Linq;


    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [Serializable()]
    public class MetadataLookup
    {
        /// <summary>
        /// This field is not initialised, so a MetadataLookup built in code has null PropertySets
        /// until one is assigned.
        /// </summary>
        private BindingList<PropertySet> propertySetsField;

        /// <remarks/>
        [XmlArrayItem("PropertySet", IsNullable = false)]
        public BindingList<PropertySet> PropertySets
        {
            get
            {
                return this.propertySetsField;
            }
            set
            {
                this.propertySetsField = value;
            }
        }

        /// <summary>
        /// Static, so every instance shares it. Building an XmlSerializer costs enough that it is
        /// done only once.
        /// </summary>
        private static XmlSerializer serializer;

        /// <summary>
        /// If the constructor throws, this returns null and leaves the field null, so the next
        /// access tries again. Callers must check for null.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    try
                    {
                        serializer = new XmlSerializer(typeof(MetadataLookup));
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
        /// Serializes into a MemoryStream and reads it back as a string. Returns an empty string
        /// when no serializer could be built.
        /// </summary>
        public virtual string Serialize()
        {
            StreamReader reader = null;
            MemoryStream ms = null;

            try
            {

                ms = new MemoryStream();
                if (Serializer == null) return string.Empty;
                Serializer.Serialize(ms, this);

                // Serialize leaves the stream position at the end. Without this rewind, ReadToEnd
                // would return an empty string.
                ms.Seek(0, SeekOrigin.Begin);
                reader = new StreamReader(ms);

                return reader.ReadToEnd();
            }
            finally
            {
                if (reader != null) reader.Dispose();
                if (ms != null) ms.Dispose();
            }
        }

        /// <summary>
        /// Never throws: on failure it returns false with obj left null and the exception handed
        /// back. It returns true with a null obj when Deserialize returned null because no
        /// serializer was available.
        /// </summary>
        public static bool Deserialize(string xml, out MetadataLookup obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Same as the overload above, but the exception is thrown away and only success and obj
        /// are reported.
        /// </summary>
        public static bool Deserialize(string xml, out MetadataLookup obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        /// <summary>
        /// Returns null when no serializer is available. Malformed XML makes XmlSerializer throw an
        /// InvalidOperationException, and a null xml makes the StringReader constructor throw an
        /// ArgumentNullException.
        /// </summary>
        public static MetadataLookup Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {

                stringReader = new StringReader(xml);
                if (Serializer == null) return null;

                return ((MetadataLookup)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));

            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        /// <summary>
        /// Wraps Save(string): any I/O or serialization exception is caught and returned with false
        /// instead of being thrown.
        /// </summary>
        public virtual bool Save(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                Save(fileName);
                return true;
            }
            catch (System.Exception e)
            {
                exception = e;
                return false;
            }
        }

        /// <summary>
        /// FileInfo.CreateText creates the file or overwrites an existing one. If Serialize
        /// returned an empty string, the file ends up holding only a line break.
        /// </summary>
        public virtual void Save(string fileName)
        {
            System.IO.StreamWriter sw = null;
            try
            {
                string xml = this.Serialize();
                System.IO.FileInfo info = new System.IO.FileInfo(fileName);
                sw = info.CreateText();
                sw.WriteLine(xml);
                sw.Close();
            }
            finally
            {
                if (sw != null) sw.Dispose();
            }
        }

        /// <summary>
        /// Never throws. A missing file or bad XML gives false, a null obj and the caught
        /// exception.
        /// </summary>
        public static bool LoadFromFile(string fileName, out MetadataLookup obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception e)
            {
                exception = e;
                return false;
            }
        }

        /// <summary>
        /// Like the overload above, but callers only learn whether loading succeeded.
        /// </summary>
        public static bool LoadFromFile(string fileName, out MetadataLookup obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        /// <summary>
        /// FileMode.Open requires the file to exist already. The whole text is read and the file
        /// closed before parsing, so the file is not held open while the XML is deserialized.
        /// </summary>
        public static MetadataLookup LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();

                return Deserialize(xml);
            }
            finally
            {
                if (file != null) file.Dispose();
                if (sr != null) sr.Dispose();
            }
        }
    }


    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class Property
    {
        /// <summary>
        /// Describes one mapping row in a PropertySet. Every field is serialized as an XML
        /// attribute, and the DisplayName attributes give the grid labels. An absent int or bool
        /// attribute deserializes to 0 or false.
        /// </summary>
        private int idField;

        private string readableNameField;

        private string nameField;

        private string dmsPropertyField;

        private string editMaskField;

        private string defaultField;

        private bool visibleField;

        private bool editableField;

        private bool mandatoryField;

        private bool lookupsField;

        /// <remarks/>
        [XmlAttribute]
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

        /// <remarks/>
        [DisplayName("Label")]
        [XmlAttribute]
        public string ReadableName
        {
            get
            {
                return this.readableNameField;
            }
            set
            {
                this.readableNameField = value;
            }
        }

        /// <remarks/>
        [DisplayName("Document Name/Custom Property")]
        [XmlAttribute]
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

        /// <remarks/>
        [DisplayName("ProjectWise Property")]
        [XmlAttribute]
        public string DmsProperty
        {
            get
            {
                return this.dmsPropertyField;
            }
            set
            {
                this.dmsPropertyField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string EditMask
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

        /// <remarks/>
        [XmlAttribute]
        public string Default
        {
            get
            {
                return this.defaultField;
            }
            set
            {
                this.defaultField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool Visible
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

        /// <remarks/>
        [XmlAttribute]
        public bool Editable
        {
            get
            {
                return this.editableField;
            }
            set
            {
                this.editableField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public bool Mandatory
        {
            get
            {
                return this.mandatoryField;
            }
            set
            {
                this.mandatoryField = value;
            }
        }

        /// <remarks/>
        [ReadOnly(true)]
        [XmlAttribute]
        public bool HasLookups
        {
            get
            {
                return this.lookupsField;
            }
            // ReadOnly only affects property grids. Deserialization and code still set HasLookups
            // through this setter.
            set
            {
                this.lookupsField = value;
            }
        }

        /// <summary>
        /// Formats as "Name - DmsProperty", for example "Title - DOC_TITLE". A null part becomes
        /// empty, which gives " - DOC_TITLE".
        /// </summary>
        public override string ToString()
        {
            return Name + " - " + DmsProperty;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class PropertySet
    {
        /// <summary>
        /// None of these lists is initialised, so a PropertySet built in code has null collections
        /// until they are assigned.
        /// </summary>
        private BindingList<Property> propertiesField;

        /// <summary>
        /// Browsable(false) hides the lookups from property grids while they are still serialized
        /// as "Lookup" elements.
        /// </summary>
        private BindingList<Lookup> lookupsField;

        private BindingList<Template> templatesField;

        private string nameField;

        /// <summary>
        /// Kept as a raw string attribute. Nothing here converts it to a SyncDirection.
        /// </summary>
        private string defaultSyncDirectionField;

        /// <remarks/>
        [XmlArrayItem("Property", IsNullable = false)]
        public BindingList<Property> Properties
        {
            get
            {
                return this.propertiesField;
            }
            set
            {
                this.propertiesField = value;
            }
        }

        /// <remarks/>
        [XmlArrayItem("Lookup")]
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

        /// <remarks/>
        [XmlArrayItem("Template", IsNullable = false)]
        public BindingList<Template> Templates
        {
            get
            {
                return this.templatesField;
            }
            set
            {
                this.templatesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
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

        /// <remarks/>
        [XmlAttribute()]
        public string DefaultSyncDirection
        {
            get
            {
                return this.defaultSyncDirectionField;
            }
            set
            {
                this.defaultSyncDirectionField = value;
            }
        }

        /// <summary>
        /// Returning Name makes list and combo controls show each set by its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [Serializable()]
    public class Template
    {
        /// <summary>
        /// Describes one template entry. All four fields are stored as XML attributes, and
        /// ProtectAtStartup defaults to false when its attribute is absent.
        /// </summary>
        private int idField;
        private string templateIDField;
        private string templatePathField;
        private bool protectAtStartupField;

        /// <remarks/>
        [XmlAttribute()]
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

        /// <remarks/>
        [DisplayName("Template Name")]
        [XmlAttribute()]
        public string TemplateID
        {
            get
            {
                return this.templateIDField;
            }
            set
            {
                this.templateIDField = value;
            }
        }

        /// <remarks/>
        [DisplayName("Template Path")]
        [XmlAttribute()]
        public string TemplatePath
        {
            get
            {
                return this.templatePathField;
            }
            set
            {
                this.templatePathField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool ProtectAtStartup
        {
            get
            {
                return this.protectAtStartupField;
            }
            set
            {
                this.protectAtStartupField = value;
            }
        }
    }
}
