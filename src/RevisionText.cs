/*
 * Shows "Revision:" plus the string in a static revision_ field of a type named SvnVersion, found
 * by reflection; if the type, the field or a string value is missing, the TextMesh text is left
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// Revisionテキスト表示.
/// </summary>
public class RevisionText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		TextMesh self = gameObject.GetComponent<TextMesh>();
		System.Type type = System.Type.GetType("SvnVersion");
		if (type != null) {
			System.Reflection.FieldInfo field = type.GetField("revision_");
			if (field != null) {
				string revision = field.GetValue(null) as string;
				if (revision != null) {
					self.text = "Revision:" + revision;
				}
			}
		}
	}
}
