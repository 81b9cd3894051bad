using System.Collections.Generic;

public class DataCache
{
    private static Dictionary<string, object> datas = new Dictionary<string, object>();

    public static bool Has(string key)
    {
        return datas.ContainsKey(key);
    }

    public static void Set(string key, object value)
    {
        datas[key] = value;
    }

    public static object Get(string key)
    {
        object value;
        datas.TryGetValue(key, out value);
        return value;
    }
}
