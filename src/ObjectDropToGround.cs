/*
 * Makes an object fall until it lands. Add attaches this component, saves the object's layer,
 * gives it a continuous Rigidbody2D and moves it to the "body" layer. The first collision with a
 * ground or obstacle layer removes the body, restores the saved layer, removes the component and
 * runs the callback.
 */
using UnityEngine;

public class ObjectDropToGround : MonoBehaviour
{
    [HideInInspector]
    public uiTools.Callback callback;
    private int layertemp = 0;

    public static void Add(GameObject go, uiTools.Callback callback) {
        ObjectDropToGround _this = go.AddComponent<ObjectDropToGround>();
        _this.callback = callback;
        _this.layertemp = go.layer;
        go.AddComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        go.layer = LayerMask.NameToLayer("body");
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Ground") ||
            coll.gameObject.layer == LayerMask.NameToLayer("Obstacles") ||
            coll.gameObject.layer == LayerMask.NameToLayer("Obstacle") ||
            coll.gameObject.layer == LayerMask.NameToLayer("Obstacle2")) {
            //当前物体着陆
            Destroy(this.GetComponent<Rigidbody2D>());
            // Restoring the saved layer undoes the switch to "body" made in Add.
            this.gameObject.layer = layertemp;
            Destroy(this);
            if (callback != null)
                callback();
        }

    }
}
