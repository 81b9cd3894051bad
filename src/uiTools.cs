using UnityEngine;

public class uiTools
{
    public delegate void Callback();

    public static void setLocalPositionX(Transform transform, float x)
    {
        Vector3 pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }
}
