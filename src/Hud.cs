/*
 * Spawns floating combat text. It fetches the HudText prefab from BattleResMgr, parents a copy
 * under this RectTransform and shrinks it to world units, then hands the text, a colour and a
 * world position to HudText, which animates and removes it.
 */
using DG.Tweening;
using UnityEngine;

public class Hud : MonoBehaviour
{
    public Color[] color;
    public float height = 50f;
    public float continueTime = 1f;

    void Start()
    {
        DOTween.Init();
    }

    /// <summary>
    /// The colour is picked by casting the ActionType to int, so the color array needs an entry at
    /// every index used. If the prefab is missing, nothing is spawned.
    /// </summary>
    public void Display(string text, ActionType type, Vector3 pos, bool isPartner)
    {
        GameObject prefab = BattleResMgr.Instance.GetUIGameobject("HudText");
        if (prefab == null)
        {
            return;
        }

        GameObject sub = Instantiate(prefab);
        RectTransform r = sub.GetComponent<RectTransform>();
        r.SetParent(GetComponent<RectTransform>());
        r.localPosition = Vector3.zero;
        // Divides the scale by Global.PixelsPerUnit to convert pixel size into world units.
        r.localScale *= (1.0f / (Global.PixelsPerUnit));
        r.localEulerAngles = Vector3.zero;
        var hudText = sub.GetComponent<HudText>();
        if (hudText != null)
        {
            hudText.Init(text, color[(int)type], pos, isPartner);
        }
    }

    /// <summary>
    /// Destroys the given object half a second after the call.
    /// </summary>
    private void DestroySub(GameObject obj)
    {
        Destroy(obj, 0.5f);
    }

    void Update()
    {
    }
}
