/*
 * Shows this button only while Noah reports an offer, and opens the offer when the button is
 * pushed.
 */
using UnityEngine;
using ellania;
using NoahUnity;

namespace ellania.Shop
{
	public class NoahButton : MonoBehaviour {

		void Awake(){
			if ( Noah.Instance.GetOfferFlag() )gameObject.SetActive( true );
			else gameObject.SetActive( false );
		}
	    
		void OnDestroy(){
			
	    }

		void _push(){
			SysNoahFacade.Instance.Offer();
		}	
	}
}
