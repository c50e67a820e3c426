// Stand-in of the Unity engine, not the engine: only the members that this project's code calls,
// doing what that code relies on. This file: plain data, IMGUI and drawing. Nothing is rendered;
// each frame keeps a list of what it drew, for the host to print.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return Host.Format("({0:0.##}, {1:0.##})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(); }
        }

        public override string ToString()
        {
            return Host.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Gives the default value in this stub, with no components, unlike Unity, whose identity
        /// is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return Host.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size from the PNG header; the pixels are not decoded.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24) return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>In pixels from the rect's corner; Create takes it as a fraction of the rect.</summary>
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return sprite;
        }
    }

    public class GUIStyle
    {
        public string name;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
        public GUIStyle button;
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
            Host.Drawing.Add("texture " + position + " " + Host.Name(image));
        }

        public static bool Button(Rect position, Texture image)
        {
            return Button(position, image, skin.button);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Press(position, Host.Name(image) + " ", style);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Press(position, text == "" ? "" : "\"" + text + "\" ", style);
        }

        /// <summary>
        /// The first button drawn in a frame whose rect holds the tap takes it; later ones don't.
        /// </summary>
        static bool Press(Rect position, string content, GUIStyle style)
        {
            Host.Drawing.Add("button " + position + " " + content + (style == null ? "" : style.name));
            if (Host.TapPoint == null || !position.Contains(Host.TapPoint.Value)) return false;
            Host.TapPoint = null;
            return true;
        }
    }

    /// <summary>
    /// Laid-out controls have no rect here, so they take no tap.
    /// </summary>
    public static class GUILayout
    {
        public static bool Button(Texture image, params GUILayoutOption[] options)
        {
            Host.Drawing.Add("layout button " + Host.Name(image) + " " + GUI.skin.button.name);
            return false;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Color color;

        public Material(Shader shader)
        {
        }

        public Material(Material source)
        {
            color = source.color;
        }

        public void SetColor(string name, Color value)
        {
            // Only "_Color" is kept in this stub, as color, and any other property name is
            // ignored; Unity stores every named color on the material.
            if (name == "_Color") color = value;
        }

        public bool SetPass(int pass)
        {
            GL.material = this;
            return true;
        }
    }

    /// <summary>
    /// Draws nothing, but keeps each quad drawn in a frame with the alpha of the material last
    /// passed.
    /// </summary>
    public static class GL
    {
        public const int QUADS = 7;
        internal static Material material;
        static int _vertices;

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int mode)
        {
            _vertices = 0;
        }

        public static void Vertex3(float x, float y, float z)
        {
            _vertices++;
        }

        public static void End()
        {
            for (int i = 4; i <= _vertices; i += 4) Host.Drawing.Add(Host.Format("quad alpha {0:0.##}", material.color.a));
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class RectTransform : Component
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }
    }
}
