// A plain stand-in for the Unity engine: only the members that the scene's code calls,
// plus what a host needs to drive a behaviour as the engine does. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        private List<IEnumerator> routines = new List<IEnumerator>();

        public void SendMessage(string methodName)
        {
            // A method that is not found is skipped silently here, whereas Unity's SendMessage
            // reports an error when no receiver has it and calls it on every component of the
            // GameObject.
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        public bool waiting { get { return routines.Count > 0; } }

        // One frame: resume the routines whose WWW is done, pass pending input to OnGUI, then repaint.
        public void Frame()
        {
            foreach (IEnumerator r in routines.ToArray())
            {
                WWW w = r.Current as WWW;
                if ((w == null || w.isDone) && !r.MoveNext()) routines.Remove(r);
            }
            if (GUI.typed.Count > 0 || GUI.clicked != null)
            {
                GUI.field = 0;
                SendMessage("OnGUI");
                GUI.typed.Clear();
                GUI.clicked = null;
            }
            GUI.drawn.Clear();
            GUI.field = 0;
            SendMessage("OnGUI");
        }
    }

    public class Texture
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        /// <summary>
        /// Empty here; in Unity, Apply uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

    public enum IMECompositionMode { Off }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public Vector2 contentOffset;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle textField = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    // Records what a frame draws; the host types into the n-th field or presses a button for the next frame.
    public class GUI
    {
        public static GUISkin skin;
        public static List<string> drawn = new List<string>();
        internal static Dictionary<int, string> typed = new Dictionary<int, string>();
        internal static string clicked;
        internal static int field;

        public static void Type(int n, string text) { typed[n] = text; }
        public static void Click(string caption) { clicked = caption; }

        /// <summary>
        /// Draws nothing here, unlike Unity.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }

        public static void Label(Rect position, string text, GUIStyle style) { drawn.Add("label: " + text); }

        public static string TextField(Rect position, string text, GUIStyle style)
        {
            text = Typed(text);
            drawn.Add("field: " + text);
            return text;
        }

        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
        {
            password = Typed(password);
            if (password.Length > maxLength) password = password.Substring(0, maxLength);
            drawn.Add("field: " + new string(maskChar, password.Length));
            return password;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add("button: " + text);
            return text == clicked;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            drawn.Add("toggle: " + (value ? "[x] " : "[ ] ") + text);
            return text == clicked ? !value : value;
        }

        private static string Typed(string text)
        {
            string t;
            return typed.TryGetValue(field++, out t) ? t : text;
        }
    }

    public class GUIUtility
    {
        /// <summary>
        /// Empty here, so the GUI matrix is never scaled, unlike Unity.
        /// </summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    public class Input
    {
        public static IMECompositionMode imeCompositionMode;
    }

    public class Screen
    {
        /// <summary>
        /// These are plain fields that tests may overwrite; in Unity, Screen.width and height are
        /// read-only and give the real screen's size.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    public class Application
    {
        public static bool runInBackground;
        public static string openedURL;
        public static string loadedLevel;
        public static bool quitCancelled;

        /// <summary>
        /// These only record and print the call; Unity opens the link, loads the scene or stops the
        /// quit.
        /// </summary>
        public static void OpenURL(string url) { openedURL = url; Console.WriteLine("OpenURL " + url); }
        public static void LoadLevel(string name) { loadedLevel = name; Console.WriteLine("LoadLevel " + name); }
        public static void CancelQuit() { quitCancelled = true; Console.WriteLine("CancelQuit"); }
    }

    // Kept as key=value lines in PlayerPrefs.txt in the working directory.
    public class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Load()
        {
            if (prefs == null)
            {
                prefs = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1);
                    }
            }
            return prefs;
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in prefs) lines.Add(p.Key + "=" + p.Value);
            File.WriteAllLines(file, lines);
        }

        public static string GetString(string key)
        {
            string v;
            return Load().TryGetValue(key, out v) ? v : "";
        }

        /// <summary>
        /// Each set writes the file at once, whereas Unity keeps changes until PlayerPrefs.Save or
        /// a normal quit and stores them in a platform location.
        /// </summary>
        public static void SetString(string key, string value) { Load()[key] = value; Save(); }
        public static int GetInt(string key)
        {
            int v;
            return int.TryParse(GetString(key), out v) ? v : 0;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void DeleteKey(string key) { Load().Remove(key); Save(); }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // Posts the form over HTTP; done when the answer or the error is in.
    public class WWW
    {
        private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private Task job;
        public string text = "";
        public string error;

        public WWW(string url, WWWForm form) { job = Post(url, form); }

        public bool isDone { get { return job.IsCompleted; } }

        private async Task Post(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await answer.Content.ReadAsStringAsync();
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
