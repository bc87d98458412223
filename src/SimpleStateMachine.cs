using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------------------------------
/// <summary>
/// One state of a SimpleStateMachine: the name and caller its SimpleState registered, and how long
/// it lasts at least before the machine may leave it.
/// </summary>
public class SimpleStateMachineState
{
	public string name;
	public SimpleStateCaller caller;
	public float delayTime;
	public float delayTimer;
}

//---------------------------------------------------------------------------------
/// <summary>
/// Runs the states that the SimpleState on the same object registers. The states are tried in the
/// order they were registered: the first whose enter query answers true is entered; a state with no
/// enter query is entered only by SetState, except the first such state, which is the default
/// taken when no query asks for another. A state is left once its delay is over and its exit query
/// answers true; a state with no exit query is left as soon as another state's enter query asks.
/// </summary>
public class SimpleStateMachine : MonoBehaviour
{
	public SimpleState stateObject;
	
	[HideInInspector]
	public SimpleStateMachineState currentState;
	
	List<SimpleStateMachineState> states;
	SimpleStateMachineState defaultState;
	
	void Start()
	{
		if(stateObject == null)
		{
			stateObject = GetComponent<SimpleState>();
		}
		stateObject.Init();
		Setup();
	}
	
	void Setup()
	{
		if(states != null)
		{
			return;
		}
		if(stateObject == null)
		{
			stateObject = GetComponent<SimpleState>();
		}
		stateObject.RegisterStatesIfClear();
		
		states = new List<SimpleStateMachineState>();
		string[] names = stateObject.GetStateNames();
		if(names == null)
		{
			return;
		}
		foreach(string stateName in names)
		{
			SimpleStateMachineState state = new SimpleStateMachineState();
			state.name = stateName;
			state.caller = stateObject.GetStateCaller(stateName);
			states.Add(state);
			if(defaultState == null && state.caller.enterQuery == null)
			{
				defaultState = state;
			}
		}
	}
	
	public SimpleStateMachineState GetState(string inName)
	{
		Setup();
		foreach(SimpleStateMachineState state in states)
		{
			if(state.name == inName)
			{
				return state;
			}
		}
		return null;
	}
	
	public string GetCurrentState()
	{
		if(currentState == null)
		{
			return string.Empty;
		}
		return currentState.name;
	}
	
	public void SetState(string inName)
	{
		SimpleStateMachineState state = GetState(inName);
		if(state == null)
		{
			Debug.LogError(name + " has no state " + inName);
			return;
		}
		ChangeState(state);
	}
	
	public void ForceExitCurrentState()
	{
		if(currentState != null)
		{
			ChangeState(PickNextState(null));
		}
	}
	
	void Update()
	{
		Setup();
		stateObject.FSMUpdate();
		
		if(currentState == null)
		{
			ChangeState(PickNextState(null));
			return;
		}
		
		SimpleStateMachineState state = currentState;
		if(state.caller.execute != null)
		{
			state.caller.execute();
		}
		// The execute step may have changed the state itself.
		if(state != currentState)
		{
			return;
		}
		stateObject.currentStateTime += Time.deltaTime;
		state.delayTimer -= Time.deltaTime;
		if(state.delayTimer > 0f)
		{
			return;
		}
		
		if(state.caller.exitQuery != null)
		{
			if(state.caller.exitQuery())
			{
				ChangeState(PickNextState(null));
			}
		}
		else
		{
			SimpleStateMachineState next = PickNextState(state);
			if(next != null && next != state)
			{
				ChangeState(next);
			}
		}
	}
	
	/// <summary>
	/// The first state other than inSkip whose enter query answers true, else the default state.
	/// </summary>
	SimpleStateMachineState PickNextState(SimpleStateMachineState inSkip)
	{
		foreach(SimpleStateMachineState state in states)
		{
			if(state != inSkip && state.caller.enterQuery != null && state.caller.enterQuery())
			{
				return state;
			}
		}
		return defaultState;
	}
	
	void ChangeState(SimpleStateMachineState inState)
	{
		if(currentState != null && currentState.caller.exit != null)
		{
			currentState.caller.exit();
		}
		currentState = inState;
		if(inState != null)
		{
			inState.delayTimer = inState.delayTime;
			stateObject.currentStateTime = 0f;
			if(inState.caller.enter != null)
			{
				inState.caller.enter();
			}
		}
	}
}
