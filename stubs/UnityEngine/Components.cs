// Stand-in for Unity: the engine's components and assets, input, resources and level loading.
using System;
using System.Linq;

namespace UnityEngine
{
    // A perspective camera (field of view 60) on the 1024 x 768 screen, looking along its transform's forward axis.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Tangent of half a fixed 60-degree field of view, with the aspect set by the stub's 1024
        /// x 768 screen; Unity's camera instead reads its own adjustable fieldOfView and aspect.
        /// </summary>
        const float c_TanHalfFieldOfView = 0.57735f;

        public Color backgroundColor;

        public static Camera main => Player.ActiveObjects().Where(l_Object => l_Object.tag == "MainCamera")
                                                           .Select(l_Object => l_Object.GetComponent<Camera>()).FirstOrDefault(l_Camera => l_Camera != null);

        Vector3 Local(Vector3 screenPoint, float depth)
        {
            float l_Aspect = (float)Screen.width / Screen.height;
            return new Vector3((screenPoint.x / Screen.width * 2 - 1) * c_TanHalfFieldOfView * l_Aspect * depth,
                               (screenPoint.y / Screen.height * 2 - 1) * c_TanHalfFieldOfView * depth, depth);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * Local(position, 1));

        // The z of the point is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * Local(position, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l_Local = transform.rotation.inverse * (position - transform.position);
            float l_Aspect = (float)Screen.width / Screen.height;
            return new Vector3((l_Local.x / (l_Local.z * c_TanHalfFieldOfView * l_Aspect) + 1) / 2 * Screen.width,
                               (l_Local.y / (l_Local.z * c_TanHalfFieldOfView) + 1) / 2 * Screen.height, l_Local.z);
        }

        internal override string Describe() => "Camera background " + backgroundColor;
    }

    // A box of the object's position and scale.
    public class Collider : Component
    {
        /// <summary>
        /// Clips the ray against the box one axis at a time and ignores the object's rotation.
        /// hitInfo is always left empty, whereas Unity's Raycast fills in the hit point, normal and
        /// distance.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float l_Near = 0, l_Far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float l_Min = transform.position[i] - Math.Abs(transform.localScale[i]) / 2, l_Max = l_Min + Math.Abs(transform.localScale[i]);
                if (Math.Abs(ray.direction[i]) < 1e-7f)
                {
                    if (ray.origin[i] < l_Min || ray.origin[i] > l_Max)
                        return false;
                    continue;
                }
                float l_A = (l_Min - ray.origin[i]) / ray.direction[i], l_B = (l_Max - ray.origin[i]) / ray.direction[i];
                l_Near = Math.Max(l_Near, Math.Min(l_A, l_B));
                l_Far = Math.Min(l_Far, Math.Max(l_A, l_B));
                if (l_Near > l_Far)
                    return false;
            }
            return true;
        }
    }

    public class Renderer : Component
    {
        bool c_IsOwnMaterial;

        public Material sharedMaterial;

        // As in Unity: the first get makes the renderer its own copy.
        public Material material
        {
            get
            {
                if (!c_IsOwnMaterial && sharedMaterial != null)
                    sharedMaterial = new Material(sharedMaterial);
                c_IsOwnMaterial = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; c_IsOwnMaterial = false; }
        }

        internal override string Describe() => GetType().Name + (sharedMaterial == null ? "" : " " + sharedMaterial.name + " " + sharedMaterial.color);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        internal override string Describe() => "SpriteRenderer " + (sprite == null ? "none" : sprite.name);
    }

    public class TrailRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Once set, isPlaying stays true, whereas in Unity it turns false when the clip finishes.
        /// Playing without a clip leaves it false.
        /// </summary>
        public void Play() => isPlaying = clip != null;

        internal override string Describe() => "AudioSource " + (clip == null ? "none" : clip.name) + " volume " + Debug.Number(volume) + (isPlaying ? " playing" : "");
    }

    public struct AnimatorStateInfo
    {
        internal string c_Name;

        public bool IsName(string name) => c_Name == name;
    }

    // Its state follows the bools: Attacking while IsAttacking, AttackEnded after one second of it at speed 1; else Walking or Idle.
    public class Animator : Behaviour
    {
        string c_State = "Idle";
        float c_AttackTime;
        readonly System.Collections.Generic.Dictionary<string, bool> c_Bools = new System.Collections.Generic.Dictionary<string, bool>();

        public float speed = 1;

        public void SetBool(string name, bool value) => c_Bools[name] = value;

        bool GetBool(string name) => c_Bools.TryGetValue(name, out bool l_Value) && l_Value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { c_Name = c_State };

        internal override void Advance()
        {
            c_AttackTime = GetBool("IsAttacking") ? c_AttackTime + Time.deltaTime * speed : 0;
            c_State = !GetBool("IsAttacking") ? (GetBool("IsWalking") ? "Walking" : "Idle") : c_AttackTime >= 1 ? "AttackEnded" : "Attacking";
        }

        internal override string Describe() => "Animator " + c_State;
    }

    public static class Gizmos
    {
        // A built player draws no gizmos.
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;

        internal override string Describe() => "Canvas" + (worldCamera == null ? "" : " camera " + worldCamera.name);
    }

    public class CanvasRenderer : Component
    {
        internal float c_Alpha = 1;

        public void SetAlpha(float alpha) => c_Alpha = alpha;

        internal override string Describe() => "CanvasRenderer alpha " + Debug.Number(c_Alpha);
    }

    public static class Resources
    {
        public static Object Load(string path) => Player.c_Resources.TryGetValue(path, out Object l_Asset) ? l_Asset : null;

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Application
    {
        /// <summary>
        /// The frame rate is only stored and has no effect on the frames here.
        /// </summary>
        public static int targetFrameRate { get; set; }
        public static bool isPlaying => true;

        // The level is loaded at the end of the frame.
        public static void LoadLevel(string name) => Player.c_LevelToLoad = name;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Player.c_MousePosition;
        /// <summary>
        /// Only button 0 is modelled, so buttons 1 and 2, which Unity reports, always give false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Player.c_IsMouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Player.c_IsMouseUp;
    }
}
