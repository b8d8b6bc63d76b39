// Stand-in for 2D Toolkit's tk2dSprite: a scene sprite that shows one named sprite of a collection.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    private string mSpriteName = "";

    /// <summary>
    /// The name of the sprite shown now.
    /// </summary>
    public string spriteName
    {
        get { return mSpriteName; }
    }

    public void SetSprite(string name)
    {
        mSpriteName = name;
    }
}
