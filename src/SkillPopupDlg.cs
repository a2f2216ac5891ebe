/*
 * Hides the skill popup when its blocking image is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPopupDlg : MonoBehaviour
{
    public Image mBlock;

    void Awake()
    {
        EventTriggerListener.Get(mBlock.gameObject).onClick = this.OnCloseClick;
    }

    private void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
