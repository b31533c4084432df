/*
 * Measures the frame rate in an endless coroutine and publishes it in the static fps string and,
 * when one is assigned, in a label.
 */
using UnityEngine;
using System.Collections;

public class FPSCounter : MonoBehaviour
{
    public UILabel label;
    public float frequency = 0.5f;
	
	public static string fps;
    public int FramesPerSec { get; protected set; }

    private void Start()
    {
        fps = string.Empty;
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        for (;;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            // Frames are divided by real elapsed time. WaitForSeconds follows scaled time, so a
            // slowed time scale lengthens the window but the rate stays correct. E.g. 30 frames in
            // 0.5 s gives 60 fps.
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
			fps = FramesPerSec + " fps";
			if (label != null) {
            	label.text = fps;
			}
        }
    }
}
