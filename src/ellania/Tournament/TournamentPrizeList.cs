/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace ellania.Tournament {
	public class TournamentPrizeList : MonoBehaviour {
	}
}
