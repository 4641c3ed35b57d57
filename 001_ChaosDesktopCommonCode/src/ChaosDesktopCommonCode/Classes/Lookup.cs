/*
 * One lookup entry that PropertySet.Lookups holds and that is read from and written to XML along
 * with a MetadataLookup. Each of its four properties maps to an XML attribute, so a lookup is
 * stored as a single element with no child content. The type only carries data and does no
 * matching itself.
 */
namespace ChaosDesktopCommonCode.Classes
{
    using System;
    using System.Xml.Serialization;

    [Serializable()]
    [XmlType(AnonymousType = true)]
    public class Lookup
    {
        private string lookupPropertyField;

        private string lookupValueField;

        private string replacementValueField;

        /// <summary>
        /// When the ValueContains attribute is absent from the XML, the serializer leaves this at
        /// false.
        /// </summary>
        private bool valueContainsField;

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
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
