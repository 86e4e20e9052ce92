/// <summary>
/// Read access to an event's key and two untyped parameters.
/// </summary>
public interface IEvent
{
	int GetKey();

	object GetParam1();

	object GetParam2();
}

public enum EEvtWaiterState
{
	Waiting = 0,
	Received,
	OutOfTime,
}

public delegate void VoidDelegate();
