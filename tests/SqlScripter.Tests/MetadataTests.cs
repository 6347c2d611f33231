/*
 * Builds tables from chosen columns and checks which column decides GetAnsiTrimStatus, and that
 * PartitionColumns iterates by key.
 */
using SqlScripter.Metadata;
using Xunit;

namespace SqlScripter.Tests
{
	/// <summary>
	/// ANSI padding rules of columns and tables, and the ordering the model keeps.
	/// </summary>
	public class MetadataTests
	{
		/// <summary>
		/// Called with no arguments, this returns a table with no columns.
		/// </summary>
		private static TableMetadata Table (params ColumnMetadata[] columns) {
			TableMetadata table = new TableMetadata ();
			table.Columns.AddRange (columns);
			return table;
		}

		[Fact]
		public void GetAnsiTrimStatus_FirstAffectedColumnDecides () {
			ColumnMetadata notNullChar = new ColumnMetadata { SystemType = ESystemType.Char, UsesAnsiTrim = true };
			ColumnMetadata nullableInt = new ColumnMetadata { IsNullable = true, UsesAnsiTrim = true };
			ColumnMetadata nullableVarChar = new ColumnMetadata { SystemType = ESystemType.VarChar, IsNullable = true };
			ColumnMetadata varBinary = new ColumnMetadata { SystemType = ESystemType.VarBinary, UsesAnsiTrim = true };

			// The not-null Char and the int column are passed over, so the nullable VarChar, with
			// UsesAnsiTrim false, gives false before varBinary is reached. With varBinary first,
			// its true wins.
			Assert.False (Table (notNullChar, nullableInt, nullableVarChar, varBinary).GetAnsiTrimStatus ());
			Assert.True (Table (varBinary, nullableVarChar).GetAnsiTrimStatus ());
		}

		[Fact]
		public void GetAnsiTrimStatus_NullableBinaryCountsAndNoAffectedColumnGivesTrue () {
			// A nullable Binary column counts, while a not-null Binary column does not. A table
			// with no column that counts gives true.
			Assert.False (Table (new ColumnMetadata { SystemType = ESystemType.Binary, IsNullable = true }).GetAnsiTrimStatus ());
			Assert.True (Table (new ColumnMetadata { SystemType = ESystemType.Binary }).GetAnsiTrimStatus ());
			Assert.True (Table ().GetAnsiTrimStatus ());
		}

		[Fact]
		public void PartitionColumns_IterateInOrdinalOrder () {
			TableMetadata table = new TableMetadata ();
			// The keys are added as 2 and then 1, but Values must come back in key order.
			table.PartitionColumns.Add (2, "Second");
			table.PartitionColumns.Add (1, "First");

			Assert.Equal (new[] { "First", "Second" }, table.PartitionColumns.Values);
		}
	}
}
