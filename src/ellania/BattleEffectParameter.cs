/*
 * Combines the effect values currently in force into one parameter value. Each node holds a value
 * and, while attached, sits in its parameter's linked list. The parameter folds its default value
 * and every node value, in list order, through its function and raises on_change only when the
 * result differs. NewNode attaches a node, changing an attached node's value recomputes its
 * parameter, and removing a node detaches it and raises the node's on_remove_from_parameter event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania
{
	namespace Battle
	{
        // エフェクトのパラメータ[開始]
		public class BattleEffectParameter<T> where T : System.IEquatable<T>
		{
            // 現在値
            private T       value_;
            // 基底値
            private T       default_value_;
            // 適応関数(現在値 = 適応関数(現在値, ノード(None版は除く) 展開値) )
            private System.Func<T, T, T>    func_;
            // 現在生存している ノード(None版は除く) リスト
            private LinkedList<BattleEffectParameterNode<T>>     list_;

            public BattleEffectParameter(T default_value, System.Func<T, T, T> func)
            {
                Initialize(default_value, func);
            }

            // ノード(None版は除く) に 変更があった場合に呼ぶ関数
            public event System.Action on_change;

            // 値
            public T value
            {
                get
                {
                    return value_;
                }
            }

            // ノード(None版は除く) 生成
            public BattleEffectParameterNode<T> NewNode(T value)
            {
                BattleEffectParameterNode<T> node = new BattleEffectParameterNode<T>();

                // The value is set before the parameter, so SetValue does not recompute for a node
                // that is not yet in the list; the single UpdateValue below covers it.
                node.value = value;
                node.parameter = this;
                // Appending means the new value is folded in last.
                list_.AddLast(node.node);

                UpdateValue();

                return node;
            }

            // ノード(None版は除く) 削除
            public void RemoveNode(BattleEffectParameterNode<T> node)
            {
                // Clearing parameter first raises the node's removal event while the node is still
                // in the list, before this value is recomputed.
                node.parameter = null;
                list_.Remove(node.node);

                UpdateValue();
            }
            // ノード 全削除
            public void RemoveAllNode()
            {
                LinkedListNode<BattleEffectParameterNode<T>> temp;
                // Takes nodes from the front one at a time, raising each one's removal event, and
                // recomputes once at the end, so on_change fires at most once.
                while ((temp = list_.First) != null)
                {
                    temp.Value.parameter = null;
                    list_.Remove(temp);
                }

                UpdateValue();
            }

            // 現在値更新
            public void UpdateValue()
            {
                // Folds from the default each time, so the result does not depend on the previous
                // value; with addition, default 0 and nodes 2 and 3, the result is (0+2)+3 = 5,
                // and with no nodes it returns to 0.
                T old_value = default_value_;

                // リスト全部ぶん回して値更新
                for (LinkedListNode<BattleEffectParameterNode<T>> iterator = list_.First; iterator != null; iterator = iterator.Next)
                {
                    old_value = func_(old_value, iterator.Value.value);
                }

                // 変更があった場合のみ変更通知関数とか呼ぶ
                if (!value_.Equals(old_value))
                {
                    value_ = old_value;

                    // 変更関数
                    if (on_change != null)
                    {
                        on_change();
                    }
                }
            }

            private void Initialize(T default_value, System.Func<T, T, T> func)
            {
                default_value_ = default_value;
                // Starting at the default matches what UpdateValue computes for an empty list.
                value_ = default_value_;
                func_ = func;
                list_ = new LinkedList<BattleEffectParameterNode<T>>();
            }
        }

        // エフェクトのパラメータ ノード(None版以外) [開始]
		public class BattleEffectParameterNode<T> : BattleEffectParameterNodeNonGenericPart where T : System.IEquatable<T>
		{
            // ノードの値
            private T value_;
            // 自身 が 含まれているパラメータ(nullなら、どこにも含まれていない)
            private BattleEffectParameter<T>        parameter_;
            // 自身のノード
            private LinkedListNode<BattleEffectParameterNode<T>>     node_;

            public BattleEffectParameterNode()
            {
                // The LinkedListNode is created once and reused, so Remove runs without searching,
                // and the node can be in only one list at a time.
                node_ = new LinkedListNode<BattleEffectParameterNode<T>>(this);
            }

            // 値
            public T value
            {
                get
                {
                    return value_;
                }

                set
                {
                    SetValue(value);
                }
            }

            // パラメータ
            public BattleEffectParameter<T> parameter
            {
                get
                {
                    return parameter_;
                }

                set
                {
                    SetParameter(value);
                }
            }

            // 自身のノード
            public LinkedListNode<BattleEffectParameterNode<T>> node
            {
                get
                {
                    return node_;
                }
            }

            // 自身をエフェクトパラメータから削除
            public override void Remove()
            {
                // A detached node does nothing here.
                if (parameter_ != null)
                {
                    parameter_.RemoveNode(this);
                }
            }

            private void SetValue(T value)
            {
                // An unchanged value skips the recompute; a changed value on an attached node
                // recomputes the whole parameter.
                if (!value_.Equals(value))
                {
                    value_ = value;
                    if (parameter_ != null)
                    {
                        parameter_.UpdateValue();
                    }
                }
            }

            private void SetParameter(BattleEffectParameter<T> parameter)
            {
                // Only the field changes here, and list membership is managed by
                // BattleEffectParameter; assigning the same parameter again raises nothing.
                if (parameter_ != parameter)
                {
                    BattleEffectParameter<T>    back = parameter_;
                    parameter_ = parameter;
                    // 元々含まれていなかったときは、判定を呼ぶ必要はない
                    if (back != null)
                    {
                        CallOnRemoveFromParameter();
                    }
                }
            }
        }

        // エフェクトのパラメータ ノード非ジェネリック 部分 [開始]
        public abstract class BattleEffectParameterNodeNonGenericPart
        {
            // 自身をエフェクトパラメータから削除する
            abstract public void Remove();

            protected BattleEffectParameterNodeNonGenericPart() { }

            // パラメータから外れたときに呼ぶ関数
            public event System.Action on_remove_from_parameter;
            // 上記関数呼び出し
            protected void CallOnRemoveFromParameter()
            {
                // The event carries no arguments, so subscribers must hold a reference to the node
                // themselves.
                if (on_remove_from_parameter != null)
                {
                    on_remove_from_parameter();
                }
            }
        }
    }
}
