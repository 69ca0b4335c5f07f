/*
 * Drives an upgrade progress bar and its countdown label from messages sent through the ootii
 * MessageDispatcher. A SetFillValue message carries a start scale and a duration, and the bar's X
 * scale is tweened to full over that time, with every tween update refreshing the label. A
 * SetLoadingText message stores the finish time that the label counts down to.
 */
using UnityEngine;
using DG.Tweening;

public class UpgradeLoadingBar : MonoBehaviour
{
    public tk2dClippedSprite FillBar;

    public tk2dTextMesh remainingTime;

    System.DateTime? remainingWaitDateTime;
    System.TimeSpan remainingTimeSpan;

    void Awake()
    {
        // Listeners are added in Awake and removed only in OnDestroy, so messages still arrive
        // after SetFillValue deactivates this object.
        com.ootii.Messages.MessageDispatcher.AddListener("SetFillValue", SetFillValue, true);
        com.ootii.Messages.MessageDispatcher.AddListener("SetLoadingText", SetLoadingText, true);
    }

    void OnDestroy()
    {
        com.ootii.Messages.MessageDispatcher.RemoveListener("SetFillValue", SetFillValue, true);
        com.ootii.Messages.MessageDispatcher.RemoveListener("SetLoadingText", SetLoadingText, true);
    }

    void SetFillValue(com.ootii.Messages.IMessage message)
    {
        // fillData[0] is the starting X scale and fillData[1] the tween duration in seconds; the
        // array needs both entries.
        float[] fillData = (float[])message.Data;

        FillBar.ClipRect = new Rect(0, 0, 1, 1);
        FillBar.scale = new Vector3(fillData[0], 1, 1);

        // Stops earlier tweens on the bar without completing them, so each new message restarts
        // the animation.
        DG.Tweening.DOTween.Kill(FillBar, false);

        float endValue;

        // A positive duration shows the bar and fills it to 1, while zero or less hides it and
        // targets 0. For example, {0.25, 60} starts at a quarter width and fills over one minute.
        if (fillData[1] > 0)
        {
            endValue = 1;
            Debug.LogWarning("Active");
            this.gameObject.SetActive(true);
        }
        else
        {
            endValue = 0;
            Debug.LogWarning("Disabled");
            this.gameObject.SetActive(false);
        }

        FillBar.DOScaleX(endValue, fillData[1]).OnUpdate(UpdateText);
    }

    void UpdateText()
    {
        // With no finish time stored the label is left unchanged; once the finish time has passed,
        // the label is cleared.
        if (remainingWaitDateTime == null || System.DateTime.Now < remainingWaitDateTime.Value)
        {
            if (remainingWaitDateTime != null)
            {
                remainingTimeSpan = remainingWaitDateTime.Value - System.DateTime.Now;
                // Only the largest non-zero unit is shown, so 1h 30m left shows "1h" and 45 s left
                // shows "45s". Hours is the 0 to 23 hour component of the span, not the total
                // hours.
                if (remainingTimeSpan.Hours > 0)
                {
                    remainingTime.text = remainingTimeSpan.Hours + "h";
                }
                else if (remainingTimeSpan.Minutes > 0)
                {
                    remainingTime.text = remainingTimeSpan.Minutes + "m";
                }
                else
                {
                    remainingTime.text = remainingTimeSpan.Seconds + "s";
                }
            }
        }
        else
        {
            remainingTime.text = string.Empty;
        }
    }

    void SetLoadingText(com.ootii.Messages.IMessage message)
    {
        remainingWaitDateTime = (System.DateTime?)message.Data;
        Debug.Log(remainingWaitDateTime.Value.Second);
    }
}
