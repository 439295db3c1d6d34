/// <summary>
/// Item types in server replies, numbered as Var.ITEM_TYPE_*.
/// </summary>
public enum DataType
{
    MoneyTag = Var.ITEM_TYPE_COIN,
    GoldBarTag = Var.ITEM_TYPE_GEM,
    CueTag = Var.ITEM_TYPE_CUE,
    TableTag = Var.ITEM_TYPE_TABLE,
    BoxSTag = Var.ITEM_TYPE_BOX,
    AssistTag = Var.ITEM_TYPE_FRAGMENT,
    ArenaTag = Var.ITEM_TYPE_ICON,
    PlayerTag = Var.ITEM_TYPE_CHAT,
    PacksTag = Var.ITEM_TYPE_GIF_PACKS,
}
