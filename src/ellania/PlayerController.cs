/*
 * Loads a character's battle asset bundle by master data id and builds its prefab under this
 * object, playing the idle animation and caching the animator and a sprite. setCharacter loads
 * with createCharacter as the callback. setCharacterCallBack loads without one, and LoadWait then
 * polls AssetBundleManager.IsDone each frame before building. dispose can keep the built character
 * while releasing the bundle, and playVoice reads audio clips from the same bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ellania
{
	namespace Map
	{
		public class PlayerController : MonoBehaviour
		{
			public tk2dSpriteAnimator animator{ get{ return animator_; } }
			public tk2dSprite sprite{ get{ return sprite_; } }
			
			private Transform					transform_		= null;
			private AssetBundleInterface 		asset_bundle_	= null;
			private tk2dSpriteAnimator			animator_		= null;
			private GameObject					character_		= null;
			private tk2dSprite					sprite_			= null;
			
			public delegate void LoadCallback( AssetBundleInterface in_asset_bundle );
		
			public void setCharacter( int in_characer_id )
			{
				// The master record maps the character id to the sd_chara_id that names the
				// bundle.
				CharacterBase char_data = GameSystem.master_storage.getCharacter( in_characer_id );
				_loadAssetBundle( char_data.sd_chara_id );
			}
			 
			public void setCharacterCallBack( int in_characer_id )
			{
				CharacterBase char_data = GameSystem.master_storage.getCharacter( in_characer_id );
				_loadAssetBundleCallBack( char_data.sd_chara_id );
			}

			// private
			private void Awake()
			{
				transform_ = transform;
				enabled = false;
			}
			
			private void OnDestroy()
			{
				if( asset_bundle_ != null )
				{
					asset_bundle_.Dispose();
				}
			}
			
			private void _loadAssetBundle( int in_id )
			{
				// D8 zero-pads the id, so 42 loads battle/characters/00000042.
				string path = "battle/characters/" + in_id.ToString( "D8" );
				asset_bundle_ = AssetBundleLoader2.Load( path, createCharacter );
			}
			private void _loadAssetBundleCallBack( int in_id )
			{
				string path = "battle/characters/" + in_id.ToString( "D8" );
				// No callback here; LoadWait must follow to build the character.
				asset_bundle_ = AssetBundleLoader2.Load( path );
			}

			public void dispose( bool in_unload_create_character = true )
			{
				if( in_unload_create_character == true )
				{
					if( character_ != null )
					{
						Destroy( character_ );
					}
				}
				if( asset_bundle_ != null )
				{
					asset_bundle_.Dispose();
					// Cleared so a second dispose or OnDestroy skips it.
					asset_bundle_ = null;
				}
			}

			protected virtual void createCharacter( AssetBundleInterface in_asset_bundle )
			{
				// Reads from the asset_bundle_ field, so the null argument that LoadWait passes
				// still works.
				UnityEngine.Object obj = asset_bundle_.Load( "prefab" );
				if( obj == null )
				{
					Debug.LogError( "character prefab not found." );
					return;
				}
				
				GameObject character 	= ScriptHelper.InstantiatePrefab( obj ) as GameObject;
				character.name 			= character.name;
				Transform  tr 			= character.transform;
				tr.parent 				= transform_;
				tr.localPosition 		= Vector3.zero;
				tr.localScale 			= Vector3.one;
				character_ 				= character;
				// setLayer changes children only; the instantiated root keeps its prefab layer.
				setLayer( character.transform, gameObject.layer );
				
				tk2dSpriteAnimator comp = ScriptHelper.GetComponentInChildren< tk2dSpriteAnimator >( character.transform );
				if( comp == null )
				{
					Debug.LogError( "tk2dSpriteAnimator not found." );
					return;
				}
				
				comp.enabled = true;
				comp.Play( "idle" );
				
				// Cached only when an animator is found; otherwise animator and sprite keep their
				// earlier values.
				animator_ = comp;
				
				
				sprite_ = ScriptHelper.GetComponentInChildren< tk2dSprite >( character.transform );
			}
			
			protected void setLayer( Transform in_transform, int in_layer )
			{
				foreach( Transform child in in_transform )
				{
					child.gameObject.layer = in_layer;
					setLayer( child, in_layer );
				}
			}
			
			
			// ここから下は時限的な処理
			public void playVoice( string path )
			{
				if( asset_bundle_ != null )
				{
					// Does nothing when no bundle is loaded or the path holds no AudioClip.
					AudioClip audio_clip 		= asset_bundle_.Load( path, typeof( AudioClip ) ) as AudioClip;
					if( audio_clip != null )
					{
						GameSystem.instance.audio_system.PlayVoice( audio_clip );
					}
				}
			}
			
			
			public void LoadWait()
			{
				StartCoroutine(IsAssetBundleLoad(createCharacter));
			}
			
			public IEnumerator IsAssetBundleLoad( LoadCallback callback = null)
			{
				while(true){
					// Checked once per frame; the callback then receives null rather than a
					// bundle.
					if(AssetBundleManager.IsDone){
						break;
					}
					yield return null;
				}
				if( callback != null )
				{
					callback(null);
				}
			}
			
		}
	}
}
