// Plain stand-in of Unity's UI components (Text, Image, Button) and of UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }

        /// <summary>
        /// A prefab copy's own event: a listener aimed at a script inside the prefab is aimed at the
        /// copy's counterpart, as Unity keeps the Inspector's wiring.
        /// </summary>
        internal UnityEvent CopyFor(IDictionary<object, object> map)
        {
            UnityEvent copy = new UnityEvent();
            foreach (UnityAction call in calls)
            {
                object target;
                copy.calls.Add(call.Target != null && map.TryGetValue(call.Target, out target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
