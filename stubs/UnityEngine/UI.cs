// Stand-in for the Unity engine: UI values (Image, Text, Button, Slider), UnityEvent and the
// EventSystem. Nothing is laid out or drawn; the host prints these values as the screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => Engine.All<EventSystem>().FirstOrDefault();

        /// <summary>No UI is laid out under the pointer, so it is never over one.</summary>
        public bool IsPointerOverGameObject() => false;
    }
}
