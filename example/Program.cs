/*
 * Builds a three-column description of dbo.Customer while logging to a file, then prints and logs
 * whether the table's ANSI padding comes out ON or OFF. The logger is started before any write and
 * stopped last, and the state from LogActionInProgress is passed back to LogActionResult to close
 * that action.
 */
using System;
using SqlScripter.BusinessLogic;
using SqlScripter.Metadata;

namespace SqlScripter.Example
{
	/// <summary>
	/// Logs into the folder given as the first argument while it builds one table and reports the
	/// table's ANSI padding setting.
	/// </summary>
	public static class Program
	{
		public static void Main (string[] args) {
			// With no argument the logs go to a relative "logs" folder.
			FileLogger.StartLogger (args.Length > 0 ? args[0] : "logs");
			FileLogger.LogInfo ("Example started");

			FileLogger.LoggerActivityState state = FileLogger.LogActionInProgress ("Shop", "Building table metadata");
			TableMetadata table = new TableMetadata { Schema = "dbo", Name = "Customer" };
			table.Columns.Add (new ColumnMetadata { Name = "Code", DataType = "char(4)", SystemType = ESystemType.Char, IsNullable = false });
			table.Columns.Add (new ColumnMetadata { Name = "Id", DataType = "int", IsNullable = true, UsesAnsiTrim = true });
			table.Columns.Add (new ColumnMetadata { Name = "Remark", DataType = "varchar(200)", SystemType = ESystemType.VarChar, IsNullable = true, UsesAnsiTrim = false });
			// The action's result is the column count, here 3.
			FileLogger.LogActionResult (state, table.Columns.Count);

			string line = string.Format ("{0}: ANSI padding {1}", table, table.GetAnsiTrimStatus () ? "ON" : "OFF");
			FileLogger.LogInfo (line);
			Console.WriteLine (line);
			FileLogger.StopLogger ();
		}
	}
}
