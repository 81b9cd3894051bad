/*
 * Handles a one-time hit when a "Player"-tagged collider enters this obstacle's trigger. It
 * disables its collider, calls OnGetObs3 on the walker that matches its layer, flies off to the
 * right while spinning, plays a sound, and destroys itself once the spin ends. Its sprite renderer
 * is also removed from the obShow and obHide lists of both double-mode cameras.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObs3 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Player"))
        {
            // Disabled before anything else so the collider cannot fire a second hit while the
            // obstacle is still flying away.
            this.GetComponent<Collider2D>().enabled = false;
            OnGetOb();
            if (GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obShow.Contains(this.GetComponent<SpriteRenderer>()))
            {
                GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obShow.Remove(this.GetComponent<SpriteRenderer>());

            }
            if (GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obShow.Contains(this.GetComponent<SpriteRenderer>()))
            {
                GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obShow.Remove(this.GetComponent<SpriteRenderer>());

            }

            if (GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obHide.Contains(this.GetComponent<SpriteRenderer>()))
            {
                GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obHide.Remove(this.GetComponent<SpriteRenderer>());

            }
            if (GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obHide.Contains(this.GetComponent<SpriteRenderer>()))
            {
                GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obHide.Remove(this.GetComponent<SpriteRenderer>());

            }
        }
    }

    public void OnGetOb()
    {
        WalkMan wm = null;
        // "Obstacle" sends the hit to man1 and "Obstacle2" sends it to man2.
        if (this.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
        {
            wm = GamePlay.Instance.man1;
        }
        else if (this.gameObject.layer == LayerMask.NameToLayer("Obstacle2"))
        {
            wm = GamePlay.Instance.man2;
        }
        wm.OnGetObs3();
        // Mirrors the GameObs2 motion: x grows by one screen width and z rotation goes to +2700,
        // while y eases to 300. Destruction waits for the rotation tween to complete.
        TweenX.Add(this.gameObject, 1, this.transform.localPosition.x + Constance.getScreenWidth());
        TweenY.Add(this.gameObject, 1, 300).Easing = UTweenEraseHelper.GetErasings(UTweenEaseType.QuadraticOut);
        TweenRZ.Add(this.gameObject, 1f, 2700f).OnComplete += () =>
        {
            Destroy(this.gameObject);
            this.gameObject.SetActive(false);
        };
        soundManager.playSound(GameSounds.Obs23);

    }
}
