/*
 * Describes one foreign key and its column mapping; each ColumnPair matches a column of TableName
 * to the referenced column of RefTableName.
 */
using System.Collections.Generic;

namespace SqlScripter.Metadata
{
	public class ForeignKeyMetadata
	{
		public string FKName { get; set; }
		public string Schema { get; set; }
		public string TableName { get; set; }
		public string RefTableName { get; set; }
		public bool OnDelete { get; set; }
		public bool OnUpdate { get; set; }
		public bool NotForReplication { get; set; }
		public bool IsDisabled { get; set; }
		public bool IsNotTrusted { get; set; }

		/// <summary>
		/// The list is created once and has no setter, so callers fill it through Columns, and
		/// pairs keep the order they were added in.
		/// </summary>
		private List<ColumnPair> columns = new List<ColumnPair>();
		public List<ColumnPair> Columns {
			get { return columns; }
		}

		public class ColumnPair
		{
			public string ColName { get; set; }
			public string RefColName { get; set; }

			public override string ToString () {
				return ColName + " " + RefColName;
			}
		}

		public override string ToString () {
			return FKName;
		}
	}
}
