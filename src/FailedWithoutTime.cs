/*
 * Sends the player back to the lobby through the loading scene when Confirm is tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailedWithoutTime : MonoBehaviour {
    public Button mConfirm;

    void Awake()
    {
        EventTriggerListener.Get(mConfirm.gameObject).onClick = OnConfirmClick;
    }

    void OnConfirmClick(GameObject go)
    {
        ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
    }
}
