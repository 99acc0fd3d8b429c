/*
 * Read-only view of a saved game's metadata: open state, file name, description, cover image URL,
 * play time and last change.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>Metadata about a saved game.</summary>
	public interface ISavedGameMetadata
	{
		bool IsOpen {
			get;
		}

		string Filename {
			get;
		}

		string Description {
			get;
		}

		string CoverImageURL {
			get;
		}

		TimeSpan TotalTimePlayed {
			get;
		}

		DateTime LastModifiedTimestamp {
			get;
		}
	}
}
