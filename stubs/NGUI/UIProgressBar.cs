// Stand-in for NGUI's UIProgressBar: a bar whose fill is a value between 0 and 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    private float mValue = 1f;

    /// <summary>
    /// The fill, clamped to 0..1.
    /// </summary>
    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
