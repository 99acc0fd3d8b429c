using UnityEngine;

namespace ellania.Tournament
{
	//-- Class --//
	
	/// <summary>
	/// トーナメント対戦記録メイン
	/// </summary>
	public class TournamentRecordMain : SceneMain<TournamentRecordMain>
	{
		
		//-- Field --//
		
		// ステートマシン
		[SerializeField]
		private PlayMakerFSM fsm_;

        // 戻るボタンコライダー
        [SerializeField]
        private BoxCollider2D back_button_collider2d_;


        //-- Property --//

        /// <summary>
        /// 戻るボタンコリジョンの取得
        /// </summary>
        /// <value>戻るボタンコリジョン</value>
        public BoxCollider2D back_button_collider2d
        {
            get { return back_button_collider2d_; }
        }


        //-- Event method --//

        /// <summary>
        /// 戻るボタンを押して前の画面に戻る
        /// </summary>
        private void _pushBack()
        {
            // "Back" must match a transition name in the FSM. This method has no caller here and
            // is reached by name.
            fsm_.SendEvent( "Back" );
        }
	}

}
