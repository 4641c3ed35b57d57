/*
 * Holds one template entry, an id, a template name, a path and a startup protection flag, as XML
 * attributes, with captions for bound UI.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ChaosDesktopWordAddin.Classes
{

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Template : System.Object
    {
        private int idField;

        private string templateIDField;

        private string templatePathField;
        /// <summary>
        /// A missing ProtectAtStartup attribute leaves this at its default of false.
        /// </summary>
        private bool protectAtStartupField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        /// <summary>
        /// Stored in XML as TemplateID but shown to users as the template name.
        /// </summary>
        [DisplayName("Template Name")]
        [XmlAttribute]
        public string TemplateID
        {
            get
            {
                return templateIDField;
            }
            set
            {
                templateIDField = value;
            }
        }

        [DisplayName("Template Path")]
        [XmlAttribute]
        public string TemplatePath
        {
            get
            {
                return templatePathField;
            }
            set
            {
                templatePathField = value;
            }
        }

        [XmlAttribute]
        public bool ProtectAtStartup
        {
            get
            {
                return protectAtStartupField;
            }
            set
            {
                protectAtStartupField = value;
            }
        }
    }
}
