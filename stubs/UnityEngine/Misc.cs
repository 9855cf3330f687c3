// Stands in for the Unity engine: input, time, assets, scenes and plain holders. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { Space, E, Alpha1, Alpha2, Alpha3, Alpha4, Escape, UpArrow, DownArrow, W, A, S, D }

    // The host sets the state; unset reads as 0 or false.
    public static class Input {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    }

    public static class Time {
        public static float deltaTime => Engine.step;
        // Advanced by the steps, not by the wall clock.
        public static float realtimeSinceStartup { get; internal set; } = 1;
    }

    public static class Resources {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;
    }

    public static class Application {
        public static bool quitAsked { get; internal set; }
        /// <summary>
        /// Quit only records the request in quitAsked, whereas the Unity player would close.
        /// </summary>
        public static void Quit() => quitAsked = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor {
        public static CursorLockMode lockState;
    }

    public static class Debug {
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context) => Console.WriteLine("Error: " + message);
    }

    public class Material : Object {
        Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float v) ? v : 0;
    }

    public static class Shader {
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Renderer : Component {
        /// <summary>
        /// A plain field here. Unity's material getter gives the renderer its own copy of the
        /// material.
        /// </summary>
        public Material material;
    }

    public class Terrain : Component {
        public float detailObjectDistance;
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class ScriptableObject : Object { }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }
    }

    // Loading only names the active scene; no scene is written.
    public static class SceneManager {
        internal static string active = "";
        public static void LoadScene(string sceneName) => active = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
