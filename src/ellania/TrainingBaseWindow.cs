/*
 * Shows the training base character, or an empty placeholder, along with a skill-up check mark. It
 * also handles taps on the slot. A short tap switches the list holder to base selection and sends
 * "Select" to the main FSM. A long tap saves the current selection into TrainingMain's come-back
 * data and queues the character info scene with that data as its return parameter. The icon object
 * and the placeholder are always toggled as a pair, so exactly one of them is visible after any
 * setter call.
 */
using UnityEngine;

namespace ellania {
namespace Training {
public class TrainingBaseWindow : MonoBehaviour
{
    public BaseCharacterIcon base_icon {
        get { return base_icon_; }
    }

    /// <summary>
    /// Unlike the null branch of setCharacter, this also clears the skill-up mark.
    /// </summary>
    public void setNoCharacter() {
        base_icon_obj_.gameObject.SetActive(false);
        base_icon_none_.gameObject.SetActive(true);

        // スキル進化
        setSkillUp(false);
	}

    public void setCharacter(CardEntity in_entity) {
		// A null entity shows the placeholder but leaves the skill-up mark as it was.
		if (in_entity == null) {
			base_icon_obj_.gameObject.SetActive(false);
			base_icon_none_.gameObject.SetActive(true);
			return;
		}

		base_icon_obj_.gameObject.SetActive(true);
        base_icon_none_.gameObject.SetActive(false);

		base_icon_.setWindow(in_entity);
	}

    public void setCharacter(long in_instance_id) {
        // Only positive ids count as a character, so the -1 default in TrainingComeBackData and a
        // 0 both show the placeholder.
        if ( in_instance_id > 0 ) {
            Debug.LogWarning( "in_instance_id = " + in_instance_id );
            CardData card = GameSystem.instance.game_data.getCard( in_instance_id );
            this.base_icon_obj_.gameObject.SetActive( true );
            this.base_icon_none_.gameObject.SetActive( false );
            // Wraps the CardData looked up in game_data in a new CardEntity before it is passed to
            // the icon.
            base_icon_.setWindow( new CardEntity( card ) );
        } else {
            base_icon_none_.gameObject.SetActive( true );
            this.base_icon_obj_.gameObject.SetActive( false );
        }
    }

	// スキル進化チェックマーク設定
	public void setSkillUp(bool in_flg) {
		skill_up_sprite_.SetActive(in_flg);
    }

	// ------------------------------
    // *** イベント ***
    private void _push()
    {
		Singleton<TrainingMain>.instance.playSe("select");
		// The training type is set before "Select" is sent, so the list that opens already knows
		// it is picking a base character.
		Singleton<TrainingMain>.instance.training_list_holder.setTrainingType(TrainingType.BaseSelect);
		Singleton<TrainingMain>.instance.main_fsm.SendEvent("Select");       
    }

		private void _pushLongIcon() {
			TrainingListHolder holder = Singleton<TrainingMain>.instance.training_list_holder;

			Singleton<TrainingMain>.instance.playSe("select");

			// Snapshots the current base and material ids so TrainingLoadIconState can restore
			// them when the character info scene returns here.
			Singleton<TrainingMain>.instance.training_back_data.setTrainingData(Singleton<TrainingMain>.instance.training_top.training_data);
			// False means that on return, TrainingLoadIconState finishes normally instead of
			// firing "ComeBack", and it resets the material selection after each restored id.
			Singleton<TrainingMain>.instance.training_back_data.holder_flag = false;
			Singleton<TrainingMain>.instance.training_back_data.training_type = holder.training_type;

			CharacterInfo.CharacterInfoData next_param = new CharacterInfo.CharacterInfoData();
			// This reads the entity last set through setCharacter, so a long tap expects a
			// character to be shown.
			next_param.temp_card_data = this.base_icon.card_entity.base_;
			next_param.prev_param = Singleton<TrainingMain>.instance.training_back_data;
			next_param.mode = CharacterInfo.CharacterInfoData.Mode.View;

			Singleton<TrainingMain>.instance.next_scene_name = "CharacterInfomation";
			Singleton<TrainingMain>.instance.next_parameter = next_param;

			// TraningEndState later reads next_scene_name and next_parameter to perform the actual
			// scene change.
			Singleton<TrainingMain>.instance.main_fsm.SendEvent("Infomation");
		}
    
    // ------------------------------
    
	// インスペクタ設定
	[SerializeField] private BaseCharacterIcon base_icon_;

		[SerializeField] private GameObject base_icon_obj_;
	[SerializeField] private tk2dSprite base_icon_none_;

	// スキル進化チェックマーク
    [SerializeField] private GameObject skill_up_sprite_;
}

}
}
