using UnityEngine;

namespace TalnelioBase.TalnelioMasterManager
{
    public class CodePlayerPrefs
    {
        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }
    }
}
