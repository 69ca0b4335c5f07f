using System;
using System.Collections.Generic;

/// <summary>
/// A client of the state machine keeps its current and previous state.
/// </summary>
public interface ITFSMClient
{
	TFSMState CurrentState { get; set; }
	TFSMState PreviousState { get; set; }
}

/// <summary>
/// One state: entered with PrepareToExecute, run by ExecuteStateLogic, which returns the type of
/// the next state (or null to stay), and left with ExecutionDone.
/// </summary>
public abstract class TFSMState
{
	public abstract void PrepareToExecute(ITFSMClient obj);
	public abstract Type ExecuteStateLogic(ITFSMClient obj);
	public abstract void ExecutionDone(ITFSMClient obj);
}

/// <summary>
/// States registered per client type; the states hold no data of their own, so one instance of
/// each serves every client.
/// </summary>
public class TFSM
{
	static TFSM instance;
	public static TFSM Instance
	{
		get
		{
			if (instance == null)
				instance = new TFSM();
			return instance;
		}
	}

	Dictionary<Type, Dictionary<Type, TFSMState>> states = new Dictionary<Type, Dictionary<Type, TFSMState>>();

	public void RegisterState<T>(Type clientType) where T : TFSMState, new()
	{
		if (!states.ContainsKey(clientType))
			states[clientType] = new Dictionary<Type, TFSMState>();
		if (!states[clientType].ContainsKey(typeof(T)))
			states[clientType][typeof(T)] = new T();
	}

	public void SetState(ITFSMClient client, Type stateType)
	{
		client.PreviousState = client.CurrentState;
		client.CurrentState = states[client.GetType()][stateType];
		client.CurrentState.PrepareToExecute(client);
	}

	public void Execute(ITFSMClient client)
	{
		if (client.CurrentState == null)
			return;
		Type next = client.CurrentState.ExecuteStateLogic(client);
		if (next == null)
			return;
		client.CurrentState.ExecutionDone(client);
		SetState(client, next);
	}
}
