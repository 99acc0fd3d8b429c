/*
 * Property attribute that only stores the method name passed to its constructor.
 */
using UnityEngine;

/**
 * メソッド呼び出し結果を表示する PropertyAttribute.
 */
public class CallMethodAttribute : PropertyAttribute {
	/** 呼び出すメソッドの名前. */
	public string method_name;
	
	/** コンストラクタ. */
	public CallMethodAttribute(string method_name) {
		this.method_name = method_name;
	}
}
