/*
 * Tracks one ability of one battle character. The battle calls the On hooks as events happen. Each
 * hook checks whether the event matches the ability's single condition type and switches the
 * ability on or off, and each switch fans out to the ability's effects. Turning on rolls each
 * effect's trigger chance and applies it to the characters picked by its area and filter; turning
 * off lets each fired effect undo what it placed, where it can. SetData must be called first,
 * because every hook reads data_. Event conditions only latch on, and ResetActive with the
 * matching type is what turns them off so they can fire again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle
{
	public class CharacterAbility
	{
		/// <summary>
		/// The owner whose row, HP and class drive the conditions, and whose party and opponent
		/// party supply the effect targets.
		/// </summary>
		private Character character_;
		private AbilityData data_;
		/// <summary>
		/// Current on/off state. SetActive acts only when a hook changes it, so repeated hooks with
		/// the same outcome do nothing.
		/// </summary>
		private bool active_;
		/// <summary>
		/// Per effect, whether it fired on the last activation. An effect that failed its roll
		/// stays false and is skipped on deactivation, and a fired one is not rolled again until
		/// the ability is deactivated.
		/// </summary>
		private bool[] effect_actives_;
		/// <summary>
		/// Per effect, the CharacterAbilityEffectNodeList that records which character received
		/// which parameter node. The effect handlers create it lazily through a ref to this slot;
		/// buffers and HP recovery leave their slot null.
		/// </summary>
		private object[] effect_list_;

		//======================================================================
		public void SetData( Character character, AbilityData data )
		{
			// Both arrays are sized to data_.effects_, so index i of each tracks effect i.
			character_ = character;
			data_ = data;
			effect_actives_ = new bool[data_.effects_.Length];
			effect_list_ = new object[data_.effects_.Length];
		}
		//======================================================================
		//======================================================================
		// CONDITION
		//======================================================================
		public void OnStartOfBattle()
		{
			// Static conditions decided once at battle start. A condition type not handled here
			// leaves the ability inactive until another hook matches it.
			if( data_.condition_type_ == AbilityData.ConditionType.kNone )
			{
				bool active = true;
				SetActive( active );
			}
			else
			if( data_.condition_type_ == AbilityData.ConditionType.kPartyPosition )
			{
				bool active = false;
				// condition_parameter_ is reused per condition type. Here it holds a
				// PartyPosition, and any value other than front or back leaves active false.
				var pos = (AbilityData.PartyPosition)data_.condition_parameter_;
				if( pos == AbilityData.PartyPosition.kFront )
				{
					active = character_.IsFrontRow();
				}
				else
				if( pos == AbilityData.PartyPosition.kBack )
				{
					active = character_.IsBackRow();
				}
				SetActive( active );
			}
			else
			if( data_.condition_type_ == AbilityData.ConditionType.kSelfClass )
			{
				// Compares the class enum's integer value with the parameter; for example,
				// parameter 2 matches only a character whose class casts to 2.
				bool active = ((int)character_.data.character_class_ == data_.condition_parameter_);
				SetActive( active );
			}
		}
		//======================================================================
		public void OnChangeHP()
		{
			// Current HP as a floored percentage of the data's hp_. For example, 37 of 120 gives
			// 30.83, which floors to 30, so a kHpGreaterThanOrEqualTo threshold of 31 is not met.
			// Because this runs on every HP change, the ability can toggle on and off repeatedly,
			// re-rolling its effects each time it turns on.
			int hp = Mathf.FloorToInt( (float)(character_.hp)/(float)(character_.data.hp_)*100.0f );
			if( data_.condition_type_ == AbilityData.ConditionType.kHpGreaterThanOrEqualTo )
			{
				bool active = hp >= data_.condition_parameter_;
				SetActive( active );
			}
			else
			if( data_.condition_type_ == AbilityData.ConditionType.kHpLessThanOrEqualTo )
			{
				bool active = hp <= data_.condition_parameter_;
				SetActive( active );
			}
		}
		//======================================================================
		public void OnFriendKonckout( int knockout_count )
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kFriendKnockoutCount )
			{
				// The caller supplies the running knockout count. Activation stays on once the
				// threshold is reached unless a later call passes a lower count.
				bool active = knockout_count >= data_.condition_parameter_;
				SetActive( active );
			}
		}
		//======================================================================
		public void OnStartOfWave()
		{
			// Event conditions only ever set true. Because SetActive ignores unchanged states, a
			// second wave does nothing until ResetActive(kOnStartOfWave) has switched the ability
			// off.
			if( data_.condition_type_ == AbilityData.ConditionType.kOnStartOfWave )
			{
				SetActive( true );
			}
		}
		//======================================================================
		public void OnStartOfTurn()
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnStartOfTurn )
			{
				SetActive( true );
			}
		}
		//======================================================================
		public void OnStartAttack( Character target )
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnStartAttack )
			{
				//The target is specified because of the effect of the ability.
				SetActive( true, target );
			}
		}
		//======================================================================
		public void OnAttack( Character target )
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnAttack )
			{
				//The target is specified because of the effect of the ability.
				SetActive( true, target );
			}
		}
		//======================================================================
		public void OnDamage( Character attacker )
		{
			// The attacker becomes the target handed to the effects, so kTarget areas and
			// target-based filters act on whoever dealt the damage.
			if( data_.condition_type_ == AbilityData.ConditionType.kOnDamage )
			{
				SetActive( true, attacker );
			}
		}
		//======================================================================
		public void OnCooperationAttack()
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnCooperationAttack )
			{
				SetActive( true );
			}
		}
		//======================================================================
		public void OnCaltavan()
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnCaltavan )
			{
				SetActive( true );
			}
		}
		//======================================================================
		public void OnKnockout()
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnKnockout )
			{
				SetActive( true );
			}
		}
		//======================================================================
		public void OnCritical()
		{
			if( data_.condition_type_ == AbilityData.ConditionType.kOnCritical )
			{
				SetActive( true );
			}
		}
		//======================================================================
		public void ResetActive( AbilityData.ConditionType type )
		{
			// The only way to turn off a latched event condition. A type that does not match this
			// ability's condition is ignored, so the same reset can be sent to every ability.
			if( data_.condition_type_ == type )
			{
				SetActive( false );
			}
		}
		//======================================================================
		private void SetActive( bool active, Character target=null )
		{
			// The target reaches the effects only when the state actually changes. On deactivation
			// through ResetActive it is null.
			if( active_ != active )
			{
				active_ = active;
				OnChangeActive( target );
			}
		}
		//======================================================================
		private void OnChangeActive( Character target )
		{
			if( active_ )
			{
				int i;
				for( i=0; i<data_.effects_.Length; i++ )
				{
					var effect = data_.effects_[i];
					// Each effect not yet fired rolls BattleScene's shared random Range(0,100) and
					// fires only when the roll is below trigger_probability_, so a probability of
					// 0 never fires. The flag is set before invoking so the off branch knows which
					// effects to undo.
					if( effect_actives_[i] == false &&
						BattleScene.instance.random.Range(0,100) < effect.trigger_probability_ )
					{
						effect_actives_[i] = true;
						InvokeEffect( true, effect, ref effect_list_[i], target );
					}
				}
			}
			else
			{
				int i;
				for( i=0; i<data_.effects_.Length; i++ )
				{
					var effect = data_.effects_[i];
					// Only effects that fired are undone, and their flags clear so the next
					// activation rolls every effect again.
					if( effect_actives_[i] == true )
					{
						effect_actives_[i] = false;
						InvokeEffect( false, effect, ref effect_list_[i], target );
					}
				}
			}
		}
		//======================================================================
		//======================================================================
		// EFFECT
		//======================================================================
		private void InvokeEffect( bool active, AbilityData.Effect effect, ref object effect_list, Character target )
		{
			// Dispatches on effect type, passing the effect's own list slot by ref so handlers can
			// create and store their node list there. A type not listed here does nothing but
			// still counts as fired.
			var effect_type = effect.type_;
			if( effect_type == AbilityData.EffectType.kStatusUpFixed )
			{
				EffectStatusUpFixed( active, effect.parameters_, ref effect_list );
			}
			else
			if( effect_type == AbilityData.EffectType.kStatusUpRate )
			{
				EffectStatusUpRate( active, effect.parameters_, ref effect_list );
			}
			else
			if( effect_type == AbilityData.EffectType.kSendDamageBonus )
			{
				EffectSendDamageBonus( active, effect.parameters_, ref effect_list, target );
			}
			else
			if( effect_type == AbilityData.EffectType.kReceiveDamageBonus )
			{
				EffectReceiveDamageBonus( active, effect.parameters_, ref effect_list, target );
			}
			else
			if( effect_type == AbilityData.EffectType.kBuffer )
			{
				EffectBuffer( active, effect.parameters_, target );
			}
			else
			if( effect_type == AbilityData.EffectType.kRecoverHP )
			{
				EffectRecoverHP( active, effect.parameters_ );
			}
			else
			if( effect_type == AbilityData.EffectType.kAttackArea )
			{
				EffectAttackArea( active, effect.parameters_, ref effect_list );
			}
			else
			if( effect_type == AbilityData.EffectType.kCritical )
			{
				EffectCritical( active, effect.parameters_, ref effect_list );
			}
			else
			if( effect_type == AbilityData.EffectType.kAntiDebuffer )
			{
				EffectAntiDebuffer( active, effect.parameters_, ref effect_list );
			}
			else
			if( effect_type == AbilityData.EffectType.kSkillCost )
			{
				EffectSkillCost( active, effect.parameters_, ref effect_list );
			}
		}
		//======================================================================
		private void EffectStatusUpFixed( bool active, int[] parameters, ref object effect_list )
		{
			// Parameter layout: area, target filter, filter argument, stat to raise, flat amount,
			// stacking limit.
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			var target_parameter = (AbilityData.EffectTargetParameter)parameters[3];
			var value = parameters[4];
			var limit = parameters[5];

			// No event target is passed, so a kTarget area yields no one. The filter is applied to
			// each candidate character.
			var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
			// Base 0 makes the node hold the raw amount; for example, 50 adds a node of 50. A
			// positive limit turns on stacking instead of removal, as ParameterEffect handles.
			ParameterEffectInt( active, 0, value, limit, targets, ref effect_list, (character,new_value) => {return EffectStatusUpFixedNewNode(character,new_value,target_parameter);} );
		}
		//======================================================================
		private BattleEffectParameterNode<int> EffectStatusUpFixedNewNode( Character character, int value, AbilityData.EffectTargetParameter target_parameter )
		{
			// Selects which fixed-bonus parameter of the character receives the new node. A stat
			// not listed yields null.
			BattleEffectParameterNode<int> node = null;
			switch( target_parameter )
			{
			case AbilityData.EffectTargetParameter.kPower:
				//攻撃力
				node = character.character_effect.power_fixed.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kDefence:
				//防御力
				node = character.character_effect.defense_fixed.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kRecovery:
				//回復力
				node = character.character_effect.recovery_fixed.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kGuts:
				//根
				node = character.character_effect.guts_fixed.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kHp:
				//HP
				node = character.character_effect.hp_fixed.NewNode( value );
				break;
			}
			return node;
		}
		//======================================================================
		private void EffectStatusUpRate( bool active, int[] parameters, ref object effect_list )
		{
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			var target_parameter = (AbilityData.EffectTargetParameter)parameters[3];
			// Amounts are percentages turned into fractions. With base 1.0, a parameter of 20
			// yields a 1.2 multiplier node, and a limit of 50 keeps stacked values between 0.5 and
			// 1.5.
			var value = (float)parameters[4] * 0.01f;
			var limit = (float)parameters[5] * 0.01f;

			var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
			ParameterEffectFloat( active, 1.0f, value, limit, targets, ref effect_list, (character,new_value) => {return EffectStatusUpRateNewNode(character,new_value,target_parameter);} );
		}
		//======================================================================
		private BattleEffectParameterNode<float> EffectStatusUpRateNewNode( Character character, float value, AbilityData.EffectTargetParameter target_parameter )
		{
			BattleEffectParameterNode<float> node = null;
			switch( target_parameter )
			{
			case AbilityData.EffectTargetParameter.kPower:
				//攻撃力
				node = character.character_effect.power_rate.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kDefence:
				//防御力
				node = character.character_effect.defense_rate.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kRecovery:
				//回復力
				node = character.character_effect.recovery_rate.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kGuts:
				//根
				node = character.character_effect.guts_rate.NewNode( value );
				break;
			case AbilityData.EffectTargetParameter.kHp:
				//HP
				node = character.character_effect.hp_rate.NewNode( value );
				break;
			}
			return node;
		}
		//======================================================================
		private void EffectSendDamageBonus( bool active, int[] parameters, ref object effect_list, Character target )
		{
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			var value = (float)parameters[3] * 0.01f;

			// Damage bonus effects track their nodes in the same lazily created list type as the
			// parameter effects, but they never stack.
			var list = effect_list as CharacterAbilityEffectNodeList<float>;
			if( list == null )
			{
				list = new CharacterAbilityEffectNodeList<float>();
				effect_list = list;
			}
			if( active )
			{
				// The filter is tested once against the event target (the attacker or the
				// attacked), not against the affected characters. If it fails, active becomes
				// false and the else branch clears any nodes placed earlier, while effect_actives_
				// still records the effect as fired.
				active = (filter==AbilityData.EffectTargetFilter.kNone) || CheckTargetFilter(target,filter,filter_parameter);
			}
			if( active )
			{
				//与ダメージ増

				//効果範囲でTargetを指定
				var targets = GetEffectTargets( target, area, Party.CharacterIsValid );
				// Only the target and the area choose who is affected, using
				// Party.CharacterIsValid rather than the filter. A character that already holds a
				// node from this effect keeps it unchanged.
				foreach( var character in targets )
				{
					var node = list.GetEffectNode( character );
					if( node == null )
					{
						// A parameter of 30 gives a 1.3 multiplier on damage dealt by each
						// affected character.
						float value_ = 1.0f + value;
						list.AddEffectNode( character, character.character_effect.send_damage_rate.NewNode( value_ ) );
					}
				}
			}
			else
			{
				//抜ける時、作用しているものがあれば解除する。
				list.RemoveAllEffectNode();
			}
		}
		//======================================================================
		private void EffectReceiveDamageBonus( bool active, int[] parameters, ref object effect_list, Character target )
		{
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			var value = (float)parameters[3] * 0.01f;

			var list = effect_list as CharacterAbilityEffectNodeList<float>;
			if( list == null )
			{
				list = new CharacterAbilityEffectNodeList<float>();
				effect_list = list;
			}
			if( active )
			{
				active = (filter==AbilityData.EffectTargetFilter.kNone) || CheckTargetFilter(target,filter,filter_parameter);
			}
			if( active )
			{
				//被ダメージ増

				//効果範囲でTargetを指定
				var targets = GetEffectTargets( target, area, Party.CharacterIsValid );
				foreach( var character in targets )
				{
					var node = list.GetEffectNode( character );
					if( node == null )
					{
						float value_ = 1.0f + value;
						// Same scheme as the sent-damage bonus but on received damage; for
						// example, a parameter of 25 makes affected characters take 1.25 times
						// damage.
						list.AddEffectNode( character, character.character_effect.receive_damage_rate.NewNode( value_ ) );
					}
				}
			}
			else
			{
				//抜ける時、作用しているものがあれば解除する。
				list.RemoveAllEffectNode();
			}
		}
		//======================================================================
		private void EffectBuffer( bool active, int[] parameters, Character target )
		{
			//バッファは、nodeを解除できないので、重複条件なしで戦闘中継続する。
			if( active )
			{
				// Buffer parameters: area, filter, filter argument, buffer kind, operator, value.
				// Nothing is recorded in effect_list_, so the off branch has nothing to undo.
				var area = (AbilityData.EffectArea)parameters[0];
				var filter = (AbilityData.EffectTargetFilter)parameters[1];
				var filter_parameter = parameters[2];
				var kind = (CharacterBuffer.Kind)parameters[3];
				var operator_type = parameters[4];
				var value = parameters[5];

				// Builds the argument array passed to CharacterBuffer: kind and operator first,
				// then values that depend on the kind.
				var list = new List<object>();
				list.Add( (int)kind );
				list.Add( operator_type );
				switch( kind )
				{
				case CharacterBuffer.Kind.kPower:
				case CharacterBuffer.Kind.kDefense:
				case CharacterBuffer.Kind.kRecover:
				case CharacterBuffer.Kind.kGuts:
				case CharacterBuffer.Kind.kCritical:
					// Stat-like kinds get a leading 1 and then the percentage as a fraction; for
					// example, value 15 becomes 1 and 0.15.
					list.Add( 1 );
					list.Add( (float)value*0.01f );
					break;
				case CharacterBuffer.Kind.kReduceDamage:
					list.Add( (float)value*0.01f );
					break;
				case CharacterBuffer.Kind.kTarget:
					// Any non-negative value is replaced by this character's party index. Negative
					// values pass through unchanged.
					if( value >= 0 )
					{
						value = character_.GetPartyIndex();
					}
					list.Add( value );
					break;
				case CharacterBuffer.Kind.kCooperationTimeBonus:
					list.Add( (float)value*0.01f );
					break;
				case CharacterBuffer.Kind.kReceiveRecover:
					list.Add( (float)value*0.01f );
					break;
				default:
					list.Add( value );
					break;
				}
				// One array is built and shared by every CharacterBuffer created in the loop
				// below.
				var buffer_parameters = list.ToArray();

				// Unlike the other status effects, this one passes the event target, so kTarget
				// areas can apply the buffer to the attacker or the attacked character.
				var targets = GetEffectTargetsUseFilter( target, area, filter, filter_parameter );
				foreach( var character in targets )
				{
					character.AddBuffer( new CharacterBuffer(buffer_parameters) );
				}
			}
		}
		//======================================================================
		private void EffectRecoverHP( bool active, int[] parameters )
		{
			//HP回復
			if( active )
			{
				var area = (AbilityData.EffectArea)parameters[0];
				var filter = (AbilityData.EffectTargetFilter)parameters[1];
				var filter_parameter = parameters[2];
				// The percentage applies to each target's max_hp and is floored: max_hp 850 with
				// parameter 15 heals 127.
				var value = (float)parameters[3] * 0.01f;

				var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
				foreach( var character in targets )
				{
					// Characters that pass the validity filter but are not alive are skipped.
					if( character.is_alive )
					{
						character.Recover( Mathf.FloorToInt((float)(character.max_hp)*value) );
					}
				}
			}
		}
		//======================================================================
		private void EffectAttackArea( bool active, int[] parameters, ref object effect_list )
		{
			// Sets the normal attack area through an int node. There is no check for an existing
			// node, so each activation adds a node per target, and deactivation removes all of
			// them.
			var list = effect_list as CharacterAbilityEffectNodeList<int>;
			if( list == null )
			{
				list = new CharacterAbilityEffectNodeList<int>();
				effect_list = list;
			}
			if( active )
			{
				//攻撃範囲
				var area = (AbilityData.EffectArea)parameters[0];
				var filter = (AbilityData.EffectTargetFilter)parameters[1];
				var filter_parameter = parameters[2];
				var value = (Party.AttackArea)parameters[3];

				//効果範囲でTargetを指定
				var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
				foreach( var character in targets )
				{
					list.AddEffectNode( character, character.character_effect.normal_attack_area.NewNode((int)value) );
				}
			}
			else
			{
				//抜ける時、作用しているものがあれば解除する。
				list.RemoveAllEffectNode();
			}
		}
		//======================================================================
		private void EffectCritical( bool active, int[] parameters, ref object effect_list )
		{
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			// Critical chance uses base 0, so the node holds the fraction itself; for example,
			// parameter 10 gives 0.1.
			var value = (float)parameters[3] * 0.01f;
			var limit = (float)parameters[4] * 0.01f;

			//効果範囲でTargetを指定
			var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
			ParameterEffectFloat( active, 0.0f, value, limit, targets, ref effect_list, (character,new_value) => {return character.character_effect.critical_probability_fixed.NewNode(new_value);} );
		}
		//======================================================================
		private void EffectAntiDebuffer( bool active, int[] parameters, ref object effect_list )
		{
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			var buffer_kind = parameters[3];
			var value = (float)parameters[4] * 0.01f;
			var limit = (float)parameters[5] * 0.01f;

			System.Func<Character,float,BattleEffectParameterNode<float>> node_func = null;
			// A negative buffer kind targets the resistance against all debuffers. Otherwise the
			// kind indexes the per-kind anti_debuffer array.
			if( buffer_kind < 0 )
			{
				node_func = (character,new_value) => {return character.character_effect.anti_debuffer_all.NewNode(new_value);};
			}
			else
			{
				node_func = (character,new_value) => {return character.character_effect.anti_debuffer[buffer_kind].NewNode(new_value);};
			}
			//効果範囲でTargetを指定
			var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
			ParameterEffectFloat( active, 0.0f, value, limit, targets, ref effect_list, node_func );
		}
		//======================================================================
		private void EffectSkillCost( bool active, int[] parameters, ref object effect_list )
		{
			var area = (AbilityData.EffectArea)parameters[0];
			var filter = (AbilityData.EffectTargetFilter)parameters[1];
			var filter_parameter = parameters[2];
			var value = (float)parameters[3] * 0.01f;
			var limit = (float)parameters[4] * 0.01f;

			//効果範囲でTargetを指定
			var targets = GetEffectTargetsUseFilter( null, area, filter, filter_parameter );
			// Base 1.0 makes this a cost multiplier; for example, parameter 20 gives 1.2.
			ParameterEffectFloat( active, 1.0f, value, limit, targets, ref effect_list, (character,new_value) => {return character.character_effect.skill_cost_rate.NewNode(new_value);} );
		}
		//======================================================================
		private static void ParameterEffectInt( bool active, int value_base, int value, int limit, Character[] targets, ref object effect_list, System.Func<Character,int,BattleEffectParameterNode<int>> new_node_func )
		{
			// New nodes hold value_base plus value. Stacking is turned on only when limit is
			// positive.
			ParameterEffect<int>( active, value_base, value, limit, limit>0, OverlapInt, targets, ref effect_list, (character) => {return new_node_func(character,value_base+value);} );
		}
		//======================================================================
		private static void ParameterEffectFloat( bool active, float value_base, float value, float limit, Character[] targets, ref object effect_list, System.Func<Character,float,BattleEffectParameterNode<float>> new_node_func )
		{
			ParameterEffect<float>( active, value_base, value, limit, limit>0.0f, OverlapFloat, targets, ref effect_list, (character) => {return new_node_func(character,value_base+value);} );
		}
		//======================================================================
		private static void ParameterEffect<T>( bool active, T value_base, T value, T limit, bool overlap, System.Action<BattleEffectParameterNode<T>,T,T,T> overlap_func, Character[] targets, ref object effect_list, System.Func<Character,BattleEffectParameterNode<T>> new_node_func ) where T:System.IEquatable<T>
		{
			// Reuses the list stored in the effect's slot, creating it on first use. Writing back
			// through the ref is what lets later calls see the same list.
			var list = effect_list as CharacterAbilityEffectNodeList<T>;
			if( list == null )
			{
				list = new CharacterAbilityEffectNodeList<T>();
				effect_list = list;
			}
			//======================================================================
			if( active )
			{
				foreach( var character in targets )
				{
					// A character without a node from this effect gets a fresh one. A character
					// that already holds one either stacks or is left as it is.
					var node = list.GetEffectNode( character );
					if( node == null )
					{
						node = list.AddEffectNode( character, new_node_func(character) );
					}
					else
					{
						//同じタイプの重複（攻撃力アップX、攻撃力アップY）
						if( overlap )
						{
							// Stacking adds value to the existing node's value and clamps the
							// result around the base.
							overlap_func( node.parameter_node_, value_base, value, limit );
						}
					}
				}
			}
			else
			{
				//抜ける時、作用しているものがあれば解除する。
				if( !overlap )
				{
					// Non-stacking effects drop every node they placed. Stacking effects keep
					// their nodes after the condition ends, so their bonus lasts for the rest of
					// the battle.
					list.RemoveAllEffectNode();
				}
			}
		}
		//======================================================================
		private static void OverlapInt( BattleEffectParameterNode<int> node, int value_base, int value, int limit )
		{
			int v = node.value;
			// Example with base 0, value 30 and limit 50: the node starts at 30, a second
			// activation gives 60 clamped to 50, and later activations stay at 50.
			v = Mathf.Clamp( v + value, value_base-limit, value_base+limit );
			node.value = v;
		}
		//======================================================================
		private static void OverlapFloat( BattleEffectParameterNode<float> node, float value_base, float value, float limit )
		{
			float v = node.value;
			// Same clamping for fractions: base 1.0, value 0.2 and limit 0.5 give 1.2, then 1.4,
			// then 1.5.
			v = Mathf.Clamp( v + value, value_base-limit, value_base+limit );
			node.value = v;
		}
		//======================================================================
		private Character[] GetEffectTargets( Character target, AbilityData.EffectArea area, System.Func<Character,bool> func )
		{
			// Chooses characters by area, each of which must pass func. An area not listed, or one
			// with no matches, returns an empty array rather than null, so callers can loop
			// without checks.
			Character[] targets = null;
			switch( area )
			{
			case AbilityData.EffectArea.kSelf:
				if( func(character_) )
				{
					targets = new Character[]{character_};
				}
				break;
			case AbilityData.EffectArea.kFriendParty:
				targets = character_.party.GetCharacterArray( func );
				break;
			case AbilityData.EffectArea.kFriendPartyFront:
				targets = character_.party.GetCharacterArray( (c) => {return func(c)&&c.IsFrontRow();} );
				break;
			case AbilityData.EffectArea.kFriendPartyBack:
				targets = character_.party.GetCharacterArray( (c) => {return func(c)&&c.IsBackRow();} );
				break;
			case AbilityData.EffectArea.kSelfRow:
			case AbilityData.EffectArea.kSelfFront:
			case AbilityData.EffectArea.kSelfBack:
			{
				//前後衛
				//2x1以上は前後衛の定義が厄介。
				//2マスキャラは、広いMAPでなければ所属可能な前後衛は無い(3列以上あれば可能だが、既存のyCharacterData/yTutorialDataが2列で決め打ちだ)。
				//1ｘ1の2列で考えて前後衛を判定する。
				if( character_.data.size_x_ <= 1 )
				{
					// Only characters one cell wide are handled; wider ones get no targets. The
					// column parity decides which neighbouring row to look at.
					int x = character_.party_position % 2;

					int area_flag = 0;
					// For column 0 the neighbour's flag is one bit higher unless the area is
					// kSelfFront. For column 1 it is one bit lower unless the area is kSelfBack.
					// kSelfRow accepts either direction.
					if( x == 0 && area != AbilityData.EffectArea.kSelfFront )
					{
						//自分の前
						area_flag = character_.party_area_flag<<1;
					}
					else
					if( x == 1 && area != AbilityData.EffectArea.kSelfBack )
					{
						//自分の後ろ
						area_flag = character_.party_area_flag>>1;
					}
					// A zero flag, such as kSelfFront requested from column 0, leaves targets
					// empty. Matching uses a bitwise AND, so anyone whose flag covers that bit is
					// included.
					if( area_flag != 0 )
					{
						//同じエリフラグを持つ誰か(自分の居るエリフラグを持つとは限らないが、今の所、2ｘ1キャラが前後の隣のエリフラグだけを持って動くことが無いから平気)
						targets = character_.party.GetCharacterArray( (c) => {return func(c)&&((c.party_area_flag&area_flag)!=0);} );
					}
				}
			}
				break;
			case AbilityData.EffectArea.kTarget:
				// Only the event target is chosen, and only if it passes func. Callers that pass
				// null get nobody here.
				if( target != null && func(target) )
				{
					//指定されたキャラ
					targets = new Character[]{target};
				}
				break;
			case AbilityData.EffectArea.kOpponentParty:
				// Opponent areas select from the opponent party using the same predicate.
				targets = character_.party.opponent_party.GetCharacterArray( func );
				break;
			case AbilityData.EffectArea.kOpponentPartyFront:
				targets = character_.party.opponent_party.GetCharacterArray( (c) => {return func(c)&&c.IsFrontRow();} );
				break;
			case AbilityData.EffectArea.kOpponentPartyBack:
				targets = character_.party.opponent_party.GetCharacterArray( (c) => {return func(c)&&c.IsBackRow();} );
				break;
			}
			if( targets == null )
			{
				targets = new Character[0];
			}
			return targets;
		}
		//======================================================================
		private bool CheckTargetFilter( Character target, AbilityData.EffectTargetFilter filter, int parameter )
		{
			bool check = false;
			// A null target never matches any filter, including kNone.
			if( target != null )
			{
				switch( filter )
				{
				case AbilityData.EffectTargetFilter.kNone:
					check = true;
					break;
				case AbilityData.EffectTargetFilter.kClass:
					check = (int)target.data.character_class_ == parameter;
					break;
				case AbilityData.EffectTargetFilter.kGroup:
					check = (int)target.data.group_ == parameter;
					break;
				case AbilityData.EffectTargetFilter.kSex:
					check = (int)target.data.sex_ == parameter;
					break;
				case AbilityData.EffectTargetFilter.kCharacter:
					check = target.data.asset_id_ == parameter;
					break;
				case AbilityData.EffectTargetFilter.kBuffer:
					check = target.HaveBufferKind( (CharacterBuffer.Kind)parameter );
					break;
				case AbilityData.EffectTargetFilter.kLastTarget:
					// For kLastTarget and kBoss, a parameter of 0 inverts the test, so 0 means
					// "not the last target" or "not a boss", and any other value keeps the test as
					// is.
					check = character_.last_target == target;
					if( parameter == 0 ){check = !check;}
					break;
				case AbilityData.EffectTargetFilter.kBoss:
					check = target.data.boss_flag_;
					if( parameter == 0 ){check = !check;}
					break;
				}
			}
			return check;
		}
		//======================================================================
		private Character[] GetEffectTargetsUseFilter( Character target, AbilityData.EffectArea area, AbilityData.EffectTargetFilter filter, int filter_parameter )
		{
			// Combines the character's validity with the filter, so every area handled by
			// GetEffectTargets honours the filter too.
			System.Func<Character,bool> func = (character) =>
			{
				return character.is_valid && CheckTargetFilter(character,filter,filter_parameter);
			};
			return GetEffectTargets( target, area, func );
		}
	}
}
