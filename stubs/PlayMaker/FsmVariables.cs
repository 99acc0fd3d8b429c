// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
// A machine's named variables. Get* returns the variable of that name, adding it (with its type's default
// value) when the machine does not hold it yet, so that a read-modify-write sticks.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
public abstract class NamedVariable
{
	public string Name { get; set; }
}

public class FsmInt : NamedVariable
{
	public int Value { get; set; }
	public FsmInt() { }
	public FsmInt(string name) { Name = name; }
	public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
}

public class FsmFloat : NamedVariable
{
	public float Value { get; set; }
	public FsmFloat() { }
	public FsmFloat(string name) { Name = name; }
	public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
}

public class FsmVariables
{
	private readonly Dictionary<string, NamedVariable> vars_ = new Dictionary<string, NamedVariable>();

	public T Add<T>(T variable) where T : NamedVariable
	{
		vars_[variable.Name] = variable;
		return variable;
	}

	public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
	public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }

	private T Get<T>(string name) where T : NamedVariable, new()
	{
		NamedVariable v;
		if (vars_.TryGetValue(name, out v) && v is T) return (T)v;
		return Add(new T { Name = name });
	}
}
}
