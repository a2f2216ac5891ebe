// Stand-in for the phone's touch screen as Unity's EventSystem and touch input module deliver it (not Unity API; the
// player's `down`, `up` and `tap` and the tests use it). A finger goes down on an object and comes up; the events go out
// as Unity sends them for a touch:
//   down: enter to the object and each of its parents; down to the first object, from the object up, with a down handler
//         (or, if none, the one with a click handler): that object holds the press;
//   up:   up to the object holding the press; a click to it if it is also the first click handler above the object the
//         finger comes up on; exit to the objects entered.
// An event reaches only the enabled handlers of an active object. An object is hit only when it is active in the hierarchy
// and no CanvasGroup on it or above blocks raycasts. Whether a Graphic is there is not checked: the player names the object.
// A finger's position is the screen point given, or else its object's position, which on a screen-space canvas is in
// screen pixels.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public static class Pointer
    {
        class Finger
        {
            public readonly PointerEventData data = new PointerEventData();
            public GameObject target, press;
            public readonly List<GameObject> entered = new List<GameObject>();
        }

        static readonly List<Finger> fingers = new List<Finger>();

        internal static void Reset() { fingers.Clear(); }

        /// Puts a finger down on the object, at the screen point if one is given; false if the object cannot be hit.
        public static bool Down(GameObject go, Vector2? at = null)
        {
            if (!Hittable(go)) return false;
            var f = new Finger { target = go };
            int id = 0;
            while (fingers.Exists(x => x.data.pointerId == id)) id++;
            Vector3 p = go.transform.position;
            f.data.pointerId = id;
            f.data.position = at ?? new Vector2(p.x, p.y);
            fingers.Add(f);
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                f.entered.Add(t.gameObject);
                Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(f.data));
            }
            GameObject pressed = HandlerAbove<IPointerDownHandler>(go);
            if (pressed != null) Execute<IPointerDownHandler>(pressed, h => h.OnPointerDown(f.data));
            f.press = pressed ?? HandlerAbove<IPointerClickHandler>(go);
            return true;
        }

        /// Lifts the finger that went down on the object, at the screen point if one is given; false if none is down on it.
        public static bool Up(GameObject go, Vector2? at = null)
        {
            Finger f = Find(go);
            if (f == null) return false;
            if (at != null) f.data.position = at.Value;
            fingers.Remove(f);
            if (f.press != null) Execute<IPointerUpHandler>(f.press, h => h.OnPointerUp(f.data));
            if (f.press != null && Hittable(go) && HandlerAbove<IPointerClickHandler>(go) == f.press)
                Execute<IPointerClickHandler>(f.press, h => h.OnPointerClick(f.data));
            foreach (GameObject e in f.entered) Execute<IPointerExitHandler>(e, h => h.OnPointerExit(f.data));
            return true;
        }

        /// A click: down then up on the object; false if the object cannot be hit.
        public static bool Tap(GameObject go)
        {
            if (!Down(go)) return false;
            Up(go);
            return true;
        }

        /// Whether the object itself has a click handler that a click reaches (the player's `screen` lists it).
        public static bool TakesClick(GameObject go) { return Handlers<IPointerClickHandler>(go).Count > 0; }

        static Finger Find(GameObject go) { return fingers.Find(x => ReferenceEquals(x.target, go)); }

        static bool Hittable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.blocksRaycasts) return false;
            return true;
        }

        static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.enabled)) list.Add(h);
            return list;
        }

        static void Execute<T>(GameObject go, Action<T> send) where T : class
        {
            foreach (T h in Handlers<T>(go)) send(h);
        }

        static GameObject HandlerAbove<T>(GameObject go) where T : class
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }
    }
}
