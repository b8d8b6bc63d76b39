// Stand-in for NGUI's RealTime: frame time that ignores the time scale.
public static class RealTime
{
    /// <summary>
    /// Seconds of the last frame; the engine stand-in's frame time is already unscaled.
    /// </summary>
    public static float deltaTime
    {
        get { return UnityEngine.Time.deltaTime; }
    }
}
