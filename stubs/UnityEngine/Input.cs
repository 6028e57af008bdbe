// A stand-in for the Unity engine: the mouse, set by the host, and what the engine sends for it
// (OnMouseDown, OnMouseUpAsButton, the EventSystems pointer handlers, GUI.Button).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum KeyCode { Mouse0 = 323 }

    public static class Input
    {
        static Vector3 s_Next, s_Position, s_Last;
        static bool s_NextPressed, s_Pressed, s_Down, s_Up;
        static Vector2 s_PressGui;

        /// <summary>
        /// For the host: where the mouse is (screen pixels, y up from the bottom) and whether its left
        /// button is held. Takes effect at the start of the next PlayerLoop.Frame; one change per frame.
        /// </summary>
        public static void SetMouse(Vector3 screenPosition, bool pressed)
        {
            s_Next = screenPosition;
            s_NextPressed = pressed;
        }

        internal static void Latch()
        {
            s_Last = s_Position;
            s_Position = s_Next;
            s_Down = s_NextPressed && !s_Pressed;
            s_Up = !s_NextPressed && s_Pressed;
            s_Pressed = s_NextPressed;
            if (s_Down) s_PressGui = GuiPoint;
        }

        internal static void Reset()
        {
            s_Next = s_Position = s_Last = Vector3.zero;
            s_NextPressed = s_Pressed = s_Down = s_Up = false;
        }

        internal static Vector3 lastPosition => s_Last;
        internal static bool down => s_Down;
        internal static bool up => s_Up;
        internal static bool held => s_Pressed;
        internal static Vector2 GuiPoint => new Vector2(s_Position.x, Screen.height - s_Position.y);
        internal static Vector2 PressGuiPoint => s_PressGui;

        public static Vector3 mousePosition => s_Position;
        public static bool GetMouseButton(int button) => button == 0 && s_Pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && s_Pressed;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && s_Up;
    }

    public static class GUI
    {
        /// <summary>True in the frame in which a click (press and release both inside) ends inside the
        /// rect; GUI coordinates have y down from the top of the screen.</summary>
        public static bool Button(Rect position, string text) =>
            Input.up && position.Contains(Input.GuiPoint) && position.Contains(Input.PressGuiPoint);
    }

    /// <summary>
    /// What the mouse is over: the live, enabled 2D or 3D collider whose world bounds hold the point
    /// under the pointer (through Camera.main); among several, the highest sortingOrder of a
    /// SpriteRenderer on the same object (0 without one), then the smallest z, then the newest.
    /// </summary>
    internal static class Pointer
    {
        static GameObject s_MouseDown, s_Press, s_Drag;
        static bool s_Dragging;
        static PointerEventData s_Data;

        internal static void Reset() { s_MouseDown = s_Press = s_Drag = null; s_Dragging = false; s_Data = null; }

        internal static GameObject Pick(Vector3 screen)
        {
            Camera cam = Camera.main;
            if ((object)cam == null) return null;
            Vector3 w = cam.ScreenToWorldPoint(screen);
            GameObject best = null;
            int bestOrder = 0; float bestZ = 0; int bestSerial = 0;
            void Consider(GameObject go)
            {
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                int order = (object)sr == null ? 0 : sr.sortingOrder;
                float z = go.transform.position.z;
                if ((object)best == null || order > bestOrder || (order == bestOrder && (z < bestZ || (z == bestZ && go.m_Serial > bestSerial))))
                { best = go; bestOrder = order; bestZ = z; bestSerial = go.m_Serial; }
            }
            foreach (Collider2D c in Physics2DStep.Live<Collider2D>())
            {
                c.WorldBounds(out Vector2 min, out Vector2 max);
                if (w.x >= min.x && w.x <= max.x && w.y >= min.y && w.y <= max.y) Consider(c.gameObject);
            }
            foreach (Collider c in Physics2DStep.Live<Collider>())
            {
                c.WorldBounds(out Vector3 min, out Vector3 max);
                if (w.x >= min.x && w.x <= max.x && w.y >= min.y && w.y <= max.y) Consider(c.gameObject);
            }
            return best;
        }

        /// <summary>The object itself or its nearest parent with an enabled script implementing T.</summary>
        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go?.transform; (object)t != null; t = t.m_Parent)
                foreach (Component c in t.gameObject.m_Components)
                    if (c is T && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled)) return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject go, System.Action<T> call)
        {
            if ((object)go == null || !go.Live) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is T h && !c.m_Destroyed && (!(c is Behaviour b) || b.enabled) && go.Live)
                {
                    try { call(h); }
                    catch (System.Exception e) { Engine.LogException(e); }
                }
        }

        /// <summary>
        /// The mouse messages, before the scripts' Update: OnMouseDown to the object under the pointer on
        /// press; OnMouseUpAsButton on release if still over the pressed object.
        /// </summary>
        internal static void Dispatch()
        {
            Vector3 pos = Input.mousePosition;
            if (Input.down)
            {
                s_MouseDown = Pick(pos);
                Engine.SendToObject(s_MouseDown, "OnMouseDown", null);
            }
            if (Input.up && (object)s_MouseDown != null)
            {
                if (ReferenceEquals(Pick(pos), s_MouseDown))
                    Engine.SendToObject(s_MouseDown, "OnMouseUpAsButton", null);
                s_MouseDown = null;
            }
        }

        /// <summary>
        /// The EventSystem's pointer events, after the scripts' Update (as an EventSystem whose Update runs
        /// last). Press: IPointerDownHandler to the object under the pointer or its nearest handling parent.
        /// Move while held: IBeginDragHandler once, then IDragHandler, to the nearest IDragHandler. Release:
        /// IPointerUpHandler to the pressed handler (the nearest IPointerDownHandler, else the nearest
        /// IPointerUpHandler); then IEndDragHandler if a drag began.
        /// </summary>
        internal static void DispatchEvents()
        {
            Vector3 pos = Input.mousePosition;
            if (Input.down)
            {
                GameObject hit = Pick(pos);
                s_Data = new PointerEventData { position = pos, delta = new Vector2(), pointerEnter = hit };
                s_Press = Handler<IPointerDownHandler>(hit) ?? Handler<IPointerUpHandler>(hit);
                s_Drag = Handler<IDragHandler>(hit);
                s_Dragging = false;
                Execute<IPointerDownHandler>(s_Press, h => h.OnPointerDown(s_Data));
            }
            else if (Input.held && s_Data != null && pos != Input.lastPosition)
            {
                s_Data.delta = (Vector2)pos - (Vector2)Input.lastPosition;
                s_Data.position = pos;
                s_Data.pointerEnter = Pick(pos);
                if ((object)s_Drag != null)
                {
                    if (!s_Dragging) { s_Dragging = true; Execute<IBeginDragHandler>(s_Drag, h => h.OnBeginDrag(s_Data)); }
                    Execute<IDragHandler>(s_Drag, h => h.OnDrag(s_Data));
                }
            }
            else if (Input.held && s_Data != null)
            {
                s_Data.delta = new Vector2();
            }
            if (Input.up && s_Data != null)
            {
                s_Data.delta = (Vector2)pos - (Vector2)Input.lastPosition;
                s_Data.position = pos;
                s_Data.pointerEnter = Pick(pos);
                Execute<IPointerUpHandler>(s_Press, h => h.OnPointerUp(s_Data));
                if (s_Dragging) Execute<IEndDragHandler>(s_Drag, h => h.OnEndDrag(s_Data));
                s_Press = s_Drag = null;
                s_Dragging = false;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>The mouse's pointer: one per press, kept up to date until the release.</summary>
    public class PointerEventData
    {
        internal PointerEventData() { }
        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position { get; set; }
        /// <summary>Movement since the previous frame.</summary>
        public Vector2 delta { get; set; }
        /// <summary>The object under the pointer.</summary>
        public GameObject pointerEnter { get; set; }
    }
}
