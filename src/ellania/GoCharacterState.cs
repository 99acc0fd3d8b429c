/*
 * Opens the character info scene in FriendView mode for the card of the friend currently selected
 * in FriendMain, then finishes.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class GoCharacterState :  HutongGames.PlayMaker.FsmStateAction
		{
			public GoCharacterState(){}

			public override void OnEnter()
			{
				ellania.CharacterInfo.CharacterInfoData data_ = new ellania.CharacterInfo.CharacterInfoData();
				// Reads select_data, which the list or popup handlers set before firing
				// "Character".
				data_.temp_card_data = Singleton<FriendMain>.instance.select_data.card;
				data_.mode = ellania.CharacterInfo.CharacterInfoData.Mode.FriendView;

				GameSystem.scene_manager.setScene( "CharacterInfomation", data_ );

				base.Finish();
			}
		}
	}
}
