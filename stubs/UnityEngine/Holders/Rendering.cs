// Stand-in for Unity's rendering (Renderer and its kinds, Material, ParticleSystem, Camera, RectTransformUtility,
// Resources): plain holders of what they are told; nothing is drawn. Camera rays use the real projection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color { get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; } set { colors["_Color"] = value; } }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material held;
        public bool enabled { get; set; } = true;
        public Material material
        {
            // An assigned material is returned as the same object, so renderers given one material
            // share it; Unity's getter gives each renderer its own copy on first access.
            get { return held ?? (held = new Material { name = name + " (Instance)" }); }
            set { held = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }
    public class TrailRenderer : Renderer { [field: SerializeField] public float time { get; set; } = 5f; }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = new Vector3[2];
        public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, Math.Max(0, value)); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end grows the array here; Unity does not resize the line for this
            // and reports the index as out of bounds.
            if (index >= positions.Length) positionCount = index + 1;
            positions[index] = position;
        }
        public void SetPositions(Vector3[] positions) { this.positions = (Vector3[])positions.Clone(); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        const float NearClipPlane = 0.3f;
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tanHalf = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * tanHalf * aspect, (position.y / Screen.height * 2f - 1f) * tanHalf, 1f);
            return new Ray(transform.position + transform.rotation * (local * NearClipPlane), transform.rotation * local);
        }
    }

    public static class RectTransformUtility
    {
        // The screen point's ray (straight into the screen when there is no camera) meets the rectangle's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Ray ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, 0f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
            Vector3 normal = rect.rotation * Vector3.forward;
            float along = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(along) < 1e-6f) return false;
            localPoint = rect.InverseTransformPoint(ray.GetPoint(Vector3.Dot(rect.position - ray.origin, normal) / along));
            return true;
        }
    }

    public static class Resources
    {
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
