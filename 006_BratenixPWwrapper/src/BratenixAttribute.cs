/*
 * Holds one document-management attribute definition so that it can be round-tripped through
 * XmlSerializer and shown in a property grid. Scalar properties become XML attributes,
 * DocumentCode becomes a child element, and Value becomes the element's text. The
 * System.ComponentModel attributes decide what the grid shows and whether it lets the user edit.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Bratenix.PWwrapper
{
	/// <summary>
	/// Bratenix Project Wise Attribute Wrapper Class.
	/// </summary>
	[Serializable]
	[XmlTypeAttribute(AnonymousType = true)]
	public class BratenixAttribute {

		private int	columnIDField;
		private int	tableIDField;
		private String	fieldNameField;
		private String	labelField;
		private bool guiField;
		private bool requiredField;
		private bool readOnlyField;
		private BratenixDocCode	documentCodeField;
		private PWConstants.AttributeDefaultValueTypes	defaultTypeField;
		private PWAttributes.PWValueListType	valueListTypeField;
		private String	valueField;

		#region Properties
		/// <summary>
		/// This property carries no Xml attribute, so XmlSerializer writes it as a child element by
		/// default. With no Browsable or ReadOnly marker, it is also editable in a property grid.
		/// </summary>
		private ValueList pwvaluelist;

		public ValueList PWValueList {
			get { return pwvaluelist; }
			set { pwvaluelist = value; }
		}

		/// <summary>
		/// The table and column IDs are still serialized, but Browsable(false) hides them from the
		/// property grid.
		/// </summary>
		[XmlAttribute]
		[Browsable(false)]
		public int PWColumnID {
			get { return columnIDField; }
			set { this.columnIDField = value; }
		}

		[XmlAttribute()]
		[Browsable(false)]
		public int PWTableID {
			get { return tableIDField; }
			set { tableIDField = value; }
		}

		/// <summary>
		/// ReadOnly(true) only stops editing in the property grid; the public setter still lets
		/// code and XmlSerializer assign the value.
		/// </summary>
		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Attribute Name")]
		public String FieldName {
			get { return this.fieldNameField; }
			set { this.fieldNameField = value; }
		}

		/// <summary>
		/// This is a computed alias of FieldName, and XmlIgnore keeps it out of the XML so that the
		/// name is written only once.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public String AttributeName => FieldName;

		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Label")]
		public String Label {
			get { return this.labelField; }
			set { this.labelField = value; }
		}

		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Gui")]
		public bool PWGui {
			get { return this.guiField; }
			set { this.guiField = value; }
		}

		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Required")]
		public bool Required {
			get { return this.requiredField; }
			set { requiredField = value; }
		}

		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Read-Only")]
		public bool ReadOnly {
			get { return this.readOnlyField; }
			set { this.readOnlyField = value; }
		}

		/// <summary>
		/// DocumentCode is a class type, and XmlSerializer only allows simple types as XML
		/// attributes, so this property is written as a child element.
		/// </summary>
		[XmlElement]
		[ReadOnly(true)]
		[DisplayName("PW Doc Code")]
		public BratenixDocCode DocumentCode	{
			get { return this.documentCodeField; }
			set { this.documentCodeField = value; }
		}

		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Default Type")]
		public PWConstants.AttributeDefaultValueTypes DefaultValueType {
			get { return this.defaultTypeField; }
			set { this.defaultTypeField = value; }
		}

		[XmlAttribute]
		[ReadOnly(true)]
		[DisplayName("PW Value List Type")]
		public PWAttributes.PWValueListType ValueListType {
			get { return this.valueListTypeField; }
			set { this.valueListTypeField = value; }
		}

		/// <summary>
		/// XmlText writes this string as the element's inner text rather than as an attribute, so a
		/// Value of "abc" appears between the element's tags.
		/// </summary>
		[XmlText()]
		[DisplayName("Chaos Field Name Value")]
		public String Value {
			get { return this.valueField; }
			set { this.valueField = value; }
		}
		#endregion Properties

		#region Functions

		/// <summary>
		/// Lists and grids that display this object show its FieldName, which is null until it is
		/// set.
		/// </summary>
		public override string ToString() {
			return FieldName;
		}
		#endregion Functions
	}
}
