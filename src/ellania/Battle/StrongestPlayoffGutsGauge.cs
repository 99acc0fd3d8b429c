/*
 * Displays a party's guts as a clipped bar, a number and a fill-rate animation, together with the
 * linked level and a border line marking the guts a skill needs. Set unsubscribes from any
 * previous party and pushes the new party's current values. It then subscribes to the max guts,
 * guts and linked level events so that later changes update the display.
 */
using UnityEngine;
using ellania;

namespace ellania.Battle
{
	public class StrongestPlayoffGutsGauge : MonoBehaviour
	{
		private Party party_;
		
		[SerializeField]
		private ClippedSpriteBarGauge gauge_;
		
		[SerializeField]
		private SpriteNumberLite number_;
		
		[SerializeField]
		private LinkedLevelAnimation linked_level_;
		
		[SerializeField]
		private Transform jyara_jyara_target_;
		public Transform jyara_jyara_target { get { return jyara_jyara_target_; } }
		
		[SerializeField]
		private GutsGaugeAnimation guts_gauge_animation_;
		
		[SerializeField]
		private Transform use_skill_border_line_;
		
		[SerializeField]
		private float gauge_length_;
		
		[SerializeField]
		private SpriteNumberLite use_skill_border_number_;
		
		public void Initialize()
		{
			guts_gauge_animation_.Initalize();
			
			linked_level_.SetDirect( 0 );
		}
		
		public void Set( Party party )
		{
			if ( party_ != null )
			{
				// Unsubscribing first keeps a gauge reused for another party from reacting to the
				// old one.
				party_.on_change_max_guts -= OnChangeMaxGuts;
				party_.on_change_guts -= OnChangeGuts;
				party_.on_change_linked_level -= OnChangeLinkedLevel;
			}
			
			party_ = party;
			
			if ( party_ != null )
			{
				OnChangeMaxGuts();
				OnChangeGuts();
				OnChangeLinkedLevel();
				UpdateUseSkillBorder();
				party_.on_change_max_guts += OnChangeMaxGuts;
				party_.on_change_guts += OnChangeGuts;
				party_.on_change_linked_level += OnChangeLinkedLevel;
			}
		}
		
		private void UpdateGuts()
		{
			int guts = party_.guts;
			int max_guts = party_.max_guts;
			
			gauge_.now = guts;
			number_.number = guts;
			// The rate is guarded against a zero maximum; 30 of 120 guts gives 0.25.
			guts_gauge_animation_.SetRate( max_guts > 0 ? (float)( guts ) / (float)( max_guts ) : 0f );
		}
		
		private void UpdateUseSkillBorder()
		{
			int max_guts = party_.max_guts;
			int use_skill_guts = party_.data.use_skill_guts_;
			
			float rate = max_guts > 0 ? (float)( use_skill_guts ) / (float)( max_guts ) : 0f;
			
			// The line sits at gauge_length_ times the cost rate along local y; a length of 200, a
			// cost of 40 and a maximum of 160 place it at y 50.
			use_skill_border_line_.localPosition = new Vector3( 0f, gauge_length_ * rate, 0f );
			use_skill_border_number_.number = use_skill_guts;
		}
		
		private void OnChangeMaxGuts()
		{
			gauge_.max = party_.max_guts;
		}
		
		private void OnChangeGuts()
		{
			UpdateGuts();
		}

		private void OnChangeLinkedLevel()
		{
			linked_level_.Set( party_.linked_level );
		}
	}
}
