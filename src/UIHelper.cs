/*
 * Static helpers for tk2d sliced sprites, for the combined renderer bounds of child objects, and
 * for converting the current touch on a tk2dUIItem into world coordinates using the UI camera the
 * UI manager reports for that item. The touch conversion is what the drag, flick and swipe
 * components call each input update.
 */
using UnityEngine;

public static class UIHelper
{
	public static void ResizeSlicedSpriteByInnerSize(
		tk2dSlicedSprite sprite,
		Vector2 inner_size
	) {
		// Border values are scaled by the sprite definition's extent, taken as positions[1] minus
		// positions[0] in x and positions[2] minus positions[0] in y. Example: inner width 100,
		// borders 0.25 + 0.25 and extent 64 give 100 + 0.5 * 64 = 132.
		var def_positions = sprite.GetCurrentSpriteDef().positions;

		sprite.dimensions = new Vector2(
			inner_size.x + ( sprite.borderLeft + sprite.borderRight ) * ( def_positions[1].x - def_positions[0].x ),
			inner_size.y + ( sprite.borderTop + sprite.borderBottom ) * ( def_positions[2].y - def_positions[0].y )
		);
	}

	public static Vector2 GetSlicedSpriteInnerCenter( tk2dSlicedSprite sprite ) {
		var def_positions = sprite.GetCurrentSpriteDef().positions;

		// The offset of the inner area's centre from the sprite centre is half the difference of
		// opposite borders. Example: left 0.25, right 0.125 and extent 64 give x = 0.125 * 64 *
		// 0.5 = 4.
		return new Vector2(
			( sprite.borderLeft - sprite.borderRight ) * ( def_positions[1].x - def_positions[0].x ) * 0.5f,
			( sprite.borderTop - sprite.borderBottom ) * ( def_positions[2].y - def_positions[0].y ) * 0.5f
		);
	}

	public static Bounds GetRendererBoundsInChildren( Transform trans ) {
		return GetRendererBoundsInChildren( trans, false );
	}

	/// <summary>
	/// When no renderer is found, the result is new Bounds(), with zero centre and size, and it
	/// cannot be told apart from a real zero-sized bounds.
	/// </summary>
	public static Bounds GetRendererBoundsInChildren( Transform trans, bool recursive ) {
		Bounds bounds;
		GetRendererBoundsInChildren_Internal( out bounds, trans, recursive );
		return bounds;
	}

	/// <summary>
	/// Internal implementation
	/// </summary>
	/// <param name="bounds"></param>
	/// <param name="trans"></param>
	/// <param name="recursive"></param>
	/// <returns>Whether any renderer bounds were found</returns>
	private static bool GetRendererBoundsInChildren_Internal( out Bounds bounds, Transform trans, bool recursive ) {
		bool initialized = false;

		bounds = new Bounds();

		// Enumerating a Transform visits direct children only; deeper levels are reached only
		// through the recursive call.
		foreach ( Transform child in trans ) {
			Renderer child_renderer = child.renderer;
			if ( child_renderer != null ) {
				Bounds child_bounds = child_renderer.bounds;
				// Renderer bounds are in world space; they are made relative to trans's position
				// here, so the result is expressed around trans (rotation and scale are ignored).
				child_bounds.center -= trans.position;

				if ( initialized ) {
					FusionBounds(
						ref bounds,
						child_bounds
					);
				}
				else {
					bounds = child_bounds;
					initialized = true;
				}
			}

			if ( recursive ) {
				Bounds child_recursive_bounds;
				bool child_initialized = GetRendererBoundsInChildren_Internal( out child_recursive_bounds, child, recursive );

				if ( child_initialized ) {
					// The recursive result is centred around the child, so the child's
					// localPosition is added to express it around trans before merging.
					child_recursive_bounds.center += child.localPosition;

					if ( initialized ) {
						FusionBounds(
							ref bounds,
							child_recursive_bounds
						);
					}
					else {
						bounds = child_recursive_bounds;
						initialized = true;
					}
				}
			}
		}

		return initialized;
	}

	/// <summary>
	/// Fusion two Bounds.
	/// </summary>
	/// <param name="bounds"></param>
	/// <param name="additional_bounds"></param>
	private static void FusionBounds( ref Bounds bounds, Bounds additional_bounds ) {
		// The union takes the component-wise minimum of the mins and maximum of the maxes, so the
		// result encloses both boxes.
		Vector3 min = new Vector3(
			Mathf.Min( bounds.min.x, additional_bounds.min.x ),
			Mathf.Min( bounds.min.y, additional_bounds.min.y ),
			Mathf.Min( bounds.min.z, additional_bounds.min.z )
		);
		Vector3 max = new Vector3(
			Mathf.Max( bounds.max.x, additional_bounds.max.x ),
			Mathf.Max( bounds.max.y, additional_bounds.max.y ),
			Mathf.Max( bounds.max.z, additional_bounds.max.z )
		);

		bounds.SetMinMax( min, max );
	}

	/// <summary>
	/// Calculates the touch position of tk2dUIItem.
	/// </summary>
	/// <returns></returns>
	/// <param name="ui_item"></param>
	public static Vector3 CalculateUITouchWorldPosition( tk2dUIItem ui_item ) {
		Vector2 position = ui_item.Touch.position;
		Camera ui_camera = tk2dUIManager.Instance.GetUICameraForControl( ui_item.gameObject );
		// ScreenToWorldPoint uses z as the distance from the camera, so the z difference puts the
		// point on the item's plane; z is then set exactly to the item's z. Example: camera at z
		// -10 and item at z 0 give depth 10.
		Vector3 world_position = ui_camera.ScreenToWorldPoint( new Vector3( position.x, position.y, ui_item.transform.position.z - ui_camera.transform.position.z ) );
		world_position.z = ui_item.transform.position.z;
		return world_position;
	}

	/// <summary>
	/// Calculates the delta of touch position of tk2dUIItem.
	/// </summary>
	/// <param name="ui_item"></param>
	/// <returns></returns>
	public static Vector2 CalculateUITouchDeltaPosition( tk2dUIItem ui_item ) {
		Vector2 position = ui_item.Touch.position;
		// The previous screen position is the current one minus this frame's delta. Both are
		// projected at the item's depth, so the difference is the movement in world units.
		Vector2 before_position = position - ui_item.Touch.deltaPosition;
		Camera ui_camera = tk2dUIManager.Instance.GetUICameraForControl( ui_item.gameObject );
		Vector3 before_world_position = ui_camera.ScreenToWorldPoint( new Vector3( before_position.x, before_position.y, ui_item.transform.position.z - ui_camera.transform.position.z ) );
		Vector3 world_position = ui_camera.ScreenToWorldPoint( new Vector3( position.x, position.y, ui_item.transform.position.z - ui_camera.transform.position.z ) );
		return new Vector2( world_position.x - before_world_position.x, world_position.y - before_world_position.y );
	}
}

/// <summary>
/// Lets callers write sprite.ResizeByInnerSize(size) instead of calling UIHelper directly.
/// </summary>
public static class tk2dSlicedSpriteExtension
{
	public static void ResizeByInnerSize( this tk2dSlicedSprite sprite, Vector2 inner_size ) {
		UIHelper.ResizeSlicedSpriteByInnerSize( sprite, inner_size );
	}
}
