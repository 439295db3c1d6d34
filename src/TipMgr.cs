/// <summary>
/// A source of tip texts, one per call.
/// </summary>
public abstract class TipMgr
{
    public abstract string GetTip();
}
