// Stand-in of the Unity engine, written for this game: a camera's projection between the world
// and the screen (it draws nothing). The camera sees the whole screen and looks along its
// transform's forward axis; viewport coordinates run from 0 to 1 over the screen.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [field: SerializeField] public bool orthographic { get; set; }
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;
        [field: SerializeField] public float nearClipPlane { get; set; } = 0.3f;
        [field: SerializeField] public float farClipPlane { get; set; } = 1000f;
        [field: SerializeField] public float depth { get; set; }
        [field: SerializeField] public int cullingMask { get; set; } = -1;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return EngineLoop.s_GameObjects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                    .SelectMany(go => go.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        /// <summary>Half the height that the camera sees at the given distance in front of it.</summary>
        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
        }

        Vector3 ToCameraSpace(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
        Vector3 FromCameraSpace(Vector3 local) { return transform.position + transform.rotation * local; }

        /// <summary>x and y from 0 to 1 over the view; z the distance in front of the camera.</summary>
        Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = ToCameraSpace(position);
            float halfHeight = HalfHeight(p.z);
            if (halfHeight == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (2f * halfHeight * aspect), 0.5f + p.y / (2f * halfHeight), p.z);
        }

        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z);
            return FromCameraSpace(new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        static Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }

        static Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(Screen.width == 0 ? 0f : position.x / Screen.width, Screen.height == 0 ? 0f : position.y / Screen.height, position.z);
        }

        /// <summary>The ray from the near plane through the screen point, away from the camera.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var viewport = ScreenToViewportPoint(position);
            var near = ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, nearClipPlane));
            var direction = orthographic ? transform.forward : ViewportToWorldPoint(new Vector3(viewport.x, viewport.y, 1f)) - transform.position;
            return new Ray(near, direction);
        }
    }
}
