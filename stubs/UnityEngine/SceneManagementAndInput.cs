// The stand-in for the Unity engine, continued (see UnityEngine.cs): scenes and input.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        static Scene active;
        public static int sceneCountInBuildSettings;
        public static event Action<Scene> sceneLoaded;
        public static Scene GetActiveScene() => active;

        // The old level's objects go, and their coroutines with them.
        public static void LoadScene(int sceneBuildIndex)
        {
            MonoBehaviour.waiting.Clear();
            active.buildIndex = sceneBuildIndex;
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace UnityEngine.InputSystem
{
    // Holds the keys that the example says are held.
    public static class Keyboard { public static HashSet<string> held = new HashSet<string>(); }

    // Bound to one key, or to a negative and a positive key: 0 for both or neither.
    public class InputAction
    {
        readonly string key, negativeKey;
        bool on;
        public InputAction(string key, string negativeKey = null) { this.key = key; this.negativeKey = negativeKey; }
        public void Enable() => on = true;
        public void Disable() => on = false;
        public T ReadValue<T>() where T : struct => (T)(object)(on ? Held(key) - Held(negativeKey) : 0f);
        static float Held(string key) => Keyboard.held.Contains(key) ? 1f : 0f;
    }
}
