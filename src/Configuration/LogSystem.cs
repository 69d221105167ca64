/*
 * Logging contract with five severity methods, each taking a message object and, in a second
 * overload, an exception.
 */
using System;

namespace Configuration
{
	public interface LogSystem
	{
		void Debug(object message);
		void Debug(object message, Exception t);
		void Info(object message);
		void Info(object message, Exception t);
		void Warn(object message);
		void Warn(object message, Exception t);
		void Error(object message);
		void Error(object message, Exception t);
		void Fatal(object message);
		void Fatal(object message, Exception t);
	}
}
