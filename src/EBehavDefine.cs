/// <summary>
/// Behavior enumerations: class, domain, lifecycle status, and whether a behavior is exclusive or
/// coexists with others.
/// </summary>
public enum EBehavClass
{
    Base = 0,
    Once = 1,
    Move = 2,
    Navi = 3,
    Last = 4,
    Hold = 5,
    Idles = 6,
}

public enum EBehavDomain
{
    RealTimeParty = 0,
    Count = 1,
}

public enum EBehavStatus
{
    None = 0,
    Idle = 1,
    Start = 2,
    Last = 3,
    Leave = 4,
}

public enum EBehavType
{
    Exclusive = 0,
    Coexist = 1,
}
