/*
 * Shows the average frame rate in the attached GUIText, refreshed every updateInterval seconds;
 * without a GUIText the script disables itself.
 */
using UnityEngine;



[System.Serializable]
public class fps : MonoBehaviour
{

    public float updateInterval = 0.5f;

    private float accum = 0;
    private int frames = 0;
    private float timeleft;


    public virtual void Start()
    {
        if (!guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    public virtual void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate, scaled by timeScale, so 30 frames at 60 fps
        // average to "60.00".
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            guiText.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

}
