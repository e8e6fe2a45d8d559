/*
 * A log message's text paired with its severity level.
 */
namespace InControl
{
	public enum LogMessageType
	{
		Info,
		Warning,
		Error
	}


	public struct LogMessage
	{
		public string        text;
		public LogMessageType type;
	}
}
