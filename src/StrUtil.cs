using System.Text;

public class StrUtil
{
    /// <summary>
    /// Puts sep between every group of size characters counted from the right:
    /// "123456789" with "-" and 4 gives "1-2345-6789".
    /// </summary>
    public static string FormatInsertRight(string str, string sep, int size)
    {
        StringBuilder sb = new StringBuilder(str);
        for (int i = str.Length - size; i > 0; i -= size)
        {
            sb.Insert(i, sep);
        }
        return sb.ToString();
    }
}
