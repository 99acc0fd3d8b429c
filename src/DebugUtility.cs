/*
 * Dumps an object's fields as text through reflection. FieldsToString names the root by its type,
 * and ValueToString writes one "path=value" line per value. It then descends into arrays and into
 * classes and non-primitive, non-enum structs, so each nested field gets its own dotted path.
 * Arrays of any rank are walked element by element, with indices joined into the path.
 */
using System;
using System.Text;
using System.Reflection;

public class DebugUtility
{
	public static void Assert(bool condition)
	{
	}

	public static void Assert(bool condition, string message)
	{
	}

	public static void OutputFields(object obj)
	{
		UnityEngine.Debug.Log(FieldsToString(obj));
	}

	public static string FieldsToString(object obj)
	{
		var sb = new StringBuilder();
		if (obj != null)
		{
			var type = obj.GetType();
			ValueToString(obj, type.Name, sb);
		}
		else
		{
			sb.AppendLine("null");
		}
		return sb.ToString();
	}

	static void ValueToString(object value, string path, StringBuilder string_builder)
	{
		// The line is written before recursing, so a container's own ToString line comes before
		// its members.
		string_builder.AppendLine(path + "=" + value);

		if (value != null)
		{
			var type = value.GetType();
			if (type.IsArray)
			{
				ArrayToString(value as Array, path, string_builder);
			}
			else if (type.IsClass || (type.IsValueType && !type.IsPrimitive && !type.IsEnum))
			{
				FieldsToString(value, path, string_builder);
			}
		}
	}

	static void FieldsToString(object obj, string path, StringBuilder string_builder)
	{
		var type = obj.GetType();

		// Public and non-public instance fields; private fields declared on base classes are not
		// in this list.
		var fields = type.GetFields(
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		foreach (var field in fields)
		{
			ValueToString(field.GetValue(obj), path + "." + field.Name, string_builder);
		}
	}

	static void ArrayToString(Array array, string path, StringBuilder string_builder)
	{
		int rank = array.Rank;
		int[] index = new int[rank];

		ArrayToString(array, index, 0, path + "[", string_builder);
	}

	/// <summary>
	/// Fills index one dimension at a time and reads an element only at the last one, e.g. a 2x2
	/// field grid gives grid[0,0], grid[0,1], grid[1,0], grid[1,1], honouring non-zero lower
	/// bounds.
	/// </summary>
	static void ArrayToString(Array array, int[] index, int rank, string path, StringBuilder string_builder)
	{
		int lower = array.GetLowerBound(rank);
		int upper = array.GetUpperBound(rank);

		if (rank + 1 < array.Rank)
		{
			for (int i = lower; i <= upper; ++i)
			{
				index[rank] = i;

				ArrayToString(array, index, rank + 1, path + i + ",", string_builder);
			}
		}
		else
		{
			for (int i = lower; i <= upper; ++i)
			{
				index[rank] = i;

				ValueToString(array.GetValue(index), path + i + "]", string_builder);
			}
		}
	}
	
}
