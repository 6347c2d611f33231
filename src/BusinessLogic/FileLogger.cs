/*
 * Writes a timestamped UTF-8 text log to one file, opened by StartLogger and closed by StopLogger.
 * LogActionInProgress logs a start line, registers the returned state in a shared list and starts
 * its stopwatch. Passing that state to a LogActionResult overload logs the outcome with elapsed
 * milliseconds and removes it from the list. Public logging calls take one shared lock, and writes
 * are skipped while no file is open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace SqlScripter.BusinessLogic
{
	public static class FileLogger
	{
		/// <summary>
		/// Carries one timed action from LogActionInProgress to LogActionResult, so the caller must
		/// keep the returned instance and pass it back.
		/// </summary>
		public class LoggerActivityState
		{
			public string Message;
			public Stopwatch Stopwatch = new Stopwatch ();

			public LoggerActivityState (string message) {
				Message = message;
			}
		}

		#region Logger

		private static StreamWriter sw;

		public static void StartLogger (string path) {
			DirectoryInfo dir = new DirectoryInfo (path);
			if (!dir.Exists) {
				dir.Create ();
			}

			// The file name is the entry assembly's name, a dash, the start time as yyMMdd-HHmm,
			// then .log. The writer does not append, so a second start within the same minute
			// overwrites the file.
			String logFilePath = Path.Combine (path, Assembly.GetEntryAssembly ().GetName ().Name + "-" + DateTime.Now.ToString ("yyMMdd-HHmm", CultureInfo.InvariantCulture) + ".log");
			sw = new StreamWriter (logFilePath, false, Encoding.UTF8);
			// Output stays buffered until the Flush in StopLogger.
			sw.AutoFlush = false;
		}

		public static void StopLogger () {
			lock (syncLock) {
				// Actions that never got a result are written here as Unfinished, with their
				// elapsed time.
				foreach (LoggerActivityState action in activeTasks) {
					LogLine (action, "Unfinished");
				}

				sw.Flush ();
				sw.Close ();
				sw = null;
			}
		}

		static object syncLock = new object ();

		static List<LoggerActivityState> activeTasks = new List<LoggerActivityState> ();

		private static int len = 60;

		#region Handle Actions

		public static LoggerActivityState LogActionInProgress (string action) {
			lock (syncLock) {
				LoggerActivityState state = new LoggerActivityState (action);
				activeTasks.Add (state);
				LogLine (action);
				state.Stopwatch.Start ();
				return state;
			}
		}

		public static LoggerActivityState LogActionInProgress (string dbName, string action) {
			lock (syncLock) {
				LoggerActivityState state = new LoggerActivityState (action);
				activeTasks.Add (state);
				// Only the action text becomes the state's Message, so the result line leaves out
				// the database name.
				LogLine (dbName + ": " + action);
				state.Stopwatch.Start ();
				return state;
			}
		}

		public static void LogActionResult (LoggerActivityState state, string message) {
			lock (syncLock) {
				LogLine (state, message);
				activeTasks.Remove (state);
			}
		}

		public static void LogActionResult (LoggerActivityState state, bool result) {
			lock (syncLock) {
				LogLine (state, result);
				activeTasks.Remove (state);
			}
		}

		public static void LogActionResult (LoggerActivityState state, Exception ex) {
			lock (syncLock) {
				LogLine (state, false);
				LogException (state.Message, ex);
				activeTasks.Remove (state);
			}
		}

		public static void LogActionResult (LoggerActivityState state, int count) {
			lock (syncLock) {
				// The count gets group separators and is right-aligned to six characters; for
				// example, 1234 becomes " 1,234" under a culture that uses commas.
				LogLine (state, count.ToString ("n0").PadLeft (6));
				activeTasks.Remove (state);
			}
		}

		#endregion Handle Actions

		public static void LogInfo (string text) {
			lock (syncLock) {
				LogLine (text);
			}
		}

		public static void LogFormatedInfo (string text, params object[] arg0) {
			lock (syncLock) {
				LogLine (string.Format (text, arg0));
			}
		}

		public static void LogException (string context, Exception ex) {
			lock (syncLock) {
				LogLine ("Exception on: " + context);
				LogLine (ex.GetType ().Name);
				LogLine (ex.ToString ());
			}
		}

		private static void LogLine (LoggerActivityState state, bool result) {
			LogLine (state, result ? "OK" : "ERROR");
		}

		/// <summary>
		/// Callers already hold syncLock. The message is padded to len characters so results line
		/// up: a 10-character message gets 50 trailing spaces, and longer messages are not cut.
		/// </summary>
		private static void LogLine (LoggerActivityState state, string result) {
			if (sw == null) {
				return;
			}

			// A running stopwatch means the state came from LogActionInProgress, which gives a
			// result line. A stopped one gives a Starting line instead.
			if (state.Stopwatch.IsRunning) {
				sw.WriteLine (DateTime.Now.ToString ("HH:mm:ss", CultureInfo.InvariantCulture) + " " +
					state.Message.PadRight (len) + ": " + result + " (" + state.Stopwatch.ElapsedMilliseconds.ToString ("n0") + " ms)");
			} else {
				sw.WriteLine (DateTime.Now.ToString ("HH:mm:ss", CultureInfo.InvariantCulture) + " " +
					state.Message.PadRight (len) + ": Starting");
			}
		}

		private static void LogLine (string action) {
			if (sw == null) {
				return;
			}

			sw.WriteLine (DateTime.Now.ToString ("HH:mm:ss", CultureInfo.InvariantCulture) + " " + action);
		}

		#endregion Logger
	}
}
