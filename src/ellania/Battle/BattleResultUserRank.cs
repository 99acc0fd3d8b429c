/*
 * Animates the user rank gauge on the battle result screen, from the rank and experience before
 * the battle to those after it. The before and after UserData must be assigned first. Init then
 * reads the gained experience from the raid or quest response and shows the starting texts.
 * PlayCountUp runs countUp, which fills the gauge frame by frame, plays the rank-up effect each
 * time the bar fills, and opens and waits for the rank-result popup on reaching the final rank.
 * Finally it shows the after values and invokes the callback.
 */
using System.Collections;
using UnityEngine;

namespace ellania.Battle
{
		public class BattleResultUserRank : MonoBehaviour
		{
				#region - variable -

				/// <summary>
				/// Supplies is_touch, which countUp polls each frame to skip to the end, so
				/// PlayCountUp must be given a non-null base.
				/// </summary>
				private BattleResultBase result_base_;
		
				[SerializeField]
				
				private BattleRankResult rank_result_ = null;
		
				private UserData before_user_data_ = null;
		
				private UserData after_user_data_ = null;

				[SerializeField]

				private ClippedSpriteBarGauge user_gauge_ = null;
				
				[SerializeField]
	
				private TextMesh text_rank_ = null;
				 
				[SerializeField]

				private TextMesh text_add_ = null;

				[SerializeField]

				private TextMesh text_next_ = null;

				[SerializeField]

				private GameObject rank_up_ = null;

				private PointMoveAnimation rank_up_point_move_ = null;

				private tk2dSpriteAlphaAnimation rank_up_alpha_anim_ = null;

				/// <summary>
				/// The current gauge fill as a fraction, advanced by speed_ each frame.
				/// </summary>
				private float gauge_ = 0;
		
				private float gauge_end_ = 0;
		
				private float speed_ = 0;
		
				private int after_exp_ = 0;
		
				private int after_next_ = 0;
		
				private int after_rank_ = 0;
		
				private int before_exp_ = 0;
		
				private int before_next_ = 0;
		
				private int before_rank_ = 0;
		
				private int now_exp_ = 0;
		
				private int now_next_ = 0;
		
				private int now_rank_ = 0;

				/// <summary>
				/// The seconds one gauge fill is meant to take; speed_ divides the gauge distance
				/// by this value.
				/// </summary>
				private float time_ = 1.0f;

				/// <summary>
				/// True while the rank-result popup runs; countUp stops advancing the gauge until
				/// rankUp clears it.
				/// </summary>
				private bool is_rank_popup_open_ = false;

				#endregion

				#region - delegate -

				public delegate void Callback();

				#endregion

				#region - public -

				public UserData before_user_data
				{
						set{
								before_user_data_ = value;
						}
				}
		
				public UserData after_user_data
				{
						set{
								after_user_data_ = value;
						}
				}

				/// <summary>
				/// before_user_data and after_user_data must be set before this call, since every
				/// field below is read from them.
				/// </summary>
				public void Init()
				{
						before_rank_ = before_user_data_.rank;
						before_exp_ = before_user_data_.exp;
						before_next_ = before_user_data_.next_exp;

						after_rank_ = after_user_data_.rank;
						after_exp_ = after_user_data_.exp;
						after_next_ = after_user_data_.next_exp;

						int exp = 0;
		
						if (BattleScene.instance.rule_data.raid_)
						{
								exp = BattleScene.instance.battle_result.raid_response_data.add_exp;
						}
						else
						{
								exp = BattleScene.instance.battle_result.response_data.add_exp;
						}

						setAddText(exp);
						setRankText(before_rank_);
						// Shows the experience still needed for the next rank: exp 40 with next
						// 100 shows 60, and a next of 0 shows 0.
						setNextText(before_next_ == 0 ? 0 : before_next_- before_exp_);
						
						gauge_ = ((float)before_exp_) / ((float)after_next_);

						user_gauge_.now = gauge_;

						// Both components are taken from rank_up_ once here and used later by
						// countUp, so Init must run before PlayCountUp.
						rank_up_point_move_ = rank_up_.GetComponent<PointMoveAnimation>();
						rank_up_alpha_anim_ = rank_up_.GetComponent<tk2dSpriteAlphaAnimation>();
				}

				public void PlayCountUp(Callback callback = null, BattleResultBase in_base = null)
				{
						result_base_ = in_base;
					
						StartCoroutine(countUp(callback));
				}

				#endregion

				#region - private -

