// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaObject and AndroidJavaClass) with the calls ObvaVikSDK makes:
// CallStatic("invokeJava", name, arg) on the game's activity class, which reaches AndroidChannelSdk, and the activity's
// getInternalPath/getExternalPath through UnityPlayer.currentActivity. Any other Java class or method throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string GameActivity = "com.Single.Fight.UnityPlayerNativeActivity", UnityPlayer = "com.unity3d.player.UnityPlayer";
        const string CurrentActivity = "currentActivity";
        readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args)
        {
            if (className != GameActivity || methodName != "invokeJava") throw Missing(methodName);
            AndroidChannelSdk.invokeJava((string)args[0], (string)args[1]);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className != UnityPlayer || fieldName != CurrentActivity) throw Missing(fieldName);
            return (T)(object)new AndroidJavaObject(CurrentActivity);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className != CurrentActivity) throw Missing(methodName);
            return (T)(object)AndroidChannelSdk.CallActivity(methodName);
        }

        Exception Missing(string member) { return new InvalidOperationException("no Java member " + className + "." + member); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
