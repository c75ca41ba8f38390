// The host's side of the engine stand-in: the scene's objects, prefab copies, the frame step and
// the coroutines. Only the host (example/) calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Empties the scene, the prefabs and the coroutines, for a new scene.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Remove(go);
            }
            routines.Clear();
            Resources.assets.Clear();
            // The time scale goes back to 1 for each new scene here, while in Unity Time.timeScale
            // keeps its value across scene loads.
            Time.timeScale = 1f;
        }

        /// <summary>
        /// One frame of 1/60 s of scaled time: Start of what has not started, Update of what has,
        /// then the coroutines, then Animators and AudioSources advance.
        /// </summary>
        internal static void Step()
        {
            // Every frame is a fixed 1/60 s times the scale, unlike Unity, where deltaTime follows
            // the real length of the frame.
            Time.deltaTime = Time.timeScale / 60f;
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (MonoBehaviour b in Behaviours(objects[i]))
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour b in Behaviours(go))
                {
                    if (b.started)
                    {
                        Call(b, "Update");
                    }
                }
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in routines.ToArray())
            {
                YieldInstruction wait = routine.Value.Current as YieldInstruction;
                if (routine.Key.Gone || !routine.Key.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (wait == null || !wait.KeepWaiting(Time.deltaTime))
                {
                    if (!Resume(routine.Value))
                    {
                        routines.Remove(routine);
                    }
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is Animator animator && go.activeInHierarchy)
                    {
                        animator.Advance(Time.deltaTime);
                    }
                    else if (c is AudioSource source)
                    {
                        source.Advance(1f / 60f);
                    }
                }
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours(GameObject go)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            if (!go.destroyed && go.activeInHierarchy)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b.enabled)
                    {
                        found.Add(b);
                    }
                }
            }
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Resume(routine))
            {
                routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(routine => routine.Key == owner);
        }

        static bool Resume(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Calls a script's own Awake, Start or Update, whatever its access, as Unity does; an
        /// exception is logged and the frame goes on.
        /// </summary>
        internal static void Call(Component c, string name)
        {
            string key = c.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = c.GetType(); method == null && type != typeof(Component); type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            try
            {
                method?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Remove(GameObject go, bool destroy = true)
        {
            go.destroyed = destroy;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject, destroy);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(original, parent, map, copies);
            root.name = original.name + "(Clone)";
            foreach (Component copy in copies)
            {
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(copy, Counterpart(field.GetValue(copy), map));
                    }
                }
            }
            foreach (Component copy in copies)
            {
                // Awake runs on each copy here, also on copies whose object was copied inactive,
                // while Unity calls a script's Awake only once its object is active.
                Call(copy, "Awake");
            }
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> copies)
        {
            Transform transform = (Transform)source.transform.Copy();
            transform.children = new List<Transform>();
            GameObject go = new GameObject(source.name, transform);
            go.SetActive(source.activeSelf);
            objects.Add(go);
            map[source] = go;
            map[source.transform] = transform;
            Vector3 local = transform.localPosition;
            transform.SetParent(parent);
            transform.localPosition = local;
            foreach (Component c in source.components)
            {
                if (c != source.transform)
                {
                    Component copy = (Component)c.Copy();
                    go.Attach(copy);
                    map[c] = copy;
                    copies.Add(copy);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, transform, map, copies);
            }
            return go;
        }

        /// <summary>
        /// What a copied field holds: the copy's counterpart of an object inside the prefab, an
        /// array of such counterparts, a click event of its own, or the value itself.
        /// </summary>
        static object Counterpart(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object[] array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Counterpart(array[i], map), i);
                }
                return copy;
            }
            if (value is UnityEvent click)
            {
                return click.CopyFor(map);
            }
            if (value is Dictionary<string, int> parameters)
            {
                return new Dictionary<string, int>(parameters);
            }
            return value;
        }
    }
}
