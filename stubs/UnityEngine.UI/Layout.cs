// Stand-in for Unity's UI (UnityEngine.UI) layout components as plain data: CanvasScaler, ContentSizeFitter, ScrollRect.
// Nothing is laid out.
using UnityEngine;

namespace UnityEngine.UI
{
    /// Unity's defaults: a reference resolution of 800 x 600, matched on the width.
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight = 0;
    }

    public class ContentSizeFitter : MonoBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode verticalFit = FitMode.Unconstrained;
    }

    public class ScrollRect : MonoBehaviour { }
}
