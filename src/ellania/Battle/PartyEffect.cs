/*
 * Keeps the party's integer guts modifier, built with base 0 and an addition function; RemoveAll
 * clears all of its registered nodes.
 */
using UnityEngine;

namespace ellania.Battle {
public class PartyEffect {

    private BattleEffectParameter< int > guts_fixed_ = null;

    public BattleEffectParameter< int > guts_fixed { get { return guts_fixed_; } }

    public void Initialize() {
        guts_fixed_ = new BattleEffectParameter< int >( 0, AdditionInt );
    }

    // 登録した全てのエフェクトを削除
    public void RemoveAll() {
        guts_fixed_.RemoveAllNode();
    }

    static private int AdditionInt( int lhs, int rhs ) {
        return lhs + rhs;
    }
}

}
