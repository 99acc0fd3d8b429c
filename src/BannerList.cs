using UnityEngine;

using ellania.Portal;

/// <summary>
/// Component with empty Start and Update; it holds no state and does nothing.
/// </summary>
public class BannerList : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
