// A plain stand-in for the Unity engine: the frame loop, which is the stand-in's own, with Time
// and SceneManager.
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // The scenes in build order, each a name and a method that creates its objects.
        public static readonly List<(string name, Action build)> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(Object obj, float due)> destroys = new();
        internal static float time;
        internal static int active = -1;
        internal static int pending = -1;

        // Keeps the object out of the scene, to be cloned with Instantiate.
        public static GameObject Prefab(GameObject obj)
        {
            objects.Remove(obj);
            return obj;
        }

        // The components of type T on live, active objects of the scene.
        public static IEnumerable<T> Components<T>() => objects.ToList().Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<T>().ToList());

        // Starts over with no objects and no scene, as a new run does.
        public static void Reset()
        {
            objects.ForEach(Kill);
            objects.Clear();
            destroys.Clear();
            Physics2D.contacts.Clear();
            time = 0;
            active = pending = -1;
            Time.timeScale = 1;
            Input.Clear();
            Input.mousePosition = Vector3.zero;
        }

        // Runs one frame of 0.02 s.
        public static void Frame()
        {
            if (pending >= 0)
            {
                foreach (var obj in objects.Where(o => !o.kept))
                {
                    Kill(obj);
                }
                objects.RemoveAll(o => o.destroyed);
                Physics2D.contacts.Clear();
                scenes[pending].build();
                active = pending;
                pending = -1;
            }
            foreach (var behaviour in Components<Behaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (var behaviour in Components<Behaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step();
            }
            Broadcast("Update");
            Broadcast("OnGUI");
            time += Time.deltaTime;
            foreach (var destroy in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
            objects.RemoveAll(o => o.destroyed);
            Input.Clear();
        }

        // Calls a lifecycle or message method by name, private ones too, as Unity does.
        internal static void Send(Behaviour behaviour, string method, params object[] args)
        {
            var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null && behaviour.gameObject && behaviour.gameObject.activeSelf)
            {
                found.Invoke(behaviour, args);
            }
        }

        internal static void Send(GameObject target, string method, params object[] args)
        {
            foreach (var behaviour in target.components.OfType<Behaviour>().ToList())
            {
                Send(behaviour, method, args);
            }
        }

        private static void Broadcast(string method)
        {
            foreach (var behaviour in Components<Behaviour>())
            {
                Send(behaviour, method);
            }
        }

        private static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => 0.02f * timeScale;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Loads happen at the start of the next frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pending = Host.scenes.FindIndex(s => s.name == sceneName);

        public static void LoadScene(int sceneBuildIndex) => Host.pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { name = Host.scenes[Host.active].name, buildIndex = Host.active };
    }
}
