using UnityEngine;

namespace ellania.Adventure
{
	/// <summary>
	/// アドベンチャーコマンド　メッセージ
	/// </summary>
	public class AdventureCommand_Message : IAdventureCommand
	{
		AdventureController adventure_ctrl_ = null;
		AdventureMessageWindow message_window_ = null;
		bool is_end_ = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AdventureCommand_Message()
		{

		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="in_owner">In_owner.</param>
		/// <param name="in_param1">In_param1.</param>
		/// <param name="in_param2">In_param2.</param>
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			message_window_ = in_owner.message_window;
			
			// in_param1 is the speaker's name; in_param2 is the message body.
			message_window_.setName(in_param1);
			message_window_.setMessage(in_param2);
			
			adventure_ctrl_ = in_owner.adventure_ctrl;
			is_end_ = false;
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void update()
		{
			// The first advance press finishes the text at once; a later press after the text is
			// complete closes the message.
			if (adventure_ctrl_.getMessageAdvance())
			{
				if (!message_window_.is_end)
				{
					message_window_.endMessageUpdate();
				}
				else
				{
					is_end_ = true;
					
					// Clears the window and plays the page-turn sound just once, in the same frame
					// as is_end_.
					message_window_.clearMessage();

					GameSystem.instance.audio_system.PlaySe("page_turn");
				}
			}
		}
		
		/// <summary>
		/// コマンド終了判定
		/// </summary>
		/// <returns>終了 = true. 継続中 = false</returns>
		public bool trigger()
		{
			return is_end_;
		}
		
		/// <summary>
		/// 終了処理
		/// </summary>
		public void final()
		{
			adventure_ctrl_ = null;
			message_window_ = null;
		}
	}

}
