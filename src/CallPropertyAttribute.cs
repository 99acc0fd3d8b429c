using UnityEngine;

/**
 * プロパティの値を表示する PropertyAttribute.
 */
public class CallPropertyAttribute : PropertyAttribute {
	/** 呼び出すプロパティの名前. */
	public string property_name;

	/** 値を取得するか設定するか. true の場合は取得、false の場合は設定.*/
	public bool get = true;

	/** コンストラクタ. */
	public CallPropertyAttribute(string property_name) {
		this.property_name = property_name;
	}
}
