/*
 * Builds resource paths and loads icon sprites. All five icon getters load from the same
 * Perfabs/Images/ folder and differ only in name, while the path getters prefix a name with a
 * Global path constant. GetQualityIconName maps an item quality to one of the Global icon names.
 */
using UnityEngine;

public class AssetUtility
{
	/// <summary>
	/// 获取读取的图片资源
	/// </summary>
	/// <param Name="path">
    /// 图标路径
	/// </param>
    private static Sprite GetTextureAsSprite(string path)
	{
        // Resources.Load gives null when nothing is at the path, and the as cast gives null for an
        // asset that is not a GameObject; both cases end in a null return.
        GameObject go = Resources.Load(path) as GameObject;
        if (go != null)
        {
            SpriteRenderer render = go.GetComponent<SpriteRenderer>();
            return render.sprite;
        }

		return null;
	}

    //获取某个技能的图标
    public static Sprite GetSkillIcon(string name)
    {
        // Example: name "skill01" loads the Resources path Perfabs/Images/skill01.
        return GetTextureAsSprite("Perfabs/Images/" + name);
    }

    public static Sprite GetEquipIcon(string name)
    {
        return GetTextureAsSprite("Perfabs/Images/" + name);
    }

    public static Sprite GetItemIcon(string name)
    {
        return GetTextureAsSprite("Perfabs/Images/" + name);
    }

    public static Sprite GetFubenIcon(string name)
    {
        return GetTextureAsSprite("Perfabs/Images/" + name);
    }

    public static Sprite GetUIIcon(string name)
    {
        return GetTextureAsSprite("Perfabs/Images/" + name);
    }

    //-----------------------------------------------------
    public static string GetMapModelPath(string name)
    {
        return Global.MapModelPrePath + name;
    }

    public static string GetCharacterEffectPath(string name)
    {
        return Global.EffectPrefabPath + name;
    }

    public static string GetCharacterPrefabPath(string name)
    {
        return Global.CharacterPrePath + name;
    }

    public static string GetQualityIconName(ItemQuality quality)
    {
        // White is the starting value, so any quality outside the four cases gets the white icon
        // name.
        string ret = Global.QualityWhite;

        switch (quality)
        {
            case ItemQuality.White:
                ret = Global.QualityWhite;
                break;
            case ItemQuality.Green:
                ret = Global.QualityGreen;
                break;
            case ItemQuality.Blue:
                ret = Global.QualityBlue;
                break;
            case ItemQuality.Purple:
                ret = Global.QualityPurple;
                break;
        }

        return ret;
    }
}
