/*
 * A row of the friend list that shows one FriendData: name, rank, last login text, card rarity,
 * level, icon, style icon and profile message. setItem also picks which of the register button,
 * unregister button or follow icon is visible from the list type and the friend's follow flag.
 * Click handlers forward the row's data to an event listener through SendMessage: to FriendMain
 * when not_friend_main_ is false, to SearchSceneMain when it is true and is_search_main_ is set,
 * and nowhere otherwise. selectUser fills the same display but leaves every button hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Friend
{
	public class FriendItem : BaseItem< FriendData >
	{
		[SerializeField]		private TextMesh name_text_;
		[SerializeField]		private TextMesh time_text_;
		[SerializeField]		private TextMesh user_level_text_;
		[SerializeField]		private SpriteNumber rare_number_;
		[SerializeField]		private tk2dSprite chara_icon_;
		[SerializeField]		private tk2dSprite style_icon_;	
		[SerializeField]		private GameObject regist_button_;
		[SerializeField]		private GameObject unregist_button_;
		[SerializeField]		private GameObject follow_icon_;
		[SerializeField]		private TextMesh level_;
		[SerializeField]		private TextMesh profile_message_;
		[SerializeField]		private tk2dUITweenItem button_tween_;
		/// <summary>
		/// Row height in pixels reported through getHeight; 200 unless set in the inspector.
		/// </summary>
		[SerializeField]		private int height_ = 200;
		
		private bool not_friend_main_ = false;
		private bool		is_search_main_ = false;
		FriendData friend_data_;
		
		public bool not_friend_main { 
			get { return not_friend_main_; } 
			set { not_friend_main_ = value; } }
		
		public bool is_search_main {
			get { return is_search_main_; }
			set { is_search_main_ = value; }
		}
		
		public override int getHeight()
		{
			return height_;
		}
		
		public override void setItem( FriendData in_item )
		{
			// The master character entry for the card's base id supplies the rarity and job type
			// shown below.
			CharacterBase character_base = GameSystem.master_storage.getCharacter( in_item.card.base_id );
			
			friend_data_ = in_item;
			name_text_.text = friend_data_.name;
			user_level_text_.text = friend_data_.rank.ToString();
			time_text_.text = _calculateLastTime( friend_data_.last_time );
			rare_number_.number = character_base.rarity;
			level_.text =friend_data_.card.level.ToString();
			// Newlines are stripped so the profile message fits on one line in the row.
			profile_message_.text = friend_data_.user_message.Replace("\n", string.Empty);
			
			// The base id is zero-padded to eight digits, e.g. base id 123 gives the sprite name
			// "icon00000123".
			chara_icon_.SetSprite(
				string.Format(
					"icon{0:D8}",
				friend_data_.card.base_id ) );
			
			CardUtility.setCharacterStyleIconSprite( style_icon_, (CharacterStyle)character_base.job_type );
			
			// Everything is hidden first, then at most one is shown: the unregister button on the
			// follow list, the register button when the friend is not followed (is_follow 0), else
			// the follow icon if one is assigned.
			regist_button_.SetActive( false );
			unregist_button_.SetActive( false );
			
			if ( follow_icon_ != null ){	follow_icon_.SetActive( false ); }
			
			if ( Singleton<FriendMain>.instance.list_type == ListType.kFollow )
			{
				unregist_button_.SetActive( true );
			}
			else if(friend_data_.is_follow == 0)
			{
				regist_button_.SetActive( true );
			}
			else if ( follow_icon_ != null )
			{
				follow_icon_.SetActive( true );
			}
		}
		
		/// <summary>
		/// Fills the same fields as setItem but leaves the register, unregister and follow icon
		/// hidden.
		/// </summary>
		public void selectUser( FriendData in_item )
		{
			CharacterBase character_base = GameSystem.master_storage.getCharacter( in_item.card.base_id );
			
			friend_data_ = in_item;
			name_text_.text = friend_data_.name;
			user_level_text_.text = friend_data_.rank.ToString();
			time_text_.text = _calculateLastTime( friend_data_.last_time );
			rare_number_.number = character_base.rarity;
			level_.text =friend_data_.card.level.ToString();
			profile_message_.text = friend_data_.user_message.Replace("\n", string.Empty);
			chara_icon_.SetSprite(
				string.Format(
					"icon{0:D8}",
				friend_data_.card.base_id ) );
			
			CardUtility.setCharacterStyleIconSprite( style_icon_, (CharacterStyle)character_base.job_type );
			
			regist_button_.SetActive( false );
			unregist_button_.SetActive( false );
			
			if ( follow_icon_ != null ){	follow_icon_.SetActive( false );}
		}
		
		public void buttonOn( bool enabled )
		{
			button_tween_.enabled = enabled;
		}
		
		protected override void onClick()
		{
			// Taps only select a user inside the friend scene; in other contexts the click does
			// nothing.
			if (not_friend_main_ == false)
			{
				Singleton<FriendMain>.instance.event_listener.	 SendMessage( "_select", friend_data_ );
			}
		}
		
		protected void Profill()
		{
			// Disables this component before forwarding, whichever branch runs.
			this.enabled = false;
			if (not_friend_main_ == false)
			{
				Singleton<FriendMain>.instance.event_listener.	SendMessage( "_profill", friend_data_ );
			}
			else if(is_search_main_ == true)
			{
				Singleton<SearchSceneMain>.instance.event_listener.	SendMessage( "_profill", friend_data_ );
			}
		}
		/// <summary>
		/// Writes the friend's message, wrapped by formatProfileText, into the profile text of
		/// whichever scene this row belongs to.
		/// </summary>
		public void _pushProfill( FriendData in_data )
		{
			if (not_friend_main_ == false)
			{
				string message = formatProfileText( in_data.user_message );			
				Singleton<FriendMain>.instance.profill_text.text = message;
			}
			else if(is_search_main_ == true)
			{
				string message = formatProfileText( in_data.user_message );			
				Singleton<SearchSceneMain>.instance.profill_text.text = message;
			}
		}
		
		private void _pushCharacter()
		{
			if (not_friend_main_ == false)
			{
				Singleton<FriendMain>.instance.event_listener.	SendMessage( "_goCharacter", friend_data_ );
			}
			else if(is_search_main_ == true)
			{
				Singleton<SearchSceneMain>.instance.event_listener.	SendMessage( "_goCharacter", friend_data_ );
			}
		}
		
		private string formatProfileText( string in_text )
		{
			string Text = in_text;
			// Only texts longer than 12 characters get a break, e.g. 15 characters become 12, a
			// newline, then 3; exactly 12 stays unchanged.
			if ( 12 < Text.Length )
			{
				Text = Text.Insert( 12, "\n" );
			}
			return Text;
		}
		
		
		protected void _down()
		{
		}
		
		protected void _up()
		{
		}
		
		protected void Start()
		{
		}
		
		/// <summary>
		/// Turns the stored last-login time into display text through TimeLimitCalculation.
		/// </summary>
		private string _calculateLastTime( long in_time )
		{
			TimeLimitCalculation	calc = new TimeLimitCalculation();
			return calc.getLastLoginText( in_time );
		}
		
		///////////////////////////////////////
		private void _adoidanceAOTCompileError() {
			List< KeyValuePair< FriendData, Transform > > list_ = new List< KeyValuePair< FriendData, Transform > >();
			
			
		}
	}
}
