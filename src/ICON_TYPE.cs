/// <summary>
/// Icon kinds for SpriteName's lookups; a player's icon is an avatar item.
/// </summary>
public enum ICON_TYPE
{
    PLAYER = Var.ITEM_TYPE_ICON,
}
