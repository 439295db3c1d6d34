using UnityEngine;

/// <summary>
/// Shows, hides and re-parents scene items. Visibility is the item's active state: recursive
/// (the default) sets every child too, so children hidden on their own come back with the item.
/// </summary>
public static class Util3D
{
    public static void SetItemVisible(this GameObject item, bool visible = true, bool recursive = true)
    {
        if (recursive)
        {
            item.SetActiveRecursively(visible);
        }
        else
        {
            item.SetActive(visible);
        }
    }

    public static void SetItemVisible(this Component item, bool visible = true, bool recursive = true)
    {
        SetItemVisible(item.gameObject, visible, recursive);
    }

    /// <summary>
    /// Form called on a script for one of its items: this.SetItemVisible(item, visible).
    /// </summary>
    public static void SetItemVisible(this Component owner, GameObject item, bool visible)
    {
        SetItemVisible(item, visible, true);
    }

    public static void SetItemVisible(this Component owner, Component item, bool visible)
    {
        SetItemVisible(item.gameObject, visible, true);
    }

    public static bool IsActive(Component item)
    {
        return item.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Puts child under parent at the parent's origin, unrotated and at scale one.
    /// </summary>
    public static void SetParent(Transform parent, Transform child)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }
}
