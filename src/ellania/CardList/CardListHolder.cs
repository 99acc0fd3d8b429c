/*
 * Card list screen built on CharacterListHolder. createList builds icons from the game's card
 * list, then fills in counts, sort order and other-set markers before spawning. In lock mode a tap
 * flips a card's lock locally. The change is queued in lock_list_ or unlock_list_, and the two
 * lists together are capped at 100 entries. Outside lock mode a tap saves the scroll position and
 * sends "Back" with character info as the next scene. Toggling lock mode fades an overlay, and the
 * lock button stays disabled until the fade callback fires.
 */
using UnityEngine;
using System.Collections;

namespace ellania.CardList
{
	public class CardListHolder : CharacterListHolder<CardListMain>
	{
		#region serialize member

		[SerializeField]
		private GameObject lock_button_obj_;
		[SerializeField]
		private Transform other_set_object_;
		[SerializeField]
		private FadeQuad fade_quad_;
		
		[SerializeField]
		private TextMesh card_count_;
		[SerializeField]
		private TextMesh card_max_;

		[SerializeField]
		private AndroidBackKey  android_back_key_;

		#endregion

		#region private member

		/// <summary>
		/// Pending lock and unlock card ids. Tapping a card back removes it from the other list, so
		/// a card sits in at most one of them.
		/// </summary>
		private ArrayList lock_list_ = new ArrayList();
		private ArrayList unlock_list_ = new ArrayList();

		public ArrayList lock_list
		{
			get { return lock_list_;	}
		}

		public ArrayList unlock_list
		{
			get { return unlock_list_;	}
		}

		public AndroidBackKey android_back_key
		{
			get{ return android_back_key_; }
		}

		#endregion

		#region public member

		public void registAndroidBackKeyEvent()
		{
			android_back_key_.back += _back;
		}

		public void unregistAndroidBackKeyEvent()
		{
			android_back_key_.back -= _back;
		}

		public void createList()
		{
			GameData game_data = GameSystem.instance.game_data;
			character_list.createCharacterList( game_data.card_list_ );
			
			updateListCount();

			setSort();

			setOtherSet();
			
			character_list.startSpawn();
		}
		
		public void updateListCount()
		{
			// Current count is the number of icons in the list; the maximum comes from user data.
			card_count_.text = character_list_.character_list.Count.ToString();
			card_max_.text = GameSystem.instance.game_data.user_data.character_card_max.ToString();
		}

		#endregion

		#region private member function

		protected override void _pushIconEvent( ListCharacterIcon in_icon )
		{
			se_holder_.playSe( "select" );
			if( lock_mode_ )
			{
				// Target lock state: 0 becomes 1, and any other value becomes 0.
				int lock_value = in_icon.card_entity.base_.is_lock == 0 ? 1 : 0;

				bool is_lock_count_over = false;

				long card_id = in_icon.card_entity.base_.card_id;
				// Locking cancels a pending unlock for the card if there is one, otherwise it
				// queues a lock. Cancelling is allowed even at the cap.
				if( lock_value != 0 )
				{
					if( unlock_list_.IndexOf( card_id ) < 0 )
					{
						// Example: 60 pending locks plus 40 pending unlocks makes 100, so a new
						// entry is refused and "OverLockCount" is sent.
						if( ( lock_list_.Count + unlock_list_.Count ) < 100 )
						{
							lock_list_.Add( card_id );
						}
						else
						{
							is_lock_count_over = true;
						}
					}
					else
					{
						unlock_list_.Remove( card_id );
					}
				}
				else
				{
					if( lock_list_.IndexOf( card_id ) < 0 )
					{
						if( ( lock_list_.Count + unlock_list_.Count ) < 100 )
						{
							unlock_list_.Add( card_id );
						}
						else
						{
							is_lock_count_over = true;
						}
					}
					else
					{
						lock_list_.Remove( card_id );
					}
				}

				// The icon and the card's is_lock change only when the toggle was recorded.
				if( !is_lock_count_over )
				{
					in_icon.card_entity.base_.is_lock = lock_value;
					in_icon.setLockIcon( true );
					CharacterLockButton lock_button = in_icon.gameObject.GetComponentInChildren<CharacterLockButton>();
					lock_button.setLock( lock_value == 0 ? false : true );
				}
				else
				{
					Singleton<CardListMain>.instance.main_fsm.SendEvent( "OverLockCount" );
				}
			}
			else
			{
				// Outside lock mode the tap saves the scroll value, sets "CharacterInfomation"
				// with the tapped card as the next scene, and leaves through the FSM's "Back".
				CardListData list_data = new CardListData();
				list_data.scroll_value_ = character_list_.scroll_area.Value;

				CharacterInfo.CharacterInfoData data = new CharacterInfo.CharacterInfoData();
				data.prev_param = list_data;
				data.temp_card_data = in_icon.card_entity.base_;
				Singleton<CardListMain>.instance.next_scene_name = "CharacterInfomation";
				Singleton<CardListMain>.instance.next_scene_param = data;
				Singleton<CardListMain>.instance.main_fsm.SendEvent( "Back" );
			}
		}

