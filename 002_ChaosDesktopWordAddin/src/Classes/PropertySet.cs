/*
 * Groups the properties, lookups and templates of one named set, all as XML-serializable binding
 * lists. BindingList raises list-change events, so UI bound to these lists updates when items are
 * added or removed. ToString returns the set's name, so list controls show the name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ChaosDesktopWordAddin.Classes
{

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PropertySet : System.Object
    {
        /// <summary>
        /// Each of the three lists is null until it is assigned or read from XML.
        /// </summary>
        private System.ComponentModel.BindingList<Property> propertiesField;

        private System.ComponentModel.BindingList<Lookup> lookupsField;
        private System.ComponentModel.BindingList<Template> templatesField;

        private string nameField;

        private string defaultSyncDirectionField;

        /// <summary>
        /// Each entry is written as a Property element inside the Properties element.
        /// </summary>
        [XmlArrayItem("Property", IsNullable = false)]
        public System.ComponentModel.BindingList<Property> Properties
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

        /// <summary>
        /// Browsable(false) hides Lookups from property grids and bound columns, but it is still
        /// serialized like the other lists.
        /// </summary>
        [XmlArrayItem("Lookup")]
        [Browsable(false)]
        public System.ComponentModel.BindingList<Lookup> Lookups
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
        /// Entries are written as Template elements inside a Templates element.
        /// </summary>
        [XmlArrayItem("Template", IsNullable=false)]
        public System.ComponentModel.BindingList<Template> Templates
        {
            get { return this.templatesField; }
            set { this.templatesField = value; }
        }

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

        [XmlAttribute]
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
        /// Overrides the ToString() method to return PropertySet Name
        /// </summary>
        /// <returns>PropertySet Name</returns>
        public override string ToString()
        {
            return Name;
        }

    }
}
