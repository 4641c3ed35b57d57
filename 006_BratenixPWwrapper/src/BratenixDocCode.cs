/*
 * Describes document code definitions read from the native API and filters them by environment.
 * GetAllDocumentCodeDefs selects every definition, reads each one's numeric and string properties
 * by index, and resolves its column name into AttributeName. GetDocumentCodeDefsForEnvironment
 * filters that full list in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bratenix.PWwrapper
{
	/// <summary>
	/// Bratenix Project Wise document code wrapper class.
	/// </summary>
	public class BratenixDocCode
	{
		#region CTOR

		public BratenixDocCode()
		{
		}

		#endregion CTOR

		#region Properties

		private int envIDField;
		private int tableIDField;
		/// <summary>
		/// Starts at -1, so an instance that was never filled from the API does not refer to column
		/// 0.
		/// </summary>
		private int columnIDField = -1;
		private PWConstants.DocumentCodeFieldTypes typeField;
		private PWConstants.DocumentCodeSerialType serialTypeField;
		private int codeFieldParameterFlagsField;
		private int orderNumberField;
		private string connectStringField;
		private string fieldNameField;
		private bool allowEmptyValueField;

		public int EnvID
		{
			get { return this.envIDField; }
			set { this.envIDField = value; }
		}

		public int TableID
		{
			get { return this.tableIDField; }
			set { this.tableIDField = value; }
		}

		public int ColumnID
		{
			get { return this.columnIDField; }
			set { this.columnIDField = value; }
		}

		public PWConstants.DocumentCodeFieldTypes Type {
			get { return this.typeField; }
			set { this.typeField = value; }
		}

		public PWConstants.DocumentCodeSerialType SerialType {
			get { return this.serialTypeField; }
			set { this.serialTypeField = value; }
		}

		public int CodeFieldParameterFlags
		{
			get { return this.codeFieldParameterFlagsField; }
			set { this.codeFieldParameterFlagsField = value; }
		}

		public int OrderNumber
		{
			get { return this.orderNumberField; }
			set { this.orderNumberField = value; }
		}

		public string ConnectString
		{
			get { return this.connectStringField; }
			set { this.connectStringField = value; }
		}

		public string FieldName
		{
			get { return this.fieldNameField; }
			set { this.fieldNameField = value; }
		}

		public bool AllowEmptyValue
		{
			get { return this.allowEmptyValueField; }
			set { this.allowEmptyValueField = value; }
		}

		/// <summary>
		/// Name of the attribute column the code part is read from.
		/// </summary>
		public string AttributeName { get; set; }

		/// <summary>
		/// Mirrors AttributeName, so it is null whenever no column name was found.
		/// </summary>
		public string DocumentCodeName => AttributeName;

		#endregion Properties

		#region Static Functions

		/// <summary>
		/// Fetches every definition and filters afterwards, so the work does not shrink when only
		/// one environment is wanted. No match gives an empty list.
		/// </summary>
		public static List<BratenixDocCode> GetDocumentCodeDefsForEnvironment(int lEnvId)
		{
			List<BratenixDocCode> allCodes = GetAllDocumentCodeDefs();
			return allCodes.Where(x => x.EnvID == lEnvId).ToList();
		}

		/// <summary>
		/// The property getters take only an index, so they read from the selection made by
		/// aaApi_SelectAllEnvCodeDefs and must follow it. A count of zero or less yields an empty
		/// list.
		/// </summary>
		public static List<BratenixDocCode> GetAllDocumentCodeDefs()
		{
			int lItem = PWDocCode.aaApi_SelectAllEnvCodeDefs();

			// Get Props
			List<BratenixDocCode> lCurrentList = new List<BratenixDocCode>();
			for (int lIndex = 0; lIndex < lItem; lIndex++)
			{

				BratenixDocCode lTempCode = new BratenixDocCode();
				lTempCode.EnvID						= PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.EnvironmentID, lIndex);
				lTempCode.TableID					= PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.TableID, lIndex);
				lTempCode.ColumnID					= PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.ColumnID, lIndex);
				
				// Any exception while reading Type or SerialType is swallowed. The properties not
				// yet read keep their defaults, and the entry is still added.
				try
				{
					lTempCode.Type					= (PWConstants.DocumentCodeFieldTypes)PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.Type, lIndex);
					int iSerialType = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.SerialType, lIndex);
					lTempCode.SerialType			= (PWConstants.DocumentCodeSerialType)PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.SerialType, lIndex);
				}
				catch
				{
				}

				lTempCode.CodeFieldParameterFlags	= PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.Flags, lIndex);
				// Only a flags value of exactly 2 enables empty values; for example, a value of 3
				// leaves AllowEmptyValue false.
				if (lTempCode.CodeFieldParameterFlags == 2)
					lTempCode.AllowEmptyValue = true;
				lTempCode.OrderNumber				= PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.OrderNumber, lIndex);
				lTempCode.ConnectString				= PWDocCode.aaApi_GetEnvCodeDefStringProperty(PWConstants.DocumentCodeDefinitionProperty.ConnectString, lIndex);
				// The column name is read at index 0 only when exactly one column was selected;
				// otherwise AttributeName stays null.
				if (PWAttributes.aaApi_SelectColumn(lTempCode.TableID, lTempCode.ColumnID) == 1)
					lTempCode.AttributeName			= PWAttributes.aaApi_GetColumnStringProperty(PWConstants.ColumnProperty.Name, 0);
				
				lCurrentList.Add(lTempCode);
			}

			return lCurrentList;
		}

		#endregion Static Functions

		#region Public Functions

		public override string  ToString()
		{
			// Inside an instance method, this is never null, so the result is always "true".
			return this != null ? "true" : "false";
		}

		#endregion Public Functions
	}
}
