/*
 * Runs an adventure script one command at a time. Each script line's command name is looked up in
 * a fixed table of command objects. The chosen command receives init with the line's two
 * parameters, then update and trigger every frame. When trigger returns true, final runs on it and
 * the next line starts. After the last line, the owner's endAdventure is called. Start must be
 * called once to begin, and Update does nothing after the script ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureSequentialControl
	{
		private List<AdventureScriptData> script_list_;
		private int sequential_id_ = -1;
		private AdventureSystemMain owner_;

	    private IAdventureCommand current_command_ = null;  

	    /// <summary>
	    /// Each name maps to a single shared instance, so the same object is reused every time its
	    /// command appears; init must reset any state it uses.
	    /// </summary>
	    private List< KeyValuePair<string, IAdventureCommand> > command_list_ = new List< KeyValuePair<string, IAdventureCommand> >()
	    {
			new KeyValuePair<string, IAdventureCommand>("[ウィンドウ開く]", new AdventureCommand_OpenWindow()),
			new KeyValuePair<string, IAdventureCommand>("[ウィンドウ閉じる]", new AdventureCommand_CloseWindow()),
			new KeyValuePair<string, IAdventureCommand>("[メッセージ]", new AdventureCommand_Message()),
			new KeyValuePair<string, IAdventureCommand>("[全キャラクタ消去]", new AdventureCommand_CharaAllClear()),
			new KeyValuePair<string, IAdventureCommand>("[入る]", new AdventureCommand_CharaIn()),
			new KeyValuePair<string, IAdventureCommand>("[出る]", new AdventureCommand_CharaOut()),
			new KeyValuePair<string, IAdventureCommand>("[左から入る]", new AdventureCommand_CharaLeftIn()),
			new KeyValuePair<string, IAdventureCommand>("[左から出る]", new AdventureCommand_CharaLeftOut()),
			new KeyValuePair<string, IAdventureCommand>("[右から入る]", new AdventureCommand_CharaRightIn()),
			new KeyValuePair<string, IAdventureCommand>("[右から出る]", new AdventureCommand_CharaRightOut()),
			new KeyValuePair<string, IAdventureCommand>("[下から出る]", new AdventureCommand_CharaLowerOut()),
			new KeyValuePair<string, IAdventureCommand>("[カメラ]", new AdventureCommand_Camera()),
			new KeyValuePair<string, IAdventureCommand>("[カメラ初期化]", new AdventureCommand_CameraReset()),
			new KeyValuePair<string, IAdventureCommand>("[背景]", new AdventureCommand_BackGroundSet()),
			new KeyValuePair<string, IAdventureCommand>("[背景移動]", new AdventureCommand_BackGroundTranslation()),
			new KeyValuePair<string, IAdventureCommand>("[移動]", new AdventureCommand_Move()),
			new KeyValuePair<string, IAdventureCommand>("[待機]", new AdventureCommand_Wait()),
			new KeyValuePair<string, IAdventureCommand>("[揺メッセージ]", new AdventureCommand_WindowShake(10)),
			new KeyValuePair<string, IAdventureCommand>("[大揺メッセージ]", new AdventureCommand_WindowShake(30)),
			new KeyValuePair<string, IAdventureCommand>("[音楽再生]", new AdventureCommand_PlayBgm()),
			new KeyValuePair<string, IAdventureCommand>("[音楽停止]", new AdventureCommand_StopBgm()),
			new KeyValuePair<string, IAdventureCommand>("[音を鳴らす]", new AdventureCommand_PlaySe()),
			new KeyValuePair<string, IAdventureCommand>("[フェードイン]", new AdventureCommand_FadeIn()),
			new KeyValuePair<string, IAdventureCommand>("[フェードアウト]", new AdventureCommand_FadeOut()),
			new KeyValuePair<string, IAdventureCommand>("[背景イン]", new AdventureCommand_BackgroundFadeIn()),
			new KeyValuePair<string, IAdventureCommand>("[背景アウト]", new AdventureCommand_BackgroundFadeOut()),
			new KeyValuePair<string, IAdventureCommand>("[動画再生]", new AdventureCommand_Movie()),
			new KeyValuePair<string, IAdventureCommand>("[背景明度]", new AdventureCommand_Brightness()),
			new KeyValuePair<string, IAdventureCommand>("[背景明転]", new AdventureCommand_Akiraten()),
			new KeyValuePair<string, IAdventureCommand>("[背景揺れ]", new AdventureCommand_BackgroundShake()),
			new KeyValuePair<string, IAdventureCommand>("[フラッシュ]", new AdventureCommand_Flash()),
			new KeyValuePair<string, IAdventureCommand>("[エフェクト再生]", new AdventureCommand_PlayEffect()),
			new KeyValuePair<string, IAdventureCommand>("[揺キャラクター]", new AdventureCommand_CharaShake(30)),
			new KeyValuePair<string, IAdventureCommand>("[揺全画面]", new AdventureCommand_AllShake(30)),
			new KeyValuePair<string, IAdventureCommand>("[立ち絵反転]", new AdventureCommand_CharaReversal()),
	    };

		public List<AdventureScriptData> script_list
		{
			get { return script_list_; }
		}

		public AdventureSequentialControl(List<AdventureScriptData> in_script_list, AdventureSystemMain in_owner)
		{
			script_list_ = in_script_list;
			owner_ = in_owner;
			sequential_id_ = -1;
		}

		public void Start ()
		{
			_nextCommand();
		}

		public void Update ()
		{
			// Null before Start and after the script ends.
			if (current_command_ != null)
			{
				current_command_.update();
				// update runs before trigger in the same frame, so a command that is done at once
				// advances on its first Update.
				if(current_command_.trigger())
				{
					_nextCommand();
				}
			}
		}

		public void jumpSequence(int in_sequential_id)
		{
			sequential_id_ = in_sequential_id;
		}

		private bool _nextCommand()
		{
			// ボタンを押せないようにする.
			owner_.adventure_ctrl.setButtonListEnable (false);
			
			if (current_command_ != null) {
				// The previous command's final runs before the next command's init, which matters
				// because instances are shared.
				current_command_.final ();
				current_command_ = null;
			}
			
			sequential_id_++;
			Debug.Log("sequential_id:" + sequential_id_);
			if (script_list_.Count <= sequential_id_) {
				Debug.Log("end sequential.");
				// シーケンス終了.
				owner_.endAdventure();
				return false;
			}
			
			current_command_ = _createCommand(script_list_[sequential_id_].command);
			current_command_.init(owner_, script_list_[sequential_id_].param1, script_list_[sequential_id_].param2);
			return true;
		}

		private IAdventureCommand _createCommand(string in_command)
		{
			foreach (KeyValuePair<string, IAdventureCommand> item in command_list_) {
				// The first entry whose key compares equal is returned; an unknown name logs an
				// error and returns null.
				if (String.Compare(item.Key, in_command) == 0) {
					return item.Value;
				}
			}			
			
			Debug.LogError("command was not found > " + in_command);
			return null;
		}
	} // AdventureSequential

} // ellania.Adventure
