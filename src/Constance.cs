using UnityEngine;

public class Constance
{
    public static int getScreenWidth()
    {
        return Screen.width;
    }
}
