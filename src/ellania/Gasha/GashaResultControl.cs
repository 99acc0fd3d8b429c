/*
 * Controls the gasha result scene. Awake reads GashaResultData from the scene parameter and, only
 * on the first visit, computes the best rarity. Start shows either the draw direction or the
 * result view, marks the draw as played so a later visit goes straight to results, and sets up the
 * background for the best rarity. The launcher handler is added and removed through a flag. The
 * next scene is Home during the tutorial and Gasha otherwise.
 */
using UnityEngine;


namespace ellania.Gasha
{
    public class GashaResultControl : MonoBehaviour
    {
        [SerializeField]
        private GameObject      scene_main_;
		[SerializeField]
		private GameObject      direction_;
		[SerializeField]
		private GameObject      result_;
        [SerializeField]
        private GameObject[]    result_bg_;
        [SerializeField]
        private float           scroll_loop_time_;

        /// <summary>
        /// Index into result_bg_ chosen by setupResultBG and shown by activeCurrentBG.
        /// </summary>
        private int     current_bg_ = 0;
        /// <summary>
        /// Guards the launcher subscription, so repeated register or unregister calls add or remove
        /// the handler only once.
        /// </summary>
        private bool    is_regist_launcher_;

        private GashaResultData result_data_;

        public GashaResultControl()
        {
        }

        public float scroll_loop_time {
            get { return scroll_loop_time_; }
        }

        /// <summary>
        /// Rarity 1 uses background 0, and rarity 2 to 5 uses background 1. The sprite name is
        /// built from the rarity, e.g. rarity 4 sets "gasha_bg04" on background 1, and the other
        /// background is hidden. Values outside 1 to 5 log an error and leave current_bg_ and both
        /// backgrounds unchanged.
        /// </summary>
        public void setupResultBG(int rarity)
        {
            int bg_index = 0;
            if ((rarity < 1) || (rarity > 5)) {
                Debug.LogError("rarity error");
                return;
            }
            if (rarity >= 2) {
                bg_index = 1;
            }

			current_bg_ = bg_index;

            string sprite_name = "gasha_bg0" + rarity.ToString();
            result_bg_[bg_index].GetComponent<tk2dBaseSprite>().SetSprite(sprite_name);
            
            result_bg_[(bg_index == 0) ? 1 : 0].SetActive(false);
        }

        public void activeCurrentBG() {
            result_bg_[current_bg_].SetActive(true);
        }

        public void initLauncher() {
            GameSystem.portal_manager.Init();
        }

        public void registLauncherEvent() {
            if (!is_regist_launcher_) {
                GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
                is_regist_launcher_ = true;
            }
        }

        public void unregistLauncherEvent() {
            if (is_regist_launcher_) {
                GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
                is_regist_launcher_ = false;
            }
        }

        private void _next_scene() {
            setNextScene(result_data_);            
        }

        private void setNextScene(GashaResultData l_result_data)
        {
            // The Gasha scene receives a GashaData built from the result data as its parameter.
            // The Home scene gets none.
            GashaData gasha_data = new GashaData(l_result_data);
            
            if (ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
                GameSystem.scene_manager.setScene("Home", null);
            else
                GameSystem.scene_manager.setScene("Gasha", gasha_data);
        }

        private void setAdvScene(long id) {
            GameSystem.scene_manager.setScene("Adventure", id);
        }

        private void Awake() {
            result_data_    = GameSystem.scene_manager.getParameter() as GashaResultData;
            if (!result_data_.is_played_) {
                result_data_.best_rarity_ = GashaUtility.getResultBestRarity();
            }
        }

        private void Start() {
            GashaResultData l_result_data = result_data_;

			// old_played keeps the value from before it is set to true below. So the current
			// background is activated here only on a return visit; on the first visit it is left
			// as it is.
			bool old_played = l_result_data.is_played_;
			// NOTE: ガシャ演出を飛ばしたものも演出を済みとして扱う
			if (!l_result_data.is_played_) {
				direction_.SetActive(true);
				result_.SetActive(false);
				l_result_data.is_played_	= true;
			} else {
				direction_.SetActive(false);
				result_.SetActive(true);
			}
			
            setupResultBG(l_result_data.best_rarity_);
			if (old_played) {
				activeCurrentBG();
			}
        }

        private void OnDestroy() {
        }

        private void _pushLauncherButton(string in_scene_name) {
            // Plays the select sound through the scene main object before switching to the scene
            // named by the launcher button.
            scene_main_.SendMessage("playSe", "select");
            GameSystem.scene_manager.setScene(in_scene_name, null);
        }
    }
}
