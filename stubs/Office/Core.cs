// Stand-in for Microsoft.Office.Core (Office's shared types): document properties read from and written to the file's
// custom and core properties through OpenXml, and the enums the add-ins use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace Microsoft.Office.Core
{
    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }

    public enum MsoShapeType { msoShapeTypeMixed = -2, msoAutoShape = 1, msoPicture = 13, msoTextBox = 17 }

    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public class DocumentProperty
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public MsoDocProperties Type { get; set; }
        public bool LinkToContent { get; set; }
        public string LinkSource { get; set; }
    }

    public class DocumentProperties : IEnumerable
    {
        internal readonly List<DocumentProperty> Items = new List<DocumentProperty>();
        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();

        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            if (Items.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("Property exists: " + Name);
            var p = new DocumentProperty { Name = Name, LinkToContent = LinkToContent, Value = Value,
                Type = Type is MsoDocProperties t ? t : MsoDocProperties.msoPropertyTypeString, LinkSource = LinkSource as string };
            Items.Add(p);
            return p;
        }

        internal static DocumentProperties LoadCustom(OpenXmlPackage package)
        {
            var props = new DocumentProperties();
            var part = package.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault();
            if (part?.Properties != null)
                foreach (CustomDocumentProperty p in part.Properties.Elements<CustomDocumentProperty>())
                {
                    var v = p.FirstChild;
                    object value = v?.InnerText;
                    var type = MsoDocProperties.msoPropertyTypeString;
                    if (v is VTBool) { value = v.InnerText == "true" || v.InnerText == "1"; type = MsoDocProperties.msoPropertyTypeBoolean; }
                    else if (v is VTInt32 || v is VTInteger) { value = int.Parse(v.InnerText); type = MsoDocProperties.msoPropertyTypeNumber; }
                    else if (v is VTDouble) { value = double.Parse(v.InnerText, System.Globalization.CultureInfo.InvariantCulture); type = MsoDocProperties.msoPropertyTypeFloat; }
                    else if (v is VTFileTime) { value = DateTime.Parse(v.InnerText, System.Globalization.CultureInfo.InvariantCulture).ToLocalTime(); type = MsoDocProperties.msoPropertyTypeDate; }
                    props.Items.Add(new DocumentProperty { Name = p.Name, Value = value, Type = type,
                        LinkToContent = p.LinkTarget != null, LinkSource = p.LinkTarget?.Value });
                }
            return props;
        }

        internal void SaveCustom(OpenXmlPackage package, Func<CustomFilePropertiesPart> addPart)
        {
            var part = package.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault() ?? addPart();
            var root = new Properties();
            int id = 2;
            foreach (var p in Items)
            {
                var cp = new CustomDocumentProperty { FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = id++, Name = p.Name };
                if (p.LinkToContent) cp.LinkTarget = p.LinkSource;
                // The stored type follows the runtime type of Value, not the Type property: only
                // bool, int, double and DateTime keep their kind, and anything else, such as a
                // float or a long, is written as text, whereas Office stores the value under its
                // declared Type.
                switch (p.Value)
                {
                    case bool b: cp.AppendChild(new VTBool(b ? "true" : "false")); break;
                    case int i: cp.AppendChild(new VTInt32(i.ToString())); break;
                    case double d: cp.AppendChild(new VTDouble(d.ToString(System.Globalization.CultureInfo.InvariantCulture))); break;
                    case DateTime t: cp.AppendChild(new VTFileTime(t.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"))); break;
                    default: cp.AppendChild(new VTLPWSTR(Convert.ToString(p.Value) ?? "")); break;
                }
                root.AppendChild(cp);
            }
            part.Properties = root;
            root.Save();
        }

        internal static DocumentProperties LoadBuiltin(OpenXmlPackage package)
        {
            var props = new DocumentProperties();
            var core = package.PackageProperties;
            // Builtin properties here get no Type, and an unset one holds null, where reading the
            // Value of an unset builtin property in Office throws.
            void add(string name, object value) => props.Items.Add(new DocumentProperty { Name = name, Value = value });
            add("Title", core.Title); add("Subject", core.Subject); add("Author", core.Creator); add("Keywords", core.Keywords);
            add("Comments", core.Description); add("Category", core.Category); add("Last author", core.LastModifiedBy);
            var ext = package.GetPartsOfType<ExtendedFilePropertiesPart>().FirstOrDefault()?.Properties;
            add("Template", ext?.Template?.Text);
            add("Company", ext?.Company?.Text);
            return props;
        }
    }
}
