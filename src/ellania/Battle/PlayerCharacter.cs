/*
 * Declares a Character subtype that adds no members of its own.
 */
using UnityEngine;

namespace ellania.Battle {
public class PlayerCharacter : Character {

}

}
