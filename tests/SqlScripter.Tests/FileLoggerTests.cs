/*
 * Tests the static FileLogger by starting it on a fresh temporary folder, writing through its
 * methods, stopping it, and then checking the single log file line by line. Every expected line is
 * matched against a pattern that starts with the Time prefix. Reading happens only after
 * StopLogger, and the last test drives StopLogger while another thread is still logging.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using SqlScripter.BusinessLogic;
using Xunit;

namespace SqlScripter.Tests
{
	/// <summary>
	/// All FileLogger tests stay in this one class so that they never run in parallel; each logs
	/// into a new temporary folder and finishes its actions.
	/// </summary>
	public class FileLoggerTests
	{
		/// <summary>
		/// Each log line must begin with an HH:MM:SS time and one space.
		/// </summary>
		private const string Time = @"^\d\d:\d\d:\d\d ";

		/// <summary>
		/// The GUID in "N" format has no hyphens, and the folder is not created here.
		/// </summary>
		private static string NewFolder () {
			return Path.Combine (Path.GetTempPath (), "SqlScripterTests", Guid.NewGuid ().ToString ("N"));
		}

		/// <summary>
		/// Single fails if the session left no file or more than one.
		/// </summary>
		private static string[] StopAndRead (string folder) {
			FileLogger.StopLogger ();
			return File.ReadAllLines (Directory.GetFiles (folder).Single ());
		}

		[Fact]
		public void StartLogger_CreatesFolderAndDatedFile_WritersSilentOutsideStartAndStop () {
			// The extra "missing" level means StartLogger must create nested folders.
			string folder = Path.Combine (NewFolder (), "missing");
			FileLogger.LogInfo ("before");
			FileLogger.StartLogger (folder);
			FileLogger.LogInfo ("inside");
			FileLogger.StopLogger ();
			FileLogger.LogInfo ("after");
			FileLogger.LogActionResult (FileLogger.LogActionInProgress ("after"), true);

			string file = Directory.GetFiles (folder).Single ();
			// The file name is the entry assembly name, a dash, six digits, a dash, four digits
			// and ".log".
			Assert.Matches ("^" + Regex.Escape (Assembly.GetEntryAssembly ().GetName ().Name) + @"-\d{6}-\d{4}\.log$", Path.GetFileName (file));
			Assert.Matches (Time + "inside$", File.ReadAllLines (file).Single ());
		}

		[Fact]
		public void LogInfo_WritesTimedLines () {
			string folder = NewFolder ();
			FileLogger.StartLogger (folder);
			FileLogger.LogInfo ("plain text");
			// LogFormatedInfo formats like string.Format, so "{0} of {1}" with 2 and 3 gives "2 of
			// 3".
			FileLogger.LogFormatedInfo ("{0} of {1}", 2, 3);
			string[] lines = StopAndRead (folder);

			Assert.Equal (2, lines.Length);
			Assert.Matches (Time + "plain text$", lines[0]);
			Assert.Matches (Time + "2 of 3$", lines[1]);
		}

		[Fact]
		public void LogActionResult_WritesPaddedResultWithElapsedTime () {
			string folder = NewFolder ();
			FileLogger.StartLogger (folder);
			FileLogger.LogActionResult (FileLogger.LogActionInProgress ("db", "text"), "done");
			FileLogger.LogActionResult (FileLogger.LogActionInProgress ("good"), true);
			FileLogger.LogActionResult (FileLogger.LogActionInProgress ("count"), 1234);
			string[] lines = StopAndRead (folder);

			// Each action writes one in-progress line and one result line, so the result lines sit
			// at indexes 1, 3 and 5. A result line pads the action text to 60 characters and then
			// adds the elapsed time as "(... ms)". A true result prints "OK", and an int is
			// printed with "n0" and padded left to 6 characters. The expected text uses the same
			// ToString, so the check holds in any culture.
			Assert.Equal (6, lines.Length);
			Assert.Matches (Time + "db: text$", lines[0]);
			Assert.Matches (Time + Regex.Escape ("text".PadRight (60) + ": done (") + @".+ ms\)$", lines[1]);
			Assert.Matches (Time + Regex.Escape ("good".PadRight (60) + ": OK ("), lines[3]);
			Assert.Matches (Time + Regex.Escape ("count".PadRight (60) + ": " + 1234.ToString ("n0").PadLeft (6) + " ("), lines[5]);
		}

		[Fact]
		public void LogException_WritesContextTypeAndText () {
			string folder = NewFolder ();
			// The exception is never thrown, so its ToString has no stack trace and fits on one
			// log line.
			Exception ex = new InvalidOperationException ("broken");
			FileLogger.StartLogger (folder);
			FileLogger.LogException ("context", ex);
			FileLogger.LogActionResult (FileLogger.LogActionInProgress ("action"), ex);
			string[] lines = StopAndRead (folder);

			Assert.Matches (Time + "Exception on: context$", lines[0]);
			Assert.Matches (Time + "InvalidOperationException$", lines[1]);
			Assert.Matches (Time + Regex.Escape (ex.ToString ()) + "$", lines[2]);
			// An exception result writes "ERROR" and then the same three-line block as
			// LogException, with the action text as the context.
			Assert.Matches (Time + Regex.Escape ("action".PadRight (60) + ": ERROR ("), lines[4]);
			Assert.Matches (Time + "Exception on: action$", lines[5]);
			Assert.Matches (Time + "InvalidOperationException$", lines[6]);
		}

		[Fact]
		public void StopLogger_ReportsOnlyUnfinishedActions () {
			string folder = NewFolder ();
			FileLogger.StartLogger (folder);
			FileLogger.LoggerActivityState open = FileLogger.LogActionInProgress ("open");
			FileLogger.LogActionResult (FileLogger.LogActionInProgress ("closed"), true);
			string[] lines = StopAndRead (folder);
			// This call comes after the file has been read, so it cannot change the lines under
			// test.
			FileLogger.LogActionResult (open, true);

			Assert.Single (lines, line => line.Contains ("Unfinished"));
			Assert.Matches (Time + Regex.Escape ("open".PadRight (60) + ": Unfinished (") + @".+ ms\)$", lines.Last ());
		}

		[Fact]
		public void StopLogger_WhileAnotherThreadLogs_DoesNotThrow () {
			// The test repeats 200 times to raise the chance that StopLogger overlaps the worker's
			// writes.
			for (int round = 0; round < 200; round++) {
				FileLogger.StartLogger (NewFolder ());
				// The three open actions give StopLogger unfinished entries to report while the
				// worker adds and finishes its own.
				FileLogger.LoggerActivityState[] open = Enumerable.Range (0, 3).Select (i => FileLogger.LogActionInProgress ("open")).ToArray ();
				bool done = false;
				Exception error = null;
				Thread worker = new Thread (() => {
					try {
						// Volatile reads and writes let the worker see the flag set by the test
						// thread.
						while (!Volatile.Read (ref done)) {
							FileLogger.LogActionResult (FileLogger.LogActionInProgress ("work"), true);
						}
					} catch (Exception ex) {
						// The exception is kept here and asserted on the test thread once the
						// worker has been joined.
						error = ex;
					}
				});
				worker.Start ();
				Thread.Sleep (1);
				FileLogger.StopLogger ();
				Volatile.Write (ref done, true);
				worker.Join ();
				foreach (FileLogger.LoggerActivityState state in open) {
					FileLogger.LogActionResult (state, true);
				}
				Assert.Null (error);
			}
		}
	}
}
