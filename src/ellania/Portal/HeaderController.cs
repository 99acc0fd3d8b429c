/*
 * Header bar that holds the player's name, rank, money, stone and ring counts and forwards AP,
 * EXP, spirit and tournament data to child controllers. Each setter stores the value, then shows
 * it through a TextMesh or NumberSpriteManager. The tournament button path runs one way:
 * PushStrongestFinalsButton raises the event to whoever subscribed. Awake must run before the
 * child controllers are used, since it hands this header to the emblem manager as its owner.
 */
using UnityEngine;
using System;

namespace ellania.Portal {
	public delegate void PushStrongestFinalsEventHandler();
	
	public class HeaderController : MonoBehaviour {
		/// <summary>
		/// The public event forwards subscriptions to the private one, which only this class can
		/// raise.
		/// </summary>
		public event PushStrongestFinalsEventHandler _push_strongest_finals_event {
			add { _push_strongest_finals_event_handler += value; }
			remove { _push_strongest_finals_event_handler -= value; }
		}
		private event PushStrongestFinalsEventHandler _push_strongest_finals_event_handler;

		/// <summary>
		/// Shadows the component's transform with a value cached in Awake; PortalManager reads it
		/// to check and despawn this header's pooled instance.
		/// </summary>
		public Transform transform {
			get;
			private set;
		}

		public string _user_name {
			get;
			private set;
		}
		
		public int _rank {
			get;
			private set;
		}
		
		public int _money {
			get;
			private set;
		}
		
		public int _stone {
			get;
			private set;
		}
		
		public int _ring {
			get;
			private set;
		}
		
		public APController _ap {
			get { return _ap_ctrl;}
		}

		public EXPController _exp {
			get { return _exp_ctrl;}
		}
		
		public SpiritController _spirit {
			get { return _spirit_ctrl; }
		}
		
		public StrongestFinalsController _strongest_finals {
			get {return _strongest_finals_ctrl;}
		}
		
		[SerializeField]
		private TextMesh _user_name_txt_mesh;
		[SerializeField]
		private NumberSpriteManager _rank_num_sprite_man;
		[SerializeField]
		private NumberSpriteManager _money_num_sprite_man;
		[SerializeField]
		private NumberSpriteManager _stone_num_sprite_man;
		[SerializeField]
		private NumberSpriteManager _ring_num_sprite_man;
		[SerializeField]
		private APController _ap_ctrl;
		[SerializeField]
		private EXPController _exp_ctrl;
		[SerializeField]
		private SpiritController _spirit_ctrl;
		[SerializeField]
		private StrongestFinalsController _strongest_finals_ctrl;
		
		public void SetUserName(string in_user_name){
			_user_name = in_user_name;
			_user_name_txt_mesh.text = _user_name;
		}
		
		public void SetRank(int in_rank){
			_rank = in_rank;
			_rank_num_sprite_man.SetNumberSprite(_rank);
		}
		
		public void SetMoney(int in_money){
			_money = in_money;
			_money_num_sprite_man.SetNumberSprite(_money);
		}

		public void SetStone(int in_stone){
			_stone = in_stone;
			_stone_num_sprite_man.SetNumberSprite(_stone);
		}
		
		public void SetRing(int in_ring){
			_ring = in_ring;
			_ring_num_sprite_man.SetNumberSprite(_ring);
		}

		public void SetAP(int in_now_ap, int in_max_ap, int in_max_recover_time)
		{
			_ap_ctrl.SetAP(in_now_ap, in_max_ap, in_max_recover_time);
		}
		
		/// <summary>
		/// The second argument becomes EXPController's maximum, so the gauge fills as in_exp
		/// approaches in_next_exp.
		/// </summary>
		public void SetEXP(int in_exp, int in_next_exp) {
			_exp_ctrl.SetEXP(in_exp, in_next_exp);
		}
		
		/// <summary>
		/// スピリットの数を設定
		/// </summary>
		/// <param name="in_spirit">スピリットの数</param>
		/// <param name="in_max_spirit">上限値</param>
		/// <param name="in_max_recover_time">回復までの時間</param>
		public void SetSpirit(int in_spirit, int in_max_spirit, int in_max_recover_time) {
			_spirit_ctrl.setSpirit(in_spirit, in_max_spirit, in_max_recover_time);
		}
		
		/// <summary>
		/// 格之戦情報の設定
		/// </summary>
		/// <param name="in_tournament_home_info">格ノ戦情報</param>
		public void SetStrongFinals(TournamentHomeInfo in_tournament_home_info) {
			_strongest_finals_ctrl.setTournamentStatus(in_tournament_home_info);
		}
		
		public void PushStrongestFinalsButton() {
			// Raised only when at least one handler is subscribed; with none the press does
			// nothing.
			if(_push_strongest_finals_event_handler != null) {
				_push_strongest_finals_event_handler();
			}
		}
		
		/// <summary>
		/// _strongest_finals_ctrl must be assigned in the inspector, or the owner registration
		/// throws.
		/// </summary>
		void Awake () {
			transform = base.transform;
			_strongest_finals_ctrl.manager.setOwner(this);
		}

		void OnDestroy() {
			
		}
		
		private int _getAp(long end_time, int max_ap_value) {
			int result = 0;
			DateTime recoveryTime = new DateTime(end_time);
			TimeSpan recoverySpan = recoveryTime.Subtract(DateTime.Now);
			if(recoverySpan.Minutes <= 0) {
				result = max_ap_value;
			} else {
				result = recoverySpan.Minutes/5;
				if(result <= 0 && recoverySpan.Seconds > 0) {
					result = 1;
				}
			}
			return result;
		}
	}
}
