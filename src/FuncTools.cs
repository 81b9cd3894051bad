using System.Collections.Generic;

namespace TalnelioBase.TalnelioMasterManager
{
    public class FuncTools
    {
        // n distinct indices below count, in random order.
        public static List<int> getRandomIndex(int n, int count)
        {
            List<int> indexs = new List<int>();
            for (int i = 0; i < count; i++)
                indexs.Add(i);
            for (int i = 0; i < n; i++) {
                int j = UnityEngine.Random.Range(i, count);
                int temp = indexs[i];
                indexs[i] = indexs[j];
                indexs[j] = temp;
            }
            return indexs.GetRange(0, n);
        }
    }
}
