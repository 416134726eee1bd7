/*
 * A state keeps guarded transitions: NextState returns the target of the first guard that holds,
 * or null to stay, and FSMSystem.Step moves there, calling DoBeforeLeaving on this state and
 * DoBeforeEntering on the next.
 */
using System;
using System.Collections.Generic;

public abstract class FSMState<T>
{
	private List< KeyValuePair<Func<bool>, FSMState<T>> > transitions = new List< KeyValuePair<Func<bool>, FSMState<T>> >();

	// tried in the order added
	public void AddTransition(Func<bool> transition, FSMState<T> nextState)
	{
		transitions.Add(new KeyValuePair<Func<bool>, FSMState<T>>(transition, nextState));
	}

	public FSMState<T> NextState()
	{
		foreach(KeyValuePair<Func<bool>, FSMState<T>> t in transitions)
		{
			if(t.Key())
			{
				return t.Value;
			}
		}

		return null;
	}

	public virtual void DoBeforeEntering(T t)
	{
	}

	public virtual void DoBeforeLeaving(T t)
	{
	}
};
