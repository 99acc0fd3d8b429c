/*
 * Keeps, for one ability effect, which character received which parameter node. This lets the
 * effect find a character's node to stack on and remove all of them when it ends. Entries are
 * unlinked through a handler subscribed to each node's on_remove_from_parameter, so a node removed
 * from its parameter elsewhere also drops out of this list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle
{
	public class CharacterAbilityEffectNodeList<T> where T:System.IEquatable<T>
	{
		private LinkedList<Effect> list_;
		//======================================================================
		public CharacterAbilityEffectNodeList()
		{
			Initialize();
		}
		//======================================================================
		public void Initialize()
		{
			list_ = new LinkedList<Effect>();
		}
		//======================================================================
		public Effect GetEffectNode( Character character )
		{
			// Linear search by character reference; the first matching entry is returned.
			for( var node=list_.First; node!=null; node=node.Next )
			{
				if( node.Value.character_ == character )
				{
					return node.Value;
				}
			}
			return null;
		}
		//======================================================================
		public Effect AddEffectNode( Character character, BattleEffectParameterNode<T> parameter_node )
		{
			var effect = new Effect();
			effect.character_ = character;
			effect.parameter_node_ = parameter_node;
			list_.AddLast( effect.node_ );
			System.Action on_remove_from_parameter = null;
			// The handler unsubscribes itself before unlinking, so it runs at most once per entry.
			on_remove_from_parameter = () => {
				parameter_node.on_remove_from_parameter -= on_remove_from_parameter;
				list_.Remove( effect.node_ );
			};
			parameter_node.on_remove_from_parameter += on_remove_from_parameter;
			return effect;
		}
		//======================================================================
		public void RemoveAllEffectNode()
		{
			LinkedListNode<Effect> node=null;
			// Each Remove call is expected to fire the handler that unlinks the first entry. The
			// loop advances only through that unlink.
			while( (node=list_.First) != null )
			{
				node.Value.parameter_node_.Remove();
			}
		}
		//======================================================================
		public class Effect
		{
			public LinkedListNode<Effect> node_;
			public Character character_;
			public BattleEffectParameterNode<T> parameter_node_;
			public Effect()
			{
				// The entry owns its own LinkedListNode, so it can be removed from list_ without a
				// search.
				node_ = new LinkedListNode<Effect>( this );
			}
		}
	}
}
