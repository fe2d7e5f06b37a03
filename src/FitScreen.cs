/*
 * Stretches this object's local scale so content laid out for 720x1280 fills the screen: a wider
 * screen stretches x and a taller one stretches y. On a 1440x1920 screen, x is multiplied by
 * 1280/1920 × 1440/720 ≈ 1.33.
 */
using UnityEngine;

/// <summary>
/// 自适应屏幕
/// </summary>
public class FitScreen : MonoBehaviour
{
    public static int Width = 720;//适配的宽 
    public static int Height = 1280;//适配的高

    private void Start()
    {
        float set = (float)Width / Height;
        Vector3 scale = transform.localScale;
        if ((float)Screen.width / Screen.height > set)
            scale.x *= (float)Height / Screen.height * Screen.width / Width;
        else
            scale.y *= (float)Width / Screen.width * Screen.height / Height;
        transform.localScale = scale;
    }
}
