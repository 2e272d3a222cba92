/*
 * Chooses, each time the object is enabled, whether the CanvasScaler matches screen width or
 * height from the screen aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// canvas scaler
/// 解决iphonex和android手机屏幕宽高比不同引起显示画面问题
/// </summary>
public class CanvasSizeAjust : MonoBehaviour
{
    public CanvasScaler canvas;
    void Start()
    {
    }

    void Update()
    {
    }

    private void OnEnable()
    {
        canvas = GetComponent<CanvasScaler>();
        float kRatio = (float)Screen.width / Screen.height;
        // Tall screens such as 1125/2436 ≈ 0.46 match width (0); 1080/1920 = 0.5625 matches height
        // (1).
        if (kRatio <= 0.55)
        {
            canvas.matchWidthOrHeight = 0;
        }
        else
        {
            canvas.matchWidthOrHeight = 1;
        }
    }
}
