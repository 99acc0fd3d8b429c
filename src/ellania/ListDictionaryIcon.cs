/*
 * A dictionary icon that stores a character id in setIcon and registers loadCallback with the icon
 * manager. When the collection arrives, it creates the sprite component if needed and picks the
 * sprite named icon plus the id padded to eight digits. It then swaps the placeholder for the real
 * icon. setNoneCharacter shows the placeholder sprite instead.
 */
using UnityEngine;

namespace ellania
{
	public class ListDictionaryIcon : BaseIcon
	{
		[SerializeField] private tk2dSprite none_character_ = null;
		[SerializeField] private GameObject item_main_ = null;

		int character_id_	= 0;

		public void setIcon(int in_id)
		{
			character_id_ = in_id;
		
			GameSystem.instance.icon_manager.addUpdateCallback(this.loadCallback);
		}
		public void loadCallback(tk2dSpriteCollectionData in_data)
		{
			if(main_ == null)
			{
				tk2dSprite.AddComponent(main_object_.gameObject, in_data, 9);
			}

			main_ = main_object_.GetComponent<tk2dSprite>();
			int id = character_id_;
			main_.spriteId = main_.GetSpriteIdByName("icon" + id.ToString("D8"));

			_setCharacter();
		}

		public void setNoneCharacter()
		{
			item_main_.SetActive(false);
			none_character_.gameObject.SetActive(true);
			none_character_.SetSprite("icon00000000");
		}

		void _setCharacter()
		{
			none_character_.gameObject.SetActive(false);
			item_main_.SetActive(true);
		}

	}
}
