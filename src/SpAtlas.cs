/*
 * Asset that holds a sprite atlas's settings (size, trim, padding), its source list, its texture
 * and its sprites; Dirty starts as true.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpAtlas : ScriptableObject
{
    public bool AutoUpdate;
    public bool ForceSquare;
    public bool Dirty = true;
    public string Identifier;
    public int Width;
    public int Height;
    public bool DefaultTrim = true;
    public int DefaultPadSize = 1;
    public SpPadStyle DefaultPadStyle;
    public Texture2D Texture;

    public List<SpSource> Sources = new List<SpSource>();
    public List<Sprite> Sprites = new List<Sprite>();
}
