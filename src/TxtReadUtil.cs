/*
 * Reads text assets from Resources and splits them into records. A record is either one line, or
 * everything up to a [sp] marker at a line end, so table cells may contain plain line breaks.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class TxtReadUtil
{
    public static char[] SPS = new char[] { 's', 'p' };

    public TxtReadUtil()
    {
    }

    public static string[] ReadFromFileInResources(string fileName)
    {
        string str = Resources.Load(fileName).ToString();
        string[] strs = str.Split(new char[] { '\n' });
        return strs;
    }

    /*次规则解析表格支持含\n的内容解析，数据内容换行部分的\n 直接变为 \r\n即可，表格文件编码为unicode*/
    public static string[] ReadFromFileInResourcesBySplit(string fileName, char[] split)
    {
        string str = Resources.Load(fileName).ToString();
        //windows下换行符为(\r\n) linux和ios为(\n)
        string temp = str.Contains("\r\n") ? "\\[sp\\]\r\n" : "\\[sp\\]\n";
        /*RegexOptions.IgnoreCase 忽略大小写*/
        string[] strs = Regex.Split(str, @temp,RegexOptions.IgnoreCase);
        return strs;
    }
    public static void DD(string[] strs)
    {
        string a = string.Empty;
        for (int i = 0; i < strs.Length; i++)
        {
            a = a + strs[i] + " \n";
        }
        string[] atts = strs[0].Split(new char[] { ',' });

        string attr = atts[0];
        for (int i = 0; i < attr.Length; i++)
        {
            Debug.Log(" tt element: i=" + i + "e=" + attr[i]);
        }
    }
}
