/*
 * Builds and runs a popup that lists prizes. setItem spawns one row per prize from prefab_ under
 * root_, stacks the rows vertically and picks a window layout by prize count. playPopupWindow then
 * runs a coroutine that plays the opening animation, waits for the back key, plays the closing
 * animation and raises is_end_. Callers poll isEnd to learn when the popup has fully closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Battle
{
		public class BattleResultMissionResult : MonoBehaviour
		{
				#region - variable - 

				[SerializeField]
		
				private GameObject prefab_ = null;
		
				[SerializeField]
		
				private Transform root_ = null;
		
				[SerializeField]
		
				private ScaleAnimation in_anime_ = null;
		
				[SerializeField]
		
				private tk2dSlicedSprite window_ = null;
		
				[SerializeField]
		
				private Transform ok_button_ = null;
		
				[SerializeField]
		
				private Transform title_ = null;
		
				[SerializeField]
		
				private float y_offset_ = 65;

				/// <summary>
				/// Holds one layout per item count, indexed by count minus one, so
				/// window_parameter_ must hold an entry for each count setItem may receive.
				/// </summary>
				[System.Serializable]
				
				private class WindowParameter
				{
						public Vector3 window_size_ = new Vector3();
					
						public Vector3 ok_button_pos_ = new Vector3();
					
						public Vector3 title_pos_ = new Vector3();
						
						public Vector3 item_root_pos_ = new Vector3();
				}
				
				[SerializeField]
				
				private List<WindowParameter> window_parameter_ = new List<WindowParameter>();

				/// <summary>
				/// Set once, after the closing animation has finished, and read through isEnd.
				/// </summary>
				private bool is_end_ = false;
		
				/// <summary>
				/// Set by _push when the back key fires, and releases the wait between the opening
				/// and closing animations.
				/// </summary>
				private bool is_push_ = false;

				#endregion

				#region - public -

				public void playPopupWindow()
				{
						StartCoroutine(popup());
				}
		
				public void setItem(List<PrizeData> in_prize_list)
				{
						_setItem(in_prize_list.ToArray());
						_setWindow(in_prize_list.Count);
				}
		
				public bool isEnd()
				{
						return is_end_;
				}

				#endregion

				#region - private -

				private IEnumerator popup()
				{
						// While the object is inactive the animation is neither started nor waited
						// on, so the coroutine moves straight on to the input wait.
						if (gameObject.activeSelf)
						{
								in_anime_.play();
						}
				
						while(true)
						{
								bool is_end = true;
								if (gameObject.activeSelf)
								{
										if (!in_anime_.isEnd())
										{
												is_end = false;
										}
								}
						
								if (is_end)
								{
										break;
								}
								
								yield return null;
						}

						// The back-key handler is attached only after the opening animation ends,
						// so presses during the animation are not received.
						BattleScene.instance.battle_result.android_back_key.back += _push;

						while(true)
						{
								if (is_push_)
								{
										break;
								}

								yield return null;
						}

						// One frame passes after the press before the handler is detached and the
						// animation is reversed.
						yield return null;
						
						BattleScene.instance.battle_result.android_back_key.back -= _push;

						if (gameObject.activeSelf)
						{
								in_anime_.reverse();
						}

						while(true)
						{
								bool is_end = true;
								if (gameObject.activeSelf)
								{
										if (!in_anime_.isEnd())
										{
												is_end = false;
										}
								}

								if (is_end)
								{
										break;
								}
								
								yield return null;
						}

						is_end_ = true;

						yield return null;
				}
		
		
				private void _push()
				{
						BattleScene.instance.PlaySe("select");
						is_push_ = true;
				}

				private void _setItem(PrizeData[] in_prize_list)
				{
						List<Transform> trans_list = new List<Transform>();
						for( int i = 0; i < in_prize_list.Length; ++i )
						{
								// Each row is parented to root_ with unit scale, so moving root_
								// in _setWindow moves all rows together.
								GameObject go = Instantiate(prefab_) as GameObject;
								go.transform.parent = root_;
								go.transform.localScale = Vector3.one;
						
								trans_list.Add(go.transform);
						
								QuestResultPrizeItem script = go.GetComponent<QuestResultPrizeItem>();
								script.setItem(in_prize_list[i]);
						}	

						_setItemPosition(trans_list);
				}
		
				private void _setWindow(int in_item_count)
				{
						// An empty prize list uses the single-item layout at index 0.
						if (in_item_count <= 0)
						{
								in_item_count = 1;
						}
						
						WindowParameter item = window_parameter_[in_item_count - 1];
				
						window_.dimensions = new Vector2(
																			item.window_size_.x,
																			item.window_size_.y);
						
						ok_button_.localPosition = item.ok_button_pos_;
				
						title_.localPosition = item.title_pos_;
						
						root_.localPosition = item.item_root_pos_;
				}
		
				private void _setItemPosition(List<Transform> in_item_trans_list)
				{
						List<Transform> item_list = in_item_trans_list;
				
						for(int i = 0;i < item_list.Count;++i){
								// Rows step down from the root by y_offset_: with the default 65
								// and three rows, y is 0, -65 and -130.
								item_list[i].localPosition = new Vector3(0, -y_offset_ * i);
						}
				}

				#endregion
		}
}
