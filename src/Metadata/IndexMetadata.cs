/*
 * Holds one column entry of an index together with settings for the whole index, such as
 * uniqueness, clustering, filter and storage. It carries a single ColumnName and ColumnOrder, so
 * an index over several columns needs several instances.
 */
using System;

namespace SqlScripter.Metadata
{
	public class IndexMetadata
	{
		public int Id { get; set; }
		public string IndexName { get; set; }
		public int IndId { get; set; }
		public string ColumnName { get; set; }
		public bool isDescending { get; set; }
		public bool IsClustered { get; set; }
		public bool IsUnique { get; set; }
		public string Type { get; set; } // see type_desc of sys.indexes
		public short ColumnOrder { get; set; }
		public string Filter { get; set; }
		public string Schema { get; set; }
		public string TableName { get; set; }

		public short PartitionOrdinal { get; set; }
		public string FileGroupOrPartitionScheme { get; set; }
		public bool PartitionFunction { get; set; }

		public override string ToString () {
			return IndexName;
		}
	}
}
