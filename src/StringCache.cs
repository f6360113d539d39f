/*
 * Maps each string to a whole-number id in two static dictionaries kept in step, so lookups work
 * both ways.
 */
using System.Collections.Generic;

public class StringCache
{
    private static int m_cnt = 0;
    private static Dictionary<string, int> m_dic = new Dictionary<string, int>();
    private static Dictionary<int, string> m_reverseDic = new Dictionary<int, string>();

    public static int Add(string str)
    {
        if (m_dic.ContainsKey(str))
        {
            return m_dic[str];
        }
        else
        {
            // The counter only grows, so removed ids are never reused; adding a removed string
            // again gives it a new id.
            int id = m_cnt++;
            m_dic[str] = id;
            m_reverseDic[id] = str;
            return id;
        }
    }

    public static string Get(int id)
    {
        if (m_reverseDic.ContainsKey(id))
        {
            return m_reverseDic[id];
        }
        return string.Empty;
    }

    public static void Remove(int id)
    {
        if (m_reverseDic.ContainsKey(id))
        {
            string str = m_reverseDic[id];
            m_dic.Remove(str);
            m_reverseDic.Remove(id);
        }
    }
}
