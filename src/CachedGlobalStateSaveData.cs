/*
 * Holds a global state together with its state id and last state timestamp, both defaulting to
 * zero.
 */
using BVModels;

public class CachedGlobalStateSaveData {
	
	public GlobalState globalState;
	public int stateId;
	public double lastStateTs;


	public CachedGlobalStateSaveData(GlobalState _globalState, int _stateId = 0, double _lastTs = 0) {
		globalState = _globalState;
		stateId = _stateId;
		lastStateTs = _lastTs;
	}

}
