namespace Bratenix.ChaosProjectKernal
{
    /// <summary>
    /// A configuration variable: the config's &lt;variable&gt; with its name and value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Variable
    {
        public string name { get; set; }

        public string value { get; set; }
    }

    /// <summary>
    /// A metadata type of a document type: the config's &lt;docMetaType&gt;.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class MetaType
    {
        public string tag { get; set; }
    }

    /// <summary>
    /// The config's &lt;docNamePartItem&gt; of a name part.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DocNamePartItem
    {
    }
}
