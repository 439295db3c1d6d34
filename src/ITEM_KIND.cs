/// <summary>
/// Item kinds, numbered as Var.ITEM_TYPE_*.
/// </summary>
public enum ITEM_KIND
{
    COIN = Var.ITEM_TYPE_COIN,
    GEM = Var.ITEM_TYPE_GEM,
    CUE = Var.ITEM_TYPE_CUE,
    TABLE = Var.ITEM_TYPE_TABLE,
    BOX = Var.ITEM_TYPE_BOX,
    FRAGMENT = Var.ITEM_TYPE_FRAGMENT,
    Avatar = Var.ITEM_TYPE_ICON,
}
