/*
 * Requests the album card list from the server when its PlayMaker state is entered. On success it
 * copies the returned entries onto the dictionary scene singleton and then hands the response to
 * the base state's handling. A failure goes straight to the base handling.
 */
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

using ellania.Portal;
using ellania.State;

namespace ellania.CharacterDictionary
{
	[ActionCategory("Menu/CharacterDictionary")]
	public class CharacterDictionaryConnectionState : ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request(AlbumCardListRequest.Create(0));
		}
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			if (in_response == null)
			{
				Debug.LogError("***** in_response is null *****");
				return;
			}
			AlbumCardListResponse albumCardListResponse = in_response as AlbumCardListResponse;
			CharacterDictionaryMain instance = Singleton<CharacterDictionaryMain>.instance;
			if (albumCardListResponse.list == null)
			{
				Debug.LogError("***** list is null *****");
			}
			// A null list is logged above but still replaced with an empty list, so code that
			// later iterates character_album_data gets an empty collection rather than null.
			instance.character_album_data = albumCardListResponse.list != null ? new List<CharacterAlbumData>(albumCardListResponse.list) : new List<CharacterAlbumData>();
			// The base success handling runs only after the album data is stored.
			base._requestSuccess(in_response);
		}
		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
