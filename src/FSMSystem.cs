public class FSMSystem<T>
{
	private FSMState<T> currentState;

	// the first state added is the current one
	public void AddState(FSMState<T> state)
	{
		if(currentState == null)
		{
			currentState = state;
		}
	}

	// one step a frame: the first true transition leaves the current state
	public void Step(T t)
	{
		FSMState<T> nextState = currentState.NextState();

		if(nextState != null)
		{
			currentState.DoBeforeLeaving(t);
			currentState = nextState;
			currentState.DoBeforeEntering(t);
		}
	}
};
