// Stand-in for the game engine's drawing and sound: renderers, materials, animator, camera, sprites and audio are recorded, not drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named blank placeholder for a picture.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }

    /// <summary>A named blank placeholder for a sound.</summary>
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Kept apart from the property table, so SetColor on the main color property does not
        /// change it; in Unity, color reads and writes that main color property.
        /// </summary>
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public void SetColor(string property, Color value) => values[property] = value;
        public void SetFloat(string property, float value) => values[property] = value;
        public Color GetColor(string property) => values.TryGetValue(property, out object v) ? (Color)v : Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;
        public Material material { get => instance ??= new Material(); set => instance = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
    public class LineRenderer : Renderer
    {
        [NonSerialized] readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] string state = "";
        public string playedState => state;
        /// <summary>Every bool that was set, for the host to read.</summary>
        public IReadOnlyDictionary<string, bool> Bools => bools;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void Play(string stateName) => state = stateName;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.LiveObjects())
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Treats every camera as orthographic and ignores its rotation, whereas Unity projects
            // through the camera's real orientation and, for a perspective camera, its field of
            // view.
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        [NonSerialized] readonly List<string> played = new List<string>();
        /// <summary>Every clip played, as "name@volume", for the host to read.</summary>
        public IReadOnlyList<string> Played => played;
        public int playCount => played.Count;
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add((clip ? clip.name : "none") + "@" + volumeScale);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        /// <summary>Calls each listener; a listener's exception is printed and the others still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                try { call(); }
                catch (Exception e) { Console.WriteLine($"Exception in {call.Method.DeclaringType?.Name}.{call.Method.Name}: {e.GetType().Name}: {e.Message}"); }
            }
        }
        internal UnityEvent CopyWith(Func<object, object> retarget)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in calls)
                copy.calls.Add(call.Target is Object && retarget(call.Target) != call.Target
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), retarget(call.Target), call.Method)
                    : call);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        /// <summary>
        /// Does nothing in this stub; in Unity it resizes the rect transform to the sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize() { }
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    /// <summary>Calls what the editor wired to a pointer going down or up on its object.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Events.UnityEvent pointerDown = new Events.UnityEvent();
        public Events.UnityEvent pointerUp = new Events.UnityEvent();
        public void OnPointerDown(PointerEventData eventData) => pointerDown.Invoke();
        public void OnPointerUp(PointerEventData eventData) => pointerUp.Invoke();
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Subtracts only the rect's position, ignoring the camera, rotation, scale and pivot,
            // and never returns false, unlike Unity, which projects the point onto the rectangle's
            // plane and returns false when it misses.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
