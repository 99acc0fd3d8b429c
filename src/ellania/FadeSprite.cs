/*
 * Fades the object in by activating it and playing its alpha animation, or fades it out by
 * reversing the animation and deactivating once it ends.
 */
using UnityEngine;
using System.Collections;

namespace ellania
{
public class FadeSprite : MonoBehaviour {
	
	tk2dSpriteAlphaAnimation anim_;
	
	public void startFade(bool reverse)
	{
		if(!reverse) {
			gameObject.SetActive(true);
			anim_.play();
		}
		else {
			StartCoroutine(_coroutineFadeout());
		}
	}
	
	void Awake()
	{
		anim_ = gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
	}
	
	IEnumerator _coroutineFadeout()
	{
		anim_.reverse();
		yield return null; // 1フレ待たないと一回目が戻ってしまう
		do {
			yield return new WaitForSeconds(0.08f);
		} while(!anim_.isEnd());
		
		gameObject.SetActive(false);
	}
}
}
