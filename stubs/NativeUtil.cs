// Stand-in for the native plug-in that decodes one online record. Here the records' transport
// encoding is Base64 of UTF-8 text.
using System;
using System.Text;

public static class NativeUtil
{
    public static string decodeString(string s)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(s));
    }
}
