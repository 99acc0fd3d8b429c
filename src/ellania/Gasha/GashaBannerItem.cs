/*
 * List item showing one gacha pack's banner. setItem stores the pack and fixes the height at 171.
 * It sizes the banner to 615×199 scaled by 0.85 (522.75×169.15), with its renderer hidden. loadObj
 * starts loading the asset named by the pack's image, and loadTexture later applies the texture
 * and shows it.
 */
using UnityEngine;
using System.Collections.Generic;


namespace ellania.Gasha
{
public class GashaBannerItem : GashaBaseItem, ILoadObj
{
	[SerializeField]
	BannerObject			banner_object_;

	GachaPack gacha_pack_;
	bool error_;
	int height_;
	
	public override int getHeight()
	{
		return height_;
	}
	
	public BannerObject banner_object
	{
		get
		{
			return banner_object_;
		}
	}
	
	public override void setItem( object in_item )
	{
		GachaPack gacha_pack = in_item as GachaPack;
		gacha_pack_ = gacha_pack;
		height_ =  195 - 24;

		banner_object_.resize = new Vector2( 615, 199 ) * 0.85f;
		banner_object_.gameObject.GetComponent<Transform>().localPosition = Vector3.zero;
		banner_object_.renderer.enabled = false;
	}

	public void loadObj()
	{
		loadBanner();
	}

	public void loadTexture()
	{
		loadBannerTexture();
	}
	
	public void loadBanner()
	{
		error_ = false;
		string banner = getBannerName();
		banner_object_.load( banner, null, loadError );
	}
	
	public void loadBannerTexture()
	{
		banner_object_.loadTexture();
		banner_object_.renderer.enabled = true;
	}
	
	public bool isLoadError()
	{
		return error_;
	}
	
	public override void release()
	{
		banner_object_.Release();
	}
	
	/// <summary>
	/// release only calls Release when the list is cleared; exit also disposes the banner before
	/// the base teardown.
	/// </summary>
	protected override void exit()
	{
		banner_object_.Dispose();
		base.exit();
	}
	
	/// <summary>
	/// Failure callback for the banner load: flags the item for isLoadError and aborts
	/// AssetBundleManager.
	/// </summary>
	private void loadError()
	{
		Debug.Log( "banner:LoadError" );
		error_ = true;
		AssetBundleManager.Abort();
	}
	
	private string getBannerName()
	{
		string image = gacha_pack_.image;
		return image;
	}
	
	#region addopidance AOT Compile error (Temporary approach)
	void _adoidanceAOTCompileError()
	{
		List<object> ch_list = new List<object>();
	}
	#endregion
}
}
