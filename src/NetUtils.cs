/// <summary>
/// Returns true when the given string is null or has no characters.
/// </summary>
public class NetUtils
{
    public static bool isNull(string str)
    {
        return string.IsNullOrEmpty(str);
    }
}
