/*
 * Loads every Sprite under a Resources path once at construction and serves them by name from a
 * dictionary, returning null for unknown names.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AtlasSprite{

    private Dictionary<string, Sprite> spriteDic;

    public AtlasSprite(string path) {
        spriteDic = new Dictionary<string, Sprite>();
        LoadSprite(path);
    }

    private void LoadSprite(string path) {
        Sprite[] sprites = Resources.LoadAll<Sprite>(path);
        foreach(Sprite sprite in sprites) {
            // Keys drop anything after the last dot, so "btn.ok" becomes "btn"; two sprites
            // reducing to the same key make Add throw.
            spriteDic.Add(Path.GetFileNameWithoutExtension(sprite.name), sprite);
        }
    }

    public Sprite GetSprite(string imgName) {

        // A missing name is logged and yields null, so callers must check for null.
        if (!spriteDic.ContainsKey(imgName)) {
            Debug.Log("以下のspriteが見つかりません: " + imgName);
            return null;
        } else {
            return spriteDic[imgName];
        }
    }
}
