/// <summary>
/// The master tables received with GetBaseData, looked up by their ids.
/// A lookup whose id is not in the table returns null.
/// </summary>
public class MasterStorage
{
	public CharacterBase[]		character_		= null;
	public AbilityBase[]		ability_		= null;
	public SkillBase[]			skill_			= null;
	public ItemBase[]			item_			= null;
	public BattlepieceBase[]	battle_piece_	= null;
	public EvolveBase[]			evolve_			= null;
	public TipsBase[]			tips_			= null;

	System.Random tips_random_ = new System.Random();

	public CharacterBase getCharacter(int in_base_id)
	{
		if (character_ != null) {
			foreach (CharacterBase data in character_) {
				if (data.base_id == in_base_id) {
					return data;
				}
			}
		}
		return null;
	}

	public AbilityBase getAbility(int in_ability_id)
	{
		if (ability_ != null) {
			foreach (AbilityBase data in ability_) {
				if (data.ability_id == in_ability_id) {
					return data;
				}
			}
		}
		return null;
	}

	public SkillBase getSkill(int in_skill_id)
	{
		if (skill_ != null) {
			foreach (SkillBase data in skill_) {
				if (data.skill_id == in_skill_id) {
					return data;
				}
			}
		}
		return null;
	}

	public ItemBase getItem(int in_item_id)
	{
		if (item_ != null) {
			foreach (ItemBase data in item_) {
				if (data.item_id == in_item_id) {
					return data;
				}
			}
		}
		return null;
	}

	public BattlepieceBase getBattlepiece(int in_base_id)
	{
		if (battle_piece_ != null) {
			foreach (BattlepieceBase data in battle_piece_) {
				if (data.base_id == in_base_id) {
					return data;
				}
			}
		}
		return null;
	}

	public EvolveBase getEvolve(int in_evolve_id)
	{
		if (evolve_ != null) {
			foreach (EvolveBase data in evolve_) {
				if (data.evolve_id == in_evolve_id) {
					return data;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// One of the tips of the given screen type, picked at random; null when there is none.
	/// </summary>
	public string getTipsMessage(int in_type)
	{
		if (tips_ == null) {
			return null;
		}
		System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
		foreach (TipsBase data in tips_) {
			if (data.type == in_type) {
				messages.Add(data.text);
			}
		}
		if (messages.Count == 0) {
			return null;
		}
		return messages[tips_random_.Next(messages.Count)];
	}
}
