// Stand-in for the Unity engine (stubs/UnityEngine), not Unity's code: the live objects, the
// serializer's rules for Instantiate and AddComponent, the frame loop and the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1;

        private static readonly List<MonoBehaviour> pendingAwakes = new List<MonoBehaviour>();
        private static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int building;

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            scenes.Clear();
            pendingAwakes.Clear();
            invokes.Clear();
            destroys.Clear();
            activeScene = -1;
        }

        #region Building
        /// <summary>Runs build with every Awake held back until it has finished.</summary>
        internal static T Build<T>(Func<T> build, bool asAsset)
        {
            building++;
            T result;
            try
            {
                result = build();
                if (asAsset && result is GameObject root)
                {
                    root.asset = true;
                    foreach (Transform t in Hierarchy(root.transform))
                    {
                        objects.Remove(t.gameObject);
                    }
                }
            }
            finally
            {
                building--;
            }
            RunPendingAwakes();
            return result;
        }

        internal static void RunPendingAwakes()
        {
            if (building > 0)
            {
                return;
            }
            foreach (MonoBehaviour mb in pendingAwakes.ToList())
            {
                if (mb.IsDestroyed || mb.gameObject.transform.root.gameObject.asset)
                {
                    pendingAwakes.Remove(mb);
                }
                else if (mb.gameObject.activeInHierarchy && !mb.awoken)
                {
                    pendingAwakes.Remove(mb);
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.Attach(go);
            FillDefaults(component);
            go.components.Add(component);
            if (component is MonoBehaviour mb)
            {
                pendingAwakes.Add(mb);
                RunPendingAwakes();
            }
            return component;
        }

        /// <summary>As the serializer leaves them: no null strings, lists, arrays or serializable classes.</summary>
        private static void FillDefaults(object target)
        {
            foreach (FieldInfo field in SerializedFields(target.GetType()))
            {
                Type type = field.FieldType;
                if (field.GetValue(target) != null)
                {
                    continue;
                }
                if (type == typeof(string))
                {
                    field.SetValue(target, "");
                }
                else if (type.IsArray)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (IsSerializableClass(type) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    object value = Activator.CreateInstance(type, true);
                    FillDefaults(value);
                    field.SetValue(target, value);
                }
            }
        }
        #endregion

        #region Instantiate
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            foreach (Transform t in Hierarchy(copy.transform))
            {
                pendingAwakes.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
            }
            RunPendingAwakes();
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveWithoutAwake(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.Attach(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
            {
                if (TryCopy(field.GetValue(from), map, out object value))
                {
                    field.SetValue(to, value);
                }
            }
        }

        private static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object obj)
            {
                copy = map.TryGetValue(obj, out Object mapped) ? mapped : obj;
                return true;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopy(array.GetValue(i), map, out object element);
                    newArray.SetValue(element, i);
                }
                copy = newArray;
                return true;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    TryCopy(item, map, out object element);
                    newList.Add(element);
                }
                copy = newList;
                return true;
            }
            if (IsSerializableClass(type))
            {
                copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.GetCustomAttribute<SerializableAttribute>() != null;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
                    if (serialized && !field.IsInitOnly && !field.IsNotSerialized)
                    {
                        yield return field;
                    }
                }
            }
        }

        internal static IEnumerable<Transform> Hierarchy(Transform root)
        {
            yield return root;
            foreach (Transform child in root.children.ToList())
            {
                foreach (Transform t in Hierarchy(child))
                {
                    yield return t;
                }
            }
        }
        #endregion

        #region Destroy
        internal static void Destroy(Object target, float delay)
        {
            if (target is object)
            {
                destroys.Add((target, Time.time + delay));
            }
        }

        /// <summary>
        /// This only flags and unlinks objects: no OnDestroy is sent to the behaviours it removes,
        /// whereas Unity calls OnDestroy on each destroyed behaviour that had awoken.
        /// </summary>
        private static void DestroyNow(Object target)
        {
            if (target.IsDestroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                foreach (Transform t in Hierarchy(go.transform).ToList())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                target.destroyed = true;
            }
        }
        #endregion

        #region Frame
        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add((target, method, Time.time + delay));
        }

        internal static void RemoveInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static void Send(Component target, string message)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                methods[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabled && mb.awoken && !mb.IsDestroyed).ToList();
        }

        /// <summary>
        /// A frame here sends only Start and Update, then runs Invoke calls, visibility, due
        /// destroys and audio; Unity's FixedUpdate and LateUpdate are never sent by this loop.
        /// </summary>
        internal static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && !mb.IsDestroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && !mb.IsDestroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "Update");
                }
            }
            foreach (var call in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (invokes.Remove(call) && !call.target.IsDestroyed)
                {
                    Send(call.target, call.method);
                }
            }
            UpdateVisibility();
            foreach (var entry in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }
            foreach (AudioSource source in objects.SelectMany(o => o.components.OfType<AudioSource>()))
            {
                source.Advance(Time.unscaledDeltaTime);
            }
        }

        /// <summary>OnBecameVisible and OnBecameInvisible, from the enabled cameras' orthographic views.</summary>
        private static void UpdateVisibility()
        {
            List<Camera> cameras = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).Where(c => c.enabled).ToList();
            foreach (Renderer renderer in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Renderer>()).ToList())
            {
                bool visible = renderer.enabled && !renderer.IsDestroyed && cameras.Any(c => c.Sees(renderer.transform));
                if (visible != renderer.isVisible)
                {
                    renderer.isVisible = visible;
                    foreach (MonoBehaviour mb in renderer.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Send(mb, visible ? "OnBecameVisible" : "OnBecameInvisible");
                    }
                }
            }
        }
        #endregion

        #region Scenes
        /// <summary>
        /// The old objects go and the new scene is built inside this call, whereas Unity's
        /// single-mode SceneManager.LoadScene completes the load on the next frame.
        /// </summary>
        internal static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.kept).ToList())
            {
                DestroyNow(go);
            }
            activeScene = index;
            Build(() => { scenes[index].build(); return 0; }, false);
        }
        #endregion
    }
}
