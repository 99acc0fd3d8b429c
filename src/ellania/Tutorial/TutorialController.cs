/*
 * Static hub that holds the current tutorial step and the shared tutorial UI objects. While a step
 * counts as a tutorial, it routes scene changes and timing checks to a TutorialObject.
 * createTutorialObject builds one "Tutorial" root under GameSystem with a hit-mask object and
 * several hidden prefab instances loaded from Resources; the getters hand these out and need that
 * root to exist first. Per-scene popup flags are stored as '0'/'1' characters in the user's
 * tutorial_status string, indexed by TutorialScene value. addSequence steps the sequence forward
 * and switches it to End once it passes QuestList_55.
 */
using UnityEngine;
using ellania;
using ellania.Adventure;

namespace ellania.Tutorial
{
    static public class TutorialController
    {
        static public class Sequence { // steps named after their story scene
            public const TutorialSequence ADV_2005004_END_FIRST_STORY = TutorialSequence.BattleC_ResultAdv;
        }

        /// <summary>
        /// Scene most recently passed to isTutorialPopup; finish marks this scene as seen, and
        /// before any call it holds the enum's default value.
        /// </summary>
        static TutorialScene scene_id_;

        /// <summary>
        /// Current tutorial step; createTutorialObject never overwrites it with End, so only
        /// addSequence sets End after startup.
        /// </summary>
        static private TutorialSequence sequential_id_ = TutorialSequence.End;

        /// <summary>
        /// Root component of the tutorial objects; while it is non-null, createTutorialObject
        /// returns without building anything.
        /// </summary>
        static private TutorialObject tutorial_object_;

        static private GameObject hit_mask_object_;

        static private GameObject arrow_object_;

        static private GameObject window_object_;

        static private GameObject class_icon_object_;

        static private GameObject accent_frame_object_;

        static private GameObject image_object_;

        static private GameObject popup_window_object_;
        
        static private GameObject caltavan_icon_object_;

        static private AdventureController adventure_controller_;

