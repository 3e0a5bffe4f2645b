// Stand-in for NGUI's UITexture: a widget that remembers its texture and material.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}
