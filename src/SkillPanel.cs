using UnityEngine;

/// <summary>
/// Fades a CanvasGroup between alphaMin and alphaMax. blocksRaycasts doubles as the stored active
/// state.
/// </summary>
public class SkillPanel : MonoBehaviour
{
    [Range(0, 1)]
    public float alphaMin;
    [Range(0, 1)]
    public float alphaMax = 1.0f;

    private float alphaCur;
    private float alphaTarget;
    private CanvasGroup canvasGroup;
	// Use this for initialization
	void Awake ()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // Set here, not in Start, so a fade asked for before Start keeps its target.
        alphaCur = canvasGroup.alpha;
        alphaTarget = alphaCur;
	}
	
	void Start () {
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(alphaTarget != alphaCur)
        {
            // Eases 20% of the remaining gap per frame, so the alpha never quite reaches the
            // target unless the immediately flag is set.
            alphaCur = Mathf.Lerp(alphaCur, alphaTarget, 0.2f);
            canvasGroup.alpha = alphaCur;
        }
	}

    public void SetActiveState(bool active, bool immediately)
    {
        if(canvasGroup != null)
        {
            bool curActive = canvasGroup.blocksRaycasts;
            // Repeated calls with the same state are ignored, so they do not restart the fade.
            if (curActive == active)
                return;

            canvasGroup.blocksRaycasts = active;
            if (active)
                alphaTarget = alphaMax;
            else
                alphaTarget = alphaMin;
            if(immediately)
            {
                alphaCur = alphaTarget;
                canvasGroup.alpha = alphaCur;
            }
        }
    }
}
