/*
 * Holds one column's definition as read from catalog data, plus AnsiTrimAffected, which decides
 * whether this column's trim setting counts for its table.
 */
using System;

namespace SqlScripter.Metadata
{
	public class ColumnMetadata
	{
		public string Name { get; set; }
		public int Order { get; set; }
		public bool IsNullable { get; set; }
		public string DataType { get; set; }

		public int? MaxLength { get; set; }
		public int? NumericPrecision { get; set; }
		public int? NumericPrecisionRadix { get; set; }
		public int? NumericScale { get; set; }
		public int? DateTimePrecision { get; set; }
		public string CollationName { get; set; }

		public bool IsReplicated { get; set; }
		public bool UsesAnsiTrim { get; set; }
		public bool IsComputed { get; set; } // is_computed
		public string ComputedDefinition { get; set; } // computed_column_definition
		public string DefaultValue { get; set; }
		public decimal? IdentitySeed { get; set; }
		public decimal? IdentityIncrement { get; set; }
		public bool IsPersisted { get; set; }

		public ESystemType SystemType { get; set; }

		public override string ToString () {
			return Name + " " + DataType;
		}

		/// <summary>
		/// True for every VarChar or VarBinary column, and for Char or Binary only when the column
		/// is nullable. A NOT NULL char column returns false, so TableMetadata.GetAnsiTrimStatus
		/// skips it.
		/// </summary>
		public bool AnsiTrimAffected {
			get {
				return ((SystemType == ESystemType.Char
					|| SystemType == ESystemType.Binary)
					&& IsNullable)
					|| SystemType == ESystemType.VarChar
					|| SystemType == ESystemType.VarBinary;
			}
		}
	}
}
