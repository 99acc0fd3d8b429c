/*
 * Icon shown on a map place popup, chosen by the popup's icon type: a character loaded from an
 * asset bundle and tinted, or a feature unlock sprite from the map's name list. setIcon starts the
 * load, and the loader's callback instantiates the character prefab under this object and keeps it
 * in character_. Dispose and OnDestroy both destroy that instance and release the bundle, so
 * either one can do the cleanup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ellania
{
	namespace Map
	{	
		public class PlacePopupIcon : MonoBehaviour, IDisposable
		{
			[SerializeField]
			protected TextMesh stage_text_ = null;
			
			[SerializeField]
			protected tk2dSprite treasure_sprite_ = null;
			
			[SerializeField]
			protected tk2dSprite open_function_sprite_ = null;
			
			[SerializeField]
			private GameObject 					unlock_text_obj_ 			= null;
			
			private AssetBundleInterface 		asset_bundle_ 				= null;
			
			private GameObject					character_ 					= null;
			
			/// <summary>
			/// Tint stored for the loader callback, which only receives the bundle.
			/// </summary>
			private Color						character_color_ 			= Color.white;
			
			public void setIcon( MapPlacePopup in_data )
			{
				treasure_sprite_.gameObject.SetActive( false );
				open_function_sprite_.gameObject.SetActive( false );
				unlock_text_obj_.SetActive( false );
				
				// Any other icon type leaves every icon hidden and only sets the stage text below.
				switch( in_data.icon_type ){
					case 1: // キャラクター
					{
						_loadAssetBundle( in_data.icon_id, Color.white );
						break;
					}
					
					case 2: // 機能解放
					{
						open_function_sprite_.gameObject.SetActive( true );
						unlock_text_obj_.SetActive( true );
						_setOpenFunctionTexture( in_data.icon_id );
						break;
					}
					
					// Uses the same character load as case 1 but with a black tint.
					case 0: // 抽選
					{
						_loadAssetBundle( in_data.icon_id, Color.black );
						break;
					}
				}
				
				stage_text_.text = in_data.seq;
			}
			
			public void Dispose()
			{
				if( character_ != null )
				{
					Destroy( character_ );
				}
				if( asset_bundle_ != null )
				{
					asset_bundle_.Dispose();
					asset_bundle_ = null;
				}
			}
			
			private void OnDestroy()
			{
				if( character_ != null )
				{
					Destroy( character_ );
				}
				if( asset_bundle_ != null )
				{
					asset_bundle_.Dispose();
					asset_bundle_ = null;
				}
			}
			
			private void _setTreasureTexture( int in_id )
			{
				// D1 pads to at least one digit, so id 3 gives "treasure3" and 12 gives
				// "treasure12".
				string texture_name = "treasure" + in_id.ToString( "D1" );
				treasure_sprite_.spriteId = treasure_sprite_.GetSpriteIdByName( texture_name );
			}
			
			private void _setOpenFunctionTexture( int in_id )
			{
				List< string > icon_list = MapMain.instance.open_function_icon_name_list;
				open_function_sprite_.spriteId = open_function_sprite_.GetSpriteIdByName( icon_list[ in_id ] );
			}
			
			private void _loadAssetBundle( int in_id, Color in_color )
			{
				CharacterBase data = GameSystem.master_storage.getCharacter( in_id );
				// D8 zero-pads the id, so 1234 becomes battle/characters/00001234.
				string path = "battle/characters/" + data.sd_chara_id.ToString( "D8" );
				// Stored before Load so the callback finds it even if it runs during the Load
				// call.
				character_color_ = in_color;
				asset_bundle_ = AssetBundleLoader2.Load( path, _createCharacter );
			}
			
			private void _createCharacter( AssetBundleInterface in_asset_bundle )
			{
				_createCharacter( in_asset_bundle, character_color_ );
			}
			
			private void _createCharacter( AssetBundleInterface in_asset_bundle, Color in_color )
			{
				UnityEngine.Object obj = asset_bundle_.Load( "prefab" );
				if( obj == null )
				{
					Debug.LogError( "character prefab not found." );
					return;
				}
				
				GameObject character 						= ScriptHelper.InstantiatePrefab( obj ) as GameObject;
				character.name 								= character.name;
				Transform  tr 								= character.transform;
				tr.parent 									= transform;
				// Placed slightly below the icon origin and scaled to 60% in x and y; its 2D
				// collider is switched off.
				tr.localPosition 							= new Vector3( 0, -18, 0 );
				tr.localScale 								= new Vector3( 0.6f, 0.6f, 1 );
				tr.GetComponent< Collider2D >().enabled 	= false;
				character.layer 							= gameObject.layer;
				// The layer is copied through the whole hierarchy so every part of the character
				// shares this icon's layer.
				ScriptHelper.SetLayerAllChildren( tr, gameObject.layer );
				
				tk2dSpriteAnimator comp = ScriptHelper.GetComponentInChildren< tk2dSpriteAnimator >( character.transform );
				if( comp == null )
				{
					Debug.LogError( "tk2dSpriteAnimator not found." );
					return;
				}
				
				// Tracked only after the animator check passes, so Dispose and OnDestroy destroy
				// only fully set up characters.
				character_ 										= character;
				comp.enabled 									= true;
				comp.Play( "idle" );
				
				_setColor( character, in_color );
			}
			
			private void _setColor( GameObject in_object, Color in_color )
			{
				// Expects the prefab to have an Offset child holding a Sprite child with a
				// tk2dSprite.
				tk2dSprite comp = in_object.transform.FindChild( "Offset" ).FindChild( "Sprite" ).GetComponent< tk2dSprite >();
				comp.color = in_color;
			}
		}
	}
}
