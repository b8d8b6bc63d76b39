// Stand-in for NGUI's UIWidget: the base of every drawn UI element (size, alpha, pixel snapping).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public float alpha = 1f;

    /// <summary>
    /// Snaps the widget to whole pixels: its local position is rounded to whole numbers.
    /// Widgets that know their native size (UITexture) also take that size.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(Round(p.x), Round(p.y), Round(p.z));
    }

    private static float Round(float f)
    {
        return (float)System.Math.Round(f);
    }
}
