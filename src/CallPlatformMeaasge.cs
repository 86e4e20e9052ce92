/// <summary>
/// Command of ICallPlatform.CallInvoke that returns the save progress of a recording in percent.
/// The number is assumed, next to the ones written at other call sites (3002, 3003, 4002, 4003).
/// </summary>
public enum CallPlatformMeaasge
{
    UNITY_INVOKE_MSG_SAVERECORD_PER = 3005,
}
