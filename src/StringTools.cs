using System;
using System.Collections.Generic;

namespace TalnelioBase.TalnelioMasterManager
{
    public class StringTools
    {
        // The comma-separated items of s.
        public static List<string> StringToStringList(string s)
        {
            return new List<string>(s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
