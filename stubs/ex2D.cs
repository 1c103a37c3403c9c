// Stand-in for the ex2D sprite plug-in: a renderer, so nothing is drawn; the sprites only keep
// what the scripts set (frame, colour, scale, text) for the start's `show` to print.
using UnityEngine;

public class exSpriteBase : MonoBehaviour
{
    public Vector2 scale = new Vector2(1, 1);
    public Color color = Color.white;
    public float width;
    public float height;
}

public class exSprite : exSpriteBase
{
    public exAtlas atlas;
    public int index;

    public void SetSprite(exAtlas atlas, int index)
    {
        this.atlas = atlas;
        this.index = index;
    }
}

public class exSpriteFont : exSpriteBase
{
    public string text;
}

public class exAtlas
{
    public string[] elementNames;

    public int GetIndexByName(string name)
    {
        return System.Array.IndexOf(elementNames, name);
    }
}
