// Stand-in for 2D Toolkit sprites (tk2dBaseSprite, tk2dSprite, tk2dSpriteAnimator, tk2dTextMesh): state only, nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int spriteId;
    public string spriteName;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
        spriteName = null;
    }

    // No sprite collection here: the name is kept as given.
    public bool SetSprite(string spriteName)
    {
        this.spriteName = spriteName;
        return true;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClipName;
    public bool Playing;

    public void Play(string name)
    {
        CurrentClipName = name;
        Playing = true;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
}
