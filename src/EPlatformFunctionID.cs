/// <summary>
/// Command of ICallPlatform.CallInvoke. The other commands are written as numbers at their call
/// sites (3002, 3003, 4002, 4003); this one is assumed to sit beside them.
/// </summary>
public enum EPlatformFunctionID
{
    IsHeadsetSupported = 3004,
}
