/*
 * Shows a smoothed frame rate, where deltaTime is an average that moves 10% of the way towards
 * each frame's time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSRender : MonoBehaviour
{
    public Text fpsText;
    public float deltaTime = 0.0f;
    void Update()
    {
        // Example: an average of 0.02 s and a 0.03 s frame give 0.021, shown as "FPS: 48".
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fpsText.text = "FPS: " + Mathf.Ceil(fps).ToString();
    }
}
