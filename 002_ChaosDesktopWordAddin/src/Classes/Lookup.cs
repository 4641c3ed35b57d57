/*
 * Holds one lookup entry as four XML attributes. The class is an anonymous XML type, so the
 * element name comes from the containing list, which PropertySet names "Lookup".
 */
using System.Xml.Serialization;

namespace ChaosDesktopWordAddin.Classes
{

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Lookup
    {

        private string lookupPropertyField;

        private string lookupValueField;

        private string replacementValueField;

        /// <summary>
        /// A missing ValueContains attribute leaves this at its default of false after
        /// deserialization.
        /// </summary>
        private bool valueContainsField;

        [XmlAttribute]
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

        [XmlAttribute]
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

        [XmlAttribute]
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

        [XmlAttribute]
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
}
