/*
 * Callback lists for zero to three arguments. Each list keeps its listeners in a linked list,
 * which sets the call order. A dictionary maps each delegate to its node, so removal needs no
 * scan. Add ignores a delegate that is already present. Call runs every listener in the order it
 * was added and passes each one the same arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    // Simple delegate without parameters
    public class FastAction
    {
		/// <summary>
		/// Listeners are called in the order they were added.
		/// </summary>
		private LinkedList<Action> delegates = new LinkedList<Action>();
		/// <summary>
		/// Dictionary keys use delegate equality, so two delegates for the same method and target
		/// count as one.
		/// </summary>
		private Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

		public void Add(Action rhs)
		{
			// Calling Add(f) twice and then Call() runs f once.
			if (lookup.ContainsKey(rhs)) return;
			LinkedListNode<Action> node = delegates.AddLast(rhs);
			lookup[rhs] = node;
		}

		public void Remove(Action rhs)
		{
			LinkedListNode<Action> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				// Removing from both collections keeps them matching. Removing a delegate that was
				// never added does nothing.
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call()
		{
			// The loop walks the list from First, following Next after each call.
			for (LinkedListNode<Action> curr = delegates.First, next = null;
				curr != null; curr = curr.List != null ? curr.Next : next)
			{
				// A listener that removed itself has no Next, so the walk goes on from the node read before the call.
				next = curr.Next;
				curr.Value();
			}
		}
	}


    // Generated delegate with 1 parameter.
    public class FastAction<A>
    {
		private LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
		private Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

		public void Add(Action<A> rhs)
		{
			// Duplicates are skipped here as in the parameterless version.
			if (lookup.ContainsKey(rhs)) return;
			LinkedListNode<Action<A>> node = delegates.AddLast(rhs);
			lookup[rhs] = node;
		}

		public void Remove(Action<A> rhs)
		{
			LinkedListNode<Action<A>> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				// The dictionary entry and the list node are dropped together.
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a)
		{
			for (LinkedListNode<Action<A>> curr = delegates.First, next = null;
				curr != null; curr = curr.List != null ? curr.Next : next)
			{
				// A listener that removed itself has no Next, so the walk goes on from the node read before the call.
				next = curr.Next;
				// Each listener receives the same argument value.
				curr.Value(a);
			}
		}
	}


    // Generated delegate with 2 parameters.
    public class FastAction<A, B>
    {
		private LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();
		private Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

		public void Add(Action<A, B> rhs)
		{
			// A delegate already in the lookup is ignored.
			if (lookup.ContainsKey(rhs)) return;
			LinkedListNode<Action<A, B>> node = delegates.AddLast(rhs);
			lookup[rhs] = node;
		}

		public void Remove(Action<A, B> rhs)
		{
			LinkedListNode<Action<A, B>> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				lookup.Remove(rhs);
				// Both collections shrink together, so the node map never points at a removed
				// node.
				delegates.Remove(node);
			}
		}

		public void Call(A a, B b)
		{
			for (LinkedListNode<Action<A, B>> curr = delegates.First, next = null;
				curr != null; curr = curr.List != null ? curr.Next : next)
			{
				// A listener that removed itself has no Next, so the walk goes on from the node read before the call.
				next = curr.Next;
				// Listeners run in the order they were added, each receiving a and b.
				curr.Value(a, b);
			}
		}
	}


    // Generated delegate with 3 parameters.
    public class FastAction<A, B, C>
    {
		private LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();
		private Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

		public void Add(Action<A, B, C> rhs)
		{
			// Duplicate delegates are ignored.
			if (lookup.ContainsKey(rhs)) return;
			LinkedListNode<Action<A, B, C>> node = delegates.AddLast(rhs);
			lookup[rhs] = node;
		}

		public void Remove(Action<A, B, C> rhs)
		{
			LinkedListNode<Action<A, B, C>> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				lookup.Remove(rhs);
				// The node found in the lookup is unlinked directly, without searching the list.
				delegates.Remove(node);
			}
		}

		public void Call(A a, B b, C c)
		{
			for (LinkedListNode<Action<A, B, C>> curr = delegates.First, next = null;
				curr != null; curr = curr.List != null ? curr.Next : next)
			{
				// A listener that removed itself has no Next, so the walk goes on from the node read before the call.
				next = curr.Next;
				// Each listener receives a, b and c in the order they were added.
				curr.Value(a, b, c);
			}
		}
	}
}
