/*
 * A root object that survives scene loads. It starts GameSystem and registers itself there, runs a
 * state machine that begins in ClientStateGaming, and ticks DailyTimer every frame. It forwards
 * Update and LateUpdate to GameSystem except in the scene named "Loading", passes level-loaded
 * events to the window manager and the client, and tells GameSystem to exit on quit.
 */
using UnityEngine;

public class EngineFramework : MonoBehaviour
{

		private FSMSystem<EngineFramework> fsm;
		void Awake ()
		{
				DontDestroyOnLoad (this);
		}

		void Start ()
		{
				// GameSystem is started before the state machine exists, and the null check in
				// Update covers frames before Start has run.
				GameSystem.Instance.Start ();
				GameSystem.Instance.mEngineFramework = this;

				fsm = new FSMSystem<EngineFramework> (this);
				fsm.ChangeSingleState (new ClientStateGaming ());
		}

		void Update ()
		{
				DailyTimer.Instance.Update ();
	
				if (fsm != null) {
			    		fsm.Update (Time.deltaTime);	
				}
				
				// GameSystem is not ticked while the "Loading" scene is active; DailyTimer and the
				// state machine still are.
				if (Application.loadedLevelName != "Loading") {
					 GameSystem.Instance.Update ();
				}
		}

		void LateUpdate ()
		{
				if (Application.loadedLevelName != "Loading") {
					GameSystem.Instance.LateUpdate ();
				}
		}

		void OnLevelWasLoaded (int level)
		{
				if (UIWindowManager.Instance != null) {
						UIWindowManager.Instance.OnLevelWasLoaded (level);
				}
				if (GameSystem.Instance.mClient != null) {
						GameSystem.Instance.mClient.OnLevelWasLoaded (level);
				}
		}

		void OnApplicationPause ()
		{
		}

		void OnApplicationQuit ()
		{
				GameSystem.Instance.Exit ();
		}
}
