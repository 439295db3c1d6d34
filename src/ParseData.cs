using System;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Turns the records of a data table into objects: each record's comma-separated cells fill the
/// type's public instance fields in declaration order.
/// </summary>
public class ParseData
{
    /// <summary>
    /// Reads from record start at most num objects; the empty piece after the last record ends the
    /// table. Fields past the record's cells keep the values the constructor gave them.
    /// </summary>
    public static object[] ParseObjects(Type type, string[] records, int start, int num)
    {
        FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        int count = 0;
        while (count < num && start + count < records.Length && records[start + count].Trim().Length > 0)
        {
            count++;
        }
        object[] objs = new object[count];
        for (int i = 0; i < count; i++)
        {
            string[] cells = records[start + i].TrimEnd('\r').Split(',');
            object obj = Activator.CreateInstance(type);
            for (int j = 0; j < cells.Length && j < fields.Length; j++)
            {
                fields[j].SetValue(obj, Convert.ChangeType(cells[j], fields[j].FieldType, CultureInfo.InvariantCulture));
            }
            objs[i] = obj;
        }
        return objs;
    }
}