				private IEnumerator countUp(Callback callback = null)
				{
						bool is_rank_up_ = false;
				
						now_rank_ = before_rank_;
						now_next_ = before_next_;
						
						// The gauge restarts from the before ratio. When the rank changes, the
						// first target is the bar maximum rather than the after ratio.
						gauge_ = ((float)before_exp_) / ((float)before_next_);
						gauge_end_ = ((float)after_exp_) / ((float)after_next_);
						
						if (before_rank_ != after_rank_)
						{
								gauge_end_ = user_gauge_.max;
						}

						float get_exp = gauge_end_ - gauge_;
						// The speed is fixed from this frame's deltaTime: a distance of 0.6 with
						// time_ 1 and deltaTime 0.016 gives 0.0096 per frame, about 63 frames.
						speed_ = get_exp / time_ * Time.deltaTime;

						yield return null;

						while(true)
						{
								bool is_end = false;
		
								gauge_ += speed_;
						
								// A touch jumps the gauge to its target. A target below 1 ends the
								// loop at once; otherwise the bar is set to the target, and
								// is_rank_up_ makes the following rank-up display after_rank_
								// directly.
								if (result_base_.is_touch)
								{
										gauge_ = gauge_end_;
										
										if (gauge_ < 1.0f)
										{
												is_end = true;
										}
										else
										{
												user_gauge_.now = gauge_;
												is_rank_up_ = true;
										}
								}
		
								// user_gauge_.now is written at the end of each pass, so this
								// check sees the value from the previous frame.
								if (user_gauge_.now >= user_gauge_.max && !is_end)
								{
										rank_up_.SetActive(true);
										
										rank_up_point_move_.setPoint(0);

										while(true)
										{
												if (rank_up_point_move_.isEnd())
												{
														break;
												}

												yield return null;
										}
								
										// 音
										BattleScene.instance.PlaySe("common_userrankup_2");
										
										// 魔法陣再生
										rank_up_point_move_.setPoint(1);
										rank_up_alpha_anim_.play();

										while(true)
										{
												if (rank_up_alpha_anim_.isEnd() && rank_up_point_move_.isEnd())
												{
														// The alpha animation is reversed only after both
														// the move and the alpha animation have ended.
														rank_up_alpha_anim_.reverse();
														break;
												}

												yield return null;
										}
								
										// ゲージ更新
										gauge_ = 0.0f;
						
										// The bar has just been emptied, and the rank counter
										// advances by one per filled bar.
										now_rank_ += 1;
										int now_rank = now_rank_;

										if (is_rank_up_)
										{
												now_rank = after_rank_;
										}
								
										setRankText(now_rank);
						
										// On the final rank the target becomes the after ratio. On
										// earlier ranks, exp and next are both 10 times the rank,
										// so the target is a full bar; rank 3 gives 30/30 = 1.
										if (now_rank == after_rank_)
										{
												now_next_ = after_next_;
												now_exp_ = after_exp_;
										}
										else
										{
												now_exp_ = 10 * now_rank;
												now_next_ = 10 * now_rank;
										}
																
										gauge_end_ = ((float)now_exp_) / ((float)now_next_);
										
										get_exp = gauge_end_ - gauge_;
										speed_ = get_exp / time_ * Time.deltaTime;

										// Reaching the final rank opens the popup, and the wait
										// below holds the gauge until the popup closes.
										if (now_rank >= after_rank_)
										{
												openRankUpWindow();
										}
				
										yield return null;
								}
						
								// 演出待ち
								if (is_rank_popup_open_)
								{
										while(true)
										{
												if (!is_rank_popup_open_)
												{
														break;
												}

												yield return null;
										}

										yield return null;
								}

								user_gauge_.now = gauge_;

								// The loop ends only when the gauge reaches its target on the
								// final rank, with the gauge clamped to that target.
								if (gauge_ >= gauge_end_ && now_rank_ == after_rank_)
								{
										gauge_ = gauge_end_;
										is_end = true;
								}
						
								if (is_end)
								{
										break;
								}
								
								yield return null;
						}
			
						// The final texts show the after values however the loop ended.
						setRankText(after_rank_);
						setNextText(after_next_ == 0 ? 0 : after_next_- after_exp_);
		
						yield return null;
				
						// 後始末
						if (callback != null)
						{
								callback();
						}
			
						yield return null;
				}

				/// <summary>
				/// Fills the popup with the before and after values for rank, first time_recover
				/// max, cost max and follow max, plays it, and waits for IsEnd before clearing the
				/// open flag. time_recover needs at least one entry in both records.
				/// </summary>
				private IEnumerator rankUp()
				{
						rank_result_.setBeforeRankNumber(
										before_user_data_.rank);
					
						rank_result_.setAfterRankNumber(
										after_user_data_.rank);
					
						rank_result_.setBeforeMaxApNumber(
										before_user_data_.time_recover[0].max);
					
						rank_result_.setAfterMaxApNumber(
										after_user_data_.time_recover[0].max);

						rank_result_.setBeforeMaxCostNumber(
										before_user_data_.cost_max);
					
						rank_result_.setAfterMaxCostNumber(
										after_user_data_.cost_max);

						rank_result_.setBeforeMaxFollowNumber(
										before_user_data_.follow_max);
					
						rank_result_.setAfterMaxFollowNumber(
										after_user_data_.follow_max);

						rank_result_.PlayMessage();

						yield return null;

						while(true)
						{
								if (rank_result_.IsEnd())
								{
										break;
								}

								yield return null;
						}

						closeRankUpWindow();

						yield return null;
				}

				private void openRankUpWindow()
				{
						is_rank_popup_open_ = true;
						StartCoroutine(rankUp());
				}

				private void closeRankUpWindow()
				{
						is_rank_popup_open_ = false;
				}

				private void setRankText(int in_num)
				{
						// Each text setter skips an unassigned TextMesh, so any of the three texts
						// may be left out of the scene.
						if (text_rank_ != null)
						{
								text_rank_.text = in_num.ToString();
						}
				}

				private void setAddText(int in_num)
				{
						if (text_add_ != null)
						{
								text_add_.text = in_num.ToString();
						}
				}

				private void setNextText(int in_num)
				{
						if (text_next_ != null)
						{
								text_next_.text = in_num.ToString();
						}
				}

				#endregion
		}
}
