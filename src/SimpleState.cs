/*
 * Defines a name-keyed registry for a simple state machine. States are made of enter and exit
 * queries plus enter, execute and exit callbacks. Actions and queries are stored under their own
 * names and tagged by type, alongside a list of inject IDs. SimpleState creates each dictionary on
 * first registration, and the Clear methods set them back to null so the next registration starts
 * over. Subclasses fill the registries by overriding RegisterStates and RegisterInjectIDs.
 * RegisterStatesIfClear calls RegisterStates only when no state dictionary exists, which keeps a
 * second call from adding the same names again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//---------------------------------------------------------------------------------
public delegate bool Simple_Delegate_Query();
public delegate void Simple_Delegate_Enter();
public delegate void Simple_Delegate_Exit();
public delegate void Simple_Delegate_Execute();
public delegate void Simple_Delegate_Action();
public delegate void Simple_Delegate_UI();
public delegate void Simple_Delegate_RegisterVars();

//---------------------------------------------------------------------------------
public class SimpleStateCaller
{
	/// <summary>
	/// Both queries return a bool; execute, enter and exit take no arguments and return nothing.
	/// </summary>
	public Simple_Delegate_Query enterQuery;
	public Simple_Delegate_Query exitQuery;
	public Simple_Delegate_Execute execute;
	public Simple_Delegate_Enter enter;
	public Simple_Delegate_Exit exit;
}

//---------------------------------------------------------------------------------
public class SimpleStateAction
{
	/// <summary>
	/// Set by the RegisterEnterAction, RegisterExitAction or RegisterUpdateAction wrappers after
	/// creation. A direct RegisterAction call leaves the enum default.
	/// </summary>
	public SimpleStateActionType actionType;
	public Simple_Delegate_Action action;
	public Simple_Delegate_RegisterVars registerVars;
	public Simple_Delegate_UI UI;
}

//---------------------------------------------------------------------------------
public class SimpleStateQuery
{
	/// <summary>
	/// Set by RegisterEnterQuery or RegisterExitQuery after creation. A direct RegisterQuery call
	/// leaves the enum default.
	/// </summary>
	public SimpleStateQueryType queryType;
	public Simple_Delegate_Query query;
	public Simple_Delegate_RegisterVars registerVars;
	public Simple_Delegate_UI UI;
}

//---------------------------------------------------------------------------------
public class SimpleStateCallerDictionary : Dictionary<string, SimpleStateCaller>
{
	
}

//---------------------------------------------------------------------------------
public class SimpleStateActionDictionary : Dictionary<string, SimpleStateAction>
{
	
}

//---------------------------------------------------------------------------------
public class SimpleStateQueryDictionary : Dictionary<string, SimpleStateQuery>
{
	
}


//---------------------------------------------------------------------------------
public class SimpleState : DragObject 
{
	/// <summary>
	/// Private, and null until the first RegisterState call. GetStateNames and
	/// RegisterStatesIfClear read null as meaning nothing is registered.
	/// </summary>
	SimpleStateCallerDictionary registeredStates;
	public SimpleStateActionDictionary registeredActions;
	public SimpleStateQueryDictionary registeredQueries;
	
	[HideInInspector]
	public float currentStateTime;
	
	/// <summary>
	/// Holds only strings added through RegisterInjectID, which lets GetInjectIDs cast the contents
	/// to a string array.
	/// </summary>
	ArrayList registeredInjectIDs = new ArrayList();
	[HideInInspector]
	public string editorName = "SimpleState";
	

	
	public SimpleStateCaller GetStateCaller(string inName)
	{
		// The indexer throws KeyNotFoundException for an unknown name, and a
		// NullReferenceException if no state was ever registered.
		return registeredStates[inName];
	}
	
	public string[] GetInjectIDs()
	{
		// Returns a new array, so changing it does not touch the registry; the array is empty when
		// nothing has been registered.
		return (string[])registeredInjectIDs.ToArray(typeof(string));
	}
	
	public string[] GetStateNames()
	{
		// Returns null rather than an empty array when no state has been registered or after
		// ClearStates. The names come out in the dictionary's enumeration order.
		if(registeredStates != null)
		{
			string[] names = new string[registeredStates.Count];
			int i = 0;
			foreach(KeyValuePair<string,SimpleStateCaller> pair in registeredStates)
			{
				names[i] = pair.Key;
				i++;
			}
			return names;
		}
		return null;
	}
	
	//---------------------------------------------------------------------------------
	public void RegisterState( string inName, 
	                          Simple_Delegate_Query inEnterQuery, 
	                          Simple_Delegate_Query inExitQuery,
	                          Simple_Delegate_Execute inExecute, 
	                          Simple_Delegate_Enter inEnter, 
	                          Simple_Delegate_Exit inExit)
	{
		//If we haven't added the dictionary, add it
		if(registeredStates == null)
		{
			// Registering a name already present makes the later Add throw ArgumentException, so
			// ClearStates is needed before registering the same set again.
			registeredStates = new SimpleStateCallerDictionary();
		}
		
		//Create the caller
		SimpleStateCaller caller = new SimpleStateCaller();
		caller.enterQuery = inEnterQuery;
		caller.exitQuery = inExitQuery;
		caller.execute = inExecute;
		caller.enter = inEnter;
		caller.exit = inExit;
		
		//Add it to the dictionary
		registeredStates.Add(inName, caller);
		
	}
	
	//---------------------------------------------------------------------------------
	public void RegisterEnterAction(	string inName,
	                                Simple_Delegate_Action inAction,
	                                Simple_Delegate_UI inUI = null)
	{
		// The three action wrappers differ only in the type they stamp on the action after
		// RegisterAction has stored it.
		SimpleStateAction action = this.RegisterAction(inName,inAction,inUI);
		action.actionType = SimpleStateActionType.Enter;
	}
	
	
	//---------------------------------------------------------------------------------
	public void RegisterExitAction(	string inName,
	                                Simple_Delegate_Action inAction,
	                                Simple_Delegate_UI inUI = null)
	{
		SimpleStateAction action = this.RegisterAction(inName,inAction,inUI);
		action.actionType = SimpleStateActionType.Exit;
	}
	
	//---------------------------------------------------------------------------------
	public void RegisterUpdateAction(	string inName,
	                                 Simple_Delegate_Action inAction,
	                                 Simple_Delegate_UI inUI = null)
	{
		SimpleStateAction action = this.RegisterAction(inName,inAction,inUI);
		action.actionType = SimpleStateActionType.Update;
	}
	
	//---------------------------------------------------------------------------------
	public SimpleStateAction RegisterAction(	string inName,
	                                        Simple_Delegate_Action inAction,
	                                        Simple_Delegate_UI inUI = null)
	{
		//If we haven't added the dictionary, add it
		if(registeredActions == null)
		{
			// Same name rule as states: a second RegisterAction under an existing name throws from
			// Dictionary.Add, whatever action type it is meant for.
			registeredActions = new SimpleStateActionDictionary();
		}
		
		//Create the action
		SimpleStateAction action = new SimpleStateAction();

		
		action.action = inAction;
		action.UI = inUI;
		
		//Add it to the dictionary
		registeredActions.Add(inName, action);
		// Returned so the wrappers can set actionType on the stored object, which is the same
		// instance held in the dictionary.
		return action;
		
	}
	
	//---------------------------------------------------------------------------------
	public void RegisterEnterQuery(	string inName,
	                               Simple_Delegate_Query inQuery,
	                               Simple_Delegate_UI inUI = null)
	{
		// RegisterQuery stores the query first, then its type is set to Enter, as with the action
		// wrappers.
		SimpleStateQuery query = this.RegisterQuery(inName,inQuery,inUI);
		query.queryType = SimpleStateQueryType.Enter;
	}
	
	//---------------------------------------------------------------------------------
	public void RegisterExitQuery(	string inName,
	                              Simple_Delegate_Query inQuery,
	                              Simple_Delegate_UI inUI = null)
	{
		SimpleStateQuery query = this.RegisterQuery(inName,inQuery,inUI);
		query.queryType = SimpleStateQueryType.Exit;
	}
	
	//---------------------------------------------------------------------------------
	public SimpleStateQuery RegisterQuery(	string inName,
 	                          				Simple_Delegate_Query inQuery,
	                                      Simple_Delegate_UI inUI = null)
	{
		//If we haven't added the dictionary, add it
		if(registeredQueries == null)
		{
			// Enter and exit queries share this one dictionary, so they need different names.
			registeredQueries = new SimpleStateQueryDictionary();
		}
		
		//Create the query
		SimpleStateQuery query = new SimpleStateQuery();
		query.query = inQuery;
		query.UI = inUI;
		
		
		//Add it to the dictionary
		registeredQueries.Add(inName, query);
		return query;
		
	}
	
	
	//---------------------------------------------------------------------------------
	public void RegisterInjectID(string inName)
	{
		registeredInjectIDs.Add(inName);
	}
	
	/// <summary>
	/// Empty here, so the guid argument is ignored unless a subclass overrides Init.
	/// </summary>
	public override void Init (int inGuid = -1)
	{
		
	}
	
	/// <summary>
	/// Empty hook that subclasses override.
	/// </summary>
	public virtual void FSMUpdate()
	{
		
	}
	
	
	public void ClearQueries()
	{
		// Setting null rather than emptying the dictionary lets the next RegisterQuery create a
		// fresh one.
		registeredQueries = null;
	}

	public void ClearActions()
	{
		registeredActions = null;
	}
	
	public void ClearInjectIDs()
	{
		// Unlike the other Clear methods this swaps in an empty list, so GetInjectIDs keeps
		// working right after.
		registeredInjectIDs = new ArrayList();	
	}
	
	public virtual void RegisterInjectIDs()
	{
		
	}
	
	public void ClearStates()
	{
		registeredStates = null;
	}
	
	/// <summary>
	/// Calls RegisterStates before any registration or after ClearStates, and otherwise does
	/// nothing, so states are not registered twice.
	/// </summary>
	public void RegisterStatesIfClear()
	{
		if(registeredStates == null)
		{
			RegisterStates();
		}
	}
	
	public virtual void RegisterStates()
	{
		
	}


}
