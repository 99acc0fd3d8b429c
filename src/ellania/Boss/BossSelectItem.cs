/*
 * One row in the boss selection list. setItem fills the icon, name, description and the new and
 * clear badges from a BossBattleData, and open and close slide the row. A tap is forwarded to the
 * owning list as a _pushBoss message carrying that data.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {
public class BossSelectItem : BaseItem<BossBattleData> {

	[SerializeField]
	private	tk2dSprite	icon_;

	[SerializeField]
	private tk2dSprite	new_;

	[SerializeField]
	private tk2dSprite	clear_;

	[SerializeField]
	private TextMesh	title_name_;

	[SerializeField]
	private TextMesh	description_;

	[SerializeField]
	private PointMoveAnimation	point_move_;

	[SerializeField]
	private	tk2dUIItem					item_;

	private	BossBattleData				select_data_;

	#region property

	public	bool	is_move_end { get { return point_move_.isEnd(); } }

	public bool item_enabled
	{
		get{ return item_.enabled;}
		set{item_.enabled = value;}
	}
	
	#endregion

	public override int getHeight()
	{
		return 150;
	}

	public override void setItem( BossBattleData in_select_data )
	{
		select_data_ = in_select_data;
		_setBossIcon(select_data_.boss_character_id);
		title_name_.text = select_data_.boss_name;
		description_.text = select_data_.message;
		// The new badge shows if any quest is flagged new; the clear badge shows only if every
		// mission of every quest is cleared. With an empty quest list, new stays hidden and clear
		// shows.
		bool newFlg = false;
		bool clearFlg = true;
		foreach(BossBattleQuestData jc in select_data_.quest_list){
			if(jc.quest.is_new!=0){
				newFlg = true;
			}

			foreach(Mission mission in jc.quest.mission){
				if(mission.is_clear==0){
					clearFlg = false;
				}
			}
			
		}
		new_.gameObject.SetActive(newFlg);
		clear_.gameObject.SetActive(clearFlg);
	}

	public void open()
	{
		point_move_.current_idx = 0;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(1);
	}

	public void close()
	{
		point_move_.current_idx = 1;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(2);
	}

	public void resetPoint( int  index)
	{
		point_move_.current_idx = index;
		point_move_.resetCurrentdPoint();
	}
	
	#region add function for callback

	/// <summary>
	/// Looks up the sprite by a name built from the id padded to 8 digits; for example, 123 becomes
	/// icon00000123.
	/// </summary>
	private void _setBossIcon( int in_boss_id)
	{
		icon_.spriteId = icon_.GetSpriteIdByName ("icon" + in_boss_id.ToString("D8"));
	}
	
	#endregion
	
	#region click event function
	
	/// <summary>
	/// SendMessage calls _pushBoss on the owner's components; taps are ignored once the scene has a
	/// launcher push pending.
	/// </summary>
	protected override void onClick()
	{
		if(Singleton<BossSelectMain>.instance.is_launcher_push == false)
		{
			owner_.SendMessage("_pushBoss", select_data_);
		}
	}

	#endregion

	/// <summary>
	/// Creates and discards a default KeyValuePair of the same type BossSelectList uses when
	/// enumerating item_object_list.
	/// </summary>
	private	void	_adoidanceAOTCompileError(){
		var dic = new KeyValuePair<BossBattleData,Transform>();
	}
}

}
