/// <summary>
/// The operation a waiting OperationResponseDlgCtr shows, as DealMgr passes it.
/// </summary>
public enum OperationTypeTag
{
    BuyTag = 0,
    ComposeCueTag = 1,
    OpenSmallBoxTag = 2,
    GetTaskRewardTag = 3,
    SpinTag = 4,
    GetRewardTag = 5,
    FacebookLinkTag = 6,
    FacebookUnLinkTag = 7,
    CueCharge = 8,
}
