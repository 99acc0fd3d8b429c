/*
 * One material slot in the material window. It shows a card with its level, and on touch removes
 * that card, by card_id, from the list holder's material selection, which in turn refreshes the
 * window.
 */
using UnityEngine;

namespace ellania.Training {
	public class TrainingMaterialIcon : MonoBehaviour {
		[SerializeField] ListCharacterIcon material_icon_;
		public ListCharacterIcon material_icon { get { return material_icon_; } }

		// 素材のbase情報をセット
		public void setCharacter( CardEntity in_card_entity )
		{
			material_icon_.setCharacter( in_card_entity );
			material_icon_.setInfomation( IconInfomation.Level );
		}

		//タッチしたときの処理
		void _pushTakeoff()
		{
			TrainingMain main_instance = Singleton< TrainingMain >.instance;
			main_instance.training_list_holder.removeMaterialCharacter( material_icon_.card_entity.base_.card_id );
			main_instance.playSe( "select" );
		}
	}
}
