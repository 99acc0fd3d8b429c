/*
 * Runs one adventure script. setScript stores the raw text, and startAdventure parses it into a
 * list of command records and gives them to a new AdventureSequentialControl, which Update drives
 * every frame while the component is enabled. endAdventure drops that controller, disables the
 * component, restores the camera and sends END to the controller's main FSM. Skip requests arrive
 * from the Android back key through _Skip, which sends SKIP to the main FSM; skip then jumps the
 * sequence past its last command. The serialized fields give the FSM state actions access to the
 * scene's windows, fields, buttons and movie objects through read-only properties.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Adventure;

namespace ellania.Adventure {
    public class AdventureSystemMain : MonoBehaviour {

        [SerializeField]
        private AdventureController adventure_ctrl_;

        [SerializeField]
        private AdventureSequentialControl sequential_control_;

        [SerializeField]
        private AdventureMessageWindow message_window_;

        [SerializeField]
        private AdventureCharacterField charactor_field_;

        [SerializeField]
        private AdventureCameraField camera_field_;

        [SerializeField]
        private AdventureBackGroundField back_ground_field_;

        [SerializeField]
        private AdventureEffectField effect_eield_;

        [SerializeField]
        private List<tk2dUIItem> button_list_;

        // ムービー
        [SerializeField]
        private MovieObject movie_object_;

        [SerializeField]
        private GameObject movie_background_;

        //UI用のカメラ
        [SerializeField]
        private GameObject ui_camera_offset_;

        //スキップボタン移動アニメーション
        [SerializeField]
        private PointMoveAnimation skip_button_move_;

        [SerializeField]
        private AndroidBackKey android_back_key_;

        /// <summary>
        /// Raw script text held until startAdventure parses it; it is empty until setScript runs,
        /// and DownloadState is one caller of setScript.
        /// </summary>
        private string adventure_script_ = string.Empty;

        public AdventureSequentialControl sequential_control {
            get { return sequential_control_; }
        }

        public AdventureMessageWindow message_window {
            get { return message_window_; }
        }

        public AdventureCharacterField charactor_field {
            get { return charactor_field_; }
        }

        public AdventureCameraField camera_field {
            get { return camera_field_; }
        }

        public AdventureBackGroundField back_ground_field {
            get { return back_ground_field_; }
        }

        public List<tk2dUIItem> button_list {
            get { return button_list_; }
        }

        public MovieObject movie_object {
            get { return movie_object_; }
        }

        public GameObject movie_background {
            get { return movie_background_; }
        }

        public AdventureController adventure_ctrl {
            get { return adventure_ctrl_; }
        }

        public GameObject ui_camera_offset {
            get { return ui_camera_offset_; }
        }

        public AdventureEffectField effect_eield {
            get { return effect_eield_; }
        }

        public PointMoveAnimation skip_button_move {
            get { return skip_button_move_; }
        }

        public AndroidBackKey android_back_key {
            get { return android_back_key_; }
        }

        public void setScript(string in_script) {
            adventure_script_ = in_script;
        }

        public void startAdventure() {

            Debug.Log("StartAdventure.");
            // Replaces any inspector-assigned controller with one built from the script stored by
            // setScript, so setScript must run first; a parse failure gives a shorter or empty
            // command list rather than an exception.
            sequential_control_ = new AdventureSequentialControl(_loadScript(adventure_script_), this);
            adventure_ctrl_.setCameraClearFlags(CameraClearFlags.Depth);
            charactor_field_.gameObject.SetActive(true);
            ui_camera_offset_.SetActive(true);
            sequential_control_.Start();
            // Starts a fade-in only when no fade is running, so an ongoing fade is left to finish.
            if (GameSystem.instance.fade.is_fadeing == false) {
                GameSystem.instance.fade.Fadein();
            }
            // Enabling the component lets Update drive the sequence; StartState checks this flag
            // so it does not start the adventure twice.
            this.enabled = true;
        }

        public void endAdventure() {
            Debug.Log("EndAdventure.");
            // Clearing the controller and disabling the component together stop Update from
            // advancing the finished sequence.
            sequential_control_ = null;
            this.enabled = false;
            adventure_ctrl_.setCameraClearFlags(CameraClearFlags.Skybox);
            adventure_ctrl_.setCameraBackgroundColor(Color.black);
            charactor_field_.gameObject.SetActive(false);
            // END goes to the main FSM last, after the camera and characters have been reset.
            _End();
        }

        public void skip() {

            // Acts only while the main FSM is in its Skip state and ignores calls at any other
            // time; SkipPopupState calls this from its YES button.
            if (adventure_ctrl_.main_fsm.ActiveStateName != "Skip") {
                return;
            }

            if (adventure_ctrl_.adventure_system_main.movie_object_.is_playing) {
                adventure_ctrl_.adventure_system_main.movie_object_.stop();
            }
            GameSystem game = GameSystem.instance;
            game.audio_system.PlaySe("select");
            game.audio_system.StopBgm();
            message_window_.clearMessage();
            // Jumps to the index equal to the script count, just past the last command, then
            // starts the sequence again from there.
            sequential_control_.jumpSequence(sequential_control_.script_list.Count);
            sequential_control_.Start();
        }

        public void _Skip() {

            // Handles the Android back key. It does nothing outside the main state or in battle
            // adventures; otherwise it plays the select sound and sends SKIP to the main FSM.
            if (adventure_ctrl_.main_fsm.ActiveStateName != "main") {
                return;
            }

            if (adventure_ctrl_.battle_adventure == true) {
                return;
            }

            GameSystem.instance.audio_system.PlaySe("select");
            adventure_ctrl_.main_fsm.SendEvent("SKIP");
        }

        private void Awake() {
            // Battle adventures use a separate effect pool name and never hook _Skip to the back
            // key; other adventures hook it here, and BacklogState unhooks and rehooks it while
            // the log is open.
            if (adventure_ctrl_.battle_adventure == true) {
                effect_eield_.effect_pool.Initialize("battle_effect_pool");
            }
            else {
                android_back_key_.back += _Skip;
                effect_eield_.effect_pool.Initialize("effect_pool");
            }
        }

        // Update is called once per frame
        private void Update() {
            // The controller is null before startAdventure and after endAdventure, so nothing
            // advances outside an adventure.
            if (sequential_control_ != null) {
                sequential_control_.Update();
            }
        }

        //ログボタンがおされたらPlaySMに送る
        private void _Log() {
            // Log requests are ignored while a movie is playing.
            if (movie_object_.is_playing) {
                return;
            }
            GameSystem.instance.audio_system.PlaySe("select");
            adventure_ctrl_.main_fsm.SendEvent("LOG");
        }

        private void _End() {
            adventure_ctrl_.main_fsm.SendEvent("END");
        }

        private List<AdventureScriptData> _loadScript(string in_script) {
            // Returns whatever was parsed before any exception, so a bad script gives a partial or
            // empty list, logged as an error, instead of throwing.
            List<AdventureScriptData> data_list = new List<AdventureScriptData>();
            try {
                string script = in_script;
                Debug.Log("script data:" + script);
                script = _deleteEcho(script);
                // Each command takes three comma-separated fields, the command name followed by
                // two arguments; only the command name is stripped of whitespace.
                string[] split_list = script.Split(',');
                // The loop needs three elements beyond i. For example, 'msg,a,b,wait,1,2,' splits
                // into 7 elements, so i takes the values 0 and 3, and the empty element after the
                // last comma is never read as a command.
                for (int i = 0; i < split_list.Length - 3; i += 3) {
                    string command = _getReplaceString(split_list[i]);
                    // A command that is blank after stripping skips its whole triple, arguments
                    // included.
                    if (command == string.Empty) {
                        continue;
                    }
                    Debug.Log("command:" + command + "," + split_list[i + 1] + "," + split_list[i + 2]);
                    AdventureScriptData data = new AdventureScriptData(command, split_list[i + 1], split_list[i + 2]);
                    data_list.Add(data);
                }
                Debug.Log("line count:" + data_list.Count);
            }
            catch (System.Exception e) {
                Debug.LogError("error:" + e);
            }
            return data_list;
        }

        private string _getReplaceString(string in_str) {
            // Removes both the two-character escape text, a backslash followed by n, t or r, and
            // the real control characters, plus every space.
            in_str = in_str.Replace("\\n", string.Empty);
            in_str = in_str.Replace("\\t", string.Empty);
            in_str = in_str.Replace("\\r", string.Empty);
            in_str = in_str.Replace("\t", string.Empty);
            in_str = in_str.Replace("\n", string.Empty);
            in_str = in_str.Replace("\r", string.Empty);
            in_str = in_str.Replace(" ", string.Empty);
            return in_str;
        }

        private string _deleteEcho(string in_str) {
            string delete_string = in_str;
            while (true) {
                // Strips line comments. Each pass removes everything from the first '//' up to,
                // but not including, the next newline, so the newline still separates lines.
                int in_start = delete_string.IndexOf("//");
                if (in_start < 0) {
                    break;
                }
                int in_end = delete_string.IndexOf("\n", in_start);
                // A '//' with no newline after it ends the loop and stays in the text.
                if (in_end < 0) {
                    break;
                }
                delete_string = delete_string.Remove(in_start, (in_end - in_start));
            }

            return delete_string;
        }
    }
}
