/*
 * Builds a two-column list of ability cards won in battle and reveals them one by one. createList
 * creates three spawn pools, spawns an item, an effect and a chest object per card under
 * area_parent_, hides the names and lays the objects out. startEnableEvent then reveals each card
 * in turn and calls back once all are shown. forcedEnable cuts the reveal short, after which every
 * remaining card is shown at once. deleteList returns all spawned objects to their pools and
 * empties the lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ellania.Sell;

namespace ellania {
    public class BattleResultAbilityList : MonoBehaviour {
        // 定数・列挙子
        public delegate void Callback ();// 終了コールバック

        // 変数
        [SerializeField]
        private int
            space_x_ = 300; // ポジション横幅
        /// <summary>
        /// Negative, so each new row sits lower; _setIconPosition uses both spacings as a grid.
        /// </summary>
        [SerializeField]
        private int
            space_y_ = -80; // ポジション縦幅

        /// <summary>
        /// The item, effect and chest lists are filled together in createList, so index i refers to
        /// the same card in each list and in list_card_.
        /// </summary>
        protected List<SellAbilityItem>
            list_item_ = new List<SellAbilityItem>();
        // アイテム本体リスト
        protected List<GameObject>
            list_effect_ = new List<GameObject>();
        // エフェクト本体リスト
        protected List<GameObject>
            list_treasure_ = new List<GameObject>();
        // 宝箱本体リスト

        [SerializeField]
        private Transform
            area_parent_;
        // リスト配置エリア

        [SerializeField]
        private Transform
            prefabs_item_;
        // アイテム本体
        [SerializeField]
        private Transform
            prefabs_effect_;
        // エフェクト本体
        [SerializeField]
        private Transform
            prefabs_treasure_;
        // 宝箱

        private PathologicalGames.SpawnPool
            pool_item_;
        private PathologicalGames.SpawnPool
            pool_effect_;
        private PathologicalGames.SpawnPool
            pool_treasure_;

        /// <summary>
        /// Kept so the reveal can build each card's name from its data.
        /// </summary>
        protected CardData[]
            list_card_;

        /// <summary>
        /// Set by forcedEnable or at the end of the reveal; the reveal loop checks it before each
        /// step.
        /// </summary>
        private bool
            is_end_;
        // 演出終了フラグ

        // 関数

        //===================================
        /// <summary>【生成】生成</summary>
        // in_data_list: 獲得カードリスト
        //===================================
        public void createList( CardData[] in_data_list ) {
            // 元情報を保存
            list_card_ = in_data_list;

            // プール生成
            pool_item_ = PathologicalGames.PoolManager.Pools.Create( "AbilityList" );
            // Pools are created under these fixed names, and Spawn below requests each prefab by
            // its name.
            pool_item_.CreatePrefabPool( new PathologicalGames.PrefabPool( prefabs_item_ ) );

            pool_effect_ = PathologicalGames.PoolManager.Pools.Create( "AbilityEffect" );
            pool_effect_.CreatePrefabPool( new PathologicalGames.PrefabPool( prefabs_effect_ ) );

            pool_treasure_ = PathologicalGames.PoolManager.Pools.Create( "AbilityTreasure" );
            pool_treasure_.CreatePrefabPool( new PathologicalGames.PrefabPool( prefabs_treasure_ ) );

            // 一覧生成
            foreach ( CardData data in list_card_ ) {
                // 本体
                Transform transform_item = pool_item_.Spawn( prefabs_item_.name );
                transform_item.parent = area_parent_;
                transform_item.gameObject.layer = area_parent_.gameObject.layer;
                ScriptHelper.SetLayerAllChildren( transform_item.gameObject.transform, area_parent_.gameObject.layer );

                // Each item starts with a placeholder name, hidden type text and its collider
                // disabled.
                SellAbilityItem item_object = transform_item.GetComponent<SellAbilityItem>();
                item_object.setItem(new SellCardEntity( data ));
                item_object.ability_name.text = "？？？？？";
                item_object.type_text.gameObject.SetActive( false );
                item_object.item_collider.enabled = false;

                list_item_.Add( item_object );

                // エフェクト
                Transform transform_effect = pool_effect_.Spawn( prefabs_effect_.name );
                transform_effect.parent = area_parent_;
                transform_effect.gameObject.layer = area_parent_.gameObject.layer;
                ScriptHelper.SetLayerAllChildren( transform_effect.gameObject.transform, area_parent_.gameObject.layer );

                // Effects start hidden and are switched on by the reveal; chests start visible.
                transform_effect.gameObject.SetActive( false );

                list_effect_.Add( transform_effect.gameObject );

                // 宝箱
                Transform transform_treasure = pool_treasure_.Spawn( prefabs_treasure_.name );
                transform_treasure.parent = area_parent_;
                transform_treasure.gameObject.layer = area_parent_.gameObject.layer;
                ScriptHelper.SetLayerAllChildren( transform_treasure.gameObject.transform, area_parent_.gameObject.layer );

                list_treasure_.Add( transform_treasure.gameObject );
            }

            // ポジション更新
            _setIconPosition();
        }

        //===================================
        /// <summary>【生成】削除</summary>
        //===================================
        public void deleteList() {
            // 全て戻す
            pool_item_.DespawnAll();
            pool_effect_.DespawnAll();
            pool_treasure_.DespawnAll();

            // Emptying the lists lets a later createList start indexing from 0 again.
            list_item_.Clear();
            list_effect_.Clear();
            list_treasure_.Clear();
        }

        //===================================
        /// <summary>【演出】イベント開始</summary>
        // in_callback: コールバック
        //===================================
        public void startEnableEvent( Callback in_callback ) {
            StartCoroutine( enableEvent( in_callback ) );
        }

        //===================================
        /// <summary>【演出】イベント終了（演出スキップからの強制処理）</summary>
        //===================================
        public void forcedEnable() {
            // Only sets the flag; the running reveal stops at its next check and then shows
            // everything.
            is_end_ = true;
        }

        //-----------------------------------
        /// <summary>【演出】コルーチンを利用【コルーチン】</summary>
        // in_callback: コールバック
        //-----------------------------------
        private IEnumerator enableEvent( Callback in_callback ) {
            // アイコン等演出終了を待つ
            yield return new WaitForSeconds( 1.0f );

            // 演出開始
            for ( int i = 0 ; i < list_item_.Count ; i++ ) {
                // 演出中止
                if ( is_end_ ) {
                    break;
                }

                // エフェクトの再生
                list_effect_[ i ].SetActive( true );
                // Per card: the effect turns on and the chest off, 0.1 s later the name and type
                // appear, then 0.5 s passes before the next card. WaitForSeconds follows
                // Time.timeScale. Example: four cards take 1 + 4 × 0.6 = 3.4 s.
                list_treasure_[ i ].SetActive( false );

                yield return new WaitForSeconds( 0.10f );

                // 演出中止
                if ( is_end_ ) {
                    break;
                }

                // カード名表示
                SellCardEntity item_data = new SellCardEntity( list_card_[ i ] );
                // The real name is read from a new SellCardEntity built from the stored card data.
                list_item_[ i ].ability_name.text = item_data.ability_.name;

                list_item_[ i ].type_text.gameObject.SetActive( true );

                yield return new WaitForSeconds( 0.50f );
            }

            // 演出エラー時の処理
            // 途中で止まってしまった場合は全てを描画してしまう。
            // カードに名前を表示させる
            for ( int i = 0 ; i < list_item_.Count ; i++ ) {
                // Runs whether or not the loop was cut short, so every chest is hidden and every
                // name is shown; the effects are left as they are.
                list_treasure_[ i ].SetActive( false );

                SellCardEntity item_data = new SellCardEntity( list_card_[ i ] );
                list_item_[ i ].ability_name.text = item_data.ability_.name;

                list_item_[ i ].type_text.gameObject.SetActive( true );
            }

            is_end_ = true;

            // The callback runs only after every card is shown.
            in_callback();

            yield return null;
        }

        //-----------------------------------
        /// <summary>【演出】表示位置データの更新</summary>
        //-----------------------------------
        private void _setIconPosition() {
            // Fills two columns left to right and then downward: x = space_x_ × (i % 2) and y =
            // space_y_ × (i / 2) with integer division. Example: with 300 and -80, card 3 goes to
            // (300, -80) and card 4 to (0, -160).
            for ( int i = 0 ; i < list_item_.Count ; i++ ) {
                SellAbilityItem item = list_item_[ i ];
                
                float x = space_x_ * ( i % 2 );
                float y = space_y_ * ( i / 2 );

                item.gameObject.transform.localPosition = new Vector3( x, ( y + 0.0f ), 0.0f );

            }

            for ( int i = 0 ; i < list_treasure_.Count ; i++ ) {
                GameObject item = list_treasure_[ i ];

                // Chests use the same grid shifted by -97 on x, at z -10.
                float x = ( space_x_ * ( i % 2 ) ) + ( -105 + 8 );
                float y = space_y_ * ( i / 2 );

                item.transform.localPosition = new Vector3( x, ( y + 0.0f ), -10.0f );

            }

            for ( int i = 0 ; i < list_effect_.Count ; i++ ) {
                GameObject item = list_effect_[ i ];

                float x = space_x_ * ( i % 2 );
                float y = space_y_ * ( i / 2 );

                // Effects use the grid itself at z -20.
                item.transform.localPosition = new Vector3( x, y, -20.0f );
            }

        }
    }
}
