// Stand-in for Unity's built-in components: camera, animator, audio, renderers, physics, UI and
// navigation. Each keeps its state where a run can read it; nothing is drawn, played or simulated.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, farClipPlane = 1000;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360), width = Screen.width, height = Screen.height;
            var look = new Vector3((2 * position.x / width - 1) * tan * width / height, (2 * position.y / height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * look.normalized);
        }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[audio] {clip?.name}");
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest collider that the ray enters; each collider is a sphere around its object.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var c in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Collider>())
            {
                float radius = (c as SphereCollider)?.radius ?? 0.5f;
                Vector3 toCentre = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float entry = along - MathF.Sqrt(radius * radius - (Vector3.Dot(toCentre, toCentre) - along * along));
                if (c.enabled && entry > 0 && entry < nearest)
                {
                    nearest = entry;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text = "";
        }

        public class Image : Behaviour
        {
            public float fillAmount = 1;
            /// <summary>Its transform, whose position is in screen pixels.</summary>
            public Transform rectTransform => transform;
        }

        public class Slider : Behaviour
        {
            public float value;
        }

        public class Button : Behaviour
        {
            public bool interactable = true;
        }
    }

    namespace AI
    {
        public class NavMeshAgent : Behaviour
        {
            public Vector3 destination;

            /// <summary>Keeps the destination; nothing navigates.</summary>
            public bool SetDestination(Vector3 target)
            {
                destination = target;
                return true;
            }
        }

        public class NavMeshObstacle : Behaviour
        {
            public bool carving, carveOnlyStationary;
        }
    }
}
