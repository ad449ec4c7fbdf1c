// Unity の代役（stand-in for Unity）：Unity はこのマシンに無いため、スクリプトが呼ぶメンバーだけを持つ。
// Player が Unity のプレイヤーループの役をする：Awake・Start・Update を名前で探して呼び、シーンを読み込む。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool awake_, started_;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion localRotation;
        // 代役には親の回転を合成しないので、ワールドの回転はローカルの回転と同じ
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components_ = new List<MonoBehaviour>();
        /// <summary>
        /// Every object gets a RectTransform here, while in Unity only UI objects carry one.
        /// </summary>
        public Transform transform { get; } = new RectTransform();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Player.Objects.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this, name = name };
            components_.Add(component);
            Player.Wake();
            return component;
        }

        /// <summary>
        /// Only MonoBehaviour components are searched, so unlike Unity a Transform is never found
        /// this way.
        /// </summary>
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components_.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Player.Wake();
        }
    }

    // プレイヤーループ（代役自身のもの。起動プログラムが使う）
    public static class Player
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string SceneName { get; private set; }
        private static readonly Dictionary<string, Action> scenes_ = new Dictionary<string, Action>();
        private static string next_;
        private static bool loading_;

        public static void Reset()
        {
            Objects.Clear();
            scenes_.Clear();
            next_ = null;
            Application.isQuit = false;
            Input.EndFrame();
        }

        public static void Register(string sceneName, Action build) => scenes_[sceneName] = build;

        internal static void Request(string sceneName)
        {
            if (!scenes_.ContainsKey(sceneName)) throw new ArgumentException($"Scene '{sceneName}' is not registered");
            next_ = sceneName;
        }

        public static void LoadNow(string sceneName)
        {
            Request(sceneName);
            Load();
        }

        private static void Load()
        {
            SceneName = next_;
            next_ = null;
            Objects.Clear();
            // 読み込み中は Awake を待たせ、シリアライズされた値が揃ってから呼ぶ
            loading_ = true;
            scenes_[SceneName]();
            loading_ = false;
            Wake();
            // 新しいシーンは最初の Update の前に Start まで済ませてから見せる
            StartAll();
        }

        private static List<MonoBehaviour> Components() => Objects.SelectMany(o => o.components_).ToList();

        private static void Call(MonoBehaviour component, string method) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Wake()
        {
            if (loading_) return;
            foreach (MonoBehaviour c in Components())
            {
                if (c.awake_ || !c.gameObject.activeInHierarchy) continue;
                c.awake_ = true;
                Call(c, "Awake");
            }
        }

        private static void StartAll()
        {
            foreach (MonoBehaviour c in Components())
            {
                if (c.started_ || !c.awake_ || !c.gameObject.activeInHierarchy) continue;
                c.started_ = true;
                Call(c, "Start");
            }
        }

        // 一フレーム：初めてのスクリプトの Start、全ての Update、頼まれていればシーンの読み込み
        public static void Frame(float deltaTime)
        {
            if (Application.isQuit) return;
            Time.deltaTime = deltaTime;
            StartAll();
            foreach (MonoBehaviour c in Components())
            {
                if (c.started_ && c.gameObject.activeInHierarchy && !Application.isQuit) Call(c, "Update");
            }
            Input.EndFrame();
            if (next_ != null && !Application.isQuit) Load();
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // オイラー角をそのまま持つ
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random random_ = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random_.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size here, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Input
    {
        // 起動プログラムが毎フレームのカーソル位置を入れる
        public static Vector3 mousePosition { get; set; }
        private static readonly bool[] down_ = new bool[3], up_ = new bool[3];

        public static bool GetMouseButtonDown(int button) => down_[button];
        public static bool GetMouseButtonUp(int button) => up_[button];

        // 起動プログラムがボタンを押す・離す（このフレームだけ Down・Up が true）
        public static void SetMouseButton(int button, bool pressed) => (pressed ? down_ : up_)[button] = true;

        internal static void EndFrame()
        {
            Array.Clear(down_);
            Array.Clear(up_);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"[Debug.Log] {message}");
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }
        public static bool isQuit { get; internal set; }
        /// <summary>
        /// Only sets the flag, which stops Player.Frame; Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit() => isQuit = true;
    }

    /// <summary>
    /// Load gives an object carrying only the file's name and no image data, unlike Unity.
    /// </summary>
    public static class Resources
    {
        // 出力先の Resources フォルダーから画像を探す。無ければ Unity と同じく null
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = Path.GetFileName(path) } : null;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// An unregistered name throws ArgumentException here, where Unity only logs an error.
    /// </summary>
    public static class SceneManager
    {
        // フレームの終わりに今のシーンを捨て、登録されたシーンを作る
        public static void LoadScene(string sceneName) => Player.Request(sceneName);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// Setting isOn here is a plain write; Unity's Toggle also fires onValueChanged.
        /// </summary>
        public bool isOn;
    }
}
