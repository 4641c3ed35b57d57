/*
 * Describes one metadata property as XML attributes: its id, a label, the name of the document
 * custom property, the name of the matching external property, an edit mask, a default value and
 * three flags. The DisplayName and ReadOnly attributes only shape how data-bound UI such as grids
 * labels and edits the columns; XmlSerializer ignores them.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ChaosDesktopWordAddin.Classes
{

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Property : System.Object
    {
        /// <summary>
        /// A missing ID attribute deserializes as 0, so 0 cannot tell an unset id from a real one.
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

        /// <summary>
        /// DisplayName changes only the caption shown in bound UI; the XML attribute keeps the
        /// property name ReadableName.
        /// </summary>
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

        /// <summary>
        /// Named "Name" in XML, but shown to users under this caption.
        /// </summary>
        [DisplayName("Document Custom Property")]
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

        /// <summary>
        /// XML attribute DmsProperty, shown under this caption in bound UI.
        /// </summary>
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

        /// <summary>
        /// ReadOnly only stops editing through bound UI; code and XML can still set the value.
        /// </summary>
        [ReadOnly(true)]
        [XmlAttribute]
        public bool HasLookups
        {
            get { return lookupsField; }
            set { this.lookupsField = value; }
        }
    }
}
