/*
 * Linked list of timed entries that keeps the sum of their Deltatime within a target lifetime by
 * dropping the oldest entries after each append. Managed<T> wraps any value with those time values
 * so it can serve as such an entry.
 */
using UnityEngine;
using System.Collections.Generic;

internal class Managed<T> : Managed {
	protected T _value;
	
	internal Managed(T a_object, float a_deltaTime, float a_time) : base (a_deltaTime, a_time)
	{
		_value = a_object;
	}

	internal T Value {
		get {
			return _value;
		}
		
		set {
			_value = value;
		}
	}
}

internal class ManagedLinkedList<T> : LinkedList<T> where T : Managed {
	protected float _targetLifetime;
	protected float _totalLifetime;
	
	internal ManagedLinkedList(float a_targetLifetime)
	{
		_targetLifetime = a_targetLifetime;
	}
	
	internal float TotalLifetime {
		get {
			return _totalLifetime;
		}
	}
	
	internal void ManagedClear()
	{
		_totalLifetime = 0f;
		Clear();
	}
	
	internal List<LinkedListNode<T>> ManagedAddLast(T a_value)
	{
		AddLast(a_value);
		_totalLifetime += a_value.Deltatime;
		return CheckForValueTimeout();
	}
	
	internal List<LinkedListNode<T>> CheckForValueTimeout()
	{
		List<LinkedListNode<T>> removedNodes = new List<LinkedListNode<T>>();
		LinkedListNode<T> node = First;
		
		// Example: with a target of 1.0 and entries of 0.4 each, the third append makes 1.2, so
		// the first entry is removed, leaving 0.8; the removed nodes go back to the caller.
		while(_totalLifetime > _targetLifetime && node != null)
		{
			removedNodes.Add(node);
			RemoveFirst();
			_totalLifetime -= node.Value.Deltatime;
			node = First;
		}
		
		return removedNodes;
	}
}
