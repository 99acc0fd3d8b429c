/*
 * Keeps a row of pooled sprite objects that grows and shrinks from its newest end. initialize must
 * run first to create the pool. spawn takes objects from the pool, places each at index_ times
 * offset_ along x according to spawn_type_, and pushes it on a stack. despawn and allDespawn pop
 * from that stack, so the newest objects go back first and index_ counts down with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

namespace ellania.RaidBoss {
    /// <summary>
    /// 精霊リスト
    /// </summary>
    public class SpiritList : MonoBehaviour {
        private enum SpawnType {
            eCenter,
            eRight,
            eLeft,
        };

        [SerializeField]
        private GameObject sprit_object_;

        [SerializeField]
        private Transform parent_;

        [SerializeField]
        private float offset_;

        [SerializeField]
        private SpawnType spawn_type_ = SpawnType.eLeft;

        [SerializeField]
        private Vector3 scale_ = Vector3.one;

        /// <summary>
        /// スポーンプール
        /// </summary>
        private SpawnPool spawn_pool_;

        /// <summary>
        /// スポーン時の要素
        /// </summary>
        private System.Collections.Stack sprit_stack_ = new System.Collections.Stack();

        /// <summary>
        /// スポーンしたオブジェクトに入る番号
        /// </summary>
        private int index_ = 0;

        /// <summary>
        /// initialize.
        /// </summary>
        public void initialize() {
            // The pool name joins the prefab name with this GameObject's name, so lists on
            // differently named objects get separate pools.
            spawn_pool_ = PoolManager.Pools.Create(sprit_object_.name + name);
            spawn_pool_.CreatePrefabPool(new PrefabPool(sprit_object_.transform));
        }

        /// <summary>
        /// スポーン.
        /// </summary>
        /// <param name="spawn_num">スポーンするオブジェクトの数</param>
        public void spawn(int spawn_num) {
            for (int i = 0; i < spawn_num; i++) {
                Transform spawn_object       = spawn_pool_.Spawn(sprit_object_.name);
                tk2dSprite spawn_sprite      = spawn_object.GetComponent<tk2dSprite>();
                spawn_sprite.scale           = scale_;
                // Objects are renamed with index_, so the fourth live object gets the prefab name
                // followed by 3.
                spawn_object.name            = sprit_object_.name + index_;
                spawn_object.parent          = parent_;                
                switch( spawn_type_ ){
                case SpawnType.eCenter:
                    // With offset_ 10, the third object (index_ 2) sits at x 20 and the parent
                    // moves to x -10, which keeps the row centred. eRight steps in negative x,
                    // eLeft in positive x, and all three use z -5.
                    spawn_object.localPosition   = new Vector3(index_ * offset_, 0, -5f);
                    spawn_object.parent.localPosition = new Vector3(index_ * -offset_ / 2.0f, spawn_object.parent.localPosition.y, spawn_object.parent.localPosition.z);
                    break;
                case SpawnType.eRight:
                    spawn_object.localPosition   = new Vector3(index_ * -offset_, 0, -5f);
                    break;
                case SpawnType.eLeft:
                    spawn_object.localPosition   = new Vector3(index_ * offset_, 0, -5f);
                    break;
                default:
                    break;
                }

                spawn_object.gameObject.SetActive(true);

                // The stack holds boxed pairs of index and transform, so each pop must cast back
                // to this exact type.
                KeyValuePair<int, Transform> spawn_key   = new KeyValuePair<int, Transform>(index_, spawn_object);

                sprit_stack_.Push(spawn_key);
                ++index_;
            }
        }

        /// <summary>
        /// デスポーン.
        /// </summary>
        /// <param name="despawn_num">デスポーンするオブジェクトの数</param>
        public void despawn(int despawn_num) {
            if (sprit_stack_.Count <= 0) return;

            // Requests larger than the stack are clamped, so despawn(5) with 3 live objects
            // removes 3.
            if (sprit_stack_.Count < despawn_num) {
                despawn_num = sprit_stack_.Count;
            }

            for( int i = 0; i < despawn_num; i++ ){
                KeyValuePair<int,Transform> despawn_key = ( KeyValuePair<int,Transform> )sprit_stack_.Pop();

                spawn_pool_.Despawn(despawn_key.Value);

                // 生成した数を減らす.
                --index_;

                // In centre mode each removal moves the parent back by half an offset, which
                // undoes spawn's shift, and sets the parent's z to -1.
                if (spawn_type_ == SpawnType.eCenter)
                    parent_.localPosition = new Vector3(parent_.localPosition.x + offset_ / 2.0f , parent_.localPosition.y, -1f);

            }
        }

        /// <summary>
        /// Pops every object and returns it to the pool, leaving index_ back at its starting value;
        /// the parent position is not changed here.
        /// </summary>
        public void allDespawn(){
            int sprit_stack_num = sprit_stack_.Count;

            if (sprit_stack_num <= 0) return;

            for (int i = 0; i < sprit_stack_num; i++) {
                KeyValuePair<int, Transform> despawn_key = (KeyValuePair<int, Transform>)sprit_stack_.Pop();

                spawn_pool_.Despawn(despawn_key.Value);

                // 生成した数を減らす.
                --index_;
            }
        }

        /// <summary>
        /// This moves the pool's own transform, not parent_, which still holds the spawned row.
        /// </summary>
        public void setParent(Transform in_parent_trans){
            spawn_pool_.transform.parent        = in_parent_trans;           
        }            

        #region property
        public int index { get { return index_; } }
        public System.Collections.Stack stack { get { return sprit_stack_; } }
        #endregion
    }
} // namespace RaidBoss