        /// <summary>
        /// A step counts as a tutorial when its enum value is below QuestList_55, or when it is
        /// BattlePiece; QuestList_55 itself returns false.
        /// </summary>
        static public bool isTutorial(TutorialSequence in_sequential_id)
        {
            if ((int)in_sequential_id < (int)TutorialSequence.QuestList_55)
            {
                return true;
            }

            if (in_sequential_id == TutorialSequence.BattlePiece)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the listed scenes can report a pending popup, and they do so when their character
        /// in tutorial_status is '0'; for example, index 3 of "0010" is '0', so the result is true.
        /// </summary>
        static public bool isTutorialPopup(TutorialScene in_tutorial_scene)
        {
            string status = GameSystem.instance.game_data.user_data.tutorial_status;

            // Recorded before the scene check, so finish targets this scene even when this call
            // returned false.
            scene_id_ = in_tutorial_scene;

            if (scene_id_ == TutorialScene.Slot || scene_id_ == TutorialScene.Pvp
                || scene_id_ == TutorialScene.Friends
                || scene_id_ == TutorialScene.Training || scene_id_ == TutorialScene.Awakening
                || scene_id_ == TutorialScene.BattlePieceTraining || scene_id_ == TutorialScene.BattlePieceEquip
                || scene_id_ == TutorialScene.BossBattle
            )
            {
                // The status string must be longer than the scene's enum value, or this indexing
                // throws.
                return status[(int)scene_id_] == '0';
            }
            return false;
        }

        /// <summary>
        /// Strings are immutable, so the flag is set on a char copy and a new string is stored
        /// back; for example "0010" at index 1 becomes "0110".
        /// </summary>
        static public void setTutorialPopup(TutorialScene in_tutorial_scene)
        {
            string status = GameSystem.instance.game_data.user_data.tutorial_status;

            char[] status_chars = status.ToCharArray();
            status_chars[(int)in_tutorial_scene] = '1';
            GameSystem.instance.game_data.user_data.tutorial_status = new string(status_chars);
        }

        /// <summary>
        /// Relies on an earlier isTutorialPopup call to choose which scene gets marked.
        /// </summary>
        static public void finish()
        {
            setTutorialPopup(scene_id_);
        }

        static public TutorialSequence sequential_id
        {
            get { return sequential_id_; }
        }

        /// <summary>
        /// Passing End only makes sure the objects exist and keeps the current step; any other
        /// value becomes the current step even when the objects already exist.
        /// </summary>
        static public void createTutorialObject(TutorialSequence in_sequential_id, TutorialQuestEntryResponse in_data)
        {
            if (in_sequential_id != TutorialSequence.End)
            {
                sequential_id_ = in_sequential_id;
            }

            // Built only once: a later call keeps the existing objects and does not replace their
            // data.
            if (tutorial_object_ != null)
            {
                return;
            }

            GameObject object_tutorial = new GameObject("Tutorial");
            // The root takes GameSystem's layer, and each child below is given the same layer or
            // parented under the root.
            object_tutorial.layer = GameSystem.instance.gameObject.layer;
            object_tutorial.transform.parent = GameSystem.instance.transform;
            tutorial_object_ = object_tutorial.AddComponent<TutorialObject>();
            if (tutorial_object_.data == null)
            {
                tutorial_object_.data = in_data;
            }

            hit_mask_object_ = new GameObject("TutorialHitMaskObject");
            hit_mask_object_.transform.parent = object_tutorial.transform;
            hit_mask_object_.layer = object_tutorial.layer;
            hit_mask_object_.AddComponent<tk2dUIItem>();
            // The collider and the FadeQuad are both 1000 by 1300, so the fade area matches the
            // area the collider covers.
            BoxCollider2D collider = hit_mask_object_.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(1000, 1300);
            FadeQuad st_quad = hit_mask_object_.AddComponent<FadeQuad>();
            st_quad.size_x = collider.size.x;
            st_quad.size_y = collider.size.y;
            hit_mask_object_.SetActive(false);

            // Each prefab instance is parented under the root and hidden; the getters return
            // these, and destroying the root removes them all together.
            arrow_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_arrow")) as GameObject;
            arrow_object_.transform.parent = object_tutorial.transform;
            arrow_object_.SetActive(false);

            window_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_window")) as GameObject;
            window_object_.transform.parent = object_tutorial.transform;
            window_object_.SetActive(false);

            class_icon_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_icon")) as GameObject;
            class_icon_object_.transform.parent = object_tutorial.transform;
            class_icon_object_.SetActive(false);

            accent_frame_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_accent_frame")) as GameObject;
            accent_frame_object_.transform.parent = object_tutorial.transform;
            accent_frame_object_.SetActive(false);

            image_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_image")) as GameObject;
            image_object_.transform.parent = object_tutorial.transform;
            image_object_.SetActive(false);

            popup_window_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_popup_window")) as GameObject;
            popup_window_object_.AddComponent<AndroidBackKey>();
            popup_window_object_.transform.parent = object_tutorial.transform;
            // The popup window is the only instance given an offset, 46 units below the root.
            popup_window_object_.transform.localPosition = new Vector3(0, -46, 0);
            popup_window_object_.SetActive(false);
            
            caltavan_icon_object_ = GameObject.Instantiate(Resources.Load("TutorialData/tutorial_caltavan_skill_icon")) as GameObject;
            caltavan_icon_object_.transform.parent = object_tutorial.transform;
            caltavan_icon_object_.SetActive(false);
        }

        /// <summary>
        /// Destroying the root also destroys every child created under it, including the adventure
        /// object when it was parented here.
        /// </summary>
        static public void destroyTutorialObject()
        {
            if (tutorial_object_ != null)
            {
                GameObject.Destroy(tutorial_object_.gameObject);
                tutorial_object_ = null;
            }
        }
        /// <summary>
        /// Needs the tutorial root to exist, because the adventure object is parented under it; it
        /// starts hidden and is built once until destroyTutorialAdventureObject clears it.
        /// </summary>
        static public void createTutorialAdventureObject()
        {
            if (adventure_controller_ == null)
            {
                GameObject object_adventure = (GameObject)GameObject.Instantiate(Resources.Load("TutorialData/tutorial_adventure"));
                object_adventure.transform.parent = tutorial_object_.transform;
                object_adventure.SetActive(false);
                adventure_controller_ = object_adventure.GetComponent<AdventureController>();
            }
        }
        static public void destroyTutorialAdventureObject()
        {
            if (adventure_controller_ != null)
            {
                GameObject.Destroy(adventure_controller_.gameObject);
                adventure_controller_ = null;
            }
        }

        /// <summary>
        /// Advances to the next enum value; once the value goes past QuestList_55 it becomes End,
        /// for example QuestList_55 plus one turns into End.
        /// </summary>
        static public void addSequence()
        {
            sequential_id_ = sequential_id_ + 1;
            if ((int)sequential_id_ > (int)TutorialSequence.QuestList_55)
            {
                sequential_id_ = TutorialSequence.End;
            }
        }

        /// <summary>
        /// An index outside drama_list falls back to entry 0, for example -1 or Length; this needs
        /// the tutorial root and a non-empty drama_list.
        /// </summary>
        static public DramaData getDramaData(InGameDramaID in_drama_data_idx)
        {
            int index = (int)in_drama_data_idx;
            if (index < 0 || index >= tutorial_object_.data.drama_list.Length)
            {
                index = 0;
            };
            return tutorial_object_.data.drama_list[index];
        }

        /// <summary>
        /// Needs createTutorialObject to have run first, since tutorial_object_ is dereferenced
        /// directly.
        /// </summary>
        static public GameObject getTutorialObject()
        {
            return tutorial_object_.gameObject;
        }

        static public GameObject getHitMaskObject()
        {
            return hit_mask_object_;
        }

        static public GameObject getArrowObject()
        {
            return arrow_object_;
        }

        static public GameObject getWindowObject()
        {
            return window_object_;
        }

        static public GameObject getClassIconObject()
        {
            return class_icon_object_;
        }

        static public GameObject getAccentFrameObject()
        {
            return accent_frame_object_;
        }

        static public GameObject getImageObject()
        {
            return image_object_;
        }

        static public GameObject getPopupWindowObject()
        {
            return popup_window_object_;
        }

        static public GameObject getCaltavanIconObject()
        {
            return caltavan_icon_object_;
        }

        static public AdventureController getAdventureController()
        {
            return adventure_controller_;
        }

        /// <summary>
        /// Outside a tutorial step the scene manager switches scenes directly; during a step
        /// without a root, the request is dropped; otherwise TutorialObject decides, given the
        /// current step.
        /// </summary>
        static public void setScene(string in_scene_name, object in_param = null)
        {
            if (!isTutorial(sequential_id_))
            {
                GameSystem.scene_manager.setScene(in_scene_name, in_param);
                return;
            }
            if (tutorial_object_ == null)
            {
                return;
            }

            tutorial_object_.setScene(sequential_id_, in_scene_name, in_param);
        }

        /// <summary>
        /// Logs every call, but forwards the timing only during a tutorial step that has a root
        /// object.
        /// </summary>
        static public void checkTiming(TutorialTiming in_timing)
        {
            Debug.Log( "Controller checkTiming( "+ in_timing +" ) "+sequential_id_);
            if (!isTutorial(sequential_id_))
            {
                return;
            }

            if (tutorial_object_ == null)
            {
                return;
            }

            tutorial_object_.checkTiming(sequential_id_, in_timing);
        }
    }
}
