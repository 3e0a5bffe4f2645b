// Stand-in for NGUI's UISpriteAnimation: plays the sprites of its UISprite's atlas whose names start with
// namePrefix, in name order, framesPerSecond a second of real time (like the tweens, also while the game is
// paused), going on from the sprite's current name and starting again after the last (LevelForm's red man waits
// for the frame names "003" and "007").
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    float delta;

    void Update()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null || sprite.atlas == null || sprite.atlas.sprites == null || framesPerSecond <= 0) return;
        List<string> frames = new List<string>();
        foreach (string name in sprite.atlas.sprites)
            if (name.StartsWith(namePrefix)) frames.Add(name);
        if (frames.Count < 2) return;
        frames.Sort(StringComparer.Ordinal);
        delta += Time.unscaledDeltaTime;
        float rate = 1f / framesPerSecond;
        if (delta < rate) return;
        delta -= rate;
        sprite.spriteName = frames[(frames.IndexOf(sprite.spriteName) + 1) % frames.Count];
    }
}
