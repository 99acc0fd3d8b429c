/*
 * Computes a card's five stats after the effects of its abilities whose trigger_type is 0.
 * getEffectStatus collects the two innate abilities unlocked by open_ability_num and every open
 * slot ability. EffectStatusAbility splits each effect into a fixed addition or a percentage
 * multiplier, and each stat ends as floor(base × rate + fixed).
 */
using UnityEngine;
using ellania.Battle;
using static ellania.Battle.AbilityData;

namespace ellania.CharacterInfo {
	/** アビリティの効果量を算出する処理.
	 */
	public static class AbilityEffectUtility
	{
		/** キャラクターのステータス増減効果情報を算出する
		 * @param[in,out]	out_status		ステータス増減値(atk, def, rec, guts, hp の順)
		 */
		public static void getEffectStatus(CardData in_card_data, int[] out_status)
		{
			// The index order atk, def, rec, guts, hp is shared by all three arrays and by
			// out_status, which needs at least 5 entries.
			int[] status_base	= new int[5];
			int[] status_fixed	= new int[5];
			float[] status_rate	= new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f };
			
			// ステータスを格納
			status_base[0]		= in_card_data.atk;
			status_base[1]		= in_card_data.def;
			status_base[2]		= in_card_data.rec;
			status_base[3]		= in_card_data.guts;
			status_base[4]		= in_card_data.hp;

			// キャラクター情報、アビリティマスター情報取得
			CharacterBase	character_base	= GameSystem.master_storage.getCharacter(in_card_data.base_id);
			int				friendship_ability_id = character_base.friendship_ability_id;
			AbilityBase	ability;

			// 特性1
			ability		= GameSystem.master_storage.getAbility(character_base.ability_id_1);
			// Innate ability 1 counts once open_ability_num is above 0, and ability 2 once it is
			// above 1; both count at level 1.
			if (ability != null&&in_card_data.open_ability_num>0) {
				EffectStatusAbility(ability, 1, status_fixed, status_rate);
			}
			
			//特性2
			ability		= GameSystem.master_storage.getAbility(character_base.ability_id_2);
			if (ability != null&&in_card_data.open_ability_num>1) {
				EffectStatusAbility(ability, 1, status_fixed, status_rate);
			}
			
			// スロット
			if (in_card_data.slot!=null) {
				foreach(SlotData slot_data in in_card_data.slot) {
					
					friendship_ability_id = 0;

					friendship_ability_id = slot_data.ability.ability_id;
							
					// Slot abilities count only with a nonzero id and is_slot_open above 0, and
					// they use the slot's own level.
					if (friendship_ability_id != 0 && slot_data.is_slot_open>0)
					{
						ability = GameSystem.master_storage.getAbility(friendship_ability_id);
						if (ability != null) {
							EffectStatusAbility(ability, slot_data.ability.ability_level, status_fixed, status_rate);
						}
					}
				}
			}
			
			// 最終結果反映
			for (int i = 0; i < 5; i++)
			{
				// Example: atk 100 with one +50% rate and +5 fixed gives floor(100 × 1.5 + 5) =
				// 155. Rates from several abilities multiply, so two +50% give 2.25.
				out_status[i]	= EffectStatus(status_base[i], status_fixed[i], status_rate[i]);
				
			}
		}	 
		
		/** ステータス適用
		 * @param[in]	status_base	ベースステータス値
		 * @param[in]	status_fixed	固定増減値
		 * @param[in]	status_rate		倍率増減値
		 * @return 	ステータス増減値
		 */
		private static int	EffectStatus(int status_base, int status_fixed, float status_rate)
		{
			return Mathf.FloorToInt(status_base * status_rate + status_fixed);
		}
		
		/** アビリティ効果取得
		 * @param[in]	ability	アビリティ
		 * @param[in]	ability_level	アビリティレベル
		 * @param[in]	status_fixed	固定増減値
		 * @param[in]	status_rate		倍率増減値
		 */
		private static void EffectStatusAbility(AbilityBase ability, int ability_level, int[] status_fixed, float[] status_rate)
		{
			// Only abilities with trigger_type 0 change stats here.
			if(ability.trigger_type != 0) {
				return;
			}
			// A level of 0 or less is logged and treated as 1, since level_data is indexed by
			// level - 1.
			if (ability_level<=0) {
				Debug.LogWarning("ability_level error "+ability_level);
				ability_level = 1;
			}
			
			foreach(AbilityEffectBase effect in ability.effect)
			{			
				// 効果
				int[] parameters	= new int[6];
				// Copies at most 6 params; a shorter param array leaves the rest at 0.
				for(int j=0; j<parameters.Length && j<effect.level_data[ability_level-1].param.Length; j++) {
					parameters[j]	= effect.level_data[ability_level-1].param[j];
				}
				
				switch (effect.effect_type)
				{
				case GameDef.ABILITY_EFFECT_TYPE_STATUS_UP_FIXED:
					EffectStatusUpFixed(parameters, status_fixed);
					break;
					
				case GameDef.ABILITY_EFFECT_TYPE_STATUS_UP_RATE:
					EffectStatusUpRate(parameters, status_rate);
					break;
				}
			}
		}
		
		/** アビリティ効果（ステータス固定値加算）
		 * @param[in]	parameters	効果パラメータ
		 * @param[in]	status_fixed	固定増減値
		 */
		private static void EffectStatusUpFixed(int[] parameters, int[] status_fixed)
		{
			// パラメータ読出し
			EffectArea				area		= (EffectArea)parameters[0];
			// parameters[0] is the area, [3] the stat index used directly into the five arrays,
			// and [4] the amount; an amount of 0 is ignored.
			EffectTargetParameter	target		= (EffectTargetParameter)parameters[3];
			int						param_min	= parameters[4];
			
			if (param_min != 0)
			{
				bool is_target	= IsEffectTargetMine(area);
				if (is_target)
				{
					status_fixed[(int)target]	+= param_min;
				}
			}
		}
		
		/** アビリティ効果（ステータス倍率）
		 * @param[in]	parameters	効果パラメータ
		 * @param[in]	status_rate	ステータス倍率
		 */
		private static void EffectStatusUpRate(int[] parameters, float[] status_rate)
		{   
			// パラメータ読出し
			EffectArea				area		= (EffectArea)parameters[0];
			EffectTargetParameter	target		= (EffectTargetParameter)parameters[3];
			int						param		= parameters[4];

			if (param != 0)
			{
				bool is_target	= IsEffectTargetMine(area);
				if (is_target)
				{
					// param is a percentage, so 20 multiplies the rate by 1.2.
					status_rate[(int)target] *= (param * 0.01f + 1.0f);
				}
			}
		}
		
		private static bool IsEffectTargetMine(EffectArea area)
		{
			// kSelf, kFriendParty and kSelfRow count as affecting this card; every other area is
			// ignored.
			switch (area)
			{
					// ターゲットは自分
				case EffectArea.kSelf:
				case EffectArea.kFriendParty:
				case EffectArea.kSelfRow:
						return true;
					
					// ターゲットは自分ではない
				default:
					return false;
			}
		}
    }

}
// EOF
