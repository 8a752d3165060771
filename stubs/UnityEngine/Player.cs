// Stand-in for Unity's player: the scenes and resources the host registers, the frame loop, the mouse commands and `show`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Player
    {
        class Invocation
        {
            public MonoBehaviour c_Behaviour;
            public string c_Method;
            public float c_Next, c_Rate;
        }

        static readonly Dictionary<string, Action> c_Scenes = new Dictionary<string, Action>();
        static readonly List<(Object, float)> c_Destroys = new List<(Object, float)>();
        static readonly List<Invocation> c_Invocations = new List<Invocation>();
        static readonly List<Action> c_MouseEvents = new List<Action>(), c_UIEvents = new List<Action>();
        static TextWriter c_Output = Console.Out;
        static float c_Time;

        // The objects at the top of the scene's hierarchy, in the order they got there.
        internal static readonly List<GameObject> c_Roots = new List<GameObject>();
        internal static readonly Dictionary<string, Object> c_Resources = new Dictionary<string, Object>();
        internal static string c_LevelToLoad;
        internal static Vector3 c_MousePosition;
        internal static bool c_IsMouseDown, c_IsMouseUp;

        /* --- What the host registers --- */
        public static void AddScene(string name, Action build) => c_Scenes[name] = build;

        // A game object registered as a resource is a prefab: kept out of the scene, never updated, never found.
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject l_Prefab)
            {
                l_Prefab.c_IsPrefab = true;
                c_Roots.Remove(l_Prefab);
            }
            c_Resources[path] = asset;
        }

        /* --- The player --- */
        // A fresh player: every object of an earlier one is gone.
        public Player(TextWriter output)
        {
            foreach (GameObject l_Object in Roots())
                DestroyNow(l_Object);
            c_Destroys.Clear();
            c_Invocations.Clear();
            c_MouseEvents.Clear();
            c_UIEvents.Clear();
            c_Output = output;
            c_MousePosition = Vector3.zero;
            c_IsMouseDown = c_IsMouseUp = false;
        }

        public void Run(TextReader input, string scene)
        {
            c_LevelToLoad = scene;
            LoadLevel();
            for (string l_Line = input.ReadLine(); l_Line != null; l_Line = input.ReadLine())
                Do(l_Line);
        }

        public static void Print(string line) => c_Output.WriteLine(line);

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception l_Exception)
            {
                Exception l_Inner = l_Exception is TargetInvocationException && l_Exception.InnerException != null ? l_Exception.InnerException : l_Exception;
                Print("exception " + l_Inner.GetType().Name + ": " + l_Inner.Message + " " + l_Inner.StackTrace?.Split('\n')[0].Trim());
            }
        }

        // Runs one command: each runs at least one frame.
        public void Do(string command)
        {
            string[] l_Words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (l_Words.Length == 0 || l_Words[0].StartsWith("#"))
                return;
            int l_Next = 1;
            switch (l_Words[0])
            {
                case "click":
                    if (l_Words.Length == 1)
                    {
                        Press(null);
                        Release(null);
                    }
                    else if (Find(l_Words, ref l_Next) is GameObject l_Target)
                    {
                        MoveOver(l_Target);
                        Frame();
                        Press(l_Target);
                        Release(l_Target);
                    }
                    break;
                case "press": Press(null); break;
                case "release": Release(null); break;
                case "mouse":
                    if (l_Words.Length == 3 && float.TryParse(l_Words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float l_X)
                        && float.TryParse(l_Words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float l_Y))
                    {
                        c_MousePosition = new Vector3(l_X, l_Y, 0);
                        Frame();
                    }
                    else
                        Print("error: mouse X Y");
                    break;
                case "drag":
                    GameObject l_Dragged = Find(l_Words, ref l_Next), l_DropOn = l_Dragged == null ? null : Find(l_Words, ref l_Next);
                    if (l_DropOn != null)
                        Drag(l_Dragged, l_DropOn);
                    break;
                case "wait":
                    int l_Frames = l_Words.Length > 1 && int.TryParse(l_Words[1], out int l_Count) ? l_Count : 1;
                    for (int i = 0; i < Math.Max(1, l_Frames); i++)
                        Frame();
                    break;
                case "show":
                    Frame();
                    if (l_Words.Length == 1)
                        foreach (GameObject l_Root in Roots())
                            Show(l_Root, 0);
                    else if (Find(l_Words, ref l_Next) is GameObject l_Shown)
                        Show(l_Shown, 0);
                    break;
                default:
                    Print("error: unknown command " + l_Words[0]);
                    break;
            }
        }

        // NAME [N]: the N-th active object of that name, in `show` order.
        GameObject Find(string[] words, ref int next)
        {
            if (next >= words.Length)
            {
                Print("error: a name is missing");
                return null;
            }
            string l_Name = words[next++];
            int l_Index = 0;
            if (next < words.Length && int.TryParse(words[next], out int l_Number))
            {
                l_Index = l_Number;
                next++;
            }
            GameObject l_Found = ActiveObjects().Where(l_Object => l_Object.name == l_Name).Skip(l_Index).FirstOrDefault();
            if (l_Found == null)
                Print("error: no active object " + l_Name + (l_Index > 0 ? " " + l_Index : ""));
            return l_Found;
        }

        static bool IsUI(GameObject target) => target.transform is RectTransform;

        // The mouse moves over the object: UI positions are screen pixels, world ones are seen through the main camera.
        static void MoveOver(GameObject target)
        {
            if (IsUI(target))
                c_MousePosition = new Vector3(target.transform.position.x, target.transform.position.y, 0);
            else if (Camera.main is Camera l_Camera)
            {
                Vector3 l_Screen = l_Camera.WorldToScreenPoint(target.transform.position);
                c_MousePosition = new Vector3(l_Screen.x, l_Screen.y, 0);
            }
        }

        static void Press(GameObject target)
        {
            // OnMouseDown goes straight to the named object, skipping the camera ray and collider
            // test Unity uses to find what is under the mouse. A bare press sends no OnMouse
            // message at all.
            if (target != null && !IsUI(target))
                c_MouseEvents.Add(() => target.SendMessage("OnMouseDown"));
            c_IsMouseDown = true;
            Frame();
            c_IsMouseDown = false;
        }

        static void Release(GameObject target)
        {
            if (target != null && !IsUI(target))
                c_MouseEvents.Add(() => { target.SendMessage("OnMouseUp"); target.SendMessage("OnMouseUpAsButton"); });
            else if (target != null)
                c_UIEvents.Add(() => Handle<IPointerClickHandler>(target, l_Handler => l_Handler.OnPointerClick(new PointerEventData { position = c_MousePosition })));
            c_IsMouseUp = true;
            Frame();
            c_IsMouseUp = false;
        }

        static void Drag(GameObject dragged, GameObject dropOn)
        {
            PointerEventData l_Data = new PointerEventData { pointerDrag = dragged };
            MoveOver(dragged);
            Frame();
            Press(null);
            MoveOver(dropOn);
            l_Data.position = c_MousePosition;
            c_UIEvents.Add(() => Handle<IBeginDragHandler>(dragged, l_Handler => l_Handler.OnBeginDrag(l_Data)));
            c_UIEvents.Add(() => Handle<IDragHandler>(dragged, l_Handler => l_Handler.OnDrag(l_Data)));
            Frame();
            c_UIEvents.Add(() => Handle<IDropHandler>(dropOn, l_Handler => l_Handler.OnDrop(l_Data)));
            c_UIEvents.Add(() => Handle<IEndDragHandler>(dragged, l_Handler => l_Handler.OnEndDrag(l_Data)));
            Release(null);
        }

        // As Unity's event system: the event goes to the handlers of the first object, from the target up, that has any.
        static void Handle<T>(GameObject target, Action<T> call)
        {
            for (Transform l_Object = target.transform; !(l_Object is null); l_Object = l_Object.parent)
            {
                T[] l_Handlers = l_Object.GetComponents<T>();
                if (l_Handlers.Length > 0 && l_Object.gameObject.activeInHierarchy)
                {
                    foreach (T l_Handler in l_Handlers)
                        call(l_Handler);
                    return;
                }
            }
        }

        /* --- The scene --- */
        static List<GameObject> Roots() => c_Roots.ToList();

        // Every active object, in `show` order.
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> l_Objects = new List<GameObject>();
            foreach (GameObject l_Root in Roots())
                AddActive(l_Root, l_Objects);
            return l_Objects;
        }

        static void AddActive(GameObject gameObject, List<GameObject> objects)
        {
            if (!gameObject.activeSelf)
                return;
            objects.Add(gameObject);
            foreach (Transform l_Child in gameObject.transform)
                AddActive(l_Child.gameObject, objects);
        }

        static List<MonoBehaviour> Behaviours() => ActiveObjects().SelectMany(l_Object => l_Object.GetComponents<MonoBehaviour>()).ToList();

        static bool IsRunning(MonoBehaviour behaviour) => behaviour.c_IsStarted && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// Each behaviour gets exactly one FixedUpdate per frame, before Update. Unity instead runs
        /// FixedUpdate zero or more times on its own clock and also sends LateUpdate, which is
        /// never sent here.
        /// </summary>
        static void Frame()
        {
            // Awake and OnEnable, then Start, also for what they create.
            for (bool l_IsNew = true; l_IsNew;)
            {
                l_IsNew = false;
                foreach (MonoBehaviour l_Behaviour in Behaviours().Where(l_Behaviour => !l_Behaviour.c_IsAwake))
                {
                    l_IsNew = l_Behaviour.c_IsAwake = true;
                    l_Behaviour.Send("Awake");
                    if (l_Behaviour.enabled)
                        l_Behaviour.Send("OnEnable");
                }
                foreach (MonoBehaviour l_Behaviour in Behaviours().Where(l_Behaviour => !l_Behaviour.c_IsStarted && l_Behaviour.enabled))
                    if (l_Behaviour.gameObject.activeInHierarchy)
                    {
                        l_IsNew = l_Behaviour.c_IsStarted = true;
                        l_Behaviour.Send("Start");
                    }
            }
            foreach (MonoBehaviour l_Behaviour in Behaviours().Where(IsRunning))
                if (IsRunning(l_Behaviour))
                    l_Behaviour.Send("FixedUpdate");
            RunEvents(c_MouseEvents);
            RunEvents(c_UIEvents);
            foreach (MonoBehaviour l_Behaviour in Behaviours().Where(IsRunning))
                if (IsRunning(l_Behaviour))
                    l_Behaviour.Send("Update");
            foreach (Invocation l_Invocation in c_Invocations.ToList())
            {
                if (l_Invocation.c_Behaviour == null)
                    c_Invocations.Remove(l_Invocation);
                else if (l_Invocation.c_Behaviour.gameObject.activeInHierarchy && c_Time >= l_Invocation.c_Next)
                {
                    l_Invocation.c_Next += l_Invocation.c_Rate;
                    l_Invocation.c_Behaviour.Send(l_Invocation.c_Method);
                }
            }
            foreach (Component l_Component in ActiveObjects().SelectMany(l_Object => l_Object.c_Components).ToList())
                l_Component.Advance();
            foreach ((Object, float) l_Destroy in c_Destroys.Where(l_Destroy => l_Destroy.Item2 <= c_Time).ToList())
            {
                c_Destroys.Remove(l_Destroy);
                DestroyNow(l_Destroy.Item1);
            }
            LoadLevel();
            c_Time += Time.deltaTime;
        }

        static void RunEvents(List<Action> events)
        {
            List<Action> l_Events = events.ToList();
            events.Clear();
            foreach (Action l_Event in l_Events)
                Guard(l_Event);
        }

        static void LoadLevel()
        {
            string l_Name = c_LevelToLoad;
            c_LevelToLoad = null;
            if (l_Name == null)
                return;
            if (!c_Scenes.TryGetValue(l_Name, out Action l_Build))
            {
                Print("error: unknown level " + l_Name);
                return;
            }
            foreach (GameObject l_Object in Roots().Where(l_Object => !l_Object.c_IsKept))
                DestroyNow(l_Object);
            l_Build();
            Print("scene " + l_Name);
        }

        internal static void Repeat(MonoBehaviour behaviour, string method, float time, float rate)
        {
            c_Invocations.Add(new Invocation { c_Behaviour = behaviour, c_Method = method, c_Next = c_Time + time, c_Rate = rate });
        }

        internal static void Destroy(Object target, float delay)
        {
            if (!(target is null))
                c_Destroys.Add((target, c_Time + delay));
        }

        /// <summary>
        /// Marks the object and its components destroyed without sending OnDisable or OnDestroy,
        /// both of which Unity sends.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (target is Component l_Component)
            {
                l_Component.c_IsDestroyed = true;
                l_Component.gameObject.c_Components.Remove(l_Component);
            }
            else if (target is GameObject l_Object && !l_Object.c_IsDestroyed)
            {
                foreach (Transform l_Child in l_Object.transform)
                    DestroyNow(l_Child.gameObject);
                l_Object.transform.SetParent(null);
                l_Object.c_IsDestroyed = true;
                foreach (Component l_Part in l_Object.c_Components)
                    l_Part.c_IsDestroyed = true;
                c_Roots.Remove(l_Object);
            }
        }

        /* --- Instantiate --- */
        // Copies the object and its children: each component made anew, with its public fields copied; references into the copied tree point at the copy.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> l_Copies = new Dictionary<Object, Object>();
            // The copy's Awake, OnEnable and Start wait for the next frame's start-up loop,
            // whereas Unity's Instantiate calls Awake on an active copy before returning.
            GameObject l_Copy = CopyTree(original, null, l_Copies);
            l_Copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> l_Pair in l_Copies.Where(l_Pair => l_Pair.Key is Component && !(l_Pair.Key is Transform)).ToList())
                foreach (FieldInfo l_Field in l_Pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    l_Field.SetValue(l_Pair.Value, CopyValue(l_Field.GetValue(l_Pair.Key), l_Copies));
            return l_Copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject l_Copy = new GameObject(original.name, original.transform.GetType());
            l_Copy.tag = original.tag;
            l_Copy.c_IsActive = original.c_IsActive;
            l_Copy.transform.CopyFrom(original.transform, parent);
            copies[original] = l_Copy;
            copies[original.transform] = l_Copy.transform;
            foreach (Component l_Component in original.c_Components.Where(l_Component => !(l_Component is Transform)))
                copies[l_Component] = l_Copy.AddComponent(l_Component.GetType());
            foreach (Transform l_Child in original.transform)
                CopyTree(l_Child.gameObject, l_Copy.transform, copies);
            return l_Copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object l_Object && copies.TryGetValue(l_Object, out Object l_Copy))
                return l_Copy;
            // An array is cloned as it is, so its elements keep pointing at the original's
            // objects. Unity's Instantiate also redirects array elements that refer into the
            // copied tree, and it copies serialized private fields, which are skipped here.
            if (value is Array l_Array)
                return l_Array.Clone();
            if (value is UnityEvent l_Event)
            {
                UnityEvent l_NewEvent = new UnityEvent();
                foreach (UnityAction l_Call in l_Event.c_Listeners)
                    l_NewEvent.AddListener(l_Call.Target is Object l_Target && copies.TryGetValue(l_Target, out Object l_NewTarget)
                        ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), l_NewTarget, l_Call.Method) : l_Call);
                return l_NewEvent;
            }
            return value;
        }

        /* --- show: the renderer's stand-in --- */
        static void Show(GameObject gameObject, int depth)
        {
            if (!gameObject.activeSelf)
                return;
            IEnumerable<string> l_Parts = gameObject.c_Components.Where(l_Component => l_Component.Describe() != null)
                .Select(l_Component => " | " + l_Component.Describe() + (l_Component is Behaviour l_Behaviour && !l_Behaviour.enabled ? " (disabled)" : ""));
            Print(new string(' ', depth * 2) + gameObject.name + (gameObject.tag == "Untagged" ? "" : " #" + gameObject.tag) + " " + gameObject.transform.position + string.Concat(l_Parts));
            foreach (Transform l_Child in gameObject.transform)
                Show(l_Child.gameObject, depth + 1);
        }
    }
}
