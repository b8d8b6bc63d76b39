// Stand-in for 2D Toolkit's tk2dSpriteAnimation: the clip library asset a sprite animator plays from.
public class tk2dSpriteAnimation : UnityEngine.Object
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    /// <summary>
    /// The first clip with this name, or null.
    /// </summary>
    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (clips == null)
        {
            return null;
        }
        foreach (tk2dSpriteAnimationClip clip in clips)
        {
            if (clip != null && clip.name == name)
            {
                return clip;
            }
        }
        return null;
    }
}
