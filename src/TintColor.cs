/*
 * Drives material settings from inspector fields every frame, so the fields act as live controls
 * that can be animated. It writes alpha a into _TintColor while keeping its RGB, and when the
 * matching flags are enabled it sets the scale and offset of _MainTex and _DetailTex.
 */
using UnityEngine;

public class TintColor : MonoBehaviour {
    public float a = 0f;
    public bool tinyEnable = true;
    public bool texEnable = false;
    public Vector2 size = new Vector2(1f, 1f);
    public Vector2 offset = new Vector2(0f, 0f);

    public bool texEnable1 = false;
    public Vector2 size1 = new Vector2(1f, 1f);
    public Vector2 offset1 = new Vector2(0f, 0f);
    
    void Start()
    {
    }

	void Update () {
        if (tinyEnable)
        {
        // Renderer.material gives this renderer its own material instance, so the changes do not
        // reach other objects that share the asset.
        var tint = GetComponent<Renderer>().material.GetColor("_TintColor");

        var newColor = new Color(tint.r, tint.g, tint.b, a);
        GetComponent<Renderer>().material.SetColor("_TintColor", newColor);
        }

        if (texEnable)
        {
            GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
            GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        }

        if (texEnable1)
        {
            GetComponent<Renderer>().material.SetTextureScale("_DetailTex", size1);
            GetComponent<Renderer>().material.SetTextureOffset("_DetailTex", offset1);
        }
	}
}
