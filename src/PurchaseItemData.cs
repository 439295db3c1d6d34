/*
 * Loads the fifteen-row purchase item table from Datas/purchaseItem into a static array and
 * returns rows by position.
 */
using System;

public class PurchaseItemData
{
    private static PurchaseItemData[] datas;
    /// <summary>
    /// Id
    /// </summary>
    public int m_Id;
    /// <summary>
    /// Type
    /// </summary>
    public int m_Type;
    /// <summary>
    /// SubId
    /// </summary>
    public int m_SubId;
    /// <summary>
    /// Num
    /// </summary>
    public int m_Num;
    /// <summary>
    /// Price
    /// </summary>
    public int m_Price;


    private static int NUM = 15;
    public static void LoadData()
    {
        int num = NUM;
        datas = new PurchaseItemData[num];
        string[] str = TxtReadUtil.ReadFromFileInResourcesBySplit("Datas/purchaseItem", TxtReadUtil.SPS);
        PurchaseItemData data = new PurchaseItemData();
        object[] os = ParseData.ParseObjects(data.GetType(), str, 1, num);
        for (int i = 0; i < os.Length; i++)
        {
            datas[i] = (PurchaseItemData)os[i];
        }
    }
    public static PurchaseItemData GetPurchaseItemDataById(int id)
    {
        // No range check: the id must be 0 to 14 and LoadData must have run, or the array access
        // throws.
        return datas[id];
    }
    public string toString()
    {
        return " m_id=" + m_Id;
    }
}
