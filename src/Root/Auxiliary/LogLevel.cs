/*
 * Severity levels in ascending order, from Debug 0 to Fatal 4.
 */
namespace Root.Auxiliary
{
	public enum LogLevel
	{
		Debug,
		Info,
		Warn,
		Error,
		Fatal
	}
}
