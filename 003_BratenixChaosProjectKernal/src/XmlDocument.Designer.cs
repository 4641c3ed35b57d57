namespace Bratenix.ChaosProjectKernal
{
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class documentMetaTypesMetaTypeMetaDefault {
        
        private string questionField;
        
        private string valueField;
        
        private string[] valueListField;
        
        public string question {
            get {
                return this.questionField;
            }
            set {
                this.questionField = value;
            }
        }
        
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("valueList", IsNullable=false)]
        public string[] valueList {
            get {
                return this.valueListField;
            }
            set {
                this.valueListField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class documentDocTypeFileAddon {
        
        private byte posField;
        
        private string descriptionField;
        
        public byte pos {
            get {
                return this.posField;
            }
            set {
                this.posField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class documentDocTypeDocNameRule {
        
        documentDocTypeDocNameRuleDocNameRulePart[] docNameRulePartsField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("docNameRulePart", IsNullable=false)]
        public documentDocTypeDocNameRuleDocNameRulePart[] docNameRuleParts {
            get {
                return this.docNameRulePartsField;
            }
            set {
                this.docNameRulePartsField = value;
            }
        }
    }
}