		protected override void _setLock( bool in_lock_mode )
		{
			se_holder_.playSe( "select" );
			foreach( var character in character_list_.character_list )
			{			
				// The lock-button callback is added when entering lock mode and removed when
				// leaving it.
				if( in_lock_mode )
				{
					character.setCallback += setLockButtonCallback;
				}
				else
				{
					character.setCallback -= setLockButtonCallback;
				}
				
				// Icon colliders are disabled for as long as lock mode is on.
				character.is_enable_collider = !in_lock_mode;
			}
			character_list_.force_update = true;
			
			// The lock button stays disabled until the fade reaches its target, and one of the two
			// callbacks below re-enables it.
			lock_button_.GetComponent<BoxCollider2D>().enabled = false;

			fade_quad_.gameObject.SetActive( true );
			if( in_lock_mode )
			{
				// Lock mode dims the screen to half alpha, and leaving it fades back to zero and
				// then hides the quad.
				fade_quad_.FadeAlphaTo( 0.5f, fadeoutHalfCallback );
			}
			else
			{
				fade_quad_.FadeAlphaTo( 0.0f, fadeinHalfCallback );
			}
		}

		private void setOtherSet()
		{
			// Only cards that CardUtility.checkOtherSet flags get the marker callback.
			foreach( var character in character_list_.character_list )
			{
				bool other_set = CardUtility.checkOtherSet(character.card_entity.base_.card_id, true);
				if( other_set )
				{
					character.setCallback += setOtherSetCallback;
				}
			}
		}
		
		private void setLockButtonCallback( ListCharacterIcon in_icon )
		{
			// Attaches a lock button instance to the icon, links it back to the icon and shows the
			// card's current lock state.
			GameObject obj = in_icon.createAtachObject( lock_button_obj_ );
			CharacterLockButton button = obj.GetComponent<CharacterLockButton>();
			button.owner = in_icon;
			
			button.setLock( in_icon.card_entity.base_.is_lock == 0 ? false : true );
			button.setEnable( true );
		}

		private void setOtherSetCallback( ListCharacterIcon in_icon )
		{
			in_icon.createAtachObject( other_set_object_.gameObject );
		}
		
		private void fadeoutHalfCallback()
		{
			lock_button_.GetComponent<BoxCollider2D>().enabled = true;
		}

		private void fadeinHalfCallback()
		{
			lock_button_.GetComponent<BoxCollider2D>().enabled = true;
			fade_quad_.gameObject.SetActive( false );
		}

		#endregion
		
		#region MonoBehaviour override function

		private void Start()
		{
			// Sound effects go through CardListMain once Start has run.
			se_holder_ = Singleton<CardListMain>.instance;
		}

		#endregion
	}

}  // namespace ellania.CardList
