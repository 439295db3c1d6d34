/// <summary>
/// The waiting dialog shown while a task or achievement reward is requested.
/// </summary>
public enum OperatingResponse
{
    RESP_REQUEST = (int)OperationTypeTag.GetTaskRewardTag,
}
