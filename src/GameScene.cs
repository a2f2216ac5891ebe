/*
 * Base class for one loaded level. Listeners added through AddListener are driven through a fixed
 * sequence when the engine reports a level load, and subclasses supply the level name, the content
 * build and the per-frame hooks. OnLevelWasLoaded acts only when the loaded level's name equals
 * GetCurSceneName. It then calls every listener's UiInitFirst, builds the content, and calls every
 * listener's OnSceneComplete.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GameScene
{
    public interface GameSceneBuildListener
    {
        void UiInitFirst();
        void OnSceneComplete();
    }

    /// <summary>
    /// AddListener keeps this free of duplicates, and listeners are notified in the order they were
    /// added.
    /// </summary>
    private List<GameSceneBuildListener> listeners = new List<GameSceneBuildListener>();
    public Scene mSceneInfo { get; private set; }

    public int mSceneId { get; private set; }
    public GameObject mGameLayer;
    public Transform mRoleLayer;
    public Transform mEffectLayer;

    public float mTimeOut;
    
    private Scene.Boundary mMoveBounds;
    private Scene.Boundary mMoveBoundsNew;

    public GameScene(int sceneId)
    {
        mSceneId = sceneId;
        mTimeOut = -1.0f;
    }

    public GameScene(Scene sceneInfo)
    {
        // This constructor sets only mSceneInfo, so mSceneId stays 0 and mTimeOut stays 0, where
        // the id constructor uses -1.
        mSceneInfo = sceneInfo;
    }
    public void AddListener(GameSceneBuildListener listener)
    {
        if(listeners.Contains(listener) == false) listeners.Add(listener);
    }
    public void RemoveAllListener()
    {
        listeners.Clear();
    }
    public virtual string GetCurSceneName()
    {
        return string.Empty;
    }
    public virtual void BuildSceneContent()
    {
    }
    public virtual float GetValidPosZ(float z, float offset = 0)
    {
        return z;
    }
    public void OnLevelWasLoaded(int level)
    {
        DebugUtility.Log(string.Format("Application.loadedLevelName = {0} GetCurSceneName = {1}", Application.loadedLevelName, GetCurSceneName()), "LevelLoad");
        // Loads of other levels are ignored, so listeners run only for this scene's own level.
        if (Application.loadedLevelName != GetCurSceneName()) return;
        foreach(GameSceneBuildListener listener in listeners)
        {
            listener.UiInitFirst();
        }
        BuildSceneContent();

        foreach (GameSceneBuildListener listener in listeners)
        {
            listener.OnSceneComplete();
        }
    }
    public virtual void Update()
    {
    }
    public virtual void LateUpdate()
    {
    }
    public virtual void Exit()
    {
    }
}
