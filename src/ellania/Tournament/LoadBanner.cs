/*
 * Loads a banner texture through BannerObject and keeps the renderer hidden until the asset bundle
 * loading finishes, then shows it.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Tournament
{
	public class LoadBanner : MonoBehaviour
	{
		[SerializeField] BannerObject banner_object_;

		public void load( string in_name, Vector2 in_size )
		{
			banner_object_.resize = in_size;
			banner_object_.load( in_name, null, null );
			// The renderer stays off so no empty texture shows while the asset bundle loads.
			banner_object_.renderer.enabled = false;
			
			StartCoroutine( loadCoroutine() );
		}

		IEnumerator loadCoroutine()
		{
			// The do-while waits at least one 0.1 second step, then polls until AssetBundleManager
			// reports it is done.
			do {
				yield return new WaitForSeconds( 0.1f );
			} while( !AssetBundleManager.IsDone );

			banner_object_.loadTexture();
			banner_object_.renderer.enabled = true;
			yield return 0;
		}

		void Start()
		{
			banner_object_.renderer.enabled = false;
		}

		void OnDestroy()
		{
			// Lets BannerObject free its resources when the banner goes away.
			banner_object_.Dispose();
		}
	}
}
