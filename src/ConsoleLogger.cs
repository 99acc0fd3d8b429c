/*
 * Collects Unity log messages into a fixed-size CircularBuffer once RegisterLogCallback subscribes
 * AddLog to Application.logMessageReceived. Initialize must run first, because AddLog and Clear
 * use the buffer it creates. When the buffer is full, AddLog drops the oldest entry and raises
 * on_remove_log before it stores the new entry and raises on_add_log, so a listener can mirror the
 * buffer exactly.
 */
using System;
using UnityEngine;

/// <summary>
/// Keeps the last logs of the application in a ring buffer and tells listeners when one is added,
/// dropped or when all are cleared.
/// </summary>
public class ConsoleLogger
{
	[Flags]
	public enum FilterFlags
	{
		kLog		= 1 << 0,
		kWarning	= 1 << 1,
		kError		= 1 << 2,
		kAssert		= 1 << 3,
		kException	= 1 << 4,
		kAll		= kLog | kWarning | kError | kAssert | kException,
	}

	public class LogData
	{
		public string condition_;
		public string stack_trace_;
		public LogType type_;

		public LogData(string condition, string stack_trace, LogType type)
		{
			condition_ = condition;
			stack_trace_ = stack_trace;
			type_ = type;
		}
	}

	public event Action<LogData> on_add_log;
	public event Action<LogData> on_remove_log;
	public event Action on_clear_log;

	CircularBuffer<LogData> logs_ = null;
	bool registered_ = false;

	public CircularBuffer<LogData> logs { get { return logs_; } }

	public void Initialize(int max_log)
	{
		logs_ = new CircularBuffer<LogData>(max_log);
	}

	public void RegisterLogCallback()
	{
		// The flag keeps a second call from subscribing AddLog again, which would store every
		// message twice.
		if (!registered_) {
			Application.logMessageReceived += AddLog;
			registered_ = true;
		}
	}

	public void AddLog(string condition, string stack_trace, LogType type)
	{
		if (logs_.Count >= logs_.Capacity) {
			LogData removed = logs_.PeekFirst();
			logs_.RemoveFirst();
			if (on_remove_log != null) {
				on_remove_log(removed);
			}
		}
		LogData log = new LogData(condition, stack_trace, type);
		logs_.AddLast(log);
		if (on_add_log != null) {
			on_add_log(log);
		}
	}

	public void Clear()
	{
		logs_.Clear();
		if (on_clear_log != null) {
			on_clear_log();
		}
	}
}
