/*
 * Holds the rename screen's two text meshes together with the edited values and the last saved
 * values. setName and setProfile keep mesh text and ChangeNameData in step, while the save_before
 * values change only when other code assigns them, so comparing the two pairs reveals unsaved
 * edits.
 */
using UnityEngine;

namespace ellania.ChangeName {
public class ChangeNameTop : MonoBehaviour
{
	[SerializeField]
	private TextMesh				user_name_mesh_ = null;
	[SerializeField]
	private TextMesh				user_profile_mesh_ = null;
	private string					save_before_name_ = string.Empty;
	private string					save_before_profile_ = string.Empty;
	private ChangeNameData			name_data_ = new ChangeNameData();

	public ChangeNameData name_data {
		get {
			return name_data_;
		}
	}
	public TextMesh user_name_mesh {
		get {
			return user_name_mesh_;
		}
	}
	public TextMesh user_profile_mesh {
		get {
			return user_profile_mesh_;
		}
	}

	public string save_before_name {
		get {
			return save_before_name_;
		}
		set {
			save_before_name_ = value;
		}
	}
	public string save_before_profile {
		get {
			return save_before_profile_;
		}
		set {
			save_before_profile_ = value;
		}
	}

	public void setName( string in_name )
	{
		user_name_mesh_.text = in_name;
		name_data_.user_name = in_name;
	}
	public void setProfile( string in_profile )
	{
		user_profile_mesh_.text = in_profile;
		name_data_.user_profile = in_profile;
	}
}
}
