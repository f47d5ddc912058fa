// Stands in for Unity's camera, physics raycasts and rendering parts. Nothing is drawn: a renderer
// only keeps its material's values, and a collider is a box of its object's world position and scale.
using System;
using System.Collections.Generic;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 640;
        public int pixelHeight = 480;

        /// <summary>
        /// This takes the first registered Camera whatever its tag, whereas Unity takes the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Loop.components.OfType<Camera>().FirstOrDefault();

        // Screen points start at the bottom left corner; fieldOfView spans the screen's height.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float halfHeight = MathF.Tan(fieldOfView * Mathf.degreesToRadians / 2);
            Vector3 direction = new Vector3(
                (2 * position.x / pixelWidth - 1) * halfHeight * pixelWidth / pixelHeight,
                (2 * position.y / pixelHeight - 1) * halfHeight,
                1);
            // The ray starts at the camera's position, whereas Unity starts it on the near clip
            // plane. The point's z is ignored.
            return new Ray(transform.position, Vector3.From(Numerics.Vector3.Transform(direction.numerics, transform.rotation.numerics)));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = Vector3.From(Numerics.Vector3.Normalize(direction.numerics));
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform => collider.transform;
    }

    public class Collider : Component
    {
        // Where the ray enters the box, or false when it passes by.
        internal bool Intersect(Ray ray, out float distance)
        {
            // The box is axis-aligned and ignores rotation. An origin inside it hits at distance
            // 0, whereas Unity's Raycast skips a collider that holds the origin.
            Numerics.Vector3 half = Numerics.Vector3.Abs(transform.lossyScale.numerics) / 2;
            Numerics.Vector3 centre = transform.position.numerics;
            Numerics.Vector3 low = (centre - half - ray.origin.numerics) / ray.direction.numerics;
            Numerics.Vector3 high = (centre + half - ray.origin.numerics) / ray.direction.numerics;
            Numerics.Vector3 enter = Numerics.Vector3.Min(low, high);
            Numerics.Vector3 exit = Numerics.Vector3.Max(low, high);
            distance = MathF.Max(MathF.Max(enter.X, enter.Y), MathF.Max(enter.Z, 0));
            return distance <= MathF.Min(MathF.Min(exit.X, exit.Y), exit.Z);
        }
    }

    public static class Physics
    {
        // The nearest collider on a layer in layerMask within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider collider in Loop.components.OfType<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0
                    && collider.Intersect(ray, out float distance) && distance <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);

        readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public Vector2 mainTextureOffset
        {
            get => GetTextureOffset("_MainTex");
            set => SetTextureOffset("_MainTex", value);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            textureOffsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name) => textureOffsets.GetValueOrDefault(name);
    }

    public class Texture : Object
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }
}
