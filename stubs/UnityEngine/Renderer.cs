// Stand-in for Unity's UnityEngine.Renderer, LineRenderer and Material: plain holders of what
// the game sets (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled { get; set; } = true;

        // Unity gives the renderer its own material on first access.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> m_Positions = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public Texture mainTexture { get; set; }

        // The main colour, the shader's "_Color" (white until set).
        public Color color
        {
            get { Color c; return m_Colors.TryGetValue("_Color", out c) ? c : Color.white; }
            set { m_Colors["_Color"] = value; }
        }

        public void SetColor(string propertyName, Color color)
        {
            m_Colors[propertyName] = color;
        }
    }
}
