/// <summary>
/// Scene bound to the lobby level: its name ties GameScene.OnLevelWasLoaded to Global.LobbyScene,
/// and building its content only logs a message.
/// </summary>
public class LobbyScene : GameScene
{
    public LobbyScene(int sceneId) : base(sceneId)
    {
    }
    public override string GetCurSceneName()
    {
        return Global.LobbyScene;
    }
    public override void BuildSceneContent()
    {
        DebugUtility.Log("LobbyScene Level Loaded", "Scene");
    }
    public override void Update()
    {
        base.Update();
    }
    public override void LateUpdate()
    {
        base.LateUpdate();
    }
    public override void Exit()
    {
    }
}
