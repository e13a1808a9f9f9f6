/*
 * Generic state base class whose Enter, Contiune, Loop and Exit hooks do nothing until subclasses
 * override them.
 */
using UnityEngine;

public class State<T>
{
	public State()
	{
	}

	public virtual void Contiune(T param)
	{
	}

	public virtual void Enter(T param)
	{
	}

	public virtual void Loop(T param, float deltaTime)
	{
	}

	public virtual void Exit(T param)
	{
	}
}
