/*
 * Describes one constraint: its name, type and definition text, tied to a parent object id,
 * schema, table and an optional column, with disabled and trust flags.
 */
namespace SqlScripter.Metadata
{
	public class ConstraintMetadata
	{
		public int ParentId { get; set; }
		public string ColumnName { get; set; }
		public string ConstraintName { get; set; }
		public string ConstraintType { get; set; }
		public string Definition { get; set; }
		public override string ToString () {
			return ConstraintName;
		}

		public string Schema { get; set; }
		public string TableName { get; set; }
		public bool IsDisabled { get; set; }
		public bool IsNotTrusted { get; set; }
	}
}
