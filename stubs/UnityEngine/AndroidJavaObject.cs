// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject and AndroidJavaClass, the bridge to Java.
// There is no Java here: the host or a test registers each Java class it stands in for with
// AndroidJavaObject.Register(className, handler), the handler answering (method, args) for static calls
// and for objects of the class; an answer that is itself a handler comes back as an AndroidJavaObject.
// A handler registered as "*" answers for every class not registered by name. A call on a class not
// registered is logged and answers the default value.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class AndroidJavaObject : IDisposable
{
	static readonly Dictionary<string, Func<string, object[], object>> classes_ = new Dictionary<string, Func<string, object[], object>>();
	public static void Register(string className, Func<string, object[], object> handler) { classes_[className] = handler; }

	internal string class_name_;
	internal Func<string, object[], object> handler_;

	internal AndroidJavaObject() { }
	internal static Func<string, object[], object> Lookup(string name) { Func<string, object[], object> h; if (!classes_.TryGetValue(name, out h)) classes_.TryGetValue("*", out h); return h; }
	public AndroidJavaObject(string className, params object[] args)
	{
		class_name_ = className;
		handler_ = Lookup(className);
		if (handler_ != null && handler_("<init>", args) is Func<string, object[], object> h) handler_ = h;
	}

	protected T Answer<T>(string method, object[] args)
	{
		if (handler_ == null) {
			Debug.LogError("AndroidJavaObject: no Java class " + class_name_ + " (call " + method + ")");
			return default(T);
		}
		object r = handler_(method, args);
		if (r is Func<string, object[], object> h) r = new AndroidJavaObject { class_name_ = class_name_ + "$" + method, handler_ = h };
		if (r == null) return default(T);
		return r is T t ? t : (T)Convert.ChangeType(r, typeof(T));
	}
	public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
	public void Call(string methodName, params object[] args) { Answer<object>(methodName, args); }
	public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
	public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }
	public T Get<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
	public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
	public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass(string className) { class_name_ = className; handler_ = Lookup(className); }
}
}
