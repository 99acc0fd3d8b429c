using System;

/// <summary>
/// Per-frame state runner: Execute calls the current state function each Update.
/// Setting FuncExec switches the state and runs it at once.
/// </summary>
public class Procedure
{
	private Action func_ = null;

	public Action Func
	{
		get { return func_; }
		set { func_ = value; }
	}

	public Action FuncExec
	{
		set {
			func_ = value;
			Execute();
		}
	}

	public void Execute()
	{
		if (func_ != null) {
			func_();
		}
	}
}
