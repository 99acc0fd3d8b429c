/*
 * Serves as the scene root for the animation gasha. Awake keeps the GashaResultData passed as the
 * scene parameter, which the other gasha components read through the singleton. For the Animation
 * gasha type, it also seeds card_list_ with the response's first card. Start plays BGM 0 on the
 * first showing and BGM 1 when is_played_ is already set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
    public class AnimGashaDirection : SceneMain<AnimGashaDirection>
	{
        [SerializeField]
		private AnimationGasha animation_gasha_;

		[SerializeField]
		private AnimGashaDirecPopup popup_;

		[SerializeField]
		private AndroidBackKey android_back_key_;
    
		private GashaResultData result_data_;
		/// <summary>
		/// Prizes of this direction. AnimationGasha copies them back into the response's card list
		/// in _update_result_data.
		/// </summary>
		private List<GachaPrize> card_list_ = new List<GachaPrize>();
		private int prev_win_rate_;

		public GashaResultData result_data
		{
			get
			{ 
				return result_data_;
			}
		}

		public AnimGashaDirecPopup popup
		{
			get
			{
				return popup_;
			}
		}

		public List<GachaPrize> card_list
		{
			get
			{
				return card_list_;
			}
		}

		public AnimationGasha animation_gasha
		{
			get
			{
				return animation_gasha_;
			}
		}

		public int prev_win_rate
		{
			get
			{ 
				return prev_win_rate_;
			}
			
			set
			{ 
				prev_win_rate_ = value;
			}
		}

		public AndroidBackKey android_back_key
		{
			get
			{
				return android_back_key_;
			}
		}

        void Awake()
        {
			GameSystem.portal_manager.Exit();
			GashaResultData result_data = GameSystem.scene_manager.getParameter() as GashaResultData;
			// Only the Animation type adds a card. For other types the list stays empty, and
			// _enable_skip then keeps skipping off.
			if (result_data.gasha_type_ == GashaDef.GashaType.Animation) {
				card_list_.Add(result_data.gasha_exec_response_.card_list[0]);
			} 

			result_data_ = result_data;
			animation_gasha_.gameObject.SetActive(true);
		}

		void Start()
		{
			if (!result_data_.is_played_) {
				stopBgm();
				playBgm(0);

			} else {
				playBgm(1);
			}
		}

		private void _touch_screen()
		{
			playSe("select");
		}

		private void OnDestroy()
		{
		}

		private void _back()
		{
		}
    }
}
