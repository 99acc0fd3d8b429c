/*
 * Plays CRI Atom cues through the CriAtomSource on the same GameObject and sets the volume of one
 * configured CRI category.
 */
using UnityEngine;

public class CriAudioSystem : MonoBehaviour
{
	[SerializeField]
	private string category_name_ = string.Empty;
	private CriAtomSource source_;

	public void setVolume(float in_volume)
	{
		CriAtom.SetCategoryVolume(category_name_, in_volume);
	}
	public float getVolume( )
	{
		return CriAtom.GetCategoryVolume( category_name_ );

	}
	
	public void play( string in_name )
	{
		source_.cueName = in_name;
		source_.Play();

	}
	
	public void play( CriAtomExAcb in_acb,string in_name )
	{
		source_.Play();
		
	}
	
	public void stop()
	{
		source_.Stop();
	}


	void Awake()
	{
		// Looked up once in Awake, so the CriAtomSource must already be on this GameObject by
		// then.
		source_ = gameObject.GetComponent<CriAtomSource>();
	}
	
	
	
}
