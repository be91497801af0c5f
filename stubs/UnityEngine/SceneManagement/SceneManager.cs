// Stand-in for UnityEngine.SceneManagement: scenes are built in code by builders the host registers by name;
// loading runs the builder into a new scene and wakes its objects once all of them exist.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal sealed class SceneData
    {
        public static readonly SceneData Asset = new SceneData("Asset") { isAsset = true };
        public static readonly SceneData Building = new SceneData("Building") { isAsset = true };

        public readonly string name;
        public int buildIndex = -1;
        public bool isLoaded;
        public bool isLoading;
        public bool isAsset;

        public SceneData(string name) => this.name = name;
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) => this.data = data;

        public string name => data?.name;
        public int buildIndex => data?.buildIndex ?? -1;

        public GameObject[] GetRootGameObjects()
        {
            var self = data;
            return GameObject.AllLive().Where(g => g.sceneData == self && g.transform.parent == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object obj) => obj is Scene s && s.data == data;
        public override int GetHashCode() => data?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        private static readonly List<string> BuildOrder = new List<string>();
        private static readonly List<SceneData> Scenes = new List<SceneData>();
        private static readonly List<Action> Pending = new List<Action>();
        private static SceneData _active;
        private static SceneData _building;
        private static SceneData _dontDestroy;

        internal static SceneData DontDestroyScene => _dontDestroy ??= new SceneData("DontDestroyOnLoad") { isLoaded = true };

        /// <summary>The scene new objects go to: the one being built, else the active one.</summary>
        internal static SceneData CreationTarget => _building ?? GetActiveScene().data;

        public static int sceneCount => Scenes.Count;
        public static int sceneCountInBuildSettings => BuildOrder.Count;

        /// <summary>Registers a scene the game can load by name: the builder creates its objects.</summary>
        public static void Register(string name, Action builder)
        {
            Builders[name] = builder;
            if (!BuildOrder.Contains(name)) BuildOrder.Add(name);
        }

        /// <summary>Builds an asset (a prefab) whose objects belong to no scene and get no messages until instantiated.</summary>
        public static T BuildAsset<T>(Func<T> builder)
        {
            var previous = _building;
            _building = SceneData.Asset;
            try
            {
                return builder();
            }
            finally
            {
                _building = previous;
            }
        }

        internal static void Reset()
        {
            Scenes.Clear();
            Pending.Clear();
            _active = _building = _dontDestroy = null;
        }

        private static SceneData NewScene(string name)
        {
            var scene = new SceneData(name) { buildIndex = BuildOrder.IndexOf(name), isLoaded = true };
            Scenes.Add(scene);
            return scene;
        }

        public static Scene GetActiveScene() => new Scene(_active ??= NewScene("Untitled"));

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.data == null || !scene.data.isLoaded) return false;
            _active = scene.data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(Scenes.LastOrDefault(s => s.name == name));
        public static Scene GetSceneAt(int index) => new Scene(Scenes[index]);

        public static void LoadScene(int buildIndex)
        {
            // An index outside the build order throws here, where Unity logs an error that the
            // scene could not be loaded.
            var name = BuildOrder[buildIndex];
            Pending.Add(() => Load(name));
        }

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Builders.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }

            var operation = new AsyncOperation();
            Pending.Add(() =>
            {
                Load(name, mode);
                // The operation finishes all at once, inside ProcessPending at the start of the
                // next Step, instead of progressing over several frames as in Unity.
                operation.Complete();
            });
            return operation;
        }

        /// <summary>
        /// The last loaded scene is unloaded here too, although Unity refuses that with an error.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string name)
        {
            var scene = GetSceneByName(name).data;
            if (scene == null) return null;
            var operation = new AsyncOperation();
            Pending.Add(() =>
            {
                Unload(scene);
                operation.Complete();
            });
            return operation;
        }

        /// <summary>Runs the loads and unloads asked for since the last frame.</summary>
        internal static void ProcessPending()
        {
            var work = Pending.ToArray();
            Pending.Clear();
            foreach (var action in work)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>Builds the named scene now (the host's first scene, and LoadScene).</summary>
        public static Scene Load(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Builders.TryGetValue(name, out var builder))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return default;
            }

            // What the start methods made before the first scene (in the untitled scene) joins that scene, as in Unity.
            var early = Scenes.Where(s => s.buildIndex < 0).SelectMany(s => new Scene(s).GetRootGameObjects()).ToArray();
            foreach (var root in early) root.MoveToScene(null);
            if (mode == LoadSceneMode.Single)
                foreach (var old in Scenes.ToArray())
                    Unload(old);
            var scene = NewScene(name);
            foreach (var root in early) root.MoveToScene(scene);
            scene.isLoading = true;
            var previous = _building;
            _building = scene;
            try
            {
                builder();
            }
            finally
            {
                _building = previous;
                scene.isLoading = false;
            }

            if (_active == null || mode == LoadSceneMode.Single) _active = scene;
            foreach (var root in new Scene(scene).GetRootGameObjects()) PlayerLoop.Activate(root);
            return new Scene(scene);
        }

        private static void Unload(SceneData scene)
        {
            foreach (var root in new Scene(scene).GetRootGameObjects()) Object.DestroyNow(root);
            scene.isLoaded = false;
            Scenes.Remove(scene);
            if (_active == scene) _active = Scenes.LastOrDefault();
        }
    }
}
