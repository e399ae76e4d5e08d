// Stand-in for the Unity engine (headless, no rendering): Debug, logging to the console (and EngineHost.LogMessage).
namespace UnityEngine
{
	public class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		static readonly Logger _logger = new Logger();
		public static Logger logger { get { return _logger; } }

		static void Write(string kind, object message)
		{
			if (_logger.logEnabled) EngineHost.Write(kind + (message == null ? "Null" : message.ToString()));
		}
		public static void Log(object message) { Write("", message); }
		/// <summary>
		/// Warnings and errors become prefixed console text, whereas Unity records them with a log
		/// type.
		/// </summary>
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(System.Exception exception) { EngineHost.LogException(exception); }
	}
}
