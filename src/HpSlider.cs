/*
 * Animates a UISlider toward a target value. Setting sliderValue clamps the target and computes a
 * per-frame step from the current FPS. Update then adds that step each frame and snaps to the
 * exact target on the last frame, so rounding errors never remain.
 */
using System;
using UnityEngine;

public class HpSlider : MonoBehaviour
{
    public UISlider slider;

    private float slope;
    private float final_value;
    private int nCount;
    private int nFrame;
    public int durationMs = 250;

    void Awake()
    {
        // The bar starts full.
        slider.sliderValue = 1;
    }

    void Update()
    {
        // nCount keeps rising after the animation ends, so later frames change nothing until
        // SetValue resets it.
        if (nCount++ < nFrame)
        {
            slider.sliderValue += slope;
            if (nCount == nFrame)
            {
                slider.sliderValue = final_value;
            }
        }
    }

    public void SetValue(float v, int durationMS = 300)
    {
        final_value = v;
        // For example, 60 fps and 300 ms give 18 frames, so moving from 1.0 to 0.4 steps by about
        // -0.0333 per frame; at least one frame is always used.
        nFrame = Mathf.Max(1, Convert.ToInt32((FPSDisplay.currentFps / 1000f) * durationMS));
        slope = (final_value - slider.sliderValue) / nFrame;
        nCount = 0;
    }


    public float sliderValue
    {
        // Returns the target, not the value the bar currently shows.
        get { return final_value; }
        set
        {
            // Clamps to between float.Epsilon and 1.001, so the ratio is never exactly zero.
            value = Mathf.Max(Mathf.Min(value, 1.001f), float.Epsilon);
            SetValue(value, durationMs);
        }
    }
}
