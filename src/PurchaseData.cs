/*
 * Keeps a list of purchase records keyed by their token. AddItem drops a record whose token is
 * null or empty, and any record whose token is already listed, so each token appears at most once
 * through AddItem. DeleteItem and IsContain match tokens exactly with string equality.
 */
using System;
using System.Collections.Generic;

public class PurchaseData : RWData
{
    public static readonly string prefsKey = "PurchaseData";


    public List<PurchaseDataItem> items;

    public PurchaseData()
    {
        items = new List<PurchaseDataItem>();
    }

    public void AddItem(PurchaseDataItem item)
    {
        string token = item.token;

        if (token == null || token == string.Empty)
        {
            return;
        }
        //防止重复添加
        if (!IsContain(token))
        {
            items.Add(item);
        }
    }
    public void DeleteItem(string token)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].token.Equals(token))
            {
                // Removing an item shifts the later ones down, so i steps back to check the item
                // that moved into slot i. With tokens A, B, B, deleting B removes both.
                items.Remove(items[i]);
                i--;
            }
        }
    }
    public bool IsContain(string token)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].token.Equals(token))
            {
                return true;
            }
        }
        return false;
    }

}


public class PurchaseDataItem
{
    /// <summary>
    /// 产品id
    /// </summary>
    public string productId;
    /// <summary>
    /// 包名
    /// </summary>
    public string packageName;
    /// <summary>
    /// 标识
    /// 用于请求验证参数
    /// </summary>
    public string token;
    /// <summary>
    /// 交易订单唯一标识符
    /// 用于请求验证参数
    /// </summary>
    public string payLoad;
    
    /// <summary>
    /// Sets every field to an empty string, so AddItem would reject a default item.
    /// </summary>
    public PurchaseDataItem()
    {
        productId = string.Empty;
        packageName = string.Empty;
        token = string.Empty;
        payLoad = string.Empty;
    }

    public PurchaseDataItem(string productId, string packageName, string token, string payLoad)
    {
        this.productId = productId;
        this.packageName = packageName;
        this.token = token;
        this.payLoad = payLoad;
    }
}
