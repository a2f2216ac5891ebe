// Stand-in for Unity's UI module types that live in the UnityEngine namespace (Canvas, CanvasGroup, CanvasRenderer), as
// plain data. A CanvasGroup that blocks no raycasts keeps the pointer off its objects (see EventSystems.Pointer).
using UnityEngine;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class CanvasRenderer : Component
    {
        public void SetAlpha(float alpha) { }
    }
}
