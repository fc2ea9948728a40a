// Stand-in for the Unity engine, not Unity itself: the components the scripts use. Box colliders are
// real enough for ray hits; nothing is rendered, navigated or animated: Animator and NavMeshAgent
// keep what they are set to.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        /// <summary>
        /// The world-space box that holds the collider.
        /// </summary>
        public abstract Bounds bounds { get; }

        /// <summary>
        /// Tests this collider alone and gives the nearest hit within maxDistance. A ray that starts
        /// inside it does not hit it.
        /// </summary>
        public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds
        {
            get
            {
                Bounds box = new Bounds { min = Corner(0), max = Corner(0) };
                for (int i = 1; i < 8; ++i)
                {
                    box.min = Vector3.Min(box.min, Corner(i));
                    box.max = Vector3.Max(box.max, Corner(i));
                }

                return box;
            }
        }

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();

            // In the box's own space the ray keeps its parameter, so the entry is the world distance.
            Vector3 origin = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - center - origin;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] half = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };

            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; ++i)
            {
                if (d[i] == 0f)
                {
                    if (Math.Abs(o[i]) > half[i])
                        return false;
                    continue;
                }

                float near = (-half[i] - o[i]) / d[i];
                float far = (half[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(near, far));
                exit = Math.Min(exit, Math.Max(near, far));
            }

            // A ray that only grazes an edge or a corner still hits it.
            if (enter < 0f || enter > exit + 0.0001f || enter > maxDistance)
                return false;

            hitInfo.point = ray.origin + ray.direction * enter;
            hitInfo.collider = this;
            return true;
        }

        private Vector3 Corner(int index)
        {
            Vector3 half = size * 0.5f;
            return transform.TransformPoint(center + new Vector3(
                (index & 1) == 0 ? -half.x : half.x,
                (index & 2) == 0 ? -half.y : half.y,
                (index & 4) == 0 ? -half.z : half.z));
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public Color[] colors;
        public int[] triangles;

        public void RecalculateBounds()
        {
            // Nothing is rendered, so nothing reads the bounds.
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// Seen while the scene has a main camera.
        /// </summary>
        public bool isVisible
        {
            get { return Camera.main; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader();
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public bool GetBool(string name)
        {
            bool value;
            parameters.TryGetValue(name, out value);
            return value;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class GUITexture : Behaviour
    {
        public Color color;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject tagged in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = tagged.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }

                return null;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Lays out nothing. Click is the stand-in's own: the next frame's OnGUI is the event in which
    /// the button with that text, under the label with that heading, was clicked.
    /// </summary>
    public static class GUILayout
    {
        private static string heading;
        private static string clickHeading;
        private static string clickButton;

        public static void Click(string underHeading, string button)
        {
            clickHeading = underHeading;
            clickButton = button;
        }

        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static void Label(string text)
        {
            heading = text;
        }

        public static bool Button(string text)
        {
            return text == clickButton && heading == clickHeading;
        }
    }
}

namespace UnityEngine.UI
{
}
