using UnityEngine;

public class ObjectDisappear : MonoBehaviour
{
    public float afterWidth = 0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Removed once the object is a full screen width behind the trailing runner. afterWidth
        // extends how far past its position the object counts.
        if (GamePlay.Instance.GetManAfter().getTransform().localPosition.x - Constance.getScreenWidth() > this.transform.localPosition.x + afterWidth) {
            Destroy(this.gameObject);
        }
    }
}
