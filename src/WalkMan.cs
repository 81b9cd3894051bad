using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A runner. Each tap is one step of 150, one lane marker. A bot replays the click times of a
/// recorded online run, and when its last click is replayed the next record joins.
/// </summary>
public class WalkMan : MonoBehaviour
{
    public int characterId;
    public bool isAI = false;
    public const float stepWidth = 150;
    private List<float> clickTimes = new List<float>();
    private int clickIndex = 0;
    private bool aiStarted = false;
    private float aiStartTime = 0;
    private bool handedOn = false;

    // Update is called once per frame
    void Update()
    {
        if (!this.isAI || !this.aiStarted)
            return;
        // Replays every recorded click whose time has come, counted from the replay's start.
        while (clickIndex < clickTimes.Count && Time.time - aiStartTime >= clickTimes[clickIndex]) {
            clickIndex++;
            OnClick();
        }
        if (clickIndex >= clickTimes.Count && !handedOn) {
            handedOn = true;
            GameMan.Instance.AddNewPlayer();
        }
    }

    public Transform getTransform()
    {
        return this.transform;
    }

    public void OnClick()
    {
        if (this.isAI && !this.aiStarted)
            OnAIStart();
        uiTools.setLocalPositionX(this.transform, this.transform.localPosition.x + stepWidth);
    }

    // The recorded click times, seconds from the run's start.
    public void parseClickTime(List<string> list)
    {
        clickTimes = new List<float>();
        foreach (string str in list) {
            clickTimes.Add(float.Parse(str, CultureInfo.InvariantCulture));
        }
    }

    public void OnAIStart()
    {
        this.aiStarted = true;
        this.aiStartTime = Time.time;
        this.clickIndex = 0;
    }

    // Knocked back one step.
    public void OnGetObs2()
    {
        uiTools.setLocalPositionX(this.transform, this.transform.localPosition.x - stepWidth);
    }

    // Pushed one step on.
    public void OnGetObs3()
    {
        uiTools.setLocalPositionX(this.transform, this.transform.localPosition.x + stepWidth);
    }
}
