/*
 * A lazily created singleton that caches prefab assets loaded from Resources in five separate
 * dictionaries: UI sprites, character effects, UI objects, role models and other objects. Each
 * category has a PreLoad method that warms its map and a Get method that serves from the map or
 * loads on a miss. Every category keys its map by the bare name passed in, and the load path is
 * built from a category-specific prefix or helper. Failed loads are not stored, so a missing asset
 * is searched for again on each call. The Get methods return the shared loaded asset itself, not
 * an instance of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleResMgr
{
    private static BattleResMgr instance;
    /// <summary>
    /// The load path for effects comes from AssetUtility.GetCharacterEffectPath rather than a
    /// Global prefix. The key is still the bare name.
    /// </summary>
    private Dictionary<String, GameObject> mEffectMap = new Dictionary<String, GameObject>();
    private Dictionary<String, GameObject> mUIGoMap = new Dictionary<String, GameObject>();
    private Dictionary<String, GameObject> mRoleModelMap = new Dictionary<String, GameObject>();
    private Dictionary<String, GameObject> mObjMap = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds prefabs rather than Sprite assets. The sprite is read from the prefab's SpriteRenderer
    /// on each lookup.
    /// </summary>
    private Dictionary<String, GameObject> mUISpriteMap = new Dictionary<string, GameObject>();


    public static BattleResMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BattleResMgr();
            }
            return instance;
        }
    }

    public void PreLoadUISprite(string name)
    {
        // Keys are bare names, so a name that is already present returns early even if the path
        // prefix has changed since it was loaded.
        if (mUISpriteMap.ContainsKey(name))
        {
            return;
        }

        string path = Global.UIImagePath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mUISpriteMap.Add(name, go);
        }
    }

    public Sprite GetUISprite(string name)
    {
        if (mUISpriteMap.ContainsKey(name))
        {
            // Precondition: every prefab stored here must carry a SpriteRenderer on its root,
            // because sr is dereferenced without a check.
            SpriteRenderer sr = mUISpriteMap[name].GetComponent<SpriteRenderer>();

            return sr.sprite;
        }

        string path = Global.UIImagePath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mUISpriteMap.Add(name, go);
        }
        else
        {
            // A missing asset returns null and is not cached, so the next call loads again.
            return null;
        }
        // Reached only after a successful load and insert, so the indexer finds the entry just
        // added.
        SpriteRenderer spriteRender = mUISpriteMap[name].GetComponent<SpriteRenderer>();

        return spriteRender.sprite;
    }

    public void PreLoadCharacterEffect(string name)
    {
        if (mEffectMap.ContainsKey(name))
        {
            return;
        }
        string path = AssetUtility.GetCharacterEffectPath(name);

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mEffectMap.Add(name, go);
        }
    }

    public GameObject GetCharacterEffect(String name)
    {
        if (mEffectMap.ContainsKey(name))
        {
            return mEffectMap[name];
        }

        string path = AssetUtility.GetCharacterEffectPath(name);

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mEffectMap.Add(name, go);
        }
        // Returns null on a failed load. A returned value is the asset shared through the cache,
        // so changing it affects every later caller.
        return go;
    }

    public void PreLoadUIGameobject(string name)
    {
        if (mUIGoMap.ContainsKey(name))
        {
            return;
        }

        string path = Global.UIPrefabPath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mUIGoMap.Add(name, go);
        }
    }

    public GameObject GetUIGameobject(String name)
    {
        if (mUIGoMap.ContainsKey(name))
        {
            return mUIGoMap[name];
        }

        // UI objects are loaded from Global.UIPrefabPath, while UI sprites use Global.UIImagePath.
        // Equal names in the two categories do not clash, because each category has its own map.
        string path = Global.UIPrefabPath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mUIGoMap.Add(name, go);
        }
        return go;
    }

    public void PreLoadRoleModel(string name)
    {
        if (mRoleModelMap.ContainsKey(name))
        {
            return;
        }

        string path = Global.CharacterPrePath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mRoleModelMap.Add(name, go);
        }
    }

    public GameObject GetRoleModel(String name)
    {
        if (mRoleModelMap.ContainsKey(name))
        {
            return mRoleModelMap[name];
        }

        // Role models come from Global.CharacterPrePath.
        string path = Global.CharacterPrePath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mRoleModelMap.Add(name, go);
        }
        return go;
    }

    public void PreLoadObj(String name)
    {
        if (mObjMap.ContainsKey(name))
        {
            return;
        }

        string path = Global.OtherObjPath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mObjMap.Add(name, go);
        }
    }

    public GameObject GetObj(String name)
    {
        if (mObjMap.ContainsKey(name))
        {
            return mObjMap[name];
        }

        // Miscellaneous objects come from Global.OtherObjPath, with the same
        // miss-then-load-then-cache flow.
        string path = Global.OtherObjPath + name;

        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            mObjMap.Add(name, go);
        }
        return go;
    }

}
