/*
 * Describes one table or view: its settings, row count, space figures and storage. It owns its
 * columns and partition columns, and GetAnsiTrimStatus derives one trim setting for the table from
 * those columns.
 */
using System.Collections.Generic;

namespace SqlScripter.Metadata
{
	public class TableMetadata
	{
		public string Database { get; set; }
		public string Schema { get; set; }
		public string Name { get; set; }
		public int Id { get; set; }
		public bool AnsiNullsStatus { get; set; }
		public bool QuotedIdentifierStatus { get; set; }
		public long RowCount { get; set; }

		public long DataSpaceUsed { get; set; }
		public long ReservedSpace { get; set; }
		public long IndexSpaceUsed { get; set; }
		public long UnusedSpace { get; set; }

		public bool Mapped { get; set; }
		public bool IsBtree { get; set; }

		public bool IsView { get; set; }
		public string FileGroupOrPartitionScheme { get; set; }
		public bool PartitionFunction { get; set; }

		private List<ColumnMetadata> columns = new List<ColumnMetadata>();
		/// <summary>
		/// Keyed by short and kept sorted, so it is enumerated in ascending key order; Add with a
		/// key that already exists throws.
		/// </summary>
		private SortedDictionary<short, string> partitionColumns = new SortedDictionary<short, string>();

		public List<ColumnMetadata> Columns {
			get { return columns; }
		}

		public SortedDictionary<short, string> PartitionColumns {
			get { return partitionColumns; }
		}

		public override string ToString () {
			return Schema + "." + Name;
		}

		/// <summary>
		/// Returns UsesAnsiTrim of the first column, in list order, whose AnsiTrimAffected is true,
		/// or true if there is none. For example, columns int, char NOT NULL, then varchar with
		/// UsesAnsiTrim false give false from the varchar.
		/// </summary>
		public bool GetAnsiTrimStatus () {
			bool ansiTrim = true;
			if (columns != null) {
				foreach (ColumnMetadata col in columns) {
					if (col.AnsiTrimAffected) {
						ansiTrim = col.UsesAnsiTrim;
						break;
					}
				}
			}
			return ansiTrim;
		}
	}
}
